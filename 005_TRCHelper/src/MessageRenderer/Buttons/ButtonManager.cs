using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio.Buttons;
using GalvoVio.Input;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using TRC_Helper.MessageRenderer;
using SEngine.Player;

namespace TRC_Helper.MessageRenderer.Buttons
{
    /// <summary>
    /// Owns the row of on-screen buttons for a message. AddButtons builds them, spaces them across
    /// a 1024-pixel width at y 600 and selects the last one. Each frame, UpdateTRCButton waits out
    /// a short delay, then reads every connected pad for left, right and confirm, and moves the
    /// selection through ButtonRepeater. It returns the chosen index, or -1 when nothing was
    /// chosen. Touches on a button are checked every frame, even during the delay.
    /// </summary>
    public class ButtonManager
    {
        
        internal TRCButton[] buttons;
        /// <summary>
        /// Seconds left before pad input is read. It is reset to 1.5 by each AddButtons call.
        /// </summary>
        float ActivationDelay;
        ButtonRepeater buttonrepeater;
        int SelectedIndex;
        public ButtonManager()
        {
            buttonrepeater = new ButtonRepeater();
        }

        /// <summary>
        /// An empty list gives a zero-length array and SelectedIndex of -1. The float division
        /// below then yields infinity, but the layout loop does not run.
        /// </summary>
        public void AddButtons(List<string> strings) 
        {
            buttons = new TRCButton[strings.Count];

            for (int i = 0; i < buttons.Length; ++i)
            {
                buttons[i] = new TRCButton(strings[i]);

            }
            ActivationDelay = 1.5f;

            SelectedIndex = buttons.Length - 1;
            if (buttons.Length > 0)
            {
                buttons[buttons.Length - 1].SetSelected(true, true);

            }


            // Example: two buttons give PosSpace 512, so the centres sit at x 256 and 768.
            float PosSpace = 1024f / buttons.Length; 
            for (int i = 0; i < buttons.Length; ++i)
            {
                buttons[i].vLocation = new Vector2((PosSpace * 0.5f) + (PosSpace * i) , 600);
                
                
            }

        }

        public int UpdateTRCButton(float DeltaTime)
        {
            int selected = -1;
            if (buttons == null) { return -1; }
            if (ActivationDelay > 0) { ActivationDelay -= DeltaTime; }
            else
            {
                bool Left = false, Right=false, YPress = false;
                for (int i = 0; i < GenericInput.GamePadStates.Length; ++i)
                {
                    if (GenericInput.GamePadStates[i].IsConnected )
                    {
                        // Because of the else-if, a single pad reports left over right. Different
                        // pads can still set both.
                        if (GenericInput.GamePadStates[i].IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadLeft)  || GenericInput.GamePadStates[i].ThumbSticks.Left.X < -0.5f)
                        {
                            Left = true;
                        }
                        else if (GenericInput.GamePadStates[i].IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.DPadRight) || GenericInput.GamePadStates[i].ThumbSticks.Left.X > 0.5f )
                        {
                            Right = true;
                        }
                        // Either A or B confirms the current selection.
                        if (GenericInput.GamePadStates[i].IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.A) || GenericInput.GamePadStates[i].IsButtonDown(Microsoft.Xna.Framework.Input.Buttons.B))
                        {
                            YPress = true;
                        }

                    }
                }
                
                
                DirectionPressed dirPressed;
                // With one button there is nothing to move between, so the repeater is not
                // consulted.
                if (buttons.Length > 1)
                {
                    if (buttonrepeater.UpdateMenuRepeats(DeltaTime, out dirPressed, false, false, Left, Right, false))
                    {
                        // Only Left and Right are fed in, so any direction that is not Right is
                        // handled as left.
                        if (dirPressed == DirectionPressed.Right)
                        {

                            // The selection stops at the ends and does not wrap.
                            if (SelectedIndex < buttons.Length - 1)
                            {

                                buttons[SelectedIndex].SetSelected(false);
                                SelectedIndex++;
                                buttons[SelectedIndex].SetSelected(true);

                            }

                        }
                        else
                        {
                            if (SelectedIndex > 0)
                            {
                                buttons[SelectedIndex].SetSelected(false);
                                SelectedIndex--;
                                buttons[SelectedIndex].SetSelected(true);
                            }
                        }

                    }
                }
                
                if (YPress == true)
                {
                    selected = SelectedIndex;
                }
            }

            if (buttons != null)
            {
                for (int i = 0; i < buttons.Length; ++i)
                {
                    if (buttons[i].UpdateTRCButton() == true)
                    {
                        // A pad confirmation wins over a touch. Among touched buttons, the lowest
                        // index wins.
                        if (selected == -1) { selected = i; }
                    }
                }
            }


            return selected;
        }

        public void DrawTRCButton(Texture2D SpriteSheet,SpriteBatch spritebatch, SpringFont gamefont)
        {

            if (buttons != null)
            {
                for (int i = 0; i < buttons.Length; ++i)
                {
                    buttons[i].DrawTRCButton(SpriteSheet, spritebatch, gamefont);
                }
            }
        }
        
    }
}
