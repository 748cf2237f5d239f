/*
 * Maps an Xbox button, a pressed state and a ButtonStyle to a rectangle on a button sprite sheet.
 * Face buttons and shoulders have pressed cells. Triggers have pressed cells only in SuperSmall.
 * D-pad cells ignore the style. Anything without a case gets an empty rectangle.
 */
using Microsoft.Xna.Framework;
using GalvoVio;

namespace TRC_Helper.ControllerUI.ButtonData
{
	class Xbox_ButtonData
	{
		/// <summary>
		/// Every path returns straight from inside the switch. Any style other than SuperSmall and
		/// Large_FlatShaded, including SuperLarge and SimpleNonPixel, falls to the else branches.
		/// For face buttons those give the same cells as SuperSmall.
		/// </summary>
		public static Rectangle GetXboxButtonRect(bool IsPressed, ControllerButton Button, ButtonStyle buttonstyle)
		{
			switch (Button)
			{
				case ControllerButton.A_Button:
					// Face-button small cells are 10×10 in one row. The unpressed X values are B
					// 176, Y 187, X 198 and A 209, a step of 11. Each pressed cell is 44 further
					// right, for example A goes from 209 to 253.
					if (buttonstyle == ButtonStyle.SuperSmall)
					{if (IsPressed)
						{
							return new Rectangle(253, 0, 10, 10);
						}
						else
						{
							return new Rectangle(209, 0, 10, 10);
						}
					}
					else if (buttonstyle == ButtonStyle.Large_FlatShaded)
					{
						// Large_FlatShaded face cells are 64×64 and do not depend on IsPressed.
						// For example, X_Button with this style always gives (427, 0, 64, 64).
						return new Rectangle(622, 0, 64, 64);
					}
					else
					{
					if (IsPressed)
					{
						return new Rectangle(253, 0, 10, 10);
					}
					else
					{
						return new Rectangle(209, 0, 10, 10);
					}
				}
			case ControllerButton.B_Button:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{if (IsPressed)
						{
							return new Rectangle(220, 0, 10, 10);
						}
						else
						{
							return new Rectangle(176, 0, 10, 10);
						}
					}
					else if (buttonstyle == ButtonStyle.Large_FlatShaded)
					{
						return new Rectangle(557, 0, 64, 64);
					}
					else
					{
					if (IsPressed)
					{
						return new Rectangle(220, 0, 10, 10);
					}
					else
					{
						return new Rectangle(176, 0, 10, 10);
					}
				}
			case ControllerButton.X_Button:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{if (IsPressed)
						{
							return new Rectangle(242, 0, 10, 10);
						}
						else
						{
							return new Rectangle(198, 0, 10, 10);
						}
					}
					else if (buttonstyle == ButtonStyle.Large_FlatShaded)
					{
						return new Rectangle(427, 0, 64, 64);
					}
					else
					{
					if (IsPressed)
					{
						return new Rectangle(242, 0, 10, 10);
					}
					else
					{
						return new Rectangle(198, 0, 10, 10);
					}
				}
			case ControllerButton.Y_Button:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{if (IsPressed)
						{
							return new Rectangle(231, 0, 10, 10);
						}
						else
						{
							return new Rectangle(187, 0, 10, 10);
						}
					}
					else if (buttonstyle == ButtonStyle.Large_FlatShaded)
					{
						return new Rectangle(492, 0, 64, 64);
					}
					else
					{
					if (IsPressed)
					{
						return new Rectangle(231, 0, 10, 10);
					}
					else
					{
						return new Rectangle(187, 0, 10, 10);
					}
				}
			// SuperSmall shoulders use one 13×13 cell whatever the pressed state. Other styles use
			// 64×32 cells, with the unpressed one at y = 333 and the pressed one at y = 366.
			case ControllerButton.LSHOULDER_BUTTON:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(352, 0, 13, 13);
					}
					else
					if (IsPressed)
					{
						return new Rectangle(0, 366, 64, 32);
					}
					else
					{
						return new Rectangle(0, 333, 64, 32);
				}
			case ControllerButton.RSHOULDER_BUTTON:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(366, 0, 13, 13);
					}
					else
					if (IsPressed)
					{
						return new Rectangle(65, 366, 64, 32);
					}
					else
					{
						return new Rectangle(65, 333, 64, 32);
				}
				// Only SuperSmall tells pressed triggers apart. The pressed cell is 28 further
				// right (260 to 288, and 274 to 302 for the right trigger). Every other style
				// returns the unpressed cell.
				case ControllerButton.LEFT_TRIG:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						if (IsPressed)
						{
							return new Rectangle(288, 152, 13, 10);
						}
						else
						{
							return new Rectangle(260, 152, 13, 10);
						}
					}
					else
					{
					return new Rectangle(260, 152, 13, 10);
				}
				case ControllerButton.RIGHT_TRIG:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						if (IsPressed)
						{
							return new Rectangle(302, 152, 13, 10);
						}
						else
						{
							return new Rectangle(274, 152, 13, 10);
						}
					}
					else
					{
					return new Rectangle(274, 152, 13, 10);
				}
				// The D-pad ignores buttonstyle. Pressed up and pressed down both return the cell
				// at (947, 2), which is also the DPAD_LEFT_RIGHT cell. Unpressed up and down have
				// their own cells at y = 196 and y = 149.
				case ControllerButton.DPAD_UP:
					if (IsPressed)
					{
						return new Rectangle(947, 2, 61, 46);
					}
					else
					{
						return new Rectangle(711, 196, 61, 46);
					}
				case ControllerButton.DPAD_DOWN:
					if (IsPressed)
					{
						return new Rectangle(947, 2, 61, 46);
					}
					else
					{
						return new Rectangle(711, 149, 61, 46);
					}
				case ControllerButton.DPAD_LEFT_RIGHT:
						return new Rectangle(947, 2, 61, 46);
				// Left-stick movement ignores IsPressed. The five cells are 13×13, 14 apart in the
				// order up, down, left, right, centre. SuperSmall starts at x = 70, and other
				// styles start 70 earlier at x = 0.
				case ControllerButton.LEFT_STICK_MOVEMENT_UP:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(70, 11, 13, 13);
					}
					else
					{
					return new Rectangle(0, 11, 13, 13);
				}
				case ControllerButton.LEFT_STICK_MOVEMENT_DOWN:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(84, 11, 13, 13);
					}
					else
					{
					return new Rectangle(14, 11, 13, 13);
				}
				case ControllerButton.LEFT_STICK_MOVEMENT_LEFT:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(98, 11, 13, 13);
					}
					else
					{
					return new Rectangle(28, 11, 13, 13);
				}
				case ControllerButton.LEFT_STICK_MOVEMENT_RIGHT:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(112, 11, 13, 13);
					}
					else
					{
					return new Rectangle(42, 11, 13, 13);
				}
				case ControllerButton.LEFT_STICK_MOVEMENT_CENTRE:
					if (buttonstyle == ButtonStyle.SuperSmall)
					{
						return new Rectangle(126, 11, 13, 13);
					}
					else
					{
					return new Rectangle(56, 11, 13, 13);
				}
				// Unlisted buttons get a 0×0 rectangle instead of an exception.
				default:
					return new Rectangle(0, 0, 0, 0);
			}
		}
	}
}
