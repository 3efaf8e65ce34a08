/*
 * Builds and scrolls the layered background. The sky and the sun stay put, and jump smoke is
 * placed at a given point. Hills, trees and clouds spawn off to the right and take the current
 * speed from SpeedManager. Initialize gives each piece factory its list and content manager name,
 * then builds the starting scene. Activity runs each piece in ArtPieceList, keeps at least two
 * hills, counts down random cloud and tree timers while the world moves left, and turns the sun. A
 * single shared instance is reached through Instance.
 */
using System;
using System.Linq;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using FlatRedBall.Math;
using FlatRedBall;
using mm.Entities;
using mm.Factories;

namespace mm.Generators
{
    public class BackgroundManager
    {
        #region Fields
        #region ArtPieceLists
        /// <summary>
        /// Handed to the tree, hills, cloud and smoke factories; Activity and the speed setters
        /// walk this list.
        /// </summary>
        private PositionedObjectList<ArtPiece> mArtPieceList = new PositionedObjectList<ArtPiece>();
        /// <summary>
        /// Handed to the static art factory for the sky and the sun.
        /// </summary>
        private PositionedObjectList<ArtPiece> mSingleArtPieceList = new PositionedObjectList<ArtPiece>();
        private PositionedObjectList<CloudPiece> mCloudPieceList = new PositionedObjectList<CloudPiece>();
        private PositionedObjectList<HillsPiece> mHillsPieceList = new PositionedObjectList<HillsPiece>();
        private PositionedObjectList<TreePiece> mTreePieceList = new PositionedObjectList<TreePiece>();
        private PositionedObjectList<SmokeJumpPiece> mJumpSmokePieceList = new PositionedObjectList<SmokeJumpPiece>();
        #endregion

        private string mContentManagerName = null;

        /// <summary>
        /// Seconds until the next tree; it starts at 0, so the first tree waits until the countdown
        /// has gone below zero.
        /// </summary>
        private float mTreeSpawnTime;
        private int mMinTreeSpawn = 2;
        /// <summary>
        /// Random.Next excludes its upper bound, so tree delays are 2, 3 or 4 seconds.
        /// </summary>
        private int mMaxTreeSpawn = 5;

        private float mCloudSpawnTime;
        private int mMinCloudSpawn = 1;
        /// <summary>
        /// Cloud delays are 1 or 2 seconds, since the upper bound is excluded.
        /// </summary>
        private int mMaxCloudSpawn = 3;

        StaticArtPiece sun;

        #endregion

        #region Singleton

        static BackgroundManager mBackgroundManager;

        /// <summary>
        /// Created on first access; every later access returns the same object.
        /// </summary>
        public static BackgroundManager Instance
        {
            get
            {
                if (mBackgroundManager == null)
                {
                    mBackgroundManager = new BackgroundManager();
                    return mBackgroundManager;
                }
                else
                    return mBackgroundManager;
            }
        }
        #endregion

        #region Properties
        public PositionedObjectList<ArtPiece> ArtPieceList { get { return mArtPieceList; } }
        public PositionedObjectList<ArtPiece> SingleArtPieceList { get { return mSingleArtPieceList; } }
        public PositionedObjectList<CloudPiece> CloudPieceList { get { return mCloudPieceList; } }
        public PositionedObjectList<HillsPiece> HillsPieceList { get { return mHillsPieceList; } }
        public PositionedObjectList<TreePiece> TreePieceList { get { return mTreePieceList; } }
        #endregion

        /// <summary>
        /// The factories must be initialized before the Generate calls, because those calls create
        /// pieces through them.
        /// </summary>
        public void Initialize(string contentManagerName)
        {
            mContentManagerName = contentManagerName;

            //Static Art Receives Reference
            StaticArtPieceFactory.Initialize(mSingleArtPieceList, mContentManagerName);

            //Cloud, Trees, Hills Receive Art Piece Reference
            TreePieceFactory.Initialize(mArtPieceList, mContentManagerName);
            HillsPieceFactory.Initialize(mArtPieceList, mContentManagerName);
            CloudPieceFactory.Initialize(mArtPieceList, mContentManagerName);
            SmokeJumpPieceFactory.Initialize(mArtPieceList, mContentManagerName);

            GenerateSkyPiece();
            GenerateSun();
            GenerateHillPiece();
            GenerateStartingTreePieces();
        }

