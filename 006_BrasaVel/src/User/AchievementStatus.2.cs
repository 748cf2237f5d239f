using System;
using GalvoVio;
using System.IO;

namespace BrasaVel.User
{
	/// <summary>
	/// Tracks one achievement. ProgressAsPercent runs from 0 to 1 and is not saved; only the
	/// Submitted and Earned flags are.
	/// </summary>
	public class AchievementStatus
	{
		public bool Submitted;
		public bool Earned;
		public float ProgressAsPercent;

		public AchievementStatus ()
		{
			// A new status counts as submitted, so nothing is sent until progress actually moves.
			Submitted = true;
		}

		/// <summary>
		/// Loads the achievement status.
		/// </summary>
		/// <param name="reader">Reader.</param>
		public void LoadAchievementStatus(Reader reader){
			reader.ReadBool ("a", ref Submitted);
			reader.ReadBool ("a", ref Earned);
		}

		/// <summary>
		/// Loads the achievement status.
		/// </summary>
		/// <param name="binaryreader">Binaryreader.</param>
		public void LoadAchievementStatus(BinaryReader binaryreader){
			Submitted = binaryreader.ReadBoolean ();
			Earned = binaryreader.ReadBoolean ();
		}

		/// <summary>
		/// Sets the progress.
		/// </summary>
		/// <returns><c>true</c>, if progress just achieved was considered a newly earned achievement, <c>false</c> if the achievement was earned previously and just progressed furthur, or no change at all if the new progress amount held no change</returns>
		/// <param name="_Progress">Progress.</param>
		public bool SetProgress(float _Progress){

			bool NewAchievement = false;

			// Progress is capped at 1, so an input of 1.5 is stored as 1.
			if (_Progress > 1.0f) {
				_Progress = 1;
			}

			// Only an increase counts. Progress that is equal or lower changes nothing and returns
			// false.
			if (_Progress > ProgressAsPercent) {
				ProgressAsPercent = _Progress;

				// Returns true only on the first time the achievement reaches 1; once Earned is
				// set, later calls return false.
				if (ProgressAsPercent >= 1.0f) {
					if (!Earned) {
						NewAchievement = true;
					}
					Earned = true;
				}

				// Any increase, even a partial one, marks the status for submitting again.
				Submitted = false;

			}

			return NewAchievement;
		}

		/// <summary>
		/// Saves the achievement status.
		/// </summary>
		/// <param name="writer">Writer.</param>
		public void SaveAchievementStatus(Writer writer){
			writer.WriteBool ("a", Submitted);
			writer.WriteBool ("a", Earned);
		}

		/// <summary>
		/// Saves the achievement status.
		/// </summary>
		/// <param name="binarywriter">Binarywriter.</param>
		public void SaveAchievementStatus(BinaryWriter binarywriter){
			binarywriter.Write (Submitted);
			binarywriter.Write (Earned);
		}
	}
}
