namespace Spring.UI.Themes
{
	/// <summary>
	/// SIMPLE is a plain box, SIMPLEOUTLINE adds a frame of CurrentTheme.LineWidth in
	/// ColourData.ButtonFrameOutlineColour. NINE_SLICE draws from the game's sheet, which this
	/// source has no cells for, so it draws as SIMPLE.
	/// </summary>
	public enum UIButtonStyle
	{
		SIMPLE,
		SIMPLEOUTLINE,
		NINE_SLICE
	}

	public enum UITheme
	{
		LegendOfEvil,
		TDD1,
		TDD2,
		PrisonPlanet,
		TinyDecksAndDungeons
	}
}
