/*
 * Declares an empty class whose constructor does nothing.
 */
namespace BrasaVel
{
	public class SocialInitialization
	{
		public SocialInitialization ()
		{
		}
	}
}
