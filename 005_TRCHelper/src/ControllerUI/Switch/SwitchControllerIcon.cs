/*
 * Builds a drawable controller icon on top of GameObject for a given Switch controller status.
 * Setup picks DrawRect from the status's thisconfig and, for a single Joy-Con, from its
 * orientation. It then tints the object with the status's first main colour and alpha and centres
 * the draw origin. The constructor runs Setup once, and Setup can be called again later to pick up
 * a changed status. Drawing passes through to the inherited Draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalvoVio;
using Input = GalvoVio.Input;

namespace TRC_Helper.ControllerUI.Switch
{
    public class SwitchControllerIcon : GameObject
    {
        public SwitchControllerIcon(Input.Switch.SwitchControllerStatus switchcontrollerstatus)
        {
            Setup(switchcontrollerstatus);
        }
        /// <summary>
        /// switchcontrollerstatus must not be null, because its thisconfig is read at once.
        /// UseSmallHandheld changes only the ProController rectangle, swapping the 94x43 one for a
        /// 63x28 one, and the constructor always passes false.
        /// </summary>
        public void Setup(Input.Switch.SwitchControllerStatus switchcontrollerstatus, bool UseSmallHandheld = false)
        {
            switch (switchcontrollerstatus.thisconfig)
            {
                case Input.Switch.SwitchConfig.ProController:
                    {
                        if (UseSmallHandheld == true)
                        {
                            DrawRect = new Rectangle(961, 49, 63, 28);
                        }
                        else
                        {
                            DrawRect = new Rectangle(773, 152, 94, 43);
                        }
                        break;
                    }
                case Input.Switch.SwitchConfig.JoyCon_Left:
                    {

                        // Single Joy-Cons use a 57x22 rectangle when Sideways and a 21x55 one in
                        // any other orientation.
                        if (switchcontrollerstatus.thisOrient == Input.Switch.SwitchOrient.Sideways)
                        {

                            DrawRect = new Rectangle(903, 99, 57, 22);
                        }
                        else
                        {
                            DrawRect = new Rectangle(852, 70, 21, 55);
                        }

                        break;
                    }
                case Input.Switch.SwitchConfig.JoyCon_Right:
                    {
                        if (switchcontrollerstatus.thisOrient == Input.Switch.SwitchOrient.Sideways)
                        {
                            DrawRect = new Rectangle(903, 70, 57, 22);
                        }
                        else
                        {
                            DrawRect = new Rectangle(881, 70, 21, 55);
                        }
                        break;
                    }
                case Input.Switch.SwitchConfig.JoyCon_Both_Combined_Horizontal:
                    {
                        DrawRect = new Rectangle(852, 70, 50, 55);
                        break;
                    }
                case Input.Switch.SwitchConfig.NintendoSwitch_Handheld:
                    {
                        DrawRect = new Rectangle(947, 5, 61, 43);
                        break;
                    }
                    // For Docked, or a config with no case, DrawRect keeps whatever it held
                    // before. A reused icon therefore keeps its previous rectangle, while colour,
                    // alpha and origin are still updated.
                    case Input.Switch.SwitchConfig.NintendoSwitch_Docked:
                    {
                        //no dedicated icon
                        break;
                    }
            }
            SetAllColoursfromBytes(switchcontrollerstatus.firstMainR, switchcontrollerstatus.firstMainG, switchcontrollerstatus.firstMainB);
            SetAlpha(switchcontrollerstatus.firstMainA);
            SetDrawOriginToCentre();
        }
            /// <summary>
            /// This is a thin wrapper that passes the sheet and Offset straight to the inherited
            /// Draw without computing anything.
            /// </summary>
            public void DrawSwitchContreollerIcon(SpriteBatch spritebatch, Vector2 Offset, Texture2D TRCSheet)
        {

            

            Draw(spritebatch, TRCSheet, Offset);
        }

    }
}
