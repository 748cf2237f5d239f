/*
 * Holds a score category and an integer value, which default to empty and zero, and has a copy
 * constructor.
 */
namespace BrasaVel.GameCenter
{
	public class ScoreSubmissionData
	{
		public string category;
		public int value;
		
		public ScoreSubmissionData()
		{
			category ="";
			value = 0;
		}
		
		public ScoreSubmissionData(ScoreSubmissionData _rhs)
		{
			category = _rhs.category;
			value = _rhs.value;
		}
	}
}
