using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Player;
using Spring.Comms;
using Spring.UI.Cell;
using Spring.UI.Colour;
using Spring.UI.Column;
using Spring.UI.Components;
using Spring.UI.Themes;

namespace Spring.UI.DisplayContainers
{
	/// <summary>
	/// The people of one of the player's parties as a table: a title row, then a row a person
	/// with their name and, when the table has check boxes, a box to tick. A tap on a row
	/// ticks or clears it. The rows scroll when dragged, within the area the table was given.
	/// </summary>
	internal class FriendsListDisplayContainer
	{
		const float RowHeight = 40f;
		const float TextScale = 2.5f;
		const int NameColumn = 0;
		const int CheckBoxColumn = 1;

		private string Title;
		private BrasaVel.UserData user;
		private PartyType partytype;
		private TableColourData colourdata;
		private Rectangle WhitePixelRect;
		private TextJustification justification;
		private bool HasCheckBoxes;
		private float Width;
		private int MaxRows;
		private Vector2 AreaSize;
		private float Scroll;

		private ColumnData columndata;
		private List<string> UIDs = new List<string>();
		private List<string> Names = new List<string>();
		private List<CheckBox> CheckBoxes = new List<CheckBox>();
		private GameObject Cell;

		/// <summary>
		/// Startpos is where the panel puts the table; Update and Draw are handed it in their
		/// offset. AreaSize is the room the table may fill, below it.
		/// </summary>
		public void SetupTable(string _Title, BrasaVel.UserData _user, PartyType _partytype, TableColourData _colourdata, Rectangle _WhitePixelRect, TextJustification _justification, bool _HasCheckBoxes, float _Width, int _MaxRows, Vector2 Startpos, Vector2 _AreaSize)
		{
			Title = _Title;
			user = _user;
			partytype = _partytype;
			colourdata = _colourdata;
			WhitePixelRect = _WhitePixelRect;
			justification = _justification;
			HasCheckBoxes = _HasCheckBoxes;
			Width = _Width;
			MaxRows = _MaxRows;
			AreaSize = _AreaSize;
			Cell = new GameObject();
			Cell.DrawRect = WhitePixelRect;
			Cell.SetDrawOriginToCentre();
			SetPositionsOnRotate();
		}

		/// <summary>
		/// Reads the party again, so rows of people who left it go; ticks stay on those who remain.
		/// </summary>
		public void SetPositionsOnRotate()
		{
			List<string> ticked = GetUIDForAllCheckedEntries(CheckBoxColumn);
			UIDs.Clear();
			Names.Clear();
			CheckBoxes.Clear();
			bool found;
			BrasaVel.Friends.PartyList party = user.Partylists.GetThisParty(partytype, out found);
			for (int i = 0; found && i < party.partypeople.Count && i < MaxRows; i++)
			{
				string UID = party.partypeople[i].SelvanexUID;
				BrasaVel.Friends.ConnectedPlayer friend = party.partypeople[i].GetRef_friendEntry(user);
				UIDs.Add(UID);
				Names.Add(friend != null && !string.IsNullOrEmpty(friend.socialdata.PrimaryDisplayName) ? friend.socialdata.PrimaryDisplayName : UID);
				CheckBox box = new CheckBox(WhitePixelRect);
				box.SetTicked(ticked.Contains(UID));
				box.SetPosutionsOnRotate();
				CheckBoxes.Add(box);
			}

			columndata = new ColumnData(Width, true, RowHeight);
			columndata.AddColumn(100f, false);
			if (HasCheckBoxes)
			{
				columndata.AddColumn(0f, true);
			}
			columndata.SetPositionsOnRotate(UIDs.Count + 1);
			for (int i = 0; HasCheckBoxes && i < CheckBoxes.Count; i++)
			{
				CheckBoxes[i].location = columndata.GetCenterPoint(CheckBoxColumn, i + 1);
			}
			Scroll = MathHelper.Clamp(Scroll, MinScroll(), 0f);
		}

		private float MinScroll()
		{
			float height = (UIDs.Count + 1) * (RowHeight + columndata.GetRowSpacing());
			return MathHelper.Min(0f, AreaSize.Y - height);
		}

		private bool RowIsShown(int Row)
		{
			float y = columndata.GetCenterPoint(NameColumn, Row).Y + Scroll;
			return y >= 0f && y <= AreaSize.Y;
		}

