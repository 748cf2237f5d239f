/*
 * Holds global style settings that each theme setter overwrites; LineWidth starts at 3.
 */
namespace Spring.UI.Themes
{
	public class CurrentTheme
	{
		public static bool RenderTextInCaps;

		public static float LineWidth = 3f;

		public static UIButtonStyle ButtonStyle;
	}
}
