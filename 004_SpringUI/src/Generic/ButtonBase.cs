using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;
using Spring.UI.Factory;
using Spring.UI.Themes;

namespace Spring.UI.Generic
{
	/// <summary>
	/// SMALL and MEDIUM are ButtonFactory's lengths; COUNT names none.
	/// </summary>
	public enum DefaultButtonLength
	{
		SMALL,
		MEDIUM,
		COUNT
	}

	/// <summary>
	/// A box of the theme's button style with its label centred, at Location plus the offset it
	/// is handed. It lights in ColourData.ButtonHighlightColour while the mouse is over it and
	/// for a moment after a press.
	/// </summary>
	internal class ButtonBase : GameObject
	{
		const float FlashLength = 0.2f;

		protected string Text;
		protected Vector2 Size;
		protected float TextScale;
		protected bool IsMouseOver;
		private bool DropShadow;
		private float FlashTime;

		public Vector2 Location
		{
			get { return vLocation; }
			set { vLocation = value; }
		}

		/// <summary>
		/// A negative width takes the default length (COUNT takes the small one).
		/// </summary>
		public ButtonBase(string _Text, DefaultButtonLength defaultlength, float width, float height, bool _DropShadow)
		{
			Text = _Text;
			if (width < 0f)
			{
				width = defaultlength == DefaultButtonLength.MEDIUM ? ButtonFactory.BUTTON_LENGTH_MEDIUM : ButtonFactory.BUTTON_LENGTH_SMALL;
			}
			Size = new Vector2(width, height);
			DropShadow = _DropShadow;
			DrawRect = AssetContainer.WhitePixelRect;
			SetDrawOriginToCentre();
			SetTextScale();
		}

		/// <summary>
		/// Scale 3, smaller where the label would not fit the box.
		/// </summary>
		protected void SetTextScale()
		{
			TextScale = OrientationMath.GetScaleToMatchRotation(3f);
			float width = SpringFontUtil.MeasureString(CurrentTheme.RenderTextInCaps ? Text.ToUpper() : Text, AssetContainer.Font).X * TextScale;
			if (width > Size.X - 16f)
			{
				TextScale *= (Size.X - 16f) / width;
			}
		}

		protected bool Contains(Vector2 Point, Vector2 Offset)
		{
			return Point.X >= 0f && MathStuff.CheckPointCollision(true, vLocation + Offset, 1f, Size.X, Size.Y, Point);
		}

		/// <summary>
		/// True when Tap lies on the button; MouseOver tells the same of the point.
		/// </summary>
		public bool CheckTouch(Vector2 Tap, Vector2 Offset, out bool MouseOver)
		{
			MouseOver = Contains(Tap, Offset);
			if (MouseOver)
			{
				FlashTime = FlashLength;
			}
			return MouseOver;
		}

		/// <summary>
		/// Each user calls it once an update, so the flash of a press ends after FlashLength.
		/// </summary>
		public void UpdateFF_Button(float DeltaTime)
		{
			FlashTime -= DeltaTime;
		}

		public void DrawButtonBase(Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			if (CurrentTheme.ButtonStyle == UIButtonStyle.SIMPLEOUTLINE)
			{
				SetAllColours(ColourData.ButtonFrameOutlineColour);
				Draw(spritebatch, AssetContainer.SocialSprite, Offset, Size + new Vector2(CurrentTheme.LineWidth * 2f));
			}
			SetAllColours(IsMouseOver || FlashTime > 0f ? ColourData.ButtonHighlightColour : ColourData.ButtonColour);
			Draw(spritebatch, AssetContainer.SocialSprite, Offset, Size);
			TextFunctions.DrawJustifiedText(Text, TextScale, vLocation + Offset, new Color(ColourData.ButtonTextColour), fAlpha, springfont, spritebatch, DropShadow, CurrentTheme.RenderTextInCaps);
		}
	}
}
