/*
 * Shows one message button: a white pixel stretched to 256×70 and centred on vLocation, with the
 * label in upper case on top. SetSelected swaps the fill and text colours to mark selection.
 * UpdateTRCButton reports whether last frame's touch landed inside the button.
 */
using System;
using GalvoVio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SEngine.Player;
using GalvoVio.Input;
using Microsoft.Xna.Framework.Input;
using TRC_Helper.MessageRenderer;

namespace TRC_Helper.MessageRenderer.Buttons
{
    class TRCButton : GameObject
    {
        GameObject TextObject;
        Vector2 vScale;
        string TextToDraw;
        bool Selected;

        public TRCButton(string TextToWrite)
        {
            TextToDraw = TextToWrite.ToUpper();
            TextObject = new GameObject();
            TextObject.scale = 2.5f;
            Selected = false;
            SetAllColours(0.8f, 0.8f, 0.8f);
            vScale = new Vector2(256, 70);
            
            DrawRect = TRC_Main.WhitePixelRectangle;
            SetDrawOriginToCentre();
        }

        /// <summary>
        /// The colours are repainted only when the state changes, unless FOrceState is set.
        /// AddButtons sets it so the initial colours are applied.
        /// </summary>
        public void SetSelected(bool _Selected, bool FOrceState = false)
        {
            if (Selected != _Selected || FOrceState == true)
            {
                Selected = _Selected;
                if (Selected == true)
                {
                    SetAllColours(0.9f, 0.9f, 0.9f);
                    TextObject.SetAllColours(0, 0, 0);
                }
                else
                {
                    TextObject.SetAllColours(0.2f, 0.2f, 0.2f);
                    SetAllColours(0.7f, 0.7f, 0.7f);
                }
            }
        }

        public bool UpdateTRCButton()
        {

            // A touch with X of 0 or less counts as no touch.
            if (Player.TouchInputRef.GetTouchLocationLastFrame().X <= 0) { return false; }

            // The touch is tested against the 256×70 area at vLocation, the same size used when
            // drawing.
            if (MathStuff.CheckPointCollision(true, vLocation, 1, vScale.X, vScale.Y, Player.TouchInputRef.GetTouchLocationLastFrame()))
            {
                return true;
            }
            return false;
        
        }

        public void DrawTRCButton(Texture2D SpriteSheet, SpriteBatch spritebatch, SpringFont gamefont)
        {
            // The text's Y offset is scaled by the screen-ratio multiplier and then added to the
            // button's location when drawing.
            TextObject.vLocation.Y = 6 * Sengine.ScreenRationReductionMultiplier.Y;
            this.Draw(spritebatch, SpriteSheet, Vector2.Zero, vScale);           
            TextFunctions.DrawJustifiedText(TextToDraw, TextObject.scale, TextObject.vLocation + vLocation, TextObject.GetColour(),  TextObject.fAlpha, gamefont, spritebatch, false, false  );


        }

    }
}
