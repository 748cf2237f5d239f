/*
 * Draws a tappable check box as a white square over a larger black one, which gives it a black
 * border, with a tick on top when IsTicked. UpdateCheckBox only reports a tap released inside the
 * black square, and the caller decides whether to flip the state with SetTicked.
 * SetPosutionsOnRotate must run after each rotation to rescale all three parts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using SEngine.Rendering;

namespace Spring.UI.Components
{
	public class CheckBox
	{
		GameObject BlackBox;
		GameObject WhiteBox;
        GameObject Tick;
		public bool IsTicked;
		bool SelectedOrMouseOver;

		public Vector2 location;

		float scaleMult;

		public CheckBox (Rectangle WHitePixelRect, float _scaleMult = 1)
		{
			IsTicked = false;
			scaleMult = _scaleMult;
			BlackBox = new GameObject ();
			BlackBox.DrawRect = WHitePixelRect;
			BlackBox.SetDrawOriginToCentre ();
			BlackBox.SetAllColours (0f, 0f, 0f);

			WhiteBox = new GameObject ();
			WhiteBox.DrawRect = WHitePixelRect;
			WhiteBox.SetDrawOriginToCentre ();
			WhiteBox.SetAllColours (1f, 1f, 1f);

			Tick = new GameObject ();
			Tick.DrawRect = AssetContainer.BlueTick;
			Tick.SetDrawOriginToCentre ();
			Tick.SetAllColours (0f, 0f, 0f);

			// Both boxes use the same rectangle, so the white one at 24/30 of the black one's size
			// leaves a black rim around it.
			BlackBox.scale = 30f *scaleMult;
			WhiteBox.scale = 24f *scaleMult;
            Tick.scale = 2.0f * scaleMult;
		}

		public void SetTicked (bool TickON)
		{
			IsTicked = TickON;
		}

		public bool UpdateCheckBox (Player SenginePlayer, Vector2 offset)
		{
			// The hover test and the tap test both use the black square's scaled size around
			// offset plus location, so the whole bordered box is the hit area.
			offset += location;

			SelectedOrMouseOver = MathStuff.CheckPointCollision (true, offset, 1f, BlackBox.DrawRect.Width * BlackBox.scale, BlackBox.DrawRect.Height * BlackBox.scale, SenginePlayer.touchinput.MultiTouchTouchLocations [0]);

			//released
			bool RecievedTap = MathStuff.CheckPointCollision (true, offset, 1f, BlackBox.DrawRect.Width * BlackBox.scale, BlackBox.DrawRect.Height * BlackBox.scale, SenginePlayer.touchinput.ReleaseTapArray [0]);

			return RecievedTap;
		}

		public void DrawCheckBox (SpriteBatch pointspritebatch, Vector2 Offset)
		{
			Offset += location;

			BlackBox.Draw (pointspritebatch, AssetContainer.SocialSprite, Offset);
			WhiteBox.Draw (pointspritebatch, AssetContainer.SocialSprite, Offset);

			if(IsTicked == true) {
				Tick.Draw (pointspritebatch, AssetContainer.SocialSprite, Offset);
			}
		}

		public void SetPosutionsOnRotate()
		{
			BlackBox.scale = 30f *scaleMult;
			WhiteBox.scale = 24f *scaleMult;
            Tick.scale = 2f * scaleMult;

            // Landscape keeps the plain base scales set just above, while portrait replaces them
            // with rotation-matched values.
            if (Orientation.IsLandscape == false)
            {
				BlackBox.scale = OrientationMath.GetScaleToMatchRotation (30f *scaleMult,false);
				WhiteBox.scale = OrientationMath.GetScaleToMatchRotation (24f*scaleMult,false);
                Tick.scale = OrientationMath.GetScaleToMatchRotation(2.0f * scaleMult,false);
            }
		}
	}
}