		/// <summary>
		/// SelectedCount is 1 on the frame a row is tapped, which ticks or clears it; XTap and YTap
		/// give the tapped column and person (-1 for none), YStrings their UID, XStrings their
		/// name, and ThisCellIsChecked whether the row is now ticked.
		/// </summary>
		public void Update(Player player, Vector2 Offset, float DeltaTime, out int SelectedCount, out int XTap, out int YTap, out string YStrings, out string XStrings, out bool ThisCellIsChecked)
		{
			SelectedCount = 0;
			XTap = YTap = -1;
			YStrings = XStrings = null;
			ThisCellIsChecked = false;

			Vector2 now = player.touchinput.TouchLocation;
			Vector2 last = player.touchinput.GetTouchLocationLastFrame();
			if (now.X >= 0f && last.X >= 0f && MathStuff.CheckPointCollision(false, Offset, 1f, AreaSize.X, AreaSize.Y, last))
			{
				Scroll = MathHelper.Clamp(Scroll + now.Y - last.Y, MinScroll(), 0f);
			}

			Offset.Y += Scroll;
			Vector2 Tap = player.touchinput.ReleaseTapArray[0];
			for (int i = 0; i < UIDs.Count && Tap.X >= 0f; i++)
			{
				if (!RowIsShown(i + 1))
				{
					continue;
				}
				int column = HasCheckBoxes ? CheckBoxColumn : NameColumn;
				bool tapped = HasCheckBoxes && CheckBoxes[i].UpdateCheckBox(player, Offset);
				if (!tapped)
				{
					Vector2 size = columndata.GetVScale(NameColumn);
					tapped = MathStuff.CheckPointCollision(true, Offset + columndata.GetCenterPoint(NameColumn, i + 1), 1f, size.X, size.Y, Tap);
					column = NameColumn;
				}
				if (tapped)
				{
					if (HasCheckBoxes)
					{
						CheckBoxes[i].SetTicked(!CheckBoxes[i].IsTicked);
						ThisCellIsChecked = CheckBoxes[i].IsTicked;
					}
					SelectedCount = 1;
					XTap = column;
					YTap = i;
					YStrings = UIDs[i];
					XStrings = Names[i];
				}
			}
		}

		public void Draw(Vector2 Offset, float ScrollY, Texture2D spritesheet, SpringFont springfont, SpriteBatch spritebatch)
		{
			Offset.Y += Scroll + ScrollY;
			int ColumnCount = HasCheckBoxes ? 2 : 1;

			// Each row lies on a band of the outline colour, which shows in the gaps between its
			// cells; the title row is the band alone.
			if (RowIsShown(0))
			{
				DrawBand(0, Offset, spritesheet, spritebatch);
				Vector2 TitleCentre = new Vector2(Width * 0.5f, columndata.GetCenterPoint(NameColumn, 0).Y);
				TextFunctions.DrawJustifiedText(Title, 3f, Offset + TitleCentre, new Color(colourdata.TitleTextColour), 1f, springfont, spritebatch, false, CurrentTheme.RenderTextInCaps);
			}

			for (int i = 0; i < UIDs.Count; i++)
			{
				if (!RowIsShown(i + 1))
				{
					continue;
				}
				DrawBand(i + 1, Offset, spritesheet, spritebatch);
				Vector3 colour = i % 2 == 1 ? Vector3.Lerp(colourdata.CellColour, Vector3.One, colourdata.AlternateRowShade) : colourdata.CellColour;
				Cell.SetAllColours(colour);
				for (int c = 0; c < ColumnCount; c++)
				{
					Cell.vLocation = columndata.GetCenterPoint(c, i + 1);
					Cell.fAlpha = colourdata.CellAlpha;
					Cell.Draw(spritebatch, spritesheet, Offset, columndata.GetVScale(c));
				}
				Cell.fAlpha = 1f;

				Vector2 centre = columndata.GetCenterPoint(NameColumn, i + 1);
				float half = columndata.GetVScale(NameColumn).X * 0.5f;
				Color textcolour = new Color(colourdata.TextColour);
				switch (justification)
				{
					case TextJustification.Left:
						TextFunctions.DrawTextWithDropShadow(Names[i], TextScale, Offset + centre - new Vector2(half - 10f, 0f), textcolour, 1f, springfont, spritebatch, CurrentTheme.RenderTextInCaps, false);
						break;
					case TextJustification.Right:
						TextFunctions.DrawTextWithDropShadow(Names[i], TextScale, Offset + centre + new Vector2(half - 10f, 0f), textcolour, 1f, springfont, spritebatch, CurrentTheme.RenderTextInCaps, true);
						break;
					default:
						TextFunctions.DrawJustifiedText(Names[i], TextScale, Offset + centre, textcolour, 1f, springfont, spritebatch, false, CurrentTheme.RenderTextInCaps);
						break;
				}
				if (HasCheckBoxes)
				{
					CheckBoxes[i].DrawCheckBox(spritebatch, Offset);
				}
			}
		}

		private void DrawBand(int Row, Vector2 Offset, Texture2D spritesheet, SpriteBatch spritebatch)
		{
			Cell.SetAllColours(colourdata.OutlineColour);
			Cell.vLocation = new Vector2(Width * 0.5f, columndata.GetCenterPoint(NameColumn, Row).Y);
			Cell.Draw(spritebatch, spritesheet, Offset, new Vector2(Width, RowHeight + columndata.GetRowSpacing()));
		}

		/// <summary>
		/// The UIDs of the ticked rows, when CheckColumn is the check box column.
		/// </summary>
		public List<string> GetUIDForAllCheckedEntries(int CheckColumn)
		{
			List<string> checkedUIDs = new List<string>();
			for (int i = 0; HasCheckBoxes && CheckColumn == CheckBoxColumn && i < CheckBoxes.Count; i++)
			{
				if (CheckBoxes[i].IsTicked)
				{
					checkedUIDs.Add(UIDs[i]);
				}
			}
			return checkedUIDs;
		}
	}
}
