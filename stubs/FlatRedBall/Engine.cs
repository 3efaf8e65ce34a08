// Stand-in for the FlatRedBall engine (not rebuilt): services, time, content, the camera, scenes
// and the managers that move every managed object once a frame. The renderer is not rebuilt:
// Draw clears the window and draws nothing else. No engine content ships: scenes, animation
// chains and fonts are blank placeholders, cached per content manager.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FlatRedBall.Content;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Instructions;
using FlatRedBall.ManagedSpriteGroups;
using FlatRedBall.Math;

namespace FlatRedBall
{
    public static class FlatRedBallServices
    {
        static GraphicsDeviceManager mGraphics;
        static readonly Dictionary<string, ContentManager> mContentManagers = new Dictionary<string, ContentManager>();

        public static string GlobalContentManager { get { return "Global"; } }
        public static GraphicsOptions GraphicsOptions { get; } = new GraphicsOptions();
        public static Random Random { get; } = new Random();

        /// <summary>Starts the engine afresh: no managed objects, a new camera and no content.</summary>
        public static void InitializeFlatRedBall(Game game, GraphicsDeviceManager graphics)
        {
            mGraphics = graphics;
            mContentManagers.Clear();
            SpriteManager.Reset();
            InstructionManager.UnpauseEngine();
        }

        public static void Update(GameTime gameTime)
        {
            TimeManager.Update(gameTime);
            Input.InputManager.Update();
            SpriteManager.Update();
        }

        public static void Draw()
        {
            mGraphics.GraphicsDevice.Clear(Color.Black);
        }

        public static ContentManager GetContentManagerByName(string contentManagerName)
        {
            ContentManager contentManager;
            if (!mContentManagers.TryGetValue(contentManagerName, out contentManager))
            {
                contentManager = new ContentManager();
                mContentManagers[contentManagerName] = contentManager;
            }
            return contentManager;
        }

        public static bool IsLoaded<T>(string assetName, string contentManagerName)
        {
            return GetContentManagerByName(contentManagerName).mAssets.ContainsKey(assetName);
        }

        public static T Load<T>(string assetName, string contentManagerName)
        {
            Dictionary<string, object> assets = GetContentManagerByName(contentManagerName).mAssets;
            object asset;
            if (!assets.TryGetValue(assetName, out asset))
            {
                // Any T other than Scene gets an AnimationChainList in this stub, so asking for
                // any other type fails at the cast, and a name with no file behind it still
                // succeeds; FlatRedBall loads the named file instead.
                asset = typeof(T) == typeof(Scene) ? new Scene() : (object)new AnimationChainList();
                assets[assetName] = asset;
            }
            return (T)asset;
        }
    }

    public static class TimeManager
    {
        public static double CurrentTime;

        public static float SecondDifference { get; private set; }
        public static float LastSecondDifference { get; private set; }

        public static double SecondsSince(double absoluteTime)
        {
            return CurrentTime - absoluteTime;
        }

        internal static void Update(GameTime gameTime)
        {
            LastSecondDifference = SecondDifference;
            SecondDifference = (float)gameTime.ElapsedGameTime.TotalSeconds;
            CurrentTime = gameTime.TotalGameTime.TotalSeconds;
        }
    }

    /// <summary>A perspective camera looking down -Z with a 45 degree vertical field of view.</summary>
    public class Camera : PositionedObject
    {
        const double FieldOfView = System.Math.PI / 4;
        internal float mAspectRatio = 4 / 3f;
        internal int mResolutionHeight = 600;

        internal Camera()
        {
            Z = 40;
        }

        /// <summary>Half the visible width at a distance of 100.</summary>
        public float XEdge { get { return RelativeXEdgeAt(Z - 100); } }

        public float RelativeYEdgeAt(float z)
        {
            return (float)(System.Math.Tan(FieldOfView / 2) * (Z - z));
        }

        public float RelativeXEdgeAt(float z)
        {
            return RelativeYEdgeAt(z) * mAspectRatio;
        }

        public float AbsoluteLeftXEdgeAt(float z) { return X - RelativeXEdgeAt(z); }
        public float AbsoluteRightXEdgeAt(float z) { return X + RelativeXEdgeAt(z); }
        public float AbsoluteTopYEdgeAt(float z) { return Y + RelativeYEdgeAt(z); }
        public float AbsoluteBottomYEdgeAt(float z) { return Y - RelativeYEdgeAt(z); }
    }

    /// <summary>A blank placeholder scene: each name asked for gets a blank sprite or frame.</summary>
    public class Scene
    {
        bool mInManagers;

        internal Scene()
        {
            Sprites.mMakeMissing = name => Placeholder(new Sprite { Name = name });
            SpriteFrames.mMakeMissing = name => Placeholder(new SpriteFrame { Name = name });
        }

        public SpriteList Sprites { get; } = new SpriteList();
        public PositionedObjectList<SpriteFrame> SpriteFrames { get; } = new PositionedObjectList<SpriteFrame>();
        public PositionedObjectList<Text> Texts { get; } = new PositionedObjectList<Text>();

        T Placeholder<T>(T item) where T : PositionedObject
        {
            if (mInManagers)
            {
                SpriteManager.Manage(item);
            }
            return item;
        }

