/*
 * Maps a controller button to a Rectangle for Switch-family controllers, taking a
 * SwitchControllerStatus as well as the pressed flag and ButtonStyle. Face buttons, Minus and Plus
 * choose by style and IsPressed, while sticks, d-pad and knobs return one fixed rectangle each.
 * SystemButton, L, R, ZL and ZR first read the status's thisconfig (and, for SystemButton, its
 * thisOrient) to pick a rectangle for that controller layout. When the status is null, or its
 * config is NintendoSwitch_Docked or has no case, those buttons fall back to a style-based or
 * fixed rectangle. A button without a case yields an empty rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalvoVio;
using Input = GalvoVio.Input;

namespace TRC_Helper.ControllerUI.ButtonData
{
    internal class Switch_ButtonData
    {
        /// <summary>
        /// The method reads switchcontrollerstatus but never changes it. Null is accepted, because
        /// only the five config-driven buttons read the status and each of them checks for null
        /// first.
        /// </summary>
        public static Rectangle GetSwitchButtonRect(bool IsPressed, ControllerButton Button, ButtonStyle buttonstyle, Input.Switch.SwitchControllerStatus switchcontrollerstatus)
        //ok we need to generate a rectangle based off this button.
        {


            // Every case returns a value on all of its paths and none throws, so control reaches
            // the final return only for buttons that have no case.
            switch (Button)
            {

                // In Small_SimpleOutline the face buttons use a 10x10 row at y 0. Released icons
                // are at x 0, 11, 22 and 33 (A, X, Y, B), and the pressed icons sit 44 pixels
                // further right at 44, 55, 66 and 77.
                case ControllerButton.B:
                    {
                        //circle
                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(77, 0, 10, 10));
                            else
                                return (new Rectangle(33, 0, 10, 10));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            // SimpleNonPixel returns one 64x64 rectangle at y 359 regardless of
                            // IsPressed. The face buttons sit at x 232, 297, 362 and 427 (A, B, X,
                            // Y), 65 apart.
                            return new Rectangle(297, 359, 64, 64);
                        }
                        else
                            return new Rectangle(817, 0, 64, 64);
                    }
                case ControllerButton.A:
                    {
                        //arrow

                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(44, 0, 10, 10));
                            else
                                return (new Rectangle(0, 0, 10, 10));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return new Rectangle(232, 359, 64, 64);
                        }
                        else
                            return new Rectangle(882, 0, 64, 64);
                    }

                // Styles other than the two tested get a single 64x64 rectangle on row y 0, at x
                // 687, 752, 817 and 882 for X, Y, B and A, with IsPressed ignored.
                case ControllerButton.X:
                    {
                        //diamond
                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(55, 0, 10, 10));
                            else
                                return (new Rectangle(11, 0, 10, 10));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return new Rectangle(362, 359, 64, 64);
                        }
                        else
                            return new Rectangle(687, 0, 64, 64);
                    }
                case ControllerButton.Y:
                    {
                        //square

                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(66, 0, 10, 10));
                            else
                                return (new Rectangle(22, 0, 10, 10));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return new Rectangle(427, 359, 64, 64);
                        }
                        else
                            return new Rectangle(752, 0, 64, 64);
                    }
                // SystemButton depends on the controller configuration and never reads the style
                // or IsPressed.
                case ControllerButton.SystemButton:
                    {
                        if (switchcontrollerstatus != null)
                        {
                        // Each listed config returns inside this switch. A config value with no
                        // case leaves the switch and reaches the default return below.
                        switch (switchcontrollerstatus.thisconfig)
                        {

                            // ProController gets a 94x46 rectangle, the widest SystemButton shape,
                            // while the combined Joy-Con pair gets 50x60.
                            case Input.Switch.SwitchConfig.ProController:
                                {
                                    return (new Rectangle(773, 149, 94, 46));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                                {
                                    return (new Rectangle(852, 65, 50, 60));
                                }
                            // A single Joy-Con picks its rectangle by orientation: Sideways gives
                            // a 57x27 shape, and any other orientation gives a 21x60 one. For
                            // example, JoyCon_Right held upright yields (881, 65, 21, 60).
                            case Input.Switch.SwitchConfig.JoyCon_Right:
                                {
                                    if (switchcontrollerstatus.thisOrient == Input.Switch.SwitchOrient.Sideways)
                                    {
                                        return (new Rectangle(903, 65, 57, 27));
                                    }
                                    else
                                    {
                                        return (new Rectangle(881, 65, 21, 60));
                                    }
                                }
                            // JoyCon_Left mirrors JoyCon_Right. Held sideways, its rectangle sits
                            // 28 pixels lower (y 93 against 65). Held upright, it moves to x 852,
                            // the same x as the combined pair.
                            case Input.Switch.SwitchConfig.JoyCon_Left:
                                {

                                    if (switchcontrollerstatus.thisOrient == Input.Switch.SwitchOrient.Sideways)
                                    {

                                        return (new Rectangle(903, 93, 57, 27));
                                    }
                                    else
                                    {
                                        return (new Rectangle(852, 65, 21, 60));
                                    }

                                }
                            // Handheld and Docked share one rectangle, and the same rectangle is
                            // also the fallback below.
                            case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                                {
                                    return (new Rectangle(947, 2, 61, 46));
                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                                {
                                    return (new Rectangle(947, 2, 61, 46));
                                }
                        }
                        }
                        // This is reached when switchcontrollerstatus is null or its config has no
                        // case above.
                        return (new Rectangle(947, 2, 61, 46));
                    }

                // D-pad icons are 13x13 on row y 11, at x 0 to 56 in steps of 14, and they are
                // returned for every style with IsPressed ignored.
                case ControllerButton.d_up:
                    {

                            return (new Rectangle(0, 11, 13, 13));
                        }
                   
                case ControllerButton.d_down:
                    {
                            return (new Rectangle(14, 11, 13, 13));
                        }
                   
                case ControllerButton.d_left:
                    {
                        return (new Rectangle(28, 11, 13, 13));
                    }
                   
                case ControllerButton.d_right:
                    {
                        return (new Rectangle(42, 11, 13, 13));


                    }
                    
                case ControllerButton.d_centre:
                    {
                        return (new Rectangle(56, 11, 13, 13));
                        }
                    
                // The four stick directions and StickPress are 84x83 rectangles on row y 65,
                // stepping 85 in x from 427 (right, left, up, down, press). They ignore style,
                // IsPressed and the status.
                case ControllerButton.StickRight:
                    {
                        return new Rectangle(427, 65, 84, 83);
                    }
                    
                case ControllerButton.StickLeft:
                    {
                        return new Rectangle(512, 65, 84, 83);
                    }
                    
                case ControllerButton.StickUp:
                        { 
                        return new Rectangle(597, 65, 84, 83);
                    }
                    
                case ControllerButton.StickDown:
                    {
                        return new Rectangle(682, 65, 84, 83);
                    }
                    
                case ControllerButton.StickPress:
                    {
                        return new Rectangle(767, 65, 84, 83);
                    }
                    
                // L tries the config first, and a matching config case returns at once. A null
                // status, an unlisted config and NintendoSwitch_Docked all continue to the style
                // checks below.
                case ControllerButton.L:
                    {
                        if (switchcontrollerstatus != null)
                        {
                        switch (switchcontrollerstatus.thisconfig)
                        {

                            // ProController gives a 94x46 rectangle, the combined pair 50x60, a
                            // single Joy-Con 57x27 and Handheld 61x46.
                            case Input.Switch.SwitchConfig.ProController:
                                {
                                    return (new Rectangle(773, 243, 94, 46));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                                {
                                    return (new Rectangle(660, 149, 50, 60));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Right:
                                {
                                    return (new Rectangle(602, 205, 57, 27));
                                }
                            // The single Joy-Con rectangles for L and R do not look at thisOrient,
                            // unlike SystemButton.
                            case Input.Switch.SwitchConfig.JoyCon_Left:
                                {

                                    return (new Rectangle(602, 233, 57, 27));

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                                {
                                    return (new Rectangle(711, 196, 61, 46));
                                }
                            // Docked has no rectangle of its own here. Its break leaves only the
                            // inner switch, so control continues to the style checks instead of
                            // leaving the method.
                            case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                                {
                                    break;
                                }
                        }
                        }


                        // In the style fallback, SimpleNonPixel and every style other than
                        // Small_SimpleOutline give the same 68x64 rectangle. Only
                        // Small_SimpleOutline distinguishes IsPressed.
                        if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return (new Rectangle(163, 267, 68, 64));
                        }
                        else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            // Small_SimpleOutline keeps pressed icons 28 pixels right of the
                            // released ones on row y 14. For example, L is released at x 364 and
                            // pressed at x 392, and R at 378 and 406.
                            if (IsPressed)
                                return (new Rectangle(392, 14, 13, 10));
                            else
                                return (new Rectangle(364, 14, 13, 10));
                        }
                        
                            return (new Rectangle(163, 267, 68, 64));
                    }
                // R mirrors L with its own coordinates. Its 68x64 fallback sits 65 pixels lower
                // than L's (y 332 against 267).
                case ControllerButton.R:
                    {
                        if (switchcontrollerstatus != null)
                        {
                        switch (switchcontrollerstatus.thisconfig)
                        {

                            case Input.Switch.SwitchConfig.ProController:
                                {
                                    return (new Rectangle(773, 196, 94, 46));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                                {
                                    return (new Rectangle(660, 210, 50, 60));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Right:
                                {
                                    return (new Rectangle(602, 149, 57, 27));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Left:
                                {
                                    return (new Rectangle(602, 177, 57, 27));

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                                {
                                    return (new Rectangle(711, 149, 61, 46));
                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                                {
                                    break;
                                }
                        }
                        }
                        if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return (new Rectangle(163, 332, 68, 64));
                        }
                        else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(406, 14, 13, 10));
                            else
                                return (new Rectangle(378, 14, 13, 10));
                        }
                        return (new Rectangle(163, 332, 68, 64));
                    }
                // ZL returns the same rectangle as L for every listed config. After the config
                // switch it ignores style and IsPressed and always returns the 68x64 rectangle
                // that L uses for SimpleNonPixel.
                case ControllerButton.ZL:
                    {
                        if (switchcontrollerstatus != null)
                        {
                        switch (switchcontrollerstatus.thisconfig)
                        {

                            case Input.Switch.SwitchConfig.ProController:
                                {
                                    return (new Rectangle(773, 243, 94, 46));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                                {
                                    return new Rectangle(660, 149, 50, 60);
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Right:
                                {
                                    return new Rectangle(602, 205, 57, 27);

                                }
                            case Input.Switch.SwitchConfig.JoyCon_Left:
                                {
                                    return new Rectangle(602, 233, 57, 27);

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                                {
                                    return (new Rectangle(711, 196, 61, 46));

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                                {
                                    break;
                                }
                        }
                        }
                        return (new Rectangle(163, 267, 68, 64));

                    }
               
                // ZR likewise matches R for every listed config and otherwise returns R's 68x64
                // rectangle, with style and IsPressed unused.
                case ControllerButton.ZR:
                {

                        if (switchcontrollerstatus != null)
                        {
                        switch (switchcontrollerstatus.thisconfig)
                        {

                            case Input.Switch.SwitchConfig.ProController:
                                {
                                    return (new Rectangle(773, 196, 94, 46));
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                                {
                                    return new Rectangle(660, 210, 50, 60);
                                }
                            case Input.Switch.SwitchConfig.JoyCon_Right:
                                {
                                    return new Rectangle(602, 149, 57, 27);

                                }
                            case Input.Switch.SwitchConfig.JoyCon_Left:
                                {
                                    return new Rectangle(602, 177, 57, 27);

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                                {
                                    return (new Rectangle(711, 149, 61, 46));

                                }
                            case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                                {
                                    break;
                                }
                        }
                        }
                        return (new Rectangle(163, 332, 68, 64));
                    }

                // Minus has a pressed icon only in Small_SimpleOutline, 28 pixels right of the
                // released one. Every other style returns the released rectangle.
                case ControllerButton.Minus:
                    {
                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        {
                            if (IsPressed)
                                return (new Rectangle(456, 152, 13, 10));
                            else
                                return (new Rectangle(428, 152, 13, 10));
                        }
                        else 
                        {
                            return (new Rectangle(428, 152, 13, 10));
                        }
                    }
                // Plus follows Minus 14 pixels to the right, in both the released and the pressed
                // state.
                case ControllerButton.Plus:
                    {
                        if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        { 
                            if (IsPressed)
                                return (new Rectangle(470, 152, 13, 10));
                            else
                                return (new Rectangle(442, 152, 13, 10));
                        }
                        else 
                        {
                            return (new Rectangle(442, 152, 13, 10));
                        }
                    }
                // The two knob directions are 68x54 rectangles in the column at x 163, one
                // directly above the other, and they take no notice of style, IsPressed or the
                // status.
                case ControllerButton.knob_cclockwise:
                    {
                        return new Rectangle(163, 397, 68, 54);
                    }
                case ControllerButton.knob_clockwise:
                    {
                        return new Rectangle(163, 452, 68, 54);
                    }

            }
            // Any button without a case, such as L1 or R2, gets a zero-size rectangle.
            return (new Rectangle(0, 0, 0, 0));
        }
    }
}
