using System.Collections.Generic;

namespace Spring.UI
{
	/// <summary>
	/// The buttons a game offers on the main panel, in the order it lists them.
	/// </summary>
	public enum SpringUI_Category
	{
		FRIENDS,
		ADD_FRIENDS,
		CLAN,
	}

	/// <summary>
	/// The pages of the sub panel. COUNT is last and means no page.
	/// </summary>
	public enum SubPanelState
	{
		FRIENDS_LIST,
		ADD_FRIENDS_LIST,
		CLAN,
		LINKED_GAME,
		COUNT
	}

	/// <summary>
	/// Indexes SpringUI_Main.Paddings, in the order SetUpSpringUI fills it.
	/// </summary>
	public enum Padding
	{
		TopPadding,
		BottomPadding,
		LeftPadding,
		RightPadding
	}

	/// <summary>
	/// What SetUpSpringUI was given.
	/// </summary>
	internal class SpringUI_Info
	{
		internal static List<SpringUI_Category> AvailableButtonsList = new List<SpringUI_Category>();
		internal static bool PanelsWillLerpOn_OnStart;
		internal static bool PanelsWillLerpOffOnExit;
		internal static bool UseAldezoServerCloudSave;
	}

	/// <summary>
	/// The sheet and font the overlay draws with. WhitePixelRect and BlueTick are cells of the
	/// sheet; both start on the white pixel at (0,0), so a sheet holding only that pixel is enough.
	/// </summary>
	public class AssetContainer
	{
		public static Microsoft.Xna.Framework.Graphics.Texture2D SocialSprite;
		public static GalvoVio.SpringFont Font;
		public static Microsoft.Xna.Framework.Rectangle WhitePixelRect = new Microsoft.Xna.Framework.Rectangle(0, 0, 1, 1);
		public static Microsoft.Xna.Framework.Rectangle BlueTick = new Microsoft.Xna.Framework.Rectangle(0, 0, 1, 1);
	}

	public class FlagSettings
	{
		/// <summary>
		/// In landscape both panels show, so a game may drop the sub panel's back button.
		/// </summary>
		public static bool RemoveSubPanelBackButtonIfLandScape;
	}
}
