/*
 * Places labelled pointer sprites around a controller picture. ButtonPointerData.GetPointer is a
 * lookup table keyed by platform and button that gives each pointer's cell on the controller
 * sheet, its draw origin, a text offset and a text justification. ButtonPointer calls it once in
 * its constructor and scales the text offset. Later it draws the cell and the entry's Display
 * text, both relative to an offset the caller passes in.
 */
using GalvoVio;
using Microsoft.Xna.Framework;

namespace TRC_Helper.ControllerMap
{
	/// <summary>
	/// Chooses which text routine DrawButtonPointer uses. Left is the default value, so a
	/// ButtonPointer whose button has no table entry keeps Left.
	/// </summary>
	public enum TextJustification
	{
		Left,
		Right,
		Center,
	}

	/// <summary>
	/// Pairs one pointer sprite with its label. Its own GameObject state holds the sheet cell,
	/// origin and scale, and the label's position lives in the separate TextObj.
	/// </summary>
	public class ButtonPointer : GameObject
	{
		/// <summary>
		/// Holds only the label's offset from the draw offset, its scale, colour and alpha. It is
		/// never drawn as a sprite.
		/// </summary>
		GameObject TextObj;
		/// <summary>
		/// Filled through GetPointer's ref parameter. If the button has no entry, it keeps its
		/// default, Left.
		/// </summary>
		TextJustification Justification;
		ControllerDescriptEntry controllerentry;

		/// <summary>
		/// The whole layout is fixed here. GetPointer has no effect after construction, so a
		/// pointer built for one platform stays on that platform's layout.
		/// </summary>
		public ButtonPointer(ControllerDescriptEntry _controllerentry, ControllerType controllertype, float Scale)
		{
			controllerentry = _controllerentry;
			TextObj = new GameObject();
			scale = Scale;
			// TextObj.vLocation is passed by ref, so GetPointer writes the table's text offset
			// straight into it and then multiplies it by Sengine.ScreenRatioUpwardsMultiplier.
			// DrawOrigin is not multiplied.
			DrawRect = ButtonPointerData.GetPointer(controllerentry.controllerbutton, controllertype, ref TextObj.vLocation, ref Justification, out DrawOrigin);

			TextObj.scale = Scale;
			// This is the second scaling of the text offset. For the PS4 triangle entry, (98, -11)
			// becomes (98, -11) × ScreenRatioUpwardsMultiplier × Scale, so with Scale 2 it is
			// (196m, -22m) for multiplier m. The sprite itself uses scale only through its own
			// draw.
			TextObj.vLocation *= Scale;
		}

		/// <summary>
		/// Draws the pointer cell from ControllerSheet at Offset, then draws the label at
		/// TextObj.vLocation + Offset. That is why the text offset is stored relative to the
		/// pointer and not as an absolute position.
		/// </summary>
		public void DrawButtonPointer(Vector2 Offset, Microsoft.Xna.Framework.Graphics.SpriteBatch pointspritebatch, Microsoft.Xna.Framework.Graphics.Texture2D ControllerSheet, SpringFont gamefont)
		{
			this.Draw(pointspritebatch, ControllerSheet, Offset);
			// Left and Right share the drop-shadow routine, and its final flag is true only for
			// Right. Center goes through DrawJustifiedText with its final flag always true.
			if (Justification != TextJustification.Center)
			{
				TextFunctions.DrawTextWithDropShadow(controllerentry.Display, TextObj.scale, TextObj.vLocation + Offset, TextObj.GetColour(), TextObj.fAlpha, gamefont, pointspritebatch, false, Justification == TextJustification.Right);
				}
			else
			{
				TextFunctions.DrawJustifiedText(controllerentry.Display, TextObj.scale, TextObj.vLocation + Offset, TextObj.GetColour(), TextObj.fAlpha, gamefont, pointspritebatch, false, true);
			}
		}
	}

