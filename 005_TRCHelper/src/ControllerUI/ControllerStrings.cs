/*
 * Maps a logical button to the label text shown for it on a given controller type. On Switch, A
 * and B swap labels, as do X and Y. The shoulder labels depend on the Joy-Con configuration in the
 * optional status. X360 passes face buttons and Start through unchanged. Every unmapped case
 * returns a single space, including every button on other controller types and the shoulders on
 * X360.
 */
using GalvoVio;
using GalvoVio.Input.Switch;
using Microsoft.Xna.Framework.Input;
using GalvoVio.Input;

namespace TRC_Helper.ControllerUI
{
    public class ControllerStrings
    {
        /// <summary>
        /// controllerStatus is read only for Switch shoulder buttons, and null is allowed there.
        /// </summary>
        public static string GetButtonAsString(ControllerButton button, ControllerType controllertype, SwitchControllerStatus controllerStatus)
        {

            switch (controllertype)
            {
                case ControllerType.Switch:
                    {
                        switch (button)
                        {
                            // Example: a prompt for logical A on Switch prints "B".
                            case ControllerButton.A:
                                {
                                    return "B";
                                }
                            case ControllerButton.B:
                                {
                                    return "A";
                                }
                            case ControllerButton.X:
                                {
                                    return "Y";
                                }
                            case ControllerButton.Y:
                                {
                                    return "X";
                                }
                            case ControllerButton.Start:
                                {
                                    return "START";
                                }
                            case ControllerButton.Left_Shoulder:
                                {
                                    if (controllerStatus != null)
                                    {
                                        // Holding the left Joy-Con alone or using dual Joy-Con
                                        // gives SL and SR. Any other configuration gives L and R.
                                        if (controllerStatus.thisconfig == SwitchConfig.HoldingLeftJoyconOnly || controllerStatus.thisconfig == SwitchConfig.DualJoycon)
                                        {
                                            return "SL";
                                        }
                                        else
                                        {
                                            return "L";
                                        }
                                    }
                                    else
                                    {
                                        // With no status, the label falls back to LB, as it does
                                        // to RB for the right shoulder.
                                        return "LB";
                                    }

                                }
                            case ControllerButton.Right_Shoulder:
                                {
                                    if (controllerStatus != null)
                                    {
                                        if (controllerStatus.thisconfig == SwitchConfig.HoldingLeftJoyconOnly || controllerStatus.thisconfig == SwitchConfig.DualJoycon)
                                        {
                                            return "SR";
                                        }
                                        else
                                        {
                                            return "R";
                                        }
                                    }
                                    else
                                    {
                                        return "RB";
                                    }


                                }
                        }
                        break;
                    }
                // Only face buttons and Start are mapped here. Shoulders fall through to the space
                // below.
                case ControllerType.X360:
                    {
                        switch (button)
                        {
                            case ControllerButton.A:
                                {
                                    return "A";
                                }
                            case ControllerButton.B:
                                {
                                    return "B";
                                }
                            case ControllerButton.X:
                                {
                                    return "X";
                                }
                            case ControllerButton.Y:
                                {
                                    return "Y";
                                }
                            case ControllerButton.Start:
                                {
                                    return "START";
                                }
                        }
                        break;
                    }
            }

            // A single space rather than an empty string, returned for every unhandled pair.
            return " ";

        }
    }
}
