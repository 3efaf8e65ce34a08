using Microsoft.Xna.Framework;
namespace mm.Entities
{
	public partial class Platform
	{
		private void CustomInitialize()
		{
            Collision.Color = new Color(0f, 0f, 0f, 0f);
            SpriteInstance.PixelSize = 0.25f;
			
			Visible = false;
		}

		private void CustomActivity()
		{
			
		}

		private void CustomDestroy()
		{
			
		}

		private static void CustomLoadStaticContent(string contentManagerName)
		{
			
		}

        /// <summary>
        /// Centers sit at half the height and ScaleY takes the height; e.g. height 4 gives Y 2 and
        /// ScaleY 4.
        /// </summary>
        public void SetPlatformHeight(float height)
        {
            Collision.Y = height / 2;
            SpriteInstance.Y = height / 2;
            Collision.ScaleY = height;
            SpriteInstance.ScaleY = height;
        }
	}
}
