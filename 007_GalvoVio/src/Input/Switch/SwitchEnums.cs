/*
 * Enums for Switch input: applet results, handheld activation, controller layouts as bit flags,
 * pad IDs, console mode and Joy-Con orientation.
 */
using System;

namespace GalvoVio.Input.Switch
{
	public enum AppletResultType
	{
		None,
		Success,
		Canceled
	}

	public enum HandheldActivationType
	{
		Single,
		Dual
	}

	/// <summary>
	/// Each layout is a separate bit, so several can be combined, e.g. ProController | Handheld =
	/// 3. The aliases reuse the same bits.
	/// </summary>
	[Flags]
	public enum SwitchConfig
	{
		ProController = 1,
		Handheld = 2,
		JoyconPair = 4,
		JoyconLeft = 8,
		JoyconRight = 16,
		NintendoSwitch_Docked = 32,
		// Names the controller prompts use for the same layouts.
		JoyCon_Left = JoyconLeft,
		HoldingLeftJoyconOnly = JoyconLeft,
		JoyCon_Right = JoyconRight,
		JoyCon_Both_Combined_Horizontal = JoyconPair,
		DualJoycon = JoyconPair,
		NintendoSwitch_Handheld = Handheld
	}

	/// <summary>
	/// No1 to No8 are 0 to 7. Count is 9, the number of named pads, but Handheld's value of 32 lies
	/// outside 0 to Count.
	/// </summary>
	public enum SwitchID
	{
		No1 = 0,
		No2 = 1,
		No3 = 2,
		No4 = 3,
		No5 = 4,
		No6 = 5,
		No7 = 6,
		No8 = 7,
		Handheld = 32,
		Count = 9
	}

	public enum SwitchMode
	{
		None,
		Handheld,
		Console
	}

	public enum SwitchOrient
	{
		JoyconVertical,
		JoyConHorizontal,
		Sideways = JoyConHorizontal
	}
}
