/*
 * Shows a waiting animation by reusing the language-switching animation: it is updated each frame
 * and laid out again on rotation. Drawing passes a zero offset, so the offset given to the draw
 * method does not move it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;
using Spring.UI.LanguageSelect;
using Spring.UI.Localization;
using Spring.UI.Popup;

namespace Spring.UI.Panel.SubPanel.PleaseWait
{
	internal class PleaseWaitPage : GameObject
	{
		public PleaseWaitPage()
		{
			this.pleaseWaitAnim = new SwitchingLanguage();
			this.SetPositionsOnRotate();
		}

		public void UpdatePleaseWaitPage(float DeltaTime)
		{
			this.pleaseWaitAnim.UpdateSwitchingLanguage(DeltaTime);
		}

		public void DrawPleaseWaitPage(Vector2 offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			this.pleaseWaitAnim.DrawSwitchingLanguage(Vector2.Zero, spritebatch, AssetContainer.SocialSprite, springfont);
		}

		public void SetPositionsOnRotate()
		{
			this.pleaseWaitAnim.SetPositionsOnRotate();
		}

		private SwitchingLanguage pleaseWaitAnim;
	}
}
