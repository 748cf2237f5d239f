using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio
{
    /// <summary>
    /// A sprite: DrawRect of a sheet, drawn at vLocation plus an offset, turned about DrawOrigin,
    /// scaled and tinted with its colour and alpha. The fields are public because callers pass
    /// them by ref and out.
    /// </summary>
    public class GameObject
    {
        public Vector2 vLocation;
        /// <summary>
        /// In pixels of DrawRect, as SpriteBatch takes it.
        /// </summary>
        public Vector2 DrawOrigin;
        public Rectangle DrawRect;
        public float scale = 1f;
        public float fAlpha = 1f;
        public bool bActive = true;

        private float fRed = 1f;
        private float fGreen = 1f;
        private float fBlue = 1f;
        public float fTargetRed = 1f;
        public float fTargetGreen = 1f;
        public float fTargetBlue = 1f;
        private Vector3 StartColour = Vector3.One;
        private LerpHandler_Float ColourLerp = new LerpHandler_Float();

        public void SetDrawOriginToCentre()
        {
            DrawOrigin = new Vector2(DrawRect.Width * 0.5f, DrawRect.Height * 0.5f);
        }

        public void SetDrawOriginToPoint(DrawOriginPosition draworiginposition)
        {
            float w = DrawRect.Width;
            float h = DrawRect.Height;
            switch (draworiginposition)
            {
                case DrawOriginPosition.CenterRight: DrawOrigin = new Vector2(w, h * 0.5f); break;
                case DrawOriginPosition.CentreBottom: DrawOrigin = new Vector2(w * 0.5f, h); break;
                case DrawOriginPosition.CentreLeft: DrawOrigin = new Vector2(0, h * 0.5f); break;
                case DrawOriginPosition.CentreTop: DrawOrigin = new Vector2(w * 0.5f, 0); break;
                case DrawOriginPosition.TopRight: DrawOrigin = new Vector2(w, 0); break;
                case DrawOriginPosition.BottomLeft: DrawOrigin = new Vector2(0, h); break;
                case DrawOriginPosition.BottomRight: DrawOrigin = new Vector2(w, h); break;
                case DrawOriginPosition.Centre: SetDrawOriginToCentre(); break;
                default: DrawOrigin = Vector2.Zero; break;
            }
        }

        /// <summary>
        /// Sets the colour and its target at once, so UpdateColours leaves it as it is.
        /// </summary>
        public void SetAllColours(float r, float g, float b)
        {
            SetColours(false, 0, r, g, b, r, g, b);
        }

        public virtual void SetAllColours(Vector3 colour)
        {
            SetAllColours(colour.X, colour.Y, colour.Z);
        }

        public void SetAllColoursfromBytes(byte r, byte g, byte b)
        {
            SetAllColours(r / 255f, g / 255f, b / 255f);
        }

        public void SetAlpha(float alpha)
        {
            fAlpha = alpha;
        }

        public Color GetColour()
        {
            return new Color(fRed, fGreen, fBlue);
        }

        /// <summary>
        /// Starts at r, g, b and fades to the targets in ColourTime seconds as UpdateColours is
        /// called, eased when Smooth.
        /// </summary>
        public void SetColours(bool Smooth, float ColourTime, float r, float g, float b, float tr, float tg, float tb)
        {
            StartColour = new Vector3(r, g, b);
            fTargetRed = tr;
            fTargetGreen = tg;
            fTargetBlue = tb;
            ColourLerp.SetLerp(Smooth, 0f, 1f, ColourTime > 0 ? 1f / ColourTime : float.MaxValue);
            UpdateColours(0f);
        }

        public void UpdateColours(float DeltaTime)
        {
            ColourLerp.UpdateLerpHandler(DeltaTime);
            fRed = MathHelper.Lerp(StartColour.X, fTargetRed, ColourLerp.Value);
            fGreen = MathHelper.Lerp(StartColour.Y, fTargetGreen, ColourLerp.Value);
            fBlue = MathHelper.Lerp(StartColour.Z, fTargetBlue, ColourLerp.Value);
        }

        public void Draw(SpriteBatch spritebatch, Texture2D texture, Vector2 Offset)
        {
            Draw(spritebatch, texture, Offset, new Vector2(scale), fAlpha);
        }

        /// <summary>
        /// Stretches DrawRect by scaleXY instead of scale: a 1 by 1 white pixel drawn with
        /// (256, 70) gives a 256 by 70 box.
        /// </summary>
        public void Draw(SpriteBatch spritebatch, Texture2D texture, Vector2 Offset, Vector2 scaleXY)
        {
            Draw(spritebatch, texture, Offset, scaleXY, fAlpha);
        }

        public void Draw(SpriteBatch spritebatch, Texture2D texture, Vector2 Offset, float alpha)
        {
            Draw(spritebatch, texture, Offset, new Vector2(scale), alpha);
        }

        private void Draw(SpriteBatch spritebatch, Texture2D texture, Vector2 Offset, Vector2 scaleXY, float alpha)
        {
            if (bActive)
            {
                spritebatch.Draw(texture, vLocation + Offset, DrawRect, GetColour() * alpha, 0f, DrawOrigin, scaleXY, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Draws at vLocation as it stands, which already holds the world position.
        /// </summary>
        public void WorldOffsetDraw(SpriteBatch spritebatch, Texture2D texture)
        {
            Draw(spritebatch, texture, Vector2.Zero);
        }
    }
}
