using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.UI.Generic;
using Spring.UI.Themes;

namespace Spring.UI.Panel
{
	/// <summary>
	/// One of the overlay's two panels: a background in ColourData.PanelColour under a header
	/// bar with a title and a back button. The main panel stands at the left padding; the sub
	/// panel to its right in landscape, and one screen to the right in portrait, where
	/// SpringUI_Main slides both. The getters give the area under the header, where the pages
	/// lay themselves out.
	/// </summary>
	internal class PanelBase
	{
		public const float HeaderHeight = 80f;
		const float BorderLeftRightWidth = 20f;

		private bool IsMainPanel;
		private float Top;
		private float StartX;
		private float StartY;
		private float Width;
		private float Height;
		private string HeaderText = "";
		private bool HeaderBackButtonActive;
		private ButtonBase HeaderBackButton;
		private GameObject Box;

		public PanelBase(bool _IsMainPanel)
		{
			IsMainPanel = _IsMainPanel;
			Box = new GameObject();
			Box.DrawRect = AssetContainer.WhitePixelRect;
			HeaderBackButton = new ButtonBase("<", DefaultButtonLength.COUNT, 60f, 60f, false);
			SetPanelPositions();
		}

		protected void SetPanelPositions()
		{
			float[] Paddings = SpringUI_Main.Paddings;
			StartX = Paddings[(int)Padding.LeftPadding];
			Width = SpringUI_Main.MainPanelWidth;
			if (!IsMainPanel)
			{
				StartX += Orientation.IsLandscape ? SpringUI_Main.MainPanelWidth : Sengine.ReferenceScreenRes.X;
				Width = SpringUI_Main.SubPanelWidth;
			}
			Top = Paddings[(int)Padding.TopPadding];
			StartY = Top + HeaderHeight;
			Height = Sengine.ReferenceScreenRes.Y - StartY - Paddings[(int)Padding.BottomPadding];
			HeaderBackButton.Location = new Vector2(StartX + 45f, Top + HeaderHeight * 0.5f);
		}

		public float GetPanelStartX()
		{
			return StartX;
		}

		public float GetPanelStartY()
		{
			return StartY;
		}

		public float GetPanelCenterX()
		{
			return StartX + Width * 0.5f;
		}

		public float GetPanelCenterY()
		{
			return StartY + Height * 0.5f;
		}

		public Vector2 GetPanelSize()
		{
			return new Vector2(Width, Height);
		}

		public float GetPanelBorderLeftRightWidth()
		{
			return BorderLeftRightWidth;
		}

		public void SetHeaderText(string _HeaderText)
		{
			HeaderText = _HeaderText;
		}

		public void SetHeaderBackButtonActive(bool Active)
		{
			HeaderBackButtonActive = Active;
		}

		/// <summary>
		/// True when the header's back button was tapped.
		/// </summary>
		protected bool UpdatePanelBase(Player player, Vector2 Offset, float DeltaTime)
		{
			bool MouseOver;
			HeaderBackButton.UpdateFF_Button(DeltaTime);
			return HeaderBackButtonActive && HeaderBackButton.CheckTouch(player.touchinput.ReleaseTapArray[0], Offset, out MouseOver);
		}

		protected void DrawPanelBase(SpriteBatch spritebatch, SpringFont springfont, Vector2 Offset)
		{
			Box.vLocation = new Vector2(StartX, Top);
			Box.SetAllColours(ColourData.PanelColour);
			Box.Draw(spritebatch, AssetContainer.SocialSprite, Offset, new Vector2(Width, HeaderHeight + Height));
			Box.SetAllColours(ColourData.PanelHeaderColour);
			Box.Draw(spritebatch, AssetContainer.SocialSprite, Offset, new Vector2(Width, HeaderHeight));
			TextFunctions.DrawJustifiedText(HeaderText, 4f, Offset + new Vector2(GetPanelCenterX(), Top + HeaderHeight * 0.5f), new Color(ColourData.PanelHeaderTextColour), 1f, springfont, spritebatch, false, CurrentTheme.RenderTextInCaps);
			if (HeaderBackButtonActive)
			{
				HeaderBackButton.DrawButtonBase(Offset, springfont, spritebatch);
			}
		}
	}
}
