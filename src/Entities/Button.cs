/*
 * Button behaviour: places the icon sprite inside the left end of the background, starts it
 * hidden, and fades or restores the text, background and visible icon together.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math;
using FlatRedBall.Input;
using FlatRedBall.Instructions;


using FlatRedBall.Audio;
// Generated Usings
namespace mm.Entities
{
	public partial class Button
	{
        private static int mButtonBuffer = 7;

		private void CustomInitialize()
        {
            // Runs after the children are attached, so the relative offsets set here apply to the
            // button's frame.
            SetXBoxButtonLocation();
            XBoxButtonVisual.PixelSize = 0.05f;
            XBoxButtonVisual.Visible = false;

            // Text and icon sit 0.01 apart in Z from the background, so they are not level with
            // it.
            Text.RelativeZ = 0.01f;
            XBoxButtonVisual.RelativeZ = 0.01f;
		}
        #region PartialMethods
        private void CustomActivity()
		{
		}
		private void CustomDestroy()
		{
		}
		private static void CustomLoadStaticContent(string contentManagerName)
		{
		}

        public void SetXBoxButtonLocation()
        {
            // The icon's left edge lands one icon ScaleX inside the background's left edge.
            // Example: background ScaleX 10 and icon ScaleX 1 give RelativeX -8, so the icon spans
            // -9 to -7.
            XBoxButtonVisual.RelativeX = -(VisualRepresentation.ScaleX) + XBoxButtonVisual.ScaleX * 2;
        }

        public void FadeOut()
        {
            // An AlphaRate of -1 takes full alpha to zero in one second.
            Text.AlphaRate = -1.0f;
            VisualRepresentation.AlphaRate = -1.0f;

            if(XBoxButtonVisual.Visible)
                XBoxButtonVisual.AlphaRate = -1.0f;
        }

        public void ResetFade()
        {
            Text.AlphaRate = 0.0f;
            Text.Alpha = 1.0f;
            VisualRepresentation.AlphaRate = 0.0f;
            VisualRepresentation.Alpha = 1.0f;

            // A hidden icon is skipped here, just as FadeOut skipped it.
            if (XBoxButtonVisual.Visible)
            {
                XBoxButtonVisual.AlphaRate = 0.0f;
                XBoxButtonVisual.Alpha = 1.0f;
            }
        }
		#endregion
    }
}
