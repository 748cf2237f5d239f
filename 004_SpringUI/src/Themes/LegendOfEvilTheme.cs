/*
 * Writes a dark red and black theme straight into the CurrentTheme and ColourData fields, one
 * field at a time.
 */
using Microsoft.Xna.Framework;


namespace Spring.UI.Themes
{
	public class LegendOfEvilTheme
	{
		internal static void SetLegendOfEvilTheme()
		{
			CurrentTheme.RenderTextInCaps = false;
			CurrentTheme.ButtonStyle = UIButtonStyle.SIMPLEOUTLINE;
			CurrentTheme.LineWidth = 3f;

			//default of almost all :
			ColourData.TextColour = Vector3.Zero;

			//Panel Colours
			ColourData.PanelHeaderColour = Vector3.Zero;
			ColourData.PanelHeaderTextColour = Vector3.One;
			// Channels are given on a 0 to 255 scale and divided down, so 115/255 gives about 0.45
			// red.
			ColourData.PanelColour = new Vector3 (115.0f, 30.0f, 35.0f) / 255f;
			ColourData.ButtonColour = Vector3.Zero;
			ColourData.ButtonHighlightColour = Vector3.Zero;
			ColourData.ButtonTextColour = Vector3.One;
			ColourData.BottomBarColour = Vector3.Zero;
			ColourData.PopupFrameColour = new Vector3 (44f, 44f, 44f) / 255f;
			ColourData.PopupTextColour = Vector3.One;
			// A single-value Vector3 sets all three channels, giving a grey of 70/255, about 0.27.
			ColourData.SocialLoginCategoryHeaderColour = new Vector3 (70f) / 255f;
			ColourData.ButtonFrameOutlineColour = Vector3.One;
		}
	}
}
