/*
 * Applies a dark blue theme: white text through QuickSetAllTextColour, then panel, button, bar and
 * popup colours, with cyan for the button highlight and the outline.
 */
using Microsoft.Xna.Framework;



namespace Spring.UI.Themes
{
	class TDD1Theme
	{
		internal static void SetTDD1Theme()
		{
			//Dark Blue Theme
			CurrentTheme.RenderTextInCaps = false;
			CurrentTheme.ButtonStyle = UIButtonStyle.SIMPLEOUTLINE;
			CurrentTheme.LineWidth = 3f;
			// These two are written as 0 to 1 fractions rather than divided by 255; 0.7764706 is
			// 198/255.
			Vector3 CyanColour = new Vector3 (0.0f, 0.7764706f, 1.0f);
			Vector3 DarkBlue = new Vector3 (0.1764706f, 0.1764706f, 0.5411765f);
			Vector3 TDDButtonColour = new Vector3 (59f, 86f, 125f) / 255f;
			Vector3 TDDPanelColour = new Vector3 (12f, 39f, 76f) / 255f;
			Vector3 TDDPanelHeaderColour = new Vector3 (8f, 25f, 49f) / 255f;
			//default of almost all :
			ColourData.QuickSetAllTextColour (Vector3.One);

			//Panel Colours
			ColourData.PanelHeaderColour = TDDPanelHeaderColour;
			ColourData.PanelHeaderTextColour = Vector3.One;
			ColourData.PanelColour = TDDPanelColour;
			ColourData.ButtonColour = TDDButtonColour;
			ColourData.ButtonHighlightColour = CyanColour;
			ColourData.BottomBarColour = Vector3.Zero;
			// The popup frame reuses the panel colour, and the social header reuses the button
			// colour.
			ColourData.PopupFrameColour = TDDPanelColour;
			ColourData.SocialLoginCategoryHeaderColour = TDDButtonColour;
			ColourData.ButtonFrameOutlineColour = CyanColour;
		}
	}
}