        /// <summary>
        /// The layer argument is ignored in this stub; FlatRedBall puts the scene's sprites and
        /// texts on the layer passed.
        /// </summary>
        public void AddToManagers(Layer layer)
        {
            mInManagers = true;
            foreach (PositionedObject item in All())
            {
                SpriteManager.Manage(item);
            }
        }

        public void RemoveFromManagers(bool clearThis)
        {
            mInManagers = false;
            foreach (PositionedObject item in All())
            {
                SpriteManager.ConvertToManuallyUpdated(item);
            }
            if (clearThis)
            {
                Sprites.Clear();
                SpriteFrames.Clear();
                Texts.Clear();
            }
        }

        /// <summary>The managers already move what is in them.</summary>
        public void ManageAll()
        {
        }

        public void ConvertToManuallyUpdated()
        {
            foreach (PositionedObject item in All())
            {
                SpriteManager.ConvertToManuallyUpdated(item);
            }
        }

        List<PositionedObject> All()
        {
            List<PositionedObject> all = new List<PositionedObject>(Sprites);
            all.AddRange(SpriteFrames);
            all.AddRange(Texts);
            return all;
        }
    }

    public static class SpriteManager
    {
        static readonly List<PositionedObject> mManaged = new List<PositionedObject>();
        static readonly HashSet<PositionedObject> mManagedSet = new HashSet<PositionedObject>();

        public static Camera Camera { get; private set; } = new Camera();

        internal static void Reset()
        {
            mManaged.Clear();
            mManagedSet.Clear();
            float aspectRatio = Camera.mAspectRatio;
            int height = Camera.mResolutionHeight;
            Camera = new Camera { mAspectRatio = aspectRatio, mResolutionHeight = height };
        }

        internal static void Manage(PositionedObject item)
        {
            if (mManagedSet.Add(item))
            {
                mManaged.Add(item);
            }
        }

        /// <summary>Moves every managed object one frame, then places attached objects.</summary>
        internal static void Update()
        {
            float seconds = TimeManager.SecondDifference;
            PositionedObject[] managed = mManaged.ToArray();
            foreach (PositionedObject item in managed)
            {
                if (!InstructionManager.IsPaused(item))
                {
                    item.TimedActivity(seconds);
                }
            }
            if (!InstructionManager.IsPaused(Camera))
            {
                Camera.TimedActivity(seconds);
            }
            Camera.ForceUpdateDependenciesDeep();
            foreach (PositionedObject item in managed)
            {
                if (item.Parent == null)
                {
                    item.ForceUpdateDependenciesDeep();
                }
            }
        }

        public static void AddPositionedObject(PositionedObject positionedObject)
        {
            Manage(positionedObject);
        }

        /// <summary>Takes the object out of the managers and out of every list it is in.</summary>
        public static void RemovePositionedObject(PositionedObject positionedObject)
        {
            ConvertToManuallyUpdated(positionedObject);
            positionedObject.RemoveSelfFromListsBelongingTo();
        }

        /// <summary>
        /// The layer is ignored here, unlike FlatRedBall, which draws the sprite on that layer.
        /// </summary>
        public static void AddToLayer(Sprite sprite, Layer layer)
        {
            Manage(sprite);
        }

        public static void AddToLayer(SpriteFrame spriteFrame, Layer layer)
        {
            Manage(spriteFrame);
        }

        public static void AddSprite(Sprite sprite)
        {
            Manage(sprite);
        }

        public static void RemoveSprite(Sprite sprite)
        {
            RemovePositionedObject(sprite);
        }

        public static void RemoveSpriteFrame(SpriteFrame spriteFrame)
        {
            RemovePositionedObject(spriteFrame);
        }

        /// <summary>The managers stop moving the object.</summary>
        public static void ConvertToManuallyUpdated(PositionedObject positionedObject)
        {
            if (mManagedSet.Remove(positionedObject))
            {
                mManaged.Remove(positionedObject);
            }
        }

        public static Layer AddLayer()
        {
            return new Layer();
        }

        /// <summary>Layers only order drawing, which is not rebuilt, so none is kept.</summary>
        public static void RemoveLayer(Layer layer)
        {
        }
    }
}

namespace FlatRedBall.Content
{
    public class ContentManager
    {
        internal readonly Dictionary<string, object> mAssets = new Dictionary<string, object>();

        /// <summary>No content manager is ever unloaded here, so the method is not kept.</summary>
        public void AddUnloadMethod(string uniqueId, Action unloadMethod)
        {
        }
    }
}

namespace FlatRedBall.Instructions
{
    public class InstructionList
    {
    }

    /// <summary>While the engine is paused the managers move only the objects that ignore pausing.</summary>
    public static class InstructionManager
    {
        static readonly HashSet<PositionedObject> mIgnoringPause = new HashSet<PositionedObject>();

        public static bool IsEnginePaused { get; private set; }

        public static void IgnorePausingFor(PositionedObject positionedObject)
        {
            mIgnoringPause.Add(positionedObject);
        }

        public static void PauseEngine()
        {
            IsEnginePaused = true;
        }

        public static void UnpauseEngine()
        {
            IsEnginePaused = false;
            mIgnoringPause.Clear();
        }

        internal static bool IsPaused(PositionedObject positionedObject)
        {
            return IsEnginePaused && !mIgnoringPause.Contains(positionedObject);
        }
    }
}
