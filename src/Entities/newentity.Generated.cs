using System;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Screens;
using FlatRedBall.Localization;
using FlatRedBall.Instructions;
using FlatRedBall.Instructions.Reflection;
using System.Collections.Generic;
using FlatRedBall.Math;
#if XNA4 || WINDOWS_8
using Color = Microsoft.Xna.Framework.Color;
#endif
#if FRB_XNA && !MONODROID && !IOS
using Keys = Microsoft.Xna.Framework.Input.Keys;
#endif
namespace mm.Entities
{
	public partial class newentity : FlatRedBall.PositionedObject, IDestroyable
	{
        // This is made global so that static lazy-loaded content can access it.
        public static string ContentManagerName { get; set; }

        #region Entity References
		#region Managed
		private FlatRedBall.Sprite VisualRepresentation;
		private AxisAlignedRectangle Collision;
		#endregion
        #endregion

		public int Index { get; set; }
		public bool Used { get; set; }
		
		protected Layer LayerProvidedByContainer;
		
		// Protected variables allow this file to be completely regenerated.
		protected bool mIsPaused;

		static object mLockObject = new object();
		static bool mHasRegisteredUnload = false;
		static bool IsStaticContentLoaded = false;


		public newentity (string contentManagerName)
			: this(contentManagerName, true)
		{
		}
		public newentity (string contentManagerName, bool addToManagers)
		{
			ContentManagerName = contentManagerName;
			InitializeEntity(addToManagers);
		}
		protected virtual void InitializeEntity(bool addToManagers)
		{
			LoadStaticContent(ContentManagerName);
			#region Assign Entity References



			#endregion

			VisualRepresentation = new FlatRedBall.Sprite();
			Collision = new AxisAlignedRectangle();
			PostInitialize();
			if (addToManagers)
			{
				AddToManagers(null);
			}
		}
        /// <summary>
        /// Adds all entity objects to the SpriteManager and triggers initialize and add to manager events.
        /// This is the most common entry point into the entity class.
        /// </summary>
		public virtual void AddToManagers (Layer layerToAddTo)
		{
			LayerProvidedByContainer = layerToAddTo;
			SpriteManager.AddPositionedObject(this);

			#region Add to Managers

			AddToManagersBottomUp(layerToAddTo);

			#endregion

			CustomInitialize();
		}

		public virtual void Activity()
		{
			#region Assignments

			#endregion

			#region Activity (important order!)

			#endregion

			CustomActivity();
		}

		public virtual void Destroy()
		{
			SpriteManager.RemovePositionedObject(this);

			if (VisualRepresentation != null)
			{
				SpriteManager.RemoveSprite(VisualRepresentation);
			}
			if (Collision != null)
			{
				ShapeManager.Remove(Collision);
			}
			#region Custom Code
			#endregion


			CustomDestroy();

		}
		public virtual void PostInitialize () 
		{
		}
		public virtual void AddToManagersBottomUp (Layer layerToAddTo) 
		{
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
			#region Add to Managers

			SpriteManager.AddToLayer(VisualRepresentation, layerToAddTo);
			if (VisualRepresentation.Parent == null)
			{
				VisualRepresentation.AttachTo(this, true);
			}	
			ShapeManager.AddToLayer(Collision, layerToAddTo);
			if (Collision.Parent == null)
			{
				Collision.AttachTo(this, true);
			}
			#endregion
            X = oldX;
            Y = oldY;
            Z = oldZ;
            RotationX = oldRotationX;
            RotationY = oldRotationY;
            RotationZ = oldRotationZ;
		}
		public virtual void ConvertToManuallyUpdated () 
		{
            this.ForceUpdateDependenciesDeep();
			SpriteManager.ConvertToManuallyUpdated(this);
			SpriteManager.ConvertToManuallyUpdated(this.VisualRepresentation);
		}
		public static void LoadStaticContent (string contentManagerName)
		{
			ContentManagerName = contentManagerName;
			if (!IsStaticContentLoaded)
			{
				lock (mLockObject)
				{
                    if (!mHasRegisteredUnload && ContentManagerName != FlatRedBallServices.GlobalContentManager)
                    {
                        FlatRedBallServices.GetContentManagerByName(ContentManagerName).AddUnloadMethod("newentityStaticUnload", UnloadStaticContent);
                        mHasRegisteredUnload = true;
                    }
				}
				IsStaticContentLoaded = true;
				CustomLoadStaticContent(contentManagerName);
			}

		}
		public static void UnloadStaticContent ()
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
		public override void Pause (FlatRedBall.Instructions.InstructionList instructions)
		{
			base.Pause(instructions);
			mIsPaused = true;
		}
        public virtual void SetToIgnorePausing()
        {
			InstructionManager.IgnorePausingFor(this);
			InstructionManager.IgnorePausingFor(this.VisualRepresentation);
            InstructionManager.IgnorePausingFor(this.Collision);
        }


	}
}
