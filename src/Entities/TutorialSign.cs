using System;
#if FRB_XNA || SILVERLIGHT
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Keys = Microsoft.Xna.Framework.Input.Keys;
#endif
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.Audio;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Splines;

using Cursor = FlatRedBall.Gui.Cursor;
using GuiManager = FlatRedBall.Gui.GuiManager;
using FlatRedBall.Gui;
using FlatRedBall.Performance;
using FlatRedBall.Graphics.Model;
namespace mm.Entities
{
    public class TutorialSign : PositionedObject, IDestroyable, Performance.IPoolable
    {
        private Text mText;

        public static string ContentManagerName {get;set;}
        public Text Text { get { return mText; } }


        public int Index {get;set;}
        public bool Used { get; set; }

        protected Layer LayerProvidedByContainer = null;
        protected bool mIsPaused;

        private static object mLockObject = new object();
        private static bool mHasRegisteredUnload = false;
        private static bool IsStaticContentLoaded = false;


        public TutorialSign(string contentManagerName) : 
            this(contentManagerName, true)
        {
        }

        public TutorialSign(string contentManagerName, bool addToManagers)
        {
            ContentManagerName = contentManagerName;

            InitializeEntity(addToManagers);
        }

        protected virtual void InitializeEntity(bool addToManagers)
        {
            LoadStaticContent(ContentManagerName);

            

            mText = new Text();






            PostInitialize();
            if (addToManagers)
            {
                AddToManagers(null);
            }
        }

 

        public virtual void AddToManagers (Layer layerToAddTo)
        {
            LayerProvidedByContainer = layerToAddTo;

            SpriteManager.AddPositionedObject(this);
            AddToManagersBottomUp (layerToAddTo);
            CustomInitialize();
        }

        public virtual void Activity()
        {
            CustomActivity();
        }

        public virtual void Destroy()
        {
            SpriteManager.RemovePositionedObject(this);


            if(Used)
            {
                mm.Factories.TutorialSignFactory.MakeUnused(this, false);
            }




            if (Text != null)
			    TextManager.RemoveText(Text);
            CustomDestroy();
        }

        public virtual void PostInitialize()
        {
        }

        public virtual void AddToManagersBottomUp (Layer layerToAddTo)
        {
            float tempRotation;
            tempRotation = this.RotationX;

            this.RotationX = 0;
            float tempRotationY;
            tempRotationY = this.RotationY;

            this.RotationY = 0;
            float tempRotationZ;
            tempRotationZ = this.RotationZ;

            this.RotationZ = 0;
            float tempX;
            tempX = this.X;

            this.X = 0;
            float tempY;
            tempY = this.Y;

            this.Y = 0;
            float tempZ;
            tempZ = this.Z;

            this.Z = 0;


            TextManager.AddToLayer(mText, layerToAddTo);
            if (mText.Parent == null)
            {
                mText.AttachTo(this, true);
            }
            this.X = tempX;
            this.Y = tempY;
            this.Z = tempZ;
            this.RotationX = tempRotation;
            this.RotationY = tempRotationY;
            this.RotationZ = tempRotationZ;
        }

        public virtual void ConvertToManuallyUpdated()
        {
             this.ForceUpdateDependenciesDeep();
            SpriteManager.ConvertToManuallyUpdated(this);
            TextManager.ConvertToManuallyUpdated(Text);
        }

        public static void LoadStaticContent(string contentManagerName)
        {

            ContentManagerName = contentManagerName;
            if (IsStaticContentLoaded == false)
            {
                IsStaticContentLoaded = true;

                // This ensures that unloading happens when necessary.
                // Notice how this is only done for non-global content.
                lock (mLockObject)
                {
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod(
                            "TutorialSignStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
                }

                CustomLoadStaticContent(contentManagerName);

            }
        }


        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
            mHasRegisteredUnload = false;
        }


        object GetMember(string memberName)
        {
            return null;
        }
		
		
		public override void Pause (InstructionList instructions)
		{
			base.Pause (instructions);
			mIsPaused = true;
		}

		public virtual void SetToIgnorePausing()
		{
			InstructionManager.IgnorePausingFor(this);
			InstructionManager.IgnorePausingFor(Text);
		}






    private void CustomInitialize()
	{
        Text.Spacing = 5f;
        Text.Scale = 5f;
        Text.NewLineDistance = 2f;


	}

	private void CustomActivity()
	{
        if(Text.Alpha == 0)
        {
            Text.AlphaRate = 6;
        }
        else if(Text.Alpha == 1)
        {
            Text.AlphaRate = -6;
        }
	}

	private void CustomDestroy()
	{


	}

    private static void CustomLoadStaticContent(string contentManagerName)
    {


    }
}
}
