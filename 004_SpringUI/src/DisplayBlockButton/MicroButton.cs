/*
 * Provides one labelled button in the sliding bar. UpdateMicroButton returns true for a tap
 * released inside it, or when a touch that was over it lifts. DrawMicroButton draws it with a
 * larger highlight behind while it is touched. SetPositionsOnRotate sets its height and highlight
 * size from the bar height, so it must run before drawing.
 */
using System;
using Microsoft.Xna.Framework;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;
using Microsoft.Xna.Framework.Graphics;


namespace Spring.UI.DisplayBlockButton
{
	class MicroButton : GameObject
	{
		private Vector2 vScale;
		private string Text;
		private GameObject textobj;
		private bool MouseOver;
		private Vector2 SelectionScale;
        private Vector3 HighlightColour;


		public MicroButton (Vector3 Clr, float XPos, string _Text, Vector3 TxtClr, Rectangle WhitePixelRect)
		{
			Text = _Text.ToUpper ();
			DrawRect = WhitePixelRect;
			SetDrawOriginToCentre ();
			SetAllColours (Clr);
			vScale = new Vector2 (250f, 80f);
			vLocation.X = XPos;
			vLocation.Y = 0f;
			textobj = new GameObject ();
			textobj.scale = 3f;
			textobj.SetAllColours (TxtClr);
            // Each channel is lifted by 0.3, and channels above 0.7 go past 1.
            HighlightColour = Clr + new Vector3(0.3f, 0.3f, 0.3f);
        }

		public bool UpdateMicroButton (float DeltaTime, Player player, Vector2 Offset)
		{
			UpdateColours (DeltaTime);

			bool PressedButton = false;
			// Release taps with X at or below 0 are ignored; the bar manager moves blocked taps to
			// -1000.
			if(player.touchinput.ReleaseTapArray[0].X > 0f)
			if(MathStuff.CheckPointCollision(true, vLocation + Offset, 1f, vScale.X, vScale.Y, player.touchinput.ReleaseTapArray[0]))
				PressedButton = true;

			TouchOnButton (player, Offset, ref PressedButton);

			return PressedButton;
		}

		void TouchOnButton(Player player, Vector2 Offset, ref bool PressedButton)
		{
			// A touch that was over the button on the last update and is now gone (X below 0) also
			// counts as a press.
			if (MouseOver == true && player.touchinput.TouchLocation.X < 0f) 
			{
				MouseOver = false;
				PressedButton = true;
			}

			MouseOver = false;
			if(player.touchinput.TouchLocation.X > 0f)
			if(MathStuff.CheckPointCollision(true, Offset + vLocation, 1f, vScale.X, vScale.Y, player.touchinput.TouchLocation))
				MouseOver = true;

		}

		public void DrawMicroButton(Vector2 Offset, SpriteBatch spriteBatch, Texture2D SpriteSheet, SpringFont springFont)
		{
			if (MouseOver == true) {
				// The highlight is raised by 5% of its own height, for example 2.5 units when it
				// is 50 tall.
				Offset.Y -= SelectionScale.Y * 0.05f;
				Draw (spriteBatch, SpriteSheet, Offset , SelectionScale);
				SetColours (false, 0.01f, HighlightColour.X, HighlightColour.Y, HighlightColour.Z, fTargetRed, fTargetGreen, fTargetBlue);
			}
			
			Draw (spriteBatch, SpriteSheet, Offset , vScale);

			TextFunctions.DrawJustifiedText (Text, textobj.scale, vLocation + textobj.vLocation + Offset,
				textobj.GetColour (), textobj.fAlpha,
				springFont, spriteBatch);
		}

		public void SetPositionsOnRotate(float BTNHeight)
		{
			// The button is half the bar height, so a 100 tall bar gives a 50 tall button; the
			// highlight adds a rotated 6x6 margin.
			vScale.Y = BTNHeight;
			vScale.Y *= 0.5f;
			textobj.scale = OrientationMath.GetScaleToMatchRotation (3.0f);
			SelectionScale = vScale;
			SelectionScale += OrientationMath.GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait (new Vector2 (6f, 6f));
		}
	}
}
