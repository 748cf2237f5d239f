/*
 * Init turns caps off, picks the plain SIMPLE button style and sets a black and white default
 * palette. Any theme setter called later overwrites the same fields.
 */
namespace Spring.UI.Themes
{
	class ThemeManager
	{
		internal static void Init()
		{
			CurrentTheme.RenderTextInCaps = false;
			CurrentTheme.ButtonStyle = UIButtonStyle.SIMPLE;

			SetColoursToDefault ();
		}

		/// <summary>
		/// Sets white panels with black headers, buttons and bars. LineWidth, the outline colour
		/// and the social header colour are left unchanged.
		/// </summary>
		static void SetColoursToDefault()
		{
			ColourData.TextColour = Microsoft.Xna.Framework.Vector3.Zero;

			//Panel Colours
			ColourData.PanelHeaderColour = Microsoft.Xna.Framework.Vector3.Zero;
			ColourData.PanelHeaderTextColour = Microsoft.Xna.Framework.Vector3.One;
			ColourData.PanelColour = Microsoft.Xna.Framework.Vector3.One;
			ColourData.ButtonColour = Microsoft.Xna.Framework.Vector3.Zero;
			ColourData.ButtonHighlightColour = Microsoft.Xna.Framework.Vector3.Zero;
			ColourData.ButtonTextColour = Microsoft.Xna.Framework.Vector3.One;
			ColourData.BottomBarColour = Microsoft.Xna.Framework.Vector3.Zero;
			ColourData.PopupFrameColour = Microsoft.Xna.Framework.Vector3.Zero;
			ColourData.PopupTextColour = Microsoft.Xna.Framework.Vector3.One;
		}

		internal static void SetPresetTheme(UITheme UItheme, bool renderTextInCaps = false)
		{
		}
	}

}
