/*
 * Describes one step of an on-screen controller prompt animation. A step is either a button, shown
 * as a single frame held for a given time, or a stick movement. Stick steps carry two flags that
 * ControllerAnimationInfo.GetFramcount and GetRect read: whether to add the centre frame and
 * whether to drop the first frame. QuickGetSequence turns an array of stick movements into a list
 * of steps, choosing those flags so that neighbouring movements do not both show the same frame.
 */
using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using GalvoVio.Input.Switch;
using GalvoVio.Input;

namespace TRC_Helper.ControllerUI
{
    public class ControllerAnim
    {
        public ControllerType controllertype;
        public ButtonStyle buttonstyle;
       

        //buttons only details
        public ControllerButton controllerbutton;
        public bool IsPressed;
        public bool IsButtonNotStick;
        public float FrameTime;
        public int Frames;

        //stick only details
        public JoystickMovementPos joystickmovement;
        public bool IncludeCentrePoint;
        public bool SkipFirstFrame;
        public float HoldAfterLastFrameForAnimation;

        public SwitchControllerStatus switchcontrollerstatus;

        public float ScaleMultiplier;

        

        /// <summary>
        /// Button constructor: always one frame, and FrameTime takes HoldTime, which defaults to
        /// -1.
        /// </summary>
        public ControllerAnim(ControllerButton _controllerbutton, ControllerType _controllertype, ButtonStyle _buttonstyle, float HoldTime = -1f,bool _IsPressed = false, SwitchControllerStatus _switchcontrollerstatus=null, float _ScaleMultiplier = 1f)
        {
            ScaleMultiplier = _ScaleMultiplier;
            switchcontrollerstatus = _switchcontrollerstatus;
            IsPressed = _IsPressed;
            buttonstyle = _buttonstyle;
            controllertype = _controllertype;
            controllerbutton = _controllerbutton;
            IsButtonNotStick = true;
            Frames = 1;
            FrameTime = HoldTime;
                
        }

        //single press stick
        public ControllerAnim(JoystickMovementPos _joystickmovement, ControllerType _controllertype, ButtonStyle _buttonstyle, bool _IncludeCentrePoint, bool _SkipFirstFrame, float TimePerFrame = 0.06f, float HoldAfterLastFrame = 0)
        {
            // Stick constructor: IsButtonNotStick stays false and Frames stays 0.
            IncludeCentrePoint = _IncludeCentrePoint;
            buttonstyle = _buttonstyle;
            controllertype = _controllertype;

            joystickmovement = _joystickmovement;

            FrameTime = TimePerFrame;
            HoldAfterLastFrameForAnimation = HoldAfterLastFrame;
                
            SkipFirstFrame = _SkipFirstFrame;
            

            
        }

        /// <summary>
        /// Example: [Centre_Up, Up_Centre] gives Centre_Up with the centre included and no skip.
        /// Up_Centre comes after a centre-start step, so it skips its first frame. It is also the
        /// last step, and element 0 starts at centre, so no centre frame is added.
        /// </summary>
        public static List<ControllerAnim> QuickGetSequence(ControllerType _controllertype, ButtonStyle _buttonstyle,  JoystickMovementPos [] _joystickmovement, float FrameRate = 0.06f)
        {
            List<ControllerAnim> returnthis = new List<ControllerAnim>();
            for (int i = 0;  i <_joystickmovement.Length; ++i)
            {
                bool SKipfirstFrame = false;
                bool IncludeCentreFrame = false;
               
                // A movement that starts at centre always gets its centre frame, which GetRect
                // places before the movement frames.
                if (StartsAtCentre(_joystickmovement[i])) IncludeCentreFrame = true;

                else if (i > 0) //don`t check if i = 0 as there is no previous point
                {
                    //if we previous start at centre it means we have to skip the first frame
                    if (StartsAtCentre(_joystickmovement[i-1])) SKipfirstFrame = true;

                    // When the first element does not start at centre, neither branch runs and
                    // both flags stay false.
                    if (i + 1 < _joystickmovement.Length)//don`t do this for the final frame
                    {
                        //if the next point starts at the centre we don`t need to add another frame
                        if (!StartsAtCentre(_joystickmovement[i + 1])) IncludeCentreFrame = true;
                    }
                    else
                    {
                        // For the final element of a multi-step sequence, the centre frame is
                        // added only when the first element does not already begin with it.
                        if (StartsAtCentre(_joystickmovement[0] ) ==false && _joystickmovement.Length > 1) { IncludeCentreFrame = true; }
                        else if (_joystickmovement.Length > 1)
                        {
                            IncludeCentreFrame = false;
                        }
                        else { IncludeCentreFrame = true; }
                    }
                }

                returnthis.Add(new ControllerAnim(_joystickmovement[i], _controllertype, _buttonstyle,  IncludeCentreFrame, SKipfirstFrame,  FrameRate, 0  ));
            
            }

            return returnthis;
        
        
        }

        /// <summary>
        /// True only for the four Centre_ directions. Plain Centre and the movements that end at
        /// centre return false.
        /// </summary>
        static bool StartsAtCentre(JoystickMovementPos joystickpos)
        {
            if (
                joystickpos == JoystickMovementPos.Centre_Down
                || joystickpos == JoystickMovementPos.Centre_Left
                || joystickpos == JoystickMovementPos.Centre_Right
                || joystickpos == JoystickMovementPos.Centre_Up)
            {
                return true;
            }
            return false;
        }
    }
}
