/*
 * Draws a single banner across the top of the screen that slides in, waits and slides out, driven
 * by a float lerp whose Value runs from -1, hidden, to 0, shown. ActivateNotification loads new
 * text and starts the slide-in. UpdateNotification closes the banner on a tap in its area or after
 * four seconds, and reports true once the slide-out has finished. DrawNotification offsets the
 * frame and the text by Value times their height, so at -1 the 100-high frame sits fully above the
 * screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;

namespace TRC_Helper.Notifications {
	class Notification {
		public GalvoVio.Text.ParagraphTeletext paragraph;
		string MasterText;
		Vector2 Position;
		float HeightOfParagraph;
		public bool NotificationIActive;
		GameObject NotificationFrame;
		GameObject textobjetc;
		Vector2 vSCale;
		LerpHandler_Float lerper;
		string Txt;
		float AutoExitTimer;
		bool IsExiting = false;

		public Notification() {
			lerper = new LerpHandler_Float();
			lerper.SetLerp(true, -1, -1, 3, false);
			NotificationFrame = new GameObject();
			NotificationFrame.DrawRect = TRC_Main.WhitePixelRectangle;
			vSCale = new Vector2(1024, 80);
			NotificationFrame.SetAllColours(0f, 0f, 0f);
			NotificationFrame.SetAlpha(0.7f);
			textobjetc = new GameObject();
		}

		public void ActivateNotification(NotificationInfo _NotificationInfo, SpringFont gamefont) {
			NotificationIActive = true;
			IsExiting = false;
			AutoExitTimer = 4;
			Txt = _NotificationInfo.MainText;
			lerper.SetLerp(false, -1, 0, 3, true);
			MasterText = _NotificationInfo.MainText;
			SetUp(gamefont);
		}

		public bool UpdateNotification(float DeltaTime, Player player) {
			if (NotificationIActive == true) {
				lerper.UpdateLerpHandler(DeltaTime);

				if (IsExiting == false) {
					if (lerper.Value == 0) {
						// Input is read only once the banner is fully in. A tap counts when its X
						// is positive and its Y lies above the banner height. That height is
						// vSCale.Y as the last draw left it, not the 100 the frame is drawn with.
						if (player.touchinput.MultiTouchTapArray[0].X > 0 && (player.touchinput.MultiTouchTapArray[0].Y < vSCale.Y * Sengine.ScreenRatioUpwardsMultiplier.Y)) {
							Exit();
						} else {
							AutoExitTimer -= DeltaTime;
							if (AutoExitTimer <= 0) {
								Exit();
							}
						}
					}
				} else {
					if (lerper.Value == -1) {
						return true;
					}
				}
			}
			return false;
		}

		void Exit() {
			// The guard keeps repeated taps, or the timer running out during the slide-out, from
			// restarting the exit lerp.
			if (IsExiting == false) {
				IsExiting = true;
				lerper.SetLerp(false, 0, -1, 3, true);
			}
		}

		void SetUp(SpringFont gamefont) {
			paragraph = new GalvoVio.Text.ParagraphTeletext(false);

			float rotationScale = OrientationMath.GetScaleToMatchRotation(4, false);
			// In landscape the wrap width scales inversely with the text scale: with a rotation
			// scale of 3 the modifier is 1 and the width is 390.
			float modifier = 3f / rotationScale;
			float maxwidth = 210 * modifier;

			if (GalvoVio.Orientation.IsLandscape == false) {
				maxwidth = (180) * Sengine.DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant;
				textobjetc.vLocation.X = 20;
			} else {
				maxwidth = (390) * modifier;
				textobjetc.vLocation.X = 20;
			}

			paragraph.SetUpParagraph(gamefont, MasterText, maxwidth, rotationScale, TextSettings.LineHeightMultiplier);
			paragraph.AutoCompleteParagraph();
			HeightOfParagraph = paragraph.GetHeightOfParagraph();
		}

		public void DrawNotification(SpringFont gamefont, Texture2D SpriteSheet, SpriteBatch TopLayerSpriteBatch) {
			if (lerper.Value > -1) {
				vSCale = new Vector2(1024, 100);
				NotificationFrame.Draw(TopLayerSpriteBatch, SpriteSheet, new Vector2(0, vSCale.Y * lerper.Value), vSCale);

				if (Orientation.IsLandscape) {
					vSCale.Y *= Sengine.ScreenRationReductionMultiplier.Y;
				} else {
					vSCale.Y = 60;
					vSCale.Y *= Sengine.DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant;
					textobjetc.vLocation.Y = 20;
				}

				paragraph.DrawParagraphTeletext(gamefont, TopLayerSpriteBatch, textobjetc.vLocation + new Vector2(0, vSCale.Y * lerper.Value), false);
			}
		}
	}
}
