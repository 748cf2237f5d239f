/*
 * Lays out table cells: AddColumn registers columns, and SetPositionsOnRotate turns the table
 * width and row height into column widths plus column and row centres for the current orientation.
 * GetVScale and GetCenterPoint only read those lists, so SetPositionsOnRotate must run before them
 * and again after each rotation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GalvoVio;
using SEngine.Rendering;

namespace Spring.UI.Column
{
	class ColumnData
	{
		List<ColumnEntry> columnentries;
		float TotalWidthOfTable;
		float TotalPercent;
		bool AutoPadToFill;

		//calculated
		List<float> VScalesX;
		List<float> YCentrePoints;
		List<float> XCentrePoints;
		float YScale;
		float VerticalBuffer;
		float HorizontalBuffer;
		float RawHeight;
        


		/// <summary>
		/// In landscape with the notch on the right, the notch width is removed first so the
		/// columns span only the usable width.
		/// </summary>
		public ColumnData (float WIdthOfTable, bool _AutoPadToFill, float height = 40.0f)
		{
            if (Orientation.IsLandscape == true && iOSNotch.IsNotchRight == true && iOSNotch.HasNotch == true)
            {
                WIdthOfTable -= iOSNotch.NotchWidth;
            }
            TotalWidthOfTable = WIdthOfTable;
			AutoPadToFill =_AutoPadToFill;
			columnentries = new List<ColumnEntry> ();
			RawHeight = height;
		}

		public void AddColumn (float WidthAsPercent, bool ForceSquare)
		{
			TotalPercent += WidthAsPercent; 
			columnentries.Add(new ColumnEntry(WidthAsPercent, ForceSquare));
		}

		public Vector2 GetBuffer()
		{
			Vector2 Buffer = OrientationMath.GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait(new Vector2(5f, 5f));

            return Buffer;
        }

		public void SetPositionsOnRotate(int TotalRows)
		{
			int NumForceSqaures = 0;
			for (int i = 0; i < columnentries.Count; i++) {
				if (columnentries [i].ForceSquare == true)
					NumForceSqaures++;
			}

            // This starts from the same 5x5 base that GetBuffer returns, but here X is then scaled
            // for the orientation.
            Vector2 BufferEntryWithoutGray = OrientationMath.GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait(new Vector2(5f, 5f));

            YScale = OrientationMath.GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait(new Vector2 (200f, RawHeight)).Y;
		
            float HeightWidth = OrientationMath.GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait(new Vector2(40f, 40f)).X;

			if (Orientation.IsLandscape == true) {
				BufferEntryWithoutGray.X *= Sengine.ScreenRationReductionMultiplier.Y;
			} else {
				HeightWidth *= Sengine.DifferenceInXWidthWhenInPortrait_UpwardsMultiplierEquivilant;
				BufferEntryWithoutGray.X *= Sengine.DifferenceInXWidthWhenInPortrait_UpwardsMultiplierEquivilant;
			}

		
			int FactedInForceSquares = NumForceSqaures;
			// The X lists are built on the first call and rebuilt on later calls only when some
			// column forces a square; otherwise the earlier lists are kept.
			if (XCentrePoints == null || NumForceSqaures > 0) {
				XCentrePoints = new List<float> ();
				VScalesX = new List<float> ();

				float StartXLocation = 0f;

				for (int i = 0; i < columnentries.Count; i++) 
				{
                    float CurrentXScale;
                    XCentrePoints.Add (columnentries [i].GetCentrePoint (TotalWidthOfTable, ref StartXLocation, i == columnentries.Count - 1, AutoPadToFill, out CurrentXScale, ref FactedInForceSquares, i, columnentries.Count, HeightWidth));
                    // The horizontal gap comes off each width: if GetCentrePoint gives a 200 wide
                    // column and the gap is 5, the stored width is 195.
                    CurrentXScale -= BufferEntryWithoutGray.X;
					VScalesX.Add ( CurrentXScale);
				}
			}

			HorizontalBuffer = BufferEntryWithoutGray.X;
			VerticalBuffer = BufferEntryWithoutGray.Y;

			YCentrePoints = new List<float> ();

			for (int i = 0; i < TotalRows; i++)
			{
				// Rows step by height plus gap, and each centre sits half a height down: with
				// YScale 40 and a gap of 5, rows 0, 1 and 2 centre at 20, 65 and 110.
				float YCenter = (YScale + VerticalBuffer) * i;
                YCenter += YScale * 0.5f; //bring to middle
                YCentrePoints.Add (YCenter);
			}
		}

		public float GetRowSpacing()
		{
			return VerticalBuffer;
		}

		public Vector2 GetVScale(int Index)
		{
			return new Vector2 (VScalesX [Index], YScale);
		}

		/// <summary>
		/// The column index picks X and the row index picks Y; a row index at or past the TotalRows
		/// last passed throws.
		/// </summary>
		public Vector2 GetCenterPoint(int XIndex, int YIndex)
		{
			return new Vector2 (XCentrePoints [XIndex], YCentrePoints [YIndex]);
		}
	}
}
