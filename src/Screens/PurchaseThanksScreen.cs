/*
 * Drives the thank-you screen shown after a purchase. On initialization it records itself as the
 * visible screen in the shared GlobalData and lays out its text and button on the background. Each
 * frame it reads the B button only while it is still the visible screen, and on destroy it hands
 * visibility back to the previous screen. Pressing B finishes the screen, or sets the quit flag
 * instead when the screen was reached from the please-purchase screen.
 */
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using mm.Data;

namespace mm.Screens
{
	public partial class PurchaseThanksScreen
	{
		GlobalData mGlobalData;

		void CustomInitialize()
		{
			mGlobalData = GlobalData.Instance;
			mGlobalData.VisibleScreen = GlobalData.VisibleScreenState.PurchaseThanksScreen;
			InitializeDisplays();
		}

		void CustomActivity(bool firstTimeCalled)
		{
			// If another screen takes over VisibleScreen, this screen stops reacting to input.
			if (mGlobalData.VisibleScreen == GlobalData.VisibleScreenState.PurchaseThanksScreen)
			{
				UserInput();
			}
		}

		void CustomDestroy()
		{
			mGlobalData.VisibleScreen = mGlobalData.LastVisibleScreen;
		}

		static void CustomLoadStaticContent(string contentManagerName)
		{
		}

		void UserInput()
		{
			if (InputManager.Xbox360GamePads[mGlobalData.ActiveControllerIndex].ButtonPushed(Xbox360GamePad.Button.B))
			{
				if (mGlobalData.LastVisibleScreen == GlobalData.VisibleScreenState.PleasePurchaseGameScreen)
				{
					// Returns before IsActivityFinished is set, so this path only raises the quit
					// flag.
					mGlobalData.PlayerWantsToQuit = true;
					return;
				}
				IsActivityFinished = true;
			}
		}

		void InitializeDisplays()
		{
			if (mGlobalData.LastVisibleScreen == GlobalData.VisibleScreenState.PleasePurchaseGameScreen)
			{
				// Fonts are loaded only on this path; the ArielSmall font below is read from
				// GlobalData either way.
				mGlobalData.LoadFonts(ContentManagerName);
			}

			Background.X = SpriteManager.Camera.X;
			Background.Y = SpriteManager.Camera.Y;
			Background.Z = 6;
			Background.PixelSize = .08f;

			// Text and button are attached to the background, so their relative offsets are
			// measured from its camera-centered position.
			ThankYouText.AttachTo(Background, false);
			ThankYouText.DisplayText = "Thank you for purchasing \n Marathon Monk!";
			ThankYouText.Font = mGlobalData.ArielSmall;
			ThankYouText.ColorOperation = ColorOperation.ColorTextureAlpha;
			ThankYouText.SetColor(0, 0, 0);
			ThankYouText.HorizontalAlignment = HorizontalAlignment.Center;
			ThankYouText.RelativeZ = 1;
			ThankYouText.RelativeY = 0;
			ThankYouText.RelativeX = 0;
			ThankYouText.SetPixelPerfectScale(SpriteManager.Camera);
			ThankYouText.AdjustPositionForPixelPerfectDrawing = true;

			ContinueButton.AttachTo(Background, false);
			ContinueButton.Text.DisplayText = "Press B to Continue";
			ContinueButton.Text.Font = mGlobalData.ArielSmall;
			ContinueButton.Text.ColorOperation = ColorOperation.ColorTextureAlpha;
			ContinueButton.Text.SetColor(0, 0, 0);
			ContinueButton.Text.HorizontalAlignment = HorizontalAlignment.Center;
			ContinueButton.VisualRepresentation.ScaleX = 42;
			ContinueButton.RelativeY = -60;
			ContinueButton.RelativeZ = .01f;
			ContinueButton.Text.SetPixelPerfectScale(SpriteManager.Camera);
			ContinueButton.Text.AdjustPositionForPixelPerfectDrawing = true;
			ContinueButton.XBoxButtonVisual.Visible = true;
			// Uses the Button's static scene, which LoadStaticContent loads before this layout
			// runs.
			ContinueButton.XBoxButtonVisual.Texture = mm.Entities.Button.SceneFile.Sprites.FindByName("BButton").Texture;
			ContinueButton.SetXBoxButtonLocation();
		}
	}
}
