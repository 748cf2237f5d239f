using Microsoft.Xna.Framework;

namespace Spring.UI.Colour
{
	/// <summary>
	/// A table's colours: the outline shows between the cells and behind the title row, every
	/// second row is lighter by AlternateRowShade.
	/// </summary>
	public class TableColourData
	{
		public Vector3 OutlineColour;
		public Vector3 CellColour;
		public Vector3 TextColour;
		public Vector3 TitleTextColour;
		public float CellAlpha;
		public float AlternateRowShade;

		public TableColourData(Vector3 _OutlineColour, Vector3 _CellColour, Vector3 _TextColour, Vector3 _TitleTextColour, float _CellAlpha, float _AlternateRowShade)
		{
			OutlineColour = _OutlineColour;
			CellColour = _CellColour;
			TextColour = _TextColour;
			TitleTextColour = _TitleTextColour;
			CellAlpha = _CellAlpha;
			AlternateRowShade = _AlternateRowShade;
		}
	}
}
