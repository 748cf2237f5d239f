using System.Collections.Generic;
using GalvoVio;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SEngine.Player;
using SEngine.Rendering;

namespace Spring.UI.DisplayBlockButton
{
	/// <summary>
	/// A bar that slides up into view above the offset it is given, the bottom of the screen for
	/// its one user. The lerp value runs from 1, hidden and not drawn, to 0, fully shown.
	/// </summary>
	public class DisplayBlockButtonManager:GameObject
	{
		private LerpHandler_Float lerper;
		private List<MicroButton> microbuttons;
		private Vector2 VScale;

		public DisplayBlockButtonManager (Vector3 Clr, Rectangle WhitePixelRect, float Width = 1024 )
		{
			VScale.X = Width;
			DrawRect = WhitePixelRect;
			SetAllColours (Clr);
            SetDrawOriginToPoint(DrawOriginPosition.TOP_CENTRE);
			lerper = new LerpHandler_Float ();
			// Starts settled at 1, so the bar begins hidden.
			lerper.SetLerp (true, 1.0f, 1.0f, 3f);
			microbuttons = new List<MicroButton> ();
            // Centred on a 1024-wide layout, matching the TOP_CENTRE origin.
            vLocation.X = 1024f * 0.5f;
        }

		public void AddButton(Vector3 Clr, float XPos, string Text, Vector3 TextClr, Rectangle WhitePixelRect)
		{
            MicroButton button = new MicroButton(Clr, XPos, Text, TextClr, WhitePixelRect);
			microbuttons.Add (button);
		}


		public void LerpOn()
		{
			// Skips restarting the slide when it is already heading to shown. LerpOff does the
			// same for hidden.
			if (lerper.TargetValue != 0f)
				lerper.SetLerp (false, 1.0f, 0.0f, 3f, true);
		}

		public void LerpOff()
		{
			if (lerper.TargetValue != 1f)
				lerper.SetLerp (false, 0.0f, 1.0f, 3f, true);
		}

		//returns -1 when no button has been pressed otherwise it returns the INDEX of the button that has been tapped.
		public int UpdateDisplayBlockBtnManager(Player player, float DeltaTime, Vector2 Offset)
		{
			//if not hidden
			if (lerper.TargetValue != 1.0f || lerper.Value != 1.0f) 
			{
				// Offset is a struct copy, so the caller's value is untouched. With height 100 and
				// value 0.25, this moves up 75.
				Offset.Y -= VScale.Y * (1.0f - lerper.Value);
				Offset.Y += VScale.Y * 0.5f; //bring to middle
				int ButtonIndex = -1;

				// Stepped after the offset is computed, so this frame's hit tests use last frame's
				// value.
				lerper.UpdateLerpHandler (DeltaTime);

				for (int i = 0; i < microbuttons.Count; i++) 
				{
					// If several buttons report a press, the highest index wins.
					if(microbuttons[i].UpdateMicroButton(DeltaTime, player, Offset))
					{ButtonIndex = i;}
				}

				//block underlying input
				if (lerper.Value < 1.0f) 
				{
					// Removes the half-height shift so the comparison is against the bar's shifted
					// origin. This must run after the buttons have read the tap.
					Offset.Y -= VScale.Y * 0.5f; //bring to middle
					// Only the first release tap is moved off screen, which hides it from controls
					// updated later.
					if(player.touchinput.ReleaseTapArray[0].Y > Offset.Y)
						player.touchinput.ReleaseTapArray[0] = new Vector2 (-1000f,-1000f);
				}

				return ButtonIndex;
			}

			return -1;
		}

		public void DrawDisplayBlockBtnManager (Vector2 Offset, SpriteBatch SpriteBatch, Texture2D spriteSheet, SpringFont springFont)
		{
			if (lerper.Value < 1.0f)
			{
				Offset.Y -= VScale.Y * (1.0f - lerper.Value);
				Draw (SpriteBatch, spriteSheet, Offset, new Vector2 (1024f, VScale.Y));

				Offset.Y += VScale.Y * 0.5f; //bring to middle
				for (int i = 0; i < microbuttons.Count; i++)
				{
					microbuttons[i].DrawMicroButton (Offset, SpriteBatch, spriteSheet, springFont);		
				}
			}
		}

		public void SetPocitionsOnRotate()
		{
            // VScale.Y is zero until this runs, so the bar has no height before the first call.
            VScale.Y = 100f; //default portrait, just in case our current orientation isn't set up yet
            if (Orientation.IsLandscape == false)
                VScale.Y = 80f * GalvoVio.Sengine.DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant;

            for (int i = 0; i < microbuttons.Count; i++)
			{
				// Each button takes half this height: a bar of 100 gives buttons 50 tall.
				microbuttons [i].SetPositionsOnRotate (VScale.Y);
			}
		}
	}
}
