using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.UI.DisplayBlockButton;

namespace Spring.UI.Panel.SubPanel.BottomBarButtons
{
	/// <summary>
	/// A page's bar of buttons along the bottom of the screen: a DisplayBlockButtonManager whose
	/// buttons, one a text, are spread evenly across the panel. It starts hidden; Activate slides
	/// it in and Deactivate out.
	/// </summary>
	internal class BottomBarButtonManager
	{
		private DisplayBlockButtonManager bar;
		private float BarHeight;

		public BottomBarButtonManager(List<string> ButtonTexts, PanelBase rootPanel)
		{
			bar = new DisplayBlockButtonManager(ColourData.BottomBarColour, AssetContainer.WhitePixelRect, rootPanel.GetPanelSize().X);
			float spacing = rootPanel.GetPanelSize().X / ButtonTexts.Count;
			for (int i = 0; i < ButtonTexts.Count; i++)
			{
				ButtonProperties properties = new ButtonProperties(ColourData.ButtonColour, rootPanel.GetPanelStartX() + spacing * (i + 0.5f), ButtonTexts[i], ColourData.ButtonTextColour, AssetContainer.WhitePixelRect);
				bar.AddButton(properties.buttonColour, properties.xPos, properties.text, properties.textColour, properties.drawRect);
			}
			bar.SetPocitionsOnRotate();
			// The height SetPocitionsOnRotate gives the bar.
			BarHeight = Orientation.IsLandscape ? 100f : 80f * Sengine.DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant;
		}

		public float GetBottomBarHeight()
		{
			return BarHeight;
		}

		/// <summary>
		/// Shown, the bar stands its height above the offset DisplayBlockButtonManager is handed:
		/// here the bottom of the screen, from which it slides up.
		/// </summary>
		private Vector2 BarOffset(Vector2 Offset)
		{
			return Offset + new Vector2(0f, Sengine.ReferenceScreenRes.Y - SpringUI_Main.Paddings[(int)Padding.BottomPadding]);
		}

		/// <summary>
		/// TapIndex is the tapped button's index in the texts, else -1.
		/// </summary>
		public void UpdateBottomBarButtonManager(Player player, float DeltaTime, Vector2 Offset, out int TapIndex)
		{
			TapIndex = bar.UpdateDisplayBlockBtnManager(player, DeltaTime, BarOffset(Offset));
		}

		public void Activate()
		{
			bar.LerpOn();
		}

		public void Deactivate()
		{
			bar.LerpOff();
		}

		public void DrawBottomBarButtonManager(Vector2 Offset, SpringFont springfont, SpriteBatch spritebatch)
		{
			bar.DrawDisplayBlockBtnManager(BarOffset(Offset), spritebatch, AssetContainer.SocialSprite, springfont);
		}
	}
}
