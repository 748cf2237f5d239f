namespace Spring.UI.Column
{
	/// <summary>
	/// One column of a ColumnData table: a share of the table's width, or a square as wide as the
	/// rows are high.
	/// </summary>
	class ColumnEntry
	{
		public bool ForceSquare;
		float WidthAsPercent;

		public ColumnEntry(float _WidthAsPercent, bool _ForceSquare)
		{
			WidthAsPercent = _WidthAsPercent;
			ForceSquare = _ForceSquare;
		}

		/// <summary>
		/// Places this column at StartXLocation and moves it past the column. The square columns
		/// (ForceSquares of them, each HeightWidth wide) are set aside first; the others share what
		/// is left by their percent. With AutoPadToFill the last column reaches the table's edge.
		/// Returns the column's centre; XScale is its width.
		/// </summary>
		public float GetCentrePoint(float TotalWidthOfTable, ref float StartXLocation, bool IsLastColumn, bool AutoPadToFill, out float XScale, ref int ForceSquares, int ColumnIndex, int ColumnCount, float HeightWidth)
		{
			if (ForceSquare)
			{
				XScale = HeightWidth;
			}
			else
			{
				XScale = (TotalWidthOfTable - ForceSquares * HeightWidth) * WidthAsPercent / 100f;
			}
			if (IsLastColumn && AutoPadToFill)
			{
				XScale = TotalWidthOfTable - StartXLocation;
			}
			float Centre = StartXLocation + XScale * 0.5f;
			StartXLocation += XScale;
			return Centre;
		}
	}
}
