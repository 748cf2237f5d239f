/*
 * Holds the overlay's colours as static fields; the buttons, panels and keyboard shown read them
 * each time they draw, so a change appears on the next frame.
 */
using Microsoft.Xna.Framework;
using Spring.UI.Colour;

namespace Spring.UI
{
	/// <summary>
	/// The overlay's colours, 0 to 1 a channel. ThemeManager.Init sets the defaults and a theme
	/// overwrites them.
	/// </summary>
	public class ColourData
	{
		/// <summary>
		/// Fields without an initializer start at Vector3.Zero, which is black.
		/// </summary>
		public static Vector3 TextColour;
		public static Vector3 PanelHeaderColour;
		public static Vector3 PanelHeaderTextColour = Vector3.One;
		public static Vector3 PanelColour = Vector3.One;
		public static Vector3 ButtonColour;
		public static Vector3 ButtonHighlightColour;
		public static Vector3 ButtonTextColour = Vector3.One;
		public static Vector3 BottomBarColour;
		public static Vector3 PopupFrameColour;
		public static Vector3 PopupTextColour = Vector3.One;
		public static Vector3 SocialLoginCategoryHeaderColour = new Vector3(0.3f);
		public static Vector3 ButtonFrameOutlineColour = Vector3.One;
		public static Vector3 FriendCodeTextColour;

		/// <summary>
		/// Black outline and text, white title, cells at 0.85 grey; odd rows lerp 0.1 toward white,
		/// giving 0.865.
		/// </summary>
		public static TableColourData TableColourData = new TableColourData(Vector3.Zero, new Vector3(0.85f), Vector3.Zero, Vector3.One, 1f, 0.1f);

		/// <summary>
		/// Every text colour at once.
		/// </summary>
		public static void QuickSetAllTextColour(Vector3 colour)
		{
			// The table's text colours and SocialLoginCategoryHeaderColour are not changed here.
			TextColour = colour;
			PanelHeaderTextColour = colour;
			ButtonTextColour = colour;
			PopupTextColour = colour;
			FriendCodeTextColour = colour;
		}
	}
}
