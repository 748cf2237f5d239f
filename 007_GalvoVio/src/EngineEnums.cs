/*
 * Collects shared enums for character sets, controller buttons and pads, date formats, draw
 * origins, link targets, nine-slice parts, platforms, and curve and wave shapes. Several enums add
 * alias members that reuse an earlier member's value, so the two names compare equal and
 * converting the value back to a name may give either one. A Count member holds the number of
 * entries declared before it. Members declared after Count fall outside that range and can't index
 * an array sized by Count.
 */
using System;

namespace GalvoVio
{
	/// <summary>
	/// Each set is its own bit, so sets can be combined, e.g. English | CJK = 3. ALL sets all eight
	/// bits, including bits that no member names.
	/// </summary>
	[Flags]
	public enum CharSet : byte
	{
		English = 1,
		CJK = 2,
		Hiragana = 4,
		ExtendedLatin = 8,
		Russian = 16,
		ALL = 255
	}

	/// <summary>
	/// Count is 30 and closes the block from XboxA to FullController_RBumper.
	/// SwitchControllerStatus sizes its held-button array by Count, so Hold and every later member
	/// can't index it.
	/// </summary>
	public enum ControllerButton
	{
		XboxA,
		XboxB,
		XboxX,
		XboxY,
		RB,
		LB,
		RT,
		LT,
		Start,
		Back,
		DpadNeutral,
		DpadUp,
		DpadRight,
		DpadDown,
		DPadLeft,
		StickMovement,
		DpadMovement,
		None,
		SwitchLeftSL_Bumper,
		SwitchLeftSR_Bumper,
		SwitchRightSL_Bumper,
		SwitchRightSR_Bumper,
		Switch_Quad_TopOn,
		Switch_Quad_RightOn,
		Switch_Quad_DownOn,
		Switch_Quad_LeftOn,
		Switch_Quad_NothingOn,
		NoButtonController,
		FullController_Lbumper,
		FullController_RBumper,
		Count,
		Hold,
		LeftStick_DiagramOnly,
		RightStick_DiagramOnly,
		Playstation_Touchpad,
		// Names used by the per-controller button data and the controller map, all after Count.
		// The Switch shoulder names are the same buttons as the Xbox ones.
		L = LB,
		R = RB,
		ZL = LT,
		ZR = RT,
		/// <summary>
		/// The second block starts at 35, one past Playstation_Touchpad, so these names don't share
		/// a value with any earlier button. Only L, R, ZL and ZR are aliases.
		/// </summary>
		A = Playstation_Touchpad + 1,
		B,
		X,
		Y,
		L1,
		L2,
		R1,
		R2,
		Plus,
		Minus,
		d_up,
		d_down,
		d_left,
		d_right,
		d_centre,
		StickUp,
		StickDown,
		StickLeft,
		StickRight,
		StickPress,
		SystemButton,
		knob_clockwise,
		knob_cclockwise,
		A_Button,
		B_Button,
		X_Button,
		Y_Button,
		DPAD_UP,
		DPAD_DOWN,
		DPAD_LEFT_RIGHT,
		LSHOULDER_BUTTON,
		RSHOULDER_BUTTON,
		LEFT_TRIG,
		RIGHT_TRIG,
		LEFT_STICK_MOVEMENT_CENTRE,
		LEFT_STICK_MOVEMENT_UP,
		LEFT_STICK_MOVEMENT_DOWN,
		LEFT_STICK_MOVEMENT_LEFT,
		LEFT_STICK_MOVEMENT_RIGHT,
		A_BUTTON,
		B_BUTTON,
		X_BUTTON,
		O_BUTTON,
		SQUARE_BUTTON,
		TRIANGLE_BUTTON,
		BACK_BUTTON,
		START_BUTTON,
		SELECT_BUTTON,
		GUIDE_BUTTON,
		HOME_BUTTON,
		CAPTURE_BUTTON,
		PS_BUTTON,
		DPAD_LEFT,
		DPAD_RIGHT,
		POV_HAT_CENTRE,
		LSHOULDER_BUTTON_CENTRE,
		RSHOULDER_BUTTON_CENTRE,
		LEFT_TRIG_CENTRE,
		LEFT_TRIG_CENTRE2,
		RIGHT_TRIG_CENTRE,
		LSTICK_BUTTON_CENTRE,
		RSTICK_BUTTON_CENTRE,
		TOUCH_PAD_CENTRE,
		TOUCHSCREEN_BUTTON,
		Left_Shoulder,
		Right_Shoulder,
		NULL
	}