	/// <summary>
	/// A pure lookup with no state. Each platform has its own switch on ControllerButton, so the
	/// same button value maps to different cells, origins and text offsets per platform.
	/// Combinations with no case keep the defaults set at the top.
	/// </summary>
	public class ButtonPointerData
	{
		/// <summary>
		/// Returns the source rectangle on the controller sheet. It writes the origin as an out
		/// value and writes the text offset and justification through ref. A caller must pass
		/// initialised ref values, because an unmatched button leaves them as they came in, apart
		/// from the multiply at the end.
		/// </summary>
		public static Rectangle GetPointer(ControllerButton buttontoget, ControllerType controllertype, ref Vector2 LocationForText, ref TextJustification justification, out Vector2 DrawOrigin)
		{
			DrawOrigin = Vector2.Zero;
			// The fallback for an unknown platform or button is a 1×1 cell at the sheet's top-left
			// corner with a zero origin.
			Rectangle ReturnRect = new Rectangle(0, 0, 1, 1);
			switch (controllertype)
			{
				// Every PS4 pointer cell lies at x ≥ 188 or y ≥ 128, which places it right of or
				// below the 187×127 PS4 body cell that ControllerImage draws from the same sheet.
				case ControllerType.PlayStation4:
					switch (buttontoget)
					{
						case ControllerButton.TRIANGLE_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-52, 8);
							LocationForText = new Vector2(98, -11);
							// Many cells are one pixel high or wide, such as this 43×1 strip.
							// Others are boxes, such as the 60×32 X button cell, so the width and
							// height differ per entry and are not fixed.
							ReturnRect = new Rectangle(188, 128, 43, 1);
							break;
						case ControllerButton.O_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-66, 24);
							LocationForText = new Vector2(92, -27);
							ReturnRect = new Rectangle(232, 128, 24, 1);
							break;
						case ControllerButton.X_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-35, 17);
							LocationForText = new Vector2(98, 11);
							ReturnRect = new Rectangle(0, 128, 60, 32);
							break;
						case ControllerButton.SQUARE_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-51, 41);
							LocationForText = new Vector2(98, -44);
							ReturnRect = new Rectangle(188, 122, 45, 1);
							break;
						// In the entries shown, the text offset points the opposite way to
						// DrawOrigin on each axis. Here the origin is (-24, -18) and the text is
						// at (25, 69), below the pointer, and it is centred.
						case ControllerButton.RSTICK_BUTTON_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-24, -18);
							LocationForText = new Vector2(25, 69);
							ReturnRect = new Rectangle(242, 0, 1, 44);
							break;
						case ControllerButton.LSTICK_BUTTON_CENTRE:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(119, 24);
							LocationForText = new Vector2(-122, -27);
							ReturnRect = new Rectangle(188, 125, 59, 1);
							break;
						case ControllerButton.POV_HAT_CENTRE:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(24, -19);
							LocationForText = new Vector2(-15, 64);
							ReturnRect = new Rectangle(233, 78, 1, 43);
							break;
						case ControllerButton.PS_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(39, 105);
							LocationForText = new Vector2(-40, -109);
							ReturnRect = new Rectangle(215, 0, 26, 77);
							break;
						case ControllerButton.TOUCH_PAD_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-13, 105);
							LocationForText = new Vector2(38, -109);
							ReturnRect = new Rectangle(188, 0, 26, 77);
							break;
						case ControllerButton.LSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-40, 101);
							LocationForText = new Vector2(86, -107);
							ReturnRect = new Rectangle(188, 78, 43, 43);
							break;
						case ControllerButton.LEFT_TRIG_CENTRE:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-57, 83);
							LocationForText = new Vector2(90, -87);
							ReturnRect = new Rectangle(63, 128, 30, 23);
							break;
						case ControllerButton.RSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(79, 101);
							LocationForText = new Vector2(-83, -107);
							ReturnRect = new Rectangle(213, 130, 43, 43);
							break;
						case ControllerButton.RIGHT_TRIG_CENTRE:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(87, 83);
							LocationForText = new Vector2(-90, -87);
							ReturnRect = new Rectangle(94, 128, 30, 23);
							break;
					}
					break;
				// Every Xbox 360 cell starts at x ≥ 168, beside the 167-pixel-wide Xbox body cell.
				case ControllerType.Xbox360:
					switch (buttontoget)
					{
						// Right-justified entries use a negative text X, so their text ends to the
						// left of the pointer. Left-justified entries use a positive X.
						case ControllerButton.START_BUTTON:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(94, -5);
							LocationForText = new Vector2(-96, 2);
							ReturnRect = new Rectangle(237, 11, 15, 1);
							break;
						case ControllerButton.BACK_BUTTON:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(95, 28);
							LocationForText = new Vector2(-97, -31);
							ReturnRect = new Rectangle(221, 33, 22, 1);
							break;
						case ControllerButton.GUIDE_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-66, -14);
							LocationForText = new Vector2(104, 17);
							ReturnRect = new Rectangle(221, 16, 35, 7);
							break;
						case ControllerButton.RSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(91, 83);
							LocationForText = new Vector2(-97, -84);
							ReturnRect = new Rectangle(168, 16, 26, 25);
							break;
						case ControllerButton.LSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-66, 83);
							LocationForText = new Vector2(97, -84);
							ReturnRect = new Rectangle(194, 16, 26, 25);
							break;
						case ControllerButton.DPAD_RIGHT:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(93, 62);
							LocationForText = new Vector2(-95, -65);
							ReturnRect = new Rectangle(221, 24, 17, 8);
							break;
						case ControllerButton.DPAD_LEFT:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-76, 62);
							LocationForText = new Vector2(96, -65);
							ReturnRect = new Rectangle(239, 24, 17, 8);
							break;
						// The Xbox table is keyed by the same ControllerButton values as the PS4
						// table, such as SQUARE_BUTTON, O_BUTTON, PS_BUTTON and TOUCH_PAD_CENTRE.
						// These resolve to Xbox-specific cells and positions here.
						case ControllerButton.SQUARE_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-64, 47);
							LocationForText = new Vector2(107, -50);
							ReturnRect = new Rectangle(216, 0, 40, 8);
							break;
						case ControllerButton.O_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-74, 34);
							LocationForText = new Vector2(97, -37);
							ReturnRect = new Rectangle(216, 11, 20, 3);
							break;
						case ControllerButton.A_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-69, 18);
							LocationForText = new Vector2(107, -21);
							ReturnRect = new Rectangle(216, 9, 33, 1);
							break;
						case ControllerButton.B_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-56, 21);
							LocationForText = new Vector2(107, -8);
							ReturnRect = new Rectangle(168, 0, 46, 15);
							break;
						case ControllerButton.PS_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(53, 103);
							LocationForText = new Vector2(-53, -106);
							ReturnRect = new Rectangle(168, 42, 1, 57);
							break;
						case ControllerButton.TOUCH_PAD_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-52, 103);
							LocationForText = new Vector2(53, -106);
							ReturnRect = new Rectangle(170, 42, 1, 55);
							break;
					}
					break;

				// Every Switch cell starts at x ≥ 189, beside the 188-pixel-wide Switch body cell.
				case ControllerType.NintendoSwitch:
					switch (buttontoget)
					{
						case ControllerButton.SELECT_BUTTON:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(96, 18);
							LocationForText = new Vector2(-100, -21);
							ReturnRect = new Rectangle(203, 36, 15, 1);
							break;
						case ControllerButton.CAPTURE_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(31, -23);
							LocationForText = new Vector2(-31, 50);
							ReturnRect = new Rectangle(195, 0, 1, 21);
							break;
						case ControllerButton.HOME_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-30, -23);
							LocationForText = new Vector2(30, 50);
							ReturnRect = new Rectangle(195, 22, 1, 21);
							break;
						case ControllerButton.SQUARE_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-65, 35);
							LocationForText = new Vector2(104, -38);
							ReturnRect = new Rectangle(219, 36, 37, 1);
							break;
						case ControllerButton.O_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-80, 19);
							LocationForText = new Vector2(97, -22);
							ReturnRect = new Rectangle(205, 32, 14, 1);
							break;
						case ControllerButton.A_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-66, 5);
							LocationForText = new Vector2(105, -8);
							ReturnRect = new Rectangle(220, 34, 36, 1);
							break;
						case ControllerButton.X_BUTTON:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-43, 9);
							LocationForText = new Vector2(105, 11);
							ReturnRect = new Rectangle(197, 0, 59, 24);
							break;
						case ControllerButton.LSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Left;
							DrawOrigin = new Vector2(-65, 60);
							LocationForText = new Vector2(83, -65);
							ReturnRect = new Rectangle(240, 25, 16, 8);
							break;
						case ControllerButton.RSHOULDER_BUTTON_CENTRE:
							justification = TextJustification.Right;
							DrawOrigin = new Vector2(81, 60);
							LocationForText = new Vector2(-83, -65);
							ReturnRect = new Rectangle(223, 25, 16, 8);
							break;
						case ControllerButton.LEFT_TRIG_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-60, 83);
							LocationForText = new Vector2(60, -86);
							ReturnRect = new Rectangle(193, 29, 1, 28);
							break;
						// This pairs with LEFT_TRIG_CENTRE as a mirror image. The origin and text
						// X values have their signs swapped (-60/60 against 60/-60), and the Y
						// values are the same.
						case ControllerButton.LEFT_TRIG_CENTRE2:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(60, 83);
							LocationForText = new Vector2(-60, -86);
							ReturnRect = new Rectangle(193, 0, 1, 28);
							break;
						case ControllerButton.PS_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(39, 104);
							LocationForText = new Vector2(-39, -108);
							ReturnRect = new Rectangle(191, 0, 1, 61);
							break;
						case ControllerButton.TOUCH_PAD_CENTRE:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(-38, 104);
							LocationForText = new Vector2(38, -108);
							ReturnRect = new Rectangle(189, 0, 1, 61);
							break;
						// The only entry with zero X values in origin and text, so its label is
						// centred straight above the pointer.
						case ControllerButton.TOUCHSCREEN_BUTTON:
							justification = TextJustification.Center;
							DrawOrigin = new Vector2(0, 71);
							LocationForText = new Vector2(0, -77);
							ReturnRect = new Rectangle(189, 63, 1, 30);
							break;
					}
					break;
			}
			// Runs for every call, including unmatched ones. An unmatched button still has
			// whatever LocationForText came in multiplied by the screen ratio.
			LocationForText = LocationForText * Sengine.ScreenRatioUpwardsMultiplier;
			return ReturnRect;
		}
	}

}