        public void Activity()
        {
            for (int i = 0; i < ArtPieceList.Count; i++)
            {
                ArtPieceList[i].Activity();
            }

            #region Hills
            // Keeps at least two hills, so a new hill is joined on before the gap behind the last
            // one can show.
            if (mHillsPieceList.Count < 2)
            {
                GenerateHillPiece();
            }

            #endregion

            #region Trees && Clouds
            //Clouds First Because Of Overlap Caused By Trees

            //Clouds
            if (mCloudSpawnTime < 0)
            {
                GenerateCloudPiece();
                // Random.Next returns an int, so each delay is a whole number of seconds.
                mCloudSpawnTime = FlatRedBallServices.Random.Next(mMinCloudSpawn, mMaxCloudSpawn);
            }
            else if (SpeedManager.Instance.CurrentVelocity < 0)
            {
                mCloudSpawnTime -= TimeManager.SecondDifference;
            }

            //Trees
            if (mTreeSpawnTime < 0)
            {
                GenerateTreePiece();
                mTreeSpawnTime = FlatRedBallServices.Random.Next(mMinTreeSpawn, mMaxTreeSpawn);
            }
            else if (SpeedManager.Instance.CurrentVelocity < 0)
            {
                mTreeSpawnTime -= TimeManager.SecondDifference;
            }
            #endregion

            RotateSun();
        }

        #region GenerateMethods
        private void GenerateSkyPiece()
        {
            StaticArtPiece sky = StaticArtPieceFactory.CreateNew();
            sky.VisualRepresentation.CurrentChainName = "Sky";
            // The sky sits at Z -350, farthest back of all the pieces placed here; hills are at
            // -300, the sun at -251, clouds from -201 to -249 and trees from -1 to -199.
            sky.Z = -350.0f;
            sky.VisualRepresentation.PixelSize = 0.7f;
            sky.X = 25.0f;
        }

        private void GenerateSun()
        {
            sun = StaticArtPieceFactory.CreateNew();
            sun.VisualRepresentation.CurrentChainName = "Sun";
            sun.VisualRepresentation.PixelSize = 0.2f;
            sun.Z = -251;
            // The sun's left edge sits 25 units right of the visible left edge at its depth, and
            // its top touches the top edge.
            sun.X = SpriteManager.Camera.AbsoluteLeftXEdgeAt(sun.Z) + sun.VisualRepresentation.ScaleX + 25.0f;
            sun.Y = SpriteManager.Camera.AbsoluteTopYEdgeAt(sun.Z) - sun.VisualRepresentation.ScaleY;
        }

        private void GenerateCloudPiece()
        {
            CloudPiece cloud = CloudPieceFactory.CreateNew();
            // Random.Next(201, 250) yields 201 to 249, so clouds sit between Z -201 and -249.
            cloud.Z = -FlatRedBallServices.Random.Next(201, 250);
            cloud.VisualRepresentation.PixelSize = 0.1f;

            //X
            cloud.X = SpriteManager.Camera.AbsoluteRightXEdgeAt(cloud.Z) + cloud.VisualRepresentation.ScaleX + FlatRedBallServices.Random.Next(1, 300);

            //Y
            int upperY = (int)SpriteManager.Camera.AbsoluteTopYEdgeAt(cloud.Z) - (int)cloud.VisualRepresentation.ScaleY;
            // Truncation happens before the division, so a bottom edge of -60 gives -20; clouds
            // spawn from a third of the way down to one ScaleY below the top.
            int lowerY = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(cloud.Z) / 3;

            cloud.Y = FlatRedBallServices.Random.Next(lowerY, upperY    );

            cloud.XVelocity = SpeedManager.Instance.CurrentVelocity;
            cloud.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            mCloudPieceList.Add(cloud);
        }

        private void GenerateHillPiece()
        {
            HillsPiece hills = HillsPieceFactory.CreateNew();
            hills.Z = -300;
            hills.VisualRepresentation.PixelSize = 0.35f;

            // The hill's bottom edge rests on the bottom of the view at Z -300.
            hills.Y = SpriteManager.Camera.AbsoluteBottomYEdgeAt(hills.Z) + hills.VisualRepresentation.ScaleY;

            //If it's not the starting hill, spawn the hill according to the
            //previous position.
            if (mHillsPieceList.Count > 0)
            {
                // A hill spans twice its ScaleX, so the new one starts where the last ends,
                // overlapping by 2 units. Example: last X 0 and ScaleX 50 give X 98. The first
                // hill keeps X 0.
                hills.X = mHillsPieceList.Last.X + (hills.VisualRepresentation.ScaleX * 2) - 2; 
            }

            hills.XVelocity = SpeedManager.Instance.CurrentVelocity;
            hills.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            HillsPieceList.Add(hills);
        }