	/// <summary>
	/// Count is 3 and covers the three pads before it; X360 is 4 and lies outside that range. The
	/// aliases below make Switch, Xbox and XBox equal to their main names.
	/// </summary>
	public enum ControllerType
	{
		NintendoSwitch,
		Xbone,
		PS,
		Count,
		X360,
		// Other names the controller code uses for the same pads.
		Switch = NintendoSwitch,
		PlayStation4 = PS,
		Xbox = Xbone,
		XBox = Xbone,
		Xbox360 = X360
	}

	public enum DateTimeDisplay
	{
		Numeric_6_15_2008,
		Day_Sunday_June_15_2008,
		Day2_Sunday_June_15_2008_hourmin_PM,
		Day2_Sunday_June_15_2008_hourminsec_PM,
		Numeric_PlusTime,
		Numneric_PlusTimeAndSeconds
	}

	/// <summary>
	/// TOP_CENTRE is an alias with the same value as CentreTop, which is 3.
	/// </summary>
	public enum DrawOriginPosition
	{
		CenterRight,
		CentreBottom,
		CentreLeft,
		CentreTop,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Centre,
		None,
		TOP_CENTRE = CentreTop
	}

	public enum ExternalLinks
	{
		AldezoWebsite,
		MoreGames,
		HiraganaPixelParty,
		Nuclien,
		SpaceLift,
		AtomicTestPilot,
		NuclienRush,
		MiniSpaceWar,
		TinyDiceDungeon,
		TheLastVikings,
		KongregateGames,
		AldezoFacebookInNativeApp,
		AldezoFacebook,
		Selvanex,
		CampaignClicker,
		DesertIslandFishing,
		PrisonPlanet,
		TinyDecksAndDungeons,
		None,
		// Names the social overlay uses for the same links.
		LINK_TO_WEBSITE = AldezoWebsite,
		LITV_FACEBOOK_PAGE = TheLastVikings,
		CAMPAIGN_CLICKER_FACEBOOK_PAGE = CampaignClicker,
		DESERT_ISLAND_FACEBOOK_PAGE = DesertIslandFishing,
		FL_TCG_FACEBOOK_PAGE = TinyDiceDungeon
	}

	/// <summary>
	/// The nine parts are in row order across a 3 by 3 grid, so the index is row * 3 + column. For
	/// example, Right is row 1, column 2, which gives 5. Count is 9.
	/// </summary>
	internal enum NineSlices
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		BottomMiddle,
		BotttomRight,
		Count
	}

	/// <summary>
	/// Count is 4 and counts iOS to Switch; None and WINDOWS_DevelopmentBuild come after it.
	/// </summary>
	public enum PlatformName
	{
		iOS,
		Android,
		Steam,
		Switch,
		Count,
		None,
		WINDOWS_DevelopmentBuild
	}

	public enum SinCurveType
	{
		EaseIn,
		EaseOut,
		EaseInAndOut,
		Special_ZeroOneZero,
		Linear_NoCurve,
		Linear_WithEaseOutQuarter,
		SmoothCurve
	}

	public enum WaveShape
	{
		Sin_AllSmooth,
		Sin_PeakSmoothOnly,
		Triangle,
		Triangle_WthEaseInandOut
	}
}
