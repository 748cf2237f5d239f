using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.UI.Generic;
using Spring.UI.Panel;
using Spring.UI.Themes;

namespace Spring.UI.Keyboard
{
	/// <summary>
	/// The on-screen keyboard of a page: the text typed so far in a box, the player's own code
	/// under it, rows of letter and digit keys, a key that deletes the last one, and Done.
	/// </summary>
	internal class KeyboardLayoutHolder
	{
		static readonly string[] KeyRows = new string[] { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
		const string DeleteKey = "DEL";
		const float KeySize = 50f;
		const float KeySpacing = 56f;

		public string CurrentString = "";

		private int MaxLength;
		private string YourOwnCode;
		private List<ButtonBase> Keys = new List<ButtonBase>();
		private List<string> KeyTexts = new List<string>();
		private ButtonBase DoneButton;
		private GameObject TextBox;
		private Vector2 TextBoxSize;
		private Vector2 OwnCodeLocation;

		public KeyboardLayoutHolder(int _MaxLength, PanelBase rootPanel)
		{
			MaxLength = _MaxLength;
			for (int r = 0; r < KeyRows.Length; r++)
			{
				for (int k = 0; k < KeyRows[r].Length; k++)
				{
					AddKey(KeyRows[r][k].ToString(), KeySize);
				}
			}
			AddKey(DeleteKey, KeySize * 2f);
			DoneButton = new ButtonBase("Done", DefaultButtonLength.SMALL, -1f, 60f, false);
			TextBox = new GameObject();
			TextBox.DrawRect = AssetContainer.WhitePixelRect;
			TextBox.SetDrawOriginToCentre();
			SetPositionsOnRotate(rootPanel);
		}

		private void AddKey(string text, float width)
		{
			Keys.Add(new ButtonBase(text, DefaultButtonLength.COUNT, width, KeySize, false));
			KeyTexts.Add(text);
		}

		public void SetYourOwnCode(string Code)
		{
			YourOwnCode = Code;
		}

		/// <summary>
		/// A key tapped types its letter, up to MaxLength; TapDone is true when Done is tapped with
		/// something typed.
		/// </summary>
		public void UpdateKeyLayoutHolder(Player player, Vector2 Offset, float DeltaTime, out bool TapDone)
		{
			TapDone = false;
			Vector2 Tap = player.touchinput.ReleaseTapArray[0];
			bool MouseOver;
			for (int i = 0; i < Keys.Count; i++)
			{
				Keys[i].UpdateFF_Button(DeltaTime);
				if (Keys[i].CheckTouch(Tap, Offset, out MouseOver))
				{
					if (KeyTexts[i] == DeleteKey)
					{
						if (CurrentString.Length > 0)
						{
							CurrentString = CurrentString.Substring(0, CurrentString.Length - 1);
						}
					}
					else if (CurrentString.Length < MaxLength)
					{
						CurrentString += KeyTexts[i];
					}
				}
			}
			DoneButton.UpdateFF_Button(DeltaTime);
			if (DoneButton.CheckTouch(Tap, Offset, out MouseOver) && CurrentString.Length > 0)
			{
				TapDone = true;
			}
		}

		public void DrawKeyLayoutHolder(SpriteBatch spritebatch, Texture2D spritesheet, SpringFont springfont, Vector2 Offset)
		{
			TextBox.SetAllColours(ColourData.ButtonFrameOutlineColour);
			TextBox.Draw(spritebatch, spritesheet, Offset, TextBoxSize + new Vector2(CurrentTheme.LineWidth * 2f));
			TextBox.SetAllColours(Vector3.One);
			TextBox.Draw(spritebatch, spritesheet, Offset, TextBoxSize);
			TextFunctions.DrawJustifiedText(CurrentString, 4f, TextBox.vLocation + Offset, Color.Black, 1f, springfont, spritebatch);
			if (YourOwnCode != null)
			{
				TextFunctions.DrawJustifiedText("Your friend code: " + YourOwnCode, 2.5f, OwnCodeLocation + Offset, new Color(ColourData.FriendCodeTextColour), 1f, springfont, spritebatch, false, CurrentTheme.RenderTextInCaps);
			}
			for (int i = 0; i < Keys.Count; i++)
			{
				Keys[i].DrawButtonBase(Offset, springfont, spritebatch);
			}
			DoneButton.DrawButtonBase(Offset, springfont, spritebatch);
		}

		/// <summary>
		/// The box and the code at the top of the panel's lower half, the key rows centred under
		/// them (DEL at the end of the last), Done below.
		/// </summary>
		public void SetPositionsOnRotate(PanelBase rootPanel)
		{
			float x = rootPanel.GetPanelCenterX();
			float y = rootPanel.GetPanelStartY() + 170f;
			TextBoxSize = new Vector2(KeySpacing * 8f, 60f);
			TextBox.vLocation = new Vector2(x, y);
			OwnCodeLocation = new Vector2(x, y + 55f);
			y += 120f;
			int key = 0;
			for (int r = 0; r < KeyRows.Length; r++)
			{
				bool last = r == KeyRows.Length - 1;
				// DEL takes two key places at the end of the last row.
				float left = x - (KeyRows[r].Length + (last ? 1 : -1)) * KeySpacing * 0.5f;
				for (int k = 0; k < KeyRows[r].Length; k++)
				{
					Keys[key++].Location = new Vector2(left + k * KeySpacing, y);
				}
				if (last)
				{
					Keys[key].Location = new Vector2(left + (KeyRows[r].Length + 0.5f) * KeySpacing, y);
				}
				y += KeySpacing;
			}
			DoneButton.Location = new Vector2(x, y + 30f);
		}
	}
}
