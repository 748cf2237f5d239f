using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GalvoVio
{
    /// <summary>
    /// A backdrop over the whole reference screen, black (or white), drawn from the sheet's white
    /// pixel, whose alpha fades between two values.
    /// </summary>
    public class ScreenFade
    {
        GameObject backdrop;
        LerpHandler_Float alpha;

        public ScreenFade(Rectangle WhitePixelRect, bool IsWhite)
        {
            backdrop = new GameObject();
            backdrop.DrawRect = WhitePixelRect;
            float c = IsWhite ? 1f : 0f;
            backdrop.SetAllColours(c, c, c);
            alpha = new LerpHandler_Float();
        }

        /// <summary>
        /// Fades from StartAlpha to TargetAlpha in FadeTime seconds, eased when Smooth.
        /// </summary>
        public void SetAlpha(bool Smooth, float FadeTime, float StartAlpha, float TargetAlpha)
        {
            alpha.SetLerp(Smooth, StartAlpha, TargetAlpha, FadeTime > 0 ? 1f / FadeTime : float.MaxValue);
        }

        public void UpdateScreenFade(float DeltaTime)
        {
            alpha.UpdateLerpHandler(DeltaTime);
        }

        public void DrawFade(SpriteBatch spritebatch, Texture2D SpriteSheet)
        {
            Vector2 size = new Vector2(backdrop.DrawRect.Width, backdrop.DrawRect.Height);
            backdrop.SetAlpha(alpha.Value);
            backdrop.Draw(spritebatch, SpriteSheet, Vector2.Zero, Sengine.ReferenceScreenRes / size);
        }
    }
}
