/*
 * A text prompt attached to a positioned object, whose alpha pulses between 0 and 1 until FadeOut
 * is set, after which it fades out. The constructor records the content manager name and runs
 * InitializeEntity. InitializeEntity creates the Text, resets FadeOut through PostInitialize and,
 * when asked, adds the object and its text to the managers. Activity must be called each frame for
 * the pulse to change direction, and Destroy removes both the object and the text from the engine.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.PostProcessing;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Utilities;
using FlatRedBall.Content.Particle;
using FlatRedBall.Graphics;
using Cursor = FlatRedBall.Gui.Cursor;
using Keys = Microsoft.Xna.Framework.Input.Keys;

namespace mm.Entities
{
	public class StartPromptSign : FlatRedBall.PositionedObject, FlatRedBall.Graphics.IDestroyable
	{
		#region Enums

		#endregion

		#region Fields
		private FlatRedBall.Graphics.Text mText;

        /// <summary>
        /// When true, CustomActivity keeps the alpha rate at -1 so the text keeps fading.
        /// PostInitialize sets it back to false.
        /// </summary>
        public bool FadeOut;

        protected FlatRedBall.Graphics.Layer LayerProvidedByContainer;
        protected bool mIsPaused;

		#endregion

        #region Properties
        public static string ContentManagerName { get; set; }

        public FlatRedBall.Graphics.Text Text
        {
			get{ return mText;}
        }
        public int Index { get; set; }
        public bool Used { get; set; }

        #endregion

		#region Methods

		public StartPromptSign(string contentManagerName) 
			: this(contentManagerName, true)
		{
			
		}

		public StartPromptSign(string contentManagerName, bool addToManagers)
		{
			ContentManagerName = contentManagerName;
			InitializeEntity(addToManagers);
		}

		private void CustomInitialize()
		{
		}

		private void CustomActivity()
		{
			// With rate 1 the alpha climbs from 0 to 1 in one second, and the second branch then
			// sets -1, so a full pulse takes two seconds. Between the bounds neither branch runs
			// and the current rate carries on.
			if (Text.Alpha == 0 && !FadeOut)
			{
				Text.AlphaRate = 1;
			}
			else if (Text.Alpha == 1 || FadeOut)
			{
				Text.AlphaRate = -1;
			}
		}

		private void CustomDestroy()
		{
		}

		private static void CustomLoadStaticContent(string contentManagerName)
		{
		}

		protected virtual void InitializeEntity(bool addToManagers)
		{
			LoadStaticContent(ContentManagerName);
			// Created before AddToManagersBottomUp, which puts the text on a layer and attaches it
			// to this object.
			mText = new FlatRedBall.Graphics.Text();
            
			PostInitialize();
			
			if (addToManagers)
			{
                AddToManagers(null);
			}
		}

        public virtual void AddToManagers (FlatRedBall.Graphics.Layer layerToAddTo)
		{
            LayerProvidedByContainer = layerToAddTo;
			// The object is registered with SpriteManager first, so its own position is managed
			// before the text is attached to it.
			FlatRedBall.SpriteManager.AddPositionedObject(this);
            AddToManagersBottomUp(layerToAddTo);
            CustomInitialize();

		}

        public virtual void Activity()
		{

            CustomActivity();

		}

        public virtual void Destroy()
		{
			FlatRedBall.SpriteManager.RemovePositionedObject(this);
            
            if (Text != null) FlatRedBall.Graphics.TextManager.RemoveText(Text);
            CustomDestroy();

		}

        public virtual void PostInitialize()
        {

            FadeOut = false;
		
		}

		public virtual void AddToManagersBottomUp(FlatRedBall.Graphics.Layer layerToAddTo)
        {
            // With this object at the origin and unrotated, AttachTo with true keeps the text's
            // current coordinates as its relative offset. Restoring X, Y and Z afterwards then
            // carries the text along with the object.
            float oldRotationX = RotationX;
            float oldRotationY = RotationY;
            float oldRotationZ = RotationZ;
            float oldX = X;
            float oldY = Y;
            float oldZ = Z;

            X = 0;
            Y = 0;
            Z = 0;

            RotationX = 0;
            RotationY = 0;
            RotationZ = 0;

			FlatRedBall.Graphics.TextManager.AddToLayer(mText, layerToAddTo);
			// Skipped when the text already has a parent, so repeated adds do not attach it again.
			if (mText.Parent == null)
			{
				mText.AttachTo(this, true);
			}

            X = oldX;
            Y = oldY;
            Z = oldZ;

            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
        }

        public virtual void ConvertToManuallyUpdated()
        {
            // Brings the text's position up to date through the parent link before the engine
            // stops updating both.
            this.ForceUpdateDependenciesDeep();
            FlatRedBall.SpriteManager.ConvertToManuallyUpdated(this);
            FlatRedBall.Graphics.TextManager.ConvertToManuallyUpdated(Text);
        }
        

        
        static object mLockObject = new object();
        static bool mHasRegisteredUnload = false;
        static bool IsStaticContentLoaded = false;
        /// <summary>
        /// Class specific loading
        /// This should be called when the first StartPromptSign is created.
        /// </summary>
        public static void LoadStaticContent(string contentManagerName)
        {
            ContentManagerName = contentManagerName;
            // Only the first call, or the first call after UnloadStaticContent, passes this guard.
            // Later calls just change ContentManagerName.
            if (!IsStaticContentLoaded)
            {
            IsStaticContentLoaded = true;
            lock (mLockObject)
            {
                // The unload callback is added once, and only for a content manager other than the
                // global one.
                if (!mHasRegisteredUnload && ContentManagerName != FlatRedBall.FlatRedBallServices.GlobalContentManager)
                {
                    FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("StartPromptSignStaticUnload", UnloadStaticContent);
                    mHasRegisteredUnload = true;
                }
            }
			bool registerUnload = false;
			if (registerUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
			{
                lock (mLockObject)
                {
					if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
					{
						FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("StartPromptSignStaticUnload", UnloadStaticContent);
						mHasRegisteredUnload = true;
					}
                }
			}
			CustomLoadStaticContent(contentManagerName);

            }
        }
        
        
        /// <summary>
        /// Resets both flags, so the next LoadStaticContent runs fully and registers the callback
        /// again. This class holds no loaded assets to release.
        /// </summary>
        public static void UnloadStaticContent()
        {
            IsStaticContentLoaded = false;
			mHasRegisteredUnload = false;
        }

		private object GetMember(string memberName)
		{
            switch(memberName)
            {
            }
			return null;
		}

        public override void Pause(FlatRedBall.Instructions.InstructionList instructions)
        {
            base.Pause(instructions);
            mIsPaused = true;
        }

        public virtual void SetToIgnorePausing()
        {
            // Both the object and its text are exempted, because the text is a separate object
            // that would otherwise pause on its own.
            InstructionManager.IgnorePausingFor(this);
            InstructionManager.IgnorePausingFor(Text);
        }
		#endregion
    }
}
