/*
 * Holds a message, its buttons and, for each button, whether it closes the popup. Adding a button
 * or changing the text lays out the paragraph and buttons again. The update tests each button
 * against the first release tap and returns true when a closing button is hit. Drawing puts an
 * outlined frame at Location, the text near its top and the buttons along its bottom. Subclasses
 * may override the update, draw and layout.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using GalvoVio.Text;
using SEngine.Player;
using SEngine.Rendering;
using Spring.UI.Generic;
using Spring.UI.Themes;
using TRC_Helper;

namespace Spring.UI.Popup
{
	/// <summary>
	/// A message in a frame centred on its location, with a row of buttons under it. A button
	/// added as closing closes the popup, as does the back key then.
	/// </summary>
	internal class PopupDialogBase
	{
		protected Vector2 Location;
		/// <summary>
		/// Subclasses can change this before layout; RemoveFriendsPopup does so in its constructor.
		/// </summary>
		protected Vector2 FrameSize = new Vector2(520f, 300f);
		private string Text;
		private ParagraphTeletext paragraph;
		private List<ButtonBase> Buttons = new List<ButtonBase>();
		/// <summary>
		/// Runs parallel to Buttons.
		/// </summary>
		private List<bool> ButtonCloses = new List<bool>();
		private GameObject Frame;

		public PopupDialogBase(string _Text, float x, float y)
		{
			Text = _Text;
			Location = new Vector2(x, y);
			Frame = new GameObject();
			Frame.DrawRect = AssetContainer.WhitePixelRect;
			Frame.SetDrawOriginToCentre();
		}

		public void AddButton(string ButtonText, bool ClosesPopup)
		{
			Buttons.Add(new ButtonBase(ButtonText, DefaultButtonLength.COUNT, 150f, 60f, false));
			ButtonCloses.Add(ClosesPopup);
			// The layout is redone on every add so the spacing reflects the new button count.
			SetPositionsOnRotate();
		}

		protected void SetText(string _Text)
		{
			Text = _Text;
			SetPositionsOnRotate();
		}

		/// <summary>
		/// True once the popup closes.
		/// </summary>
		internal virtual bool UpdatePopupDialogBase(Player player, BrasaVel.SocialManagerMain socialmanager, float DeltaTime, bool backButtonPressed)
		{
			bool MouseOver;
			for (int i = 0; i < Buttons.Count; i++)
			{
				Buttons[i].UpdateFF_Button(DeltaTime);
				// A tap on a non-closing button does not close the popup, and a tap on a closing
				// one returns at once, so later buttons skip their update that frame.
				if (Buttons[i].CheckTouch(player.touchinput.ReleaseTapArray[0], Vector2.Zero, out MouseOver) && ButtonCloses[i])
				{
					return true;
				}
			}
			// The back key closes the popup only if at least one button closes it.
			return backButtonPressed && ButtonCloses.Contains(true);
		}

		internal virtual void DrawPopupDialogBase(SpringFont springfont, SpriteBatch spritebatch)
		{
			Frame.vLocation = Location;
			Frame.SetAllColours(ColourData.ButtonFrameOutlineColour);
			// The outline is drawn as a rectangle LineWidth larger on each side, then the fill is
			// drawn over it, leaving a border.
			Frame.Draw(spritebatch, AssetContainer.SocialSprite, Vector2.Zero, FrameSize + new Vector2(CurrentTheme.LineWidth * 2f));
			Frame.SetAllColours(ColourData.PopupFrameColour);
			Frame.Draw(spritebatch, AssetContainer.SocialSprite, Vector2.Zero, FrameSize);
			// The text starts 40 below the frame's top edge.
			paragraph.DrawParagraphTeletext(springfont, spritebatch, new Vector2(Location.X, Location.Y - FrameSize.Y * 0.5f + 40f), true);
			for (int i = 0; i < Buttons.Count; i++)
			{
				Buttons[i].DrawButtonBase(Vector2.Zero, springfont, spritebatch);
			}
		}

		internal virtual void SetPositionsOnRotate()
		{
			paragraph = new ParagraphTeletext(false);
			paragraph.SetUpParagraph(AssetContainer.Font, Text, OrientationMath.GetScaleToMatchRotation(FrameSize.X - 60f, true), OrientationMath.GetScaleToMatchRotation(3f), TextSettings.LineHeightMultiplier);
			paragraph.SetUpperCase(CurrentTheme.RenderTextInCaps);
			paragraph.AutoCompleteParagraph();
			paragraph.linemaker.SetAllColours(ColourData.PopupTextColour);
			// Buttons are spread evenly: in a 520 frame one button sits at the centre, and two sit
			// about 173 and 347 from the left edge.
			float spacing = FrameSize.X / (Buttons.Count + 1);
			for (int i = 0; i < Buttons.Count; i++)
			{
				// Buttons sit 50 above the frame's bottom edge.
				Buttons[i].Location = new Vector2(Location.X - FrameSize.X * 0.5f + spacing * (i + 1), Location.Y + FrameSize.Y * 0.5f - 50f);
			}
		}
	}
}
