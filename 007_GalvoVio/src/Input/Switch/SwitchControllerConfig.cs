/*
 * Keeps controller settings in static state. InitializeNativeController stores player-count and
 * selection options. ShouldThisControllerButtonBeColoured and HowManyPiecesHasThisConfig answer
 * fixed lookups. AssignControllerStatus builds a status from the current GamePad state, and
 * IsThisButtonHeld filters the list from GetAllControllers down to the indices of pressed
 * controllers. SwitchControllerStatus holds one controller's connection, layout, indices, colour
 * bytes, button flags and stick positions.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GalvoVio.Input;

namespace GalvoVio.Input.Switch
{
    public class SwitchControllerConfig
    {
        /// <summary>
        /// This is shared by all callers, and ClearAppletResult sets it back to None.
        /// </summary>
        public static AppletResultType appletResult = AppletResultType.None;
        private static bool useOwnControllerApplet = false;
        public static readonly int numberOfSupportedJoycons = 8;
        private static byte MaxNumberOfPlayers;
        private static byte MinNumberOfPlayers;
        private static bool KeepCurrentControllers;
        private static bool SingleMode;
        private static bool NoGapsInIndex;
        private static bool ColourIdentify;
        private static bool PermitDual;
        private static bool ExplainText;


        /// <summary>
        /// Each call overwrites every stored option, and the values are kept as given, without
        /// range checks.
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

        /// <summary>
        /// Returns true only for LB, RB, RT, LT and NoButtonController; every other button gives
        /// false.
        /// </summary>
        public static bool ShouldThisControllerButtonBeColoured(ControllerButton controllerbutton)
        {
            if (controllerbutton == ControllerButton.LB
                || controllerbutton == ControllerButton.RB
                || controllerbutton == ControllerButton.RT
                || controllerbutton == ControllerButton.LT
                || controllerbutton == ControllerButton.NoButtonController)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handheld counts as 3 and JoyconPair as 2; any other config counts as 1.
        /// </summary>
        public static int HowManyPiecesHasThisConfig(SwitchControllerStatus switchcontrollerstatus)
        {
            if (switchcontrollerstatus.thisconfig == SwitchConfig.Handheld)
            {
                return 3;
            }
            else if (switchcontrollerstatus.thisconfig == SwitchConfig.JoyconPair)
            {
                return 2;
            }
            else
            {
                return 1;
            }                
        }

        public static void ActivateNativeControllerSelection()
        {

        }

        public static int GetSelectedNPadID()
        {

            return 0;
        }

        public static void DisposeControllerSelection()
        {

        }

        public static bool GetIsConnected(int ControllerIndex)
        {

            return false;
        }

        public static SwitchControllerStatus GetOneController(int ControllerIndex)
        {
            SwitchControllerStatus newstatus = new SwitchControllerStatus();
        
            return newstatus;
        }

        public static List<SwitchControllerStatus> GetAllControllers()
        {
            List<SwitchControllerStatus> returnList = new List<SwitchControllerStatus>();
            return returnList;
        }

        /// <summary>
        /// ControllerNum is cast straight to PlayerIndex, whose members One to Four have values 0
        /// to 3, so controller 0 reads PlayerIndex.One. The config is set to ProController whatever
        /// pad is attached.
        /// </summary>
        internal static SwitchControllerStatus AssignControllerStatus(int ControllerNum)
        {       
            SwitchControllerStatus newstatus = new SwitchControllerStatus();

            newstatus.ControllerIndex = ControllerNum;
            newstatus.thisconfig = SwitchConfig.ProController;
            // Connection is sampled once, at the moment of this call, and is not refreshed
            // afterwards.
            newstatus.IsConnected = GamePad.GetState((PlayerIndex)ControllerNum).IsConnected;            

            return newstatus;
        }

        /// <summary>
        /// Collects the ControllerIndex of each status whose isAnyButtonPressed is set, in list
        /// order. The result is a new list that may be empty but is never null.
        /// </summary>
        public static List<int> IsThisButtonHeld()
        {
            List<int> returnInts = new List<int>();

            List<SwitchControllerStatus> switchStatusList = GetAllControllers();

            foreach (SwitchControllerStatus switchstat in switchStatusList)
            {
                if (switchstat.isAnyButtonPressed)
                {
                    returnInts.Add(switchstat.ControllerIndex);
                }
            }
            
            return returnInts;
        }
        
        public static void InitializeSwitchConsole(SwitchConfig supportedSwitchStyles, SwitchOrient supportedSwitchOrient, HandheldActivationType handheldActivateType)
        {

        }

        /// <summary>
        /// Stores whether UpdateSwitchController takes its own-applet branch.
        /// </summary>
        public static void InitializeCustomSwitch(bool useOwnApplet)
        {
            useOwnControllerApplet = useOwnApplet;
        }

        public static void ClearAppletResult()
        {
            appletResult = AppletResultType.None;
        }

        public static SwitchMode GetSwitchMode()
        {
            SwitchMode returnSwitchMode = SwitchMode.None;
            return returnSwitchMode;
        }

        public static void UpdateSwitchController()
        {
 
            if (useOwnControllerApplet)
            {

            }
        }

        public static void MergeSingleJoyConsIntoOne()
        {
        }

        public static void UpdateForHandheldSwap()
        {
            
        }

        public static void SetDoNotOverwriteHandheld(bool DoNotOverwrite = true)
        {
            
        }

        public static bool IsShowingNativeControllerSelection()
        {

            return false;
        }
        
        public static void SwapSwitchControllers(int firstControllerIndex, int secondControllerIndex)
        {

        }

        public static void SeperateDualControllers()
        {

        }

        public static void ChangeSwitchConfigs()
        {

        }
    }

    public class SwitchControllerStatus
    {
        public bool IsConnected = false;
        public SwitchOrient thisOrient;
        public SwitchConfig thisconfig;
        public SwitchID thisID;
        public int PlayerIndex = 0; //player in session
        public int ControllerIndex = 0; //location in slot order
        public byte LedIndex = 0;

        public byte firstMainR = 0;
        public byte firstMainG = 0;
        public byte firstMainB = 0;
        public byte firstMainA = 0;

        public byte secondMainR = 0;
        public byte secondMainG = 0;
        public byte secondMainB = 0;
        public byte secondMainA = 0;

        public byte firstSubR = 0; //for double colors
        public byte firstSubG = 0;
        public byte firstSubB = 0;
        public byte firstSubA = 0;

        public byte secondSubR = 0; //for double colors
        public byte secondSubG = 0;
        public byte secondSubB = 0;
        public byte secondSubA = 0;

        public bool isAnyButtonPressed = false;
        /// <summary>
        /// The array has a fixed length of 30 with every flag false at the start; an index of 30 or
        /// more throws.
        /// </summary>
        public bool[] switchButtonTypeHeld = new bool[30];
        
        public Vector2 LeftAxisPos = new Vector2();
        public Vector2 RightAxisPos = new Vector2();
        
        public void UpdateSwitchState(int ControllerNum)
        {

        }
        /// <summary>
        /// buttonHeld is set to false first, so the !buttonHeld test always passes and buttonHeld
        /// ends equal to buttonState: true in gives true, and false gives false. The
        /// non-short-circuit &amp; evaluates both sides, which changes nothing here.
        /// </summary>
        public void UpdateButtonPressed(ref bool buttonHeld, bool buttonState)
        {
            buttonHeld = false;
            if (!buttonHeld & buttonState)
            {
                buttonHeld = true;
            }
        }
    }
}
