/*
 * Keeps static Switch controller settings and queries. Most of the native calls here have empty
 * bodies or return fixed defaults: not connected, pad ID 0, an empty controller list, and
 * SwitchMode.None. InitializeNativeController only stores its options in static fields.
 * AssignControllerStatus is the one method that reads live input: it builds a status from the
 * framework's GamePad state for the given index. IsThisButtonHeld walks GetAllControllers, so its
 * result follows whatever that list holds.
 */
using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework.Input;
using GalvoVio.Input;
using Microsoft.Xna.Framework;
using GalvoVio.Input.Switch;

namespace GalvoVio.Input.Switch
{
	public class SwitchControllerConfig
	{
		/// <summary>
		/// Shared across the class; ClearAppletResult sets it back to None.
		/// </summary>
		public static AppletResultType appletResult = AppletResultType.None;

		static byte MaxNumberOfPlayers;
		static byte MinNumberOfPlayers;
		static bool KeepCurrentControllers;
		static bool SingleMode;
		static bool NoGapsInIndex;
		static bool ColourIdentify;
		static bool PermitDual;
		static bool ExplainText;
		public readonly static int numberOfSupportedJoycons = 8;

		/// <summary>
		/// Copies each option into its static field. The player counts are bytes, so they range
		/// from 0 to 255.
		/// </summary>
		public static void InitializeNativeController(byte _minPlayers, byte _maxPlayers, bool _keepCurrentControllers, bool _singleMode, bool _noGapsInIndex, bool _colourIdentify, bool _permitDual, bool _explainText)
		{
			MaxNumberOfPlayers = _maxPlayers;
			MinNumberOfPlayers = _minPlayers;
			KeepCurrentControllers = _keepCurrentControllers;
			SingleMode = _singleMode;
			NoGapsInIndex = _noGapsInIndex;
			ColourIdentify = _colourIdentify;
			PermitDual = _permitDual;
			ExplainText = _explainText;
		}
		// =============== Main Controller Functions ==============================
		public static bool ShouldThisControllerButtonBeColoured(ControllerButton controllerbutton)
		{
			// Only the four shoulder and trigger buttons and NoButtonController get coloured. The
			// Switch aliases L, R, ZL and ZR share those values, so they match too.
			if ((controllerbutton == ControllerButton.LB) ||
				(controllerbutton == ControllerButton.RB) ||
				(controllerbutton == ControllerButton.RT) ||
				(controllerbutton == ControllerButton.LT) ||
				(controllerbutton == ControllerButton.NoButtonController))
				return true;
			return false;
		}
		/// <summary>
		/// Counts the physical pieces: Handheld is the console plus two Joy-Cons (3), a pair is 2,
		/// and anything else is 1. The test uses ==, so a thisconfig that combines flags, e.g.
		/// Handheld | JoyconPair = 6, falls through to 1.
		/// </summary>
		public static int HowManyPiecesHasThisConfig(SwitchControllerStatus switchcontrollerstatus)
		{
			if (switchcontrollerstatus.thisconfig == SwitchConfig.Handheld)
				return 3;
			else if (switchcontrollerstatus.thisconfig == SwitchConfig.JoyconPair)
				return 2;
			return 1;
		}
		// ============= Stub Functions ==================
		public static void ActivateNativeControllerSelection() { }
		public static int GetSelectedNPadID() { return 0; }
		public static void DisposeControllerSelection() { }
		public static bool GetIsConnected(int ControllerIndex) { return false; }
		/// <summary>
		/// Returns a new status whatever the index. It has IsConnected false, ControllerIndex 0 and
		/// a held-button array of 30 entries, all false.
		/// </summary>
		public static SwitchControllerStatus GetOneController(int ControllerIndex)
		{
			SwitchControllerStatus b = new SwitchControllerStatus();
			return b;
		}
		public static List<SwitchControllerStatus> GetAllControllers()
		{
			List<SwitchControllerStatus> allcontrollers = new List<SwitchControllerStatus>();
			return allcontrollers;
		}
		/// <summary>
		/// Always reports a Pro Controller layout. Connection comes from GamePad.GetState, with the
		/// number cast to PlayerIndex, whose named values One to Four are 0 to 3.
		/// </summary>
		internal static SwitchControllerStatus AssignControllerStatus(int ControllerNum)
		{
			SwitchControllerStatus b = new SwitchControllerStatus();
			b.ControllerIndex = ControllerNum;
			b.thisconfig = SwitchConfig.ProController;
			b.IsConnected = GamePad.GetState((PlayerIndex)ControllerNum).IsConnected;
			return b;
		}
		/// <summary>
		/// Returns the ControllerIndex of each listed controller that has isAnyButtonPressed set,
		/// in list order. An empty controller list gives an empty result.
		/// </summary>
		public static List<int> IsThisButtonHeld() // Supply a list of Button Style Nums
		{
			List<int> ReturnList = new List<int>();
			List<SwitchControllerStatus> AllControllersStatus = SwitchControllerConfig.GetAllControllers();
			foreach (SwitchControllerStatus SCS in AllControllersStatus)
			{
				if (SCS.isAnyButtonPressed == true)
					ReturnList.Add(SCS.ControllerIndex);
			}
			return ReturnList;
		}
		public static void InitializeSwitchConsole(SwitchConfig supportedSwitchStyles, SwitchOrient supportedSwitchOrient, HandheldActivationType handheldActivateType) { }
		/// <summary>
		/// InitializeCustomSwitch sets this flag, and UpdateSwitchController checks it on each
		/// call.
		/// </summary>
		private static bool useOwnControllerApplet = false;
		public static void InitializeCustomSwitch(bool useOwnApplet) { useOwnControllerApplet = useOwnApplet; }
		public static void ClearAppletResult() { appletResult = AppletResultType.None; }
		public static SwitchMode GetSwitchMode()
		{
			SwitchMode switchmode = SwitchMode.None;
			return switchmode;
		}

		public static void UpdateSwitchController()
		{
			if (useOwnControllerApplet)
			{
			}
		}
		public static void MergeSingleJoyConsIntoOne() { }
		public static void UpdateForHandheldSwap() { }
		public static bool IsShowingNativeControllerSelection() { return false; }
		public static void SwapSwitchControllers(int firstControllerIndex, int secondControllerIndex) { }
		public static void SeperateDualControllers() { }
		public static void ChangeSwitchConfigs() { }
	}

}
