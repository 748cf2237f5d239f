/*
 * Applies a theme by first setting the text colours through QuickSetAllTextColour, then assigning
 * panel, button, bar and popup colours from six local colours.
 */
using Microsoft.Xna.Framework;


namespace Spring.UI.Themes
{
	public class PrisonPlanetTheme
	{
		internal static void SetPrisonPlanetTheme()
		{
			CurrentTheme.RenderTextInCaps = false;
			CurrentTheme.ButtonStyle = UIButtonStyle.SIMPLEOUTLINE;
			CurrentTheme.LineWidth = 3f;

			// This pale yellow, used for the text, is also used for the button highlight and the
			// frame outline.
			Vector3 PrisonPlanetTextPanelInputAndBg = new Vector3 (255f, 252f, 132f) / 255f;
			Vector3 PrisonPlanetDarkBlue = new Vector3 (10f, 38f, 70f) / 255f;
			// Zero divided by 255 is still zero, so this is plain black.
			Vector3 PrisonPlanetBlack = new Vector3 (0f, 0f, 0f) / 255f;
			Vector3 PrisonPlanetRed = new Vector3 (107f, 13f, 55f) / 255f;
			Vector3 PrisonPlanetPurple = new Vector3 (50f, 2f, 50f) / 255f;
			Vector3 PrisonPlanetSocialLoginCatHeader = new Vector3 (11f, 42f, 78f) / 255f;

			//default of almost all :
			ColourData.QuickSetAllTextColour (PrisonPlanetTextPanelInputAndBg);


			//Panel Colours
			ColourData.PanelHeaderColour = PrisonPlanetDarkBlue;
			// The same red fills the panels and the popup frame.
			ColourData.PanelColour = PrisonPlanetRed;
			ColourData.ButtonColour = PrisonPlanetDarkBlue;
			ColourData.ButtonHighlightColour = PrisonPlanetTextPanelInputAndBg;
			ColourData.BottomBarColour = PrisonPlanetBlack;
			ColourData.PopupFrameColour = PrisonPlanetRed;
			ColourData.SocialLoginCategoryHeaderColour = PrisonPlanetSocialLoginCatHeader;
			ColourData.ButtonFrameOutlineColour = PrisonPlanetTextPanelInputAndBg;
		}
	}
}
