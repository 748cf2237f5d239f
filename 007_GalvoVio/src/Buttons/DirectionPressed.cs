/*
 * Directions: Up to Left are 0 to 3, None is 4, and the diagonals are 5 to 8.
 */
namespace GalvoVio.Buttons
{
	public enum DirectionPressed
	{
		Up,
		Right,
		Down,
		Left,
		None,
		NorthEast,
		SouthEast,
		SouthWest,
		NorthWest
	}
}
