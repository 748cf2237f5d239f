/*
 * Maps a controller button, a pressed flag and a ButtonStyle to a fixed XNA Rectangle (x, y,
 * width, height) through one static method that keeps no state. The outer switch picks the button,
 * the style then picks a set of coordinates, and IsPressed picks between two positions inside that
 * set. Some styles ignore IsPressed. D-pad buttons exist only for Small_SimpleOutline and throw
 * for any other style. A button with no case gets an empty rectangle.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GalvoVio;

namespace TRC_Helper.ControllerUI.ButtonData
{
    internal class PS_ButtonData
    { 
            /// <summary>
            /// This is a pure lookup with no side effects, so the same three arguments always give
            /// the same rectangle and it is cheap to call every frame. Sizes depend on the style:
            /// face buttons are 64x64 in the two large styles and 10x10 otherwise, and shoulder
            /// buttons are 77x64, 13x10 or 64x32.
            /// </summary>
            public static Rectangle GetPSButtonRect(bool IsPressed, ControllerButton Button, ButtonStyle buttonstyle)
        //ok we need to generate a rectangle based off this button.
        {

        
            // Every case either returns on all of its branches or throws, so none falls through
            // into the next case. Only buttons with no case here reach the empty rectangle at the
            // end.
            switch (Button)
            {
                case ControllerButton.A: //here square
                    {
                        // Large_FlatShaded keeps the released and pressed icons in the same
                        // column, with pressed one row down: y 229 against 294, a step of 65,
                        // which is the 64-pixel height plus one.
                        if (buttonstyle == ButtonStyle.Large_FlatShaded)
                        { 
                            if (IsPressed)
                                return (new Rectangle(427, 294, 64, 64));
                            else
                                return (new Rectangle(427, 229, 64, 64));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            // SimpleNonPixel has one rectangle per face button and returns it
                            // whatever IsPressed is.
                            return (new Rectangle(427, 424, 64, 64));
                        }
                        else
                        {
                            // Any style not handled above falls to the 10x10 small icons; pressed
                            // icons sit 44 pixels left of released ones for every face button.
                            if (IsPressed)
                                return (new Rectangle(88, 0, 10, 10));

                            return (new Rectangle(132, 0, 10, 10));
                        }
                    }
                case ControllerButton.B: //circle
                    {
                        if (buttonstyle == ButtonStyle.Large_FlatShaded)
                        {
                            if (IsPressed)
                                return (new Rectangle(362, 294, 64, 64));
                            else
                                return (new Rectangle(362, 229, 64, 64));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {  
                            return new Rectangle(362, 424, 64, 64);
                        }
                        else
                        {
                            if (IsPressed)
                                return new Rectangle(121, 0, 10, 10);
                            return new Rectangle(165, 0, 10, 10);
                        }

                    }
                case ControllerButton.Y: //triangle
                    {
                        if (buttonstyle == ButtonStyle.Large_FlatShaded)
                        {
                            if (IsPressed)
                                return (new Rectangle(297, 294, 64, 64));
                            else
                                return (new Rectangle(297, 229, 64, 64));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return new Rectangle(297, 424, 64, 64);
                        }
                        else
                        { 
                            if (IsPressed)
                                return (new Rectangle(110, 0, 10, 10));

                            return (new Rectangle(154, 0, 10, 10));
                        }
                    }
                case ControllerButton.X: //cross
                    {
                        // The four face buttons share rows in both large sets, and their x
                        // positions 232, 297, 362 and 427 step by 65, the 64-pixel width plus one.
                        if (buttonstyle == ButtonStyle.Large_FlatShaded)
                            { 
                            if (IsPressed)
                                return (new Rectangle(232, 294, 64, 64));
                            else
                                return (new Rectangle(232, 229, 64, 64));
                        }
                        else if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return new Rectangle(232, 424, 64, 64);
                        }
                        else
                        {
                            // In the small set the pressed icons run 88, 99, 110, 121 for A, X, Y
                            // and B, stepping 11 (the 10-pixel width plus one), and the released
                            // icons repeat that order from 132.
                            if (IsPressed)
                                return (new Rectangle(99, 0, 10, 10));

                            return (new Rectangle(143, 0, 10, 10));
                        }
                    }
                // Shoulder buttons test SimpleNonPixel first, then Small_SimpleOutline, and send
                // every other style, Large_FlatShaded included, to the 64x32 set.
                case ControllerButton.L1:
                    {
                        if(buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return (new Rectangle(8, 399, 77, 64));
                        }
                        else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        {
                            // In Small_SimpleOutline the pressed shoulder icon sits 56 pixels
                            // right of the released one on the same row at y 14. For example, L1
                            // is released at x 140 and pressed at x 196.
                            if (IsPressed)
                                return (new Rectangle(196, 14, 13, 10));
                            return (new Rectangle(140, 14, 13, 10));
                        }
                        else
                        {
                            // In the 64x32 set the pressed icon is 33 pixels below the released
                            // one (267 to 300), the 32-pixel height plus one. L1 and R1 share x 0,
                            // and L2 and R2 share x 65, with R rows starting at y 333.
                            if (IsPressed)
                                return (new Rectangle(0, 300, 64, 32));
                            return (new Rectangle(0, 267, 64, 32));
                        }
                }
                case ControllerButton.R1:
                    {
                            if (buttonstyle == ButtonStyle.SimpleNonPixel)
                            {
                                return (new Rectangle(85, 399, 77, 64));
                            }
                            else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                if (IsPressed)
                                    return (new Rectangle(224, 14, 13, 10));
                                return (new Rectangle(168, 14, 13, 10));
                            }
                            else
                            {
                                if (IsPressed)
                                    return (new Rectangle(0, 366, 64, 32));
                                return (new Rectangle(0, 333, 64, 32));
                            }
                }
                case ControllerButton.L2:
                    {
                        if (buttonstyle == ButtonStyle.SimpleNonPixel)
                        {
                            return (new Rectangle(8, 464, 77, 64));
                        }
                        else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                        {
                            if (IsPressed)
                                return (new Rectangle(210, 14, 13, 10));
                            return (new Rectangle(154, 14, 13, 10));
                        }
                        else
                        {
                            if (IsPressed)
                                return (new Rectangle(65, 300, 64, 32));
                            return (new Rectangle(65, 267, 64, 32));
                        }
                    }
                case ControllerButton.R2:
                    {
                            if (buttonstyle == ButtonStyle.SimpleNonPixel)
                            {
                                return (new Rectangle(85, 464, 77, 64));
                            }
                            else if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                if (IsPressed)
                                    return (new Rectangle(238, 14, 13, 10));
                                return (new Rectangle(182, 14, 13, 10));
                            }
                            else
                            {
                                if (IsPressed)
                                    return (new Rectangle(65, 366, 64, 32));
                                return (new Rectangle(65, 333, 64, 32));
                            }
                    }
                // ZL, ZR and SystemButton each have a single 63x42 rectangle, stacked 43 pixels
                // apart in the column at x 961, and they ignore both the style and IsPressed.
                case ControllerButton.ZL:
                    {
       
                            return (new Rectangle(961, 121, 63, 42));
                        }
                    case ControllerButton.ZR:
                        {
                            return (new Rectangle(961, 164, 63, 42));
                        }
                    case ControllerButton.SystemButton:
                        {
                            return (new Rectangle(961, 78, 63, 42));
                        }
                    // D-pad directions exist only in Small_SimpleOutline, as 13x13 rectangles on
                    // the row at y 11, stepping 14 pixels in x from 70. Any other style throws a
                    // plain Exception, which propagates to the caller instead of returning a
                    // rectangle.
                    case ControllerButton.d_up:
                        {
                            if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                return (new Rectangle(70, 11, 13, 13));
                            }
                            else
                                throw (new System.Exception("dont have"));
                        }
                    case ControllerButton.d_down:
                        {
                            if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                return (new Rectangle(84, 11, 13, 13));
                            }
                            else
                                throw (new System.Exception("dont have"));
                        }
                    case ControllerButton.d_left:
                        {
                            if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                return (new Rectangle(98, 11, 13, 13));
                            }
                            else
                                throw (new System.Exception("dont have"));
                        }
                    case ControllerButton.d_right:
                        {
                            if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                return (new Rectangle(112, 11, 13, 13));
                            }
                            else
                                throw (new System.Exception("dont have"));

                        }
                    // The centre entry ends the d-pad row at x 126, right after d_right at 112.
                    case ControllerButton.d_centre:
                        {
                            if (buttonstyle == ButtonStyle.Small_SimpleOutline)
                            {
                                return (new Rectangle(126, 11, 13, 13));
                            }
                            else
                                throw (new System.Exception("dont have"));
                        }
                
            }
            // This is reached only for a button with no case above, such as Plus or a stick
            // direction. The result has zero width and zero height.
            return (new Rectangle(0, 0, 0, 0));
        }
    }
}
