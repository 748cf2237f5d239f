namespace TRC_Helper
{
	/// <summary>
	/// The Xbox lookup only handles SuperSmall and Large_FlatShaded specially. Any other style
	/// falls back to the SuperSmall-style cells there.
	/// </summary>
	public enum ButtonStyle
	{
		SuperSmall,
		Large_FlatShaded,
		SuperLarge,
		SimpleNonPixel,
		Count,
		// The PS and Switch lookups name the small 10x10 outline cells this way.
		Small_SimpleOutline = SuperSmall
	}
}
