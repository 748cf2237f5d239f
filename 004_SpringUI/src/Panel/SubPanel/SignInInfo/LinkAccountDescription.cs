/*
 * Keeps the text and rebuilds its wrapped paragraph both at construction and on every rotation.
 * Drawing only renders the paragraph built last, so SetPositionsOnRotate must run after an
 * orientation change for the wrap width and scale to match the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using GalvoVio.Text;
using SEngine.Rendering;
using TRC_Helper;

namespace Spring.UI.Panel.SubPanel.SignInInfo
{
	/// <summary>
	/// The body text of a linked game's page: a paragraph centred under the location it is
	/// drawn at.
	/// </summary>
	internal class LinkAccountDescription
	{
		private string Text;
		private bool DropShadow;
		private ParagraphTeletext paragraph;

		public LinkAccountDescription(string _Text, bool _DropShadow)
		{
			Text = _Text;
			DropShadow = _DropShadow;
			SetPositionsOnRotate();
		}

		public void DrawLinkAccountDescription(Vector2 Location, SpringFont springfont, SpriteBatch spritebatch)
		{
			paragraph.DrawParagraphTeletext(springfont, spritebatch, Location, true);
		}

		public void SetPositionsOnRotate()
		{
			// A fresh paragraph is built so no lines from the previous layout carry over.
			paragraph = new ParagraphTeletext(DropShadow);
			// The wrap width is 500 in landscape and 400 in portrait, before orientation scaling.
			float width = Orientation.IsLandscape ? 500f : 400f;
			paragraph.SetUpParagraph(AssetContainer.Font, Text, OrientationMath.GetScaleToMatchRotation(width, true), OrientationMath.GetScaleToMatchRotation(2.5f), TextSettings.LineHeightMultiplier);
			paragraph.AutoCompleteParagraph();
			paragraph.linemaker.SetAllColours(ColourData.TextColour);
		}
	}
}
