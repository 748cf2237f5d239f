/*
 * Applies a single-blue theme with nine-slice buttons. LineWidth is not set here, so it keeps
 * whatever value it had.
 */
using Microsoft.Xna.Framework;


namespace Spring.UI.Themes
{
    class TDD2Theme
    {
        internal static void SetTDD2Theme()
        {
            //Blue Theme
            CurrentTheme.ButtonStyle = UIButtonStyle.NINE_SLICE;
            CurrentTheme.RenderTextInCaps = false;
            Vector3 BLUE = new Vector3(20f, 24f, 194f) / 255f;
            ColourData.PopupFrameColour = BLUE;
            ColourData.PanelHeaderColour = BLUE;
            ColourData.PanelColour = BLUE;
            ColourData.BottomBarColour = BLUE;
            ColourData.ButtonColour = BLUE;
            // Each channel moves halfway to white, so the blue channel 20/255, about 0.08, becomes
            // about 0.54. The line reads ButtonColour, so it must follow that assignment.
            ColourData.ButtonHighlightColour = new Vector3(1 - ((1 - ColourData.ButtonColour.X) * 0.5f), 1 - ((1 - ColourData.ButtonColour.Y) * 0.5f), 1 - ((1 - ColourData.ButtonColour.Z) * 0.5f));
            ColourData.SocialLoginCategoryHeaderColour = new Vector3(0.3f, 0.3f, 0.3f);
            ColourData.QuickSetAllTextColour(Vector3.One);
            ColourData.ButtonFrameOutlineColour = new Vector3(1f, 0.8f, 0f);
        }
    }
}
