using System;

namespace GalvoVio
{
	/// <summary>
	/// Flag values; ALL is 255, which sets every bit including unused ones.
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
		/// <summary>
		/// Sizes per-button arrays; values after Count fall outside such arrays.
		/// </summary>
		Count,
		Hold,
		LeftStick_DiagramOnly,
		RightStick_DiagramOnly,
		Playstation_Touchpad
	}

	public enum ControllerType
	{
		NintendoSwitch,
		Xbone,
		PS,
		Count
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
		None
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
		/// <summary>
		/// None is last, so its value equals the number of links.
		/// </summary>
		None
	}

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
		/// <summary>
		/// Count is nine, one for each slice.
		/// </summary>
		BotttomRight,
		Count
	}

	public enum PlatformName
	{
		iOS,
		Android,
		Steam,
		Switch,
		/// <summary>
		/// Count sits before None and WINDOWS_DevelopmentBuild, which are outside the counted
		/// range.
		/// </summary>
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
