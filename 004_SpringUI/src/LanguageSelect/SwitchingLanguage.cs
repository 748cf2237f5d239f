/*
 * One dot object is reused to draw every dot. UpdateSwitchingLanguage advances a clock that wraps
 * each second, and DrawSwitchingLanguage derives the lit dot from it. SetPositionsOnRotate caches
 * the centre, radius and dot size from the current orientation and panel widths, so it must run
 * again after the screen turns.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;
using Spring.UI.Localization;

namespace Spring.UI.LanguageSelect
{
	/// <summary>
	/// A spinner in the middle of the sub panel as it stands on screen: a ring of dots, one lit,
	/// the light going round once a second, over the "Waiting" text.
	/// </summary>
	internal class SwitchingLanguage
	{
		const int DotCount = 8;

		private GameObject Dot;
		private float Time;
		private Vector2 Centre;
		private float Radius;

		public SwitchingLanguage()
		{
			Dot = new GameObject();
			Dot.DrawRect = AssetContainer.WhitePixelRect;
			Dot.SetDrawOriginToCentre();
			SetPositionsOnRotate();
		}

		public void UpdateSwitchingLanguage(float DeltaTime)
		{
			// The clock stays in [0,1): for example, 0.95 plus 0.1 gives 0.05.
			Time = (Time + DeltaTime) % 1f;
		}

		public void DrawSwitchingLanguage(Vector2 Offset, SpriteBatch spritebatch, Texture2D spritesheet, SpringFont springfont)
		{
			// For example, Time 0.4 times 8 is 3.2, which lights dot 3; since Time stays below 1,
			// the index never passes 7.
			int lit = (int)(Time * DotCount);
			Dot.SetAllColours(ColourData.TextColour);
			for (int i = 0; i < DotCount; i++)
			{
				double angle = Math.PI * 2.0 * i / DotCount;
				// Dot 0 sits straight above the centre at (0, -Radius), and the following dots go
				// clockwise with y pointing down.
				Dot.vLocation = Centre + new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle)) * Radius;
				Dot.Draw(spritebatch, spritesheet, Offset, i == lit ? 1f : 0.3f);
			}
			TextFunctions.DrawJustifiedText(TextDB.GetText(StringID.Waiting), Dot.scale * 0.25f, Centre + Offset + new Vector2(0f, Radius * 2f), new Color(ColourData.TextColour), 1f, springfont, spritebatch, false, Themes.CurrentTheme.RenderTextInCaps);
		}

		public void SetPositionsOnRotate()
		{
			// The sub panel starts after the left padding, and in landscape after the main panel
			// too.
			float left = SpringUI_Main.Paddings[(int)Padding.LeftPadding];
			if (Orientation.IsLandscape)
			{
				left += SpringUI_Main.MainPanelWidth;
			}
			Centre = new Vector2(left + SpringUI_Main.SubPanelWidth * 0.5f, Sengine.ReferenceScreenRes.Y * 0.5f);
			Radius = OrientationMath.GetScaleToMatchRotation(40f);
			Dot.scale = OrientationMath.GetScaleToMatchRotation(12f);
		}
	}
}
