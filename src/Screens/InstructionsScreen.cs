/*
 * Shows the instructions page on the camera with a flashing prompt over a half-transparent black
 * filter. Any input handler input or a B press on the active gamepad ends the screen. Setup marks
 * the visible screen as instructions, and cleanup restores the game screen, clears input and
 * lowers InstructionsShowing.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using mm.Data;

namespace mm.Screens
{
	public partial class InstructionsScreen
	{
		void CustomInitialize()
		{
			mGlobalData = GlobalData.Instance;
			mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.InstructionsScreen;
			InitializeDisplays();
		}

		void CustomActivity(bool firstTimeCalled)
		{
			if (mm.Input.InputHandler.Instance.AnyInput() ||
				InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
			{
				IsActivityFinished = true;
			}
			FlashDisplay();
		}

		void CustomDestroy()
		{
			mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.GameScreen;
			// Clearing input keeps the press that closed this screen from being read again by
			// whatever runs next.
			InputManager.ClearAllInput();
			GlobalData.Instance.InstructionsShowing = false;
		}

        static void CustomLoadStaticContent(string contentManagerName)
        {
        }

		void InitializeDisplays()
		{
			Page1.X = SpriteManager.Camera.X;
			Page1.Y = SpriteManager.Camera.Y;
			Page1.Z = 0;
			Page1.AttachTo(SpriteManager.Camera, true);

			PressWhenDone.Text.DisplayText = "Press B when done";
			PressWhenDone.XBoxButtonVisual.Texture = mm.Entities.Button.SceneFile.Sprites.FindByName("BButton").Texture;
			PressWhenDone.XBoxButtonVisual.Visible = true;
			PressWhenDone.AttachTo(Page1, false);
			PressWhenDone.Text.Font = GlobalData.Instance.ArielSmall;
			PressWhenDone.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
			PressWhenDone.Text.SetColor(0, 0, 0);
			PressWhenDone.Text.HorizontalAlignment = HorizontalAlignment.Center;
			PressWhenDone.Text.RelativeZ = 0.01f;
			PressWhenDone.RelativeZ = 0.1f;
			// RelativeYEdgeAt gives the visible half height at the prompt's Z, so the prompt sits
			// 16 units above the bottom edge; with an edge of 30 the result is -14.
			PressWhenDone.RelativeY = -SpriteManager.Camera.RelativeYEdgeAt(PressWhenDone.Z) + 16;
			PressWhenDone.VisualRepresentation.ScaleX = 40;
			PressWhenDone.Text.SetPixelPerfectScale(SpriteManager.Camera);
			PressWhenDone.SetXBoxButtonLocation();

			BlackFilter.AttachTo(Page1, false);
			BlackFilter.RelativeZ = -0.01f;
			BlackFilter.EntireScene.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(BlackFilter.Z);
			BlackFilter.EntireScene.Alpha = 0.5f;
		}

		void FlashDisplay()
		{
			// The fade direction flips only when Alpha is exactly 0 or 1, and values in between
			// keep the current rate.
			if (PressWhenDone.Text.Alpha == 0)
			{
				PressWhenDone.Text.AlphaRate = 1;
			}
			else if (PressWhenDone.Text.Alpha == 1)
			{
				PressWhenDone.Text.AlphaRate = -1;
			}
		}
	}
}
