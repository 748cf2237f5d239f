/*
 * Holds an achievement identifier and a float value; the second constructor copies both fields
 * from another instance.
 */
namespace BrasaVel.GameCenter
{
	public class AchievementSubmissionData
	{
		public string identifier;
		public float value;
		
		public AchievementSubmissionData()
		{
			identifier ="";
			value = 0;
		}
		
		public AchievementSubmissionData(AchievementSubmissionData _rhs)
		{
			identifier = _rhs.identifier;
			value = _rhs.value;
		}
	}
}
