/*
 * Applies a theme with a crimson panel, yellow buttons and gold outlines, then builds the table
 * colours. Text is set to black through QuickSetAllTextColour, and four text fields are then
 * overridden with orange.
 */
using Microsoft.Xna.Framework;
using Spring.UI.Colour;


namespace Spring.UI.Themes
{
	public class TinyDecksAndDungeonsTheme
	{
		internal static void SetTinyDecksAndDungeonTheme()
		{
			CurrentTheme.RenderTextInCaps = false;
			CurrentTheme.ButtonStyle = UIButtonStyle.SIMPLEOUTLINE;
			CurrentTheme.LineWidth = 3f;

			// All channels are given out of 255, and ZEROBLACK works out to Vector3.Zero.
			Vector3 ZEROBLACK = new Vector3 (0f, 0f, 0f) / 255f;
			Vector3 Yellow_TDDNameColour = new Vector3 (240f, 220f, 3f) / 255f;
			Vector3 GoldColourOutline = new Vector3 (157f, 122f, 2f) / 255f;
			Vector3 TDDpanelColour = new Vector3 (157f, 25f, 59f) / 255f;

			Vector3 TDDTextColour = new Vector3 (255f, 185f, 0f) / 255f;
			Vector3 TableColour = new Vector3 (72f, 72f, 72f) / 255f;
			Vector3 PrisonPlanetSocialLoginCatHeader = new Vector3 (117f, 117f, 117f) / 255f;
			Vector3 DecksAndDungeonsBlue = new Vector3 (146f, 168f, 202f) / 255f;
			Vector3 DecksAndDungeonsBlueDark = new Vector3 (61f, 90f, 135f) / 255f;
			Vector3 DecksAndDungeonsGreen = new Vector3 (61f, 135f, 62f) / 255f;
			Vector3 DecksAndDungeonsPurple = new Vector3 (136f, 95f, 197f) / 255f;
			Vector3 DecksAndDungeonsPurpleLight = new Vector3 (163f, 131f, 210f) / 255f;

			//default of almost all :
			ColourData.QuickSetAllTextColour (ZEROBLACK);

			//TDDTextColours
			ColourData.PanelHeaderTextColour = TDDTextColour;
			// These assignments come after QuickSetAllTextColour, so these fields keep
			// TDDTextColour whichever fields that call covers.
			ColourData.PopupTextColour = TDDTextColour;
			ColourData.TextColour = TDDTextColour;
			ColourData.FriendCodeTextColour = TDDTextColour;

			//Panel Colours
			ColourData.PanelHeaderColour = ZEROBLACK;
			ColourData.PanelColour = TDDpanelColour;
			ColourData.ButtonColour = Yellow_TDDNameColour;
			// The highlight is black, set against the yellow button colour of 240, 220, 3.
			ColourData.ButtonHighlightColour = ZEROBLACK;
			ColourData.BottomBarColour = ZEROBLACK;
			ColourData.PopupFrameColour = TDDpanelColour;
			ColourData.SocialLoginCategoryHeaderColour = TableColour;
			ColourData.ButtonFrameOutlineColour = GoldColourOutline;

			// Each run builds a new TableColourData from the gold outline and the 72/255 grey
			// table colour, replacing the earlier one.
			ColourData.TableColourData = new TableColourData (GoldColourOutline, TableColour, Vector3.One, Vector3.One, 1f, 0.1f);
		}
	}
}
