using Spring.Comms;

namespace BrasaVel.Utils
{
	/// <summary>
	/// Check to see if a social type should be added based on the platform it is running on. While socialtype kind of handles this its really designed for what tpye of system the account refers to not the platform its being loaded on, and thus it needs extra strings
	/// </summary>
	internal class SocialTypeForPlatformCheck
	{
		/// <summary>
		/// Checks to see if a socialtype should be added to the update list based on the patform it is running on
		/// </summary>
		/// <returns><c>true</c>, if type for list was shoulded, <c>false</c> otherwise.</returns>
		/// <param name="socialtype">Socialtype.</param>
		internal static bool ShouldThisSocialTypeBeAddedToUpdateList(SocialType socialtype){
			//if this game is targeting google services
			return socialtype == SocialType.GOOGLEPLAYSERVICES;
		}


	}
}
