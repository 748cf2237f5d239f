/*
 * Where a cell's text sits: left edge, right edge or centre.
 */
namespace Spring.UI.Cell
{
	public enum TextJustification
	{
		Left,
		Right,
		Center
	}
}
