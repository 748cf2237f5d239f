/*
 * Shows one frame at a time from a list of source rectangles on one texture. ToggleImage picks the
 * frame, and SetPositionsOnRotate sets the scale from BaseScale.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;

namespace Spring.UI.Components
{
	class ImageComponent : GameObject
	{
		List<Rectangle> rectangles;
		Texture2D texture;
		int RectangleFrame;
        float BaseScale;

        public ImageComponent (List<Rectangle> _rectangles, Texture2D _texture, float _BaseScale)
		{
			rectangles = _rectangles;
			texture = _texture;

			RectangleFrame = 0;
			// Frame 0 is shown at the start, so the list needs at least one rectangle.
			DrawRect = rectangles [0];
			SetDrawOriginToCentre ();

            BaseScale = _BaseScale;
        }

		public void UpdateImageComponent()
		{
			;
		}

		public void ToggleImage(int Frame)
		{
			// DrawRect changes only when the frame differs, and an index outside the list throws.
			if (RectangleFrame != Frame) 
			{
				RectangleFrame = Frame;
				DrawRect = rectangles [Frame];
			}
		}

		public void DrawImageComponent (Vector2 Offset, SpriteBatch spritebatch)
		{
			Draw (spritebatch, texture, Offset);
		}

        public void SetPositionsOnRotate()
        {
            scale = OrientationMath.GetScaleToMatchRotation(BaseScale);
        }
	}
}