        private void GenerateTreePiece()
        {
            TreePiece tree = TreePieceFactory.CreateNew();
            tree.VisualRepresentation.PixelSize = 0.2f;

            // Trees take Z from -1 to -199, in front of the clouds and the hills.
            tree.Z = -FlatRedBallServices.Random.Next(1, 200);
            tree.X = SpriteManager.Camera.AbsoluteRightXEdgeAt(tree.Z) + tree.VisualRepresentation.ScaleX + FlatRedBallServices.Random.Next(1, 300);

            //Y Goes between a quarter of the tree, and the full scaleY of the tree
            //to make the tree 75% visible
            int lowerY = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(tree.Z) + (int)tree.VisualRepresentation.ScaleY/4;
            // The cast binds before the division, so ScaleY 10.8 gives 10 / 4 = 2.
            int upperY = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(tree.Z) + (int)tree.VisualRepresentation.ScaleY;
            tree.Y = FlatRedBallServices.Random.Next(lowerY, upperY );

            // Random.Next(0, 2) returns 0 or 1, so about half the trees are mirrored.
            switch (FlatRedBallServices.Random.Next(0, 2))
            {
                case 0:
                    tree.VisualRepresentation.FlipHorizontal = true;
                    break;
                case 1:
                    break;    
            }

            tree.XVelocity = SpeedManager.Instance.CurrentVelocity;
            tree.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            mTreePieceList.Add(tree);
        }

        private void GenerateStartingTreePieces()
        {
            TreePiece tree = TreePieceFactory.CreateNew();
            tree.VisualRepresentation.PixelSize = 0.2f;

            //Z
            //Keep Trees in the Layer Before the Hills
            tree.Z = -FlatRedBallServices.Random.Next(1, 200);

            //X
            float left = SpriteManager.Camera.AbsoluteLeftXEdgeAt(tree.Z);
            float right = SpriteManager.Camera.AbsoluteRightXEdgeAt(tree.Z);
            // Starting trees are placed across the visible width, from the left edge to one unit
            // short of the right edge, instead of off screen.
            tree.X = FlatRedBallServices.Random.Next((int)left, (int)right); //Random from left edge - right edge

            //Y Goes between a quarter of the tree, and the full scaleY of the tree
            //to make the tree 75% visible
            int lowerY = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(tree.Z) + (int)tree.VisualRepresentation.ScaleY/4;
            int upperY = (int)SpriteManager.Camera.AbsoluteBottomYEdgeAt(tree.Z) + (int)tree.VisualRepresentation.ScaleY;

            tree.Y = FlatRedBallServices.Random.Next(lowerY, upperY );

            tree.XVelocity = SpeedManager.Instance.CurrentVelocity;
            tree.XAcceleration = SpeedManager.Instance.CurrentAcceleration;

            mTreePieceList.Add(tree);
        }

        public void GenerateJumpSmoke(float playerX, float playerY)
        {
            // Smoke is given the world speed so it drifts back with the scenery after the jump.
            SmokeJumpPiece smoke = SmokeJumpPieceFactory.CreateNew();

            smoke.X = playerX;
            smoke.Y = playerY;
            smoke.XVelocity = SpeedManager.Instance.CurrentVelocity;
            smoke.XAcceleration = SpeedManager.Instance.CurrentAcceleration;
            smoke.VisualRepresentation.Animate = true;

            mJumpSmokePieceList.Add(smoke);
        }
        #endregion

        public void Destroy()
        {
            // The loops run from the end, so pieces can be destroyed while being counted.
            for(int i = ArtPieceList.Count - 1; i > -1; i--)
            {
                ArtPieceList[i].Destroy();
            }

            for (int i = HillsPieceList.Count - 1; i > -1; i--)
            {
                HillsPieceList[i].Destroy();
            }

            for (int i = SingleArtPieceList.Count - 1; i > -1; i--)
            {
                SingleArtPieceList[i].Destroy();
            }

            for (int i = CloudPieceList.Count - 1; i > -1; i--)
            {
                CloudPieceList[i].Destroy();
            }

            for (int i = 0; i < mJumpSmokePieceList.Count; i++)
            {
                mJumpSmokePieceList.Last.Destroy();
            }
        }

        /// <summary>
        /// Only pieces in ArtPieceList are changed; the sky and the sun are not in it.
        /// </summary>
        public void SetBackgroundAcceleration(float acceleration)
        {
            foreach (ArtPiece artPiece in ArtPieceList)
            {
                artPiece.XAcceleration = acceleration;
            }
        }

        public void SetBackgroundVelocity(float velocity)
        {
            foreach (ArtPiece artPiece in ArtPieceList)
            {
                artPiece.XVelocity = velocity;
            }
        }

        private void RotateSun()
        {
            // The angle is reset once it passes a full turn, so it stays between 0 and about 2π.
            if (sun.RotationZ > Math.PI * 2)
            {
                sun.RotationZ = 0.0f;
            }

            // 0.02 radians per second means a full turn takes about 314 seconds.
            sun.RotationZ += 0.02f * TimeManager.LastSecondDifference;
        }

    }
}
