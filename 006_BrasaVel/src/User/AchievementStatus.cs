/*
 * Tracks one achievement's submit and earned flags and its progress. SetProgress only ever raises
 * the stored progress; each rise clears Submitted so the change is sent again. Both load/save
 * pairs read and write Submitted then Earned in that order. ProgressAsPercent and IntProgress are
 * never saved, so they reset on each load.
 */
using System;
using System.IO;
using GalvoVio;

namespace BrasaVel.User
{

    public class AchievementStatus
    {
        public bool Submitted;
        public bool Earned;
        public float ProgressAsPercent;
        public int IntProgress = -1;
        public AchievementStatus()
        {
            // Starts as already submitted; only SetProgress clears it.
            Submitted = true;
        }

        public void LoadAchievementStatus(Reader reader)
        {
            reader.ReadBool("a", ref Submitted);
            reader.ReadBool("a", ref Earned);
            
        }
        /// <summary>
        /// Reads must follow the order used by the BinaryWriter save below, or the two flags swap.
        /// </summary>
        public void LoadAchievementStatus(BinaryReader binaryreader)
        {
            Submitted = binaryreader.ReadBoolean();
            Earned = binaryreader.ReadBoolean();
        }
        /// <summary>
        /// To set the progress for the Achievements
        /// </summary>
        /// <param name="_Progress">The Progress of the Achievements, Normalized(0.0f --> 1.0f)</param>
        /// <param name="IntegerProgress">Is needed for Android Achievements, just pass it, won't hurt the rest</param>
        /// <returns></returns>
        public bool SetProgress(float _Progress, int IntegerProgress = -1)
        {
            // Stored on every call, even when the progress does not rise.
            IntProgress = IntegerProgress;
            bool NeedToUpdate =  false;
            if(_Progress > 1.0f)
            {
                _Progress = 1.0f;
            }
            // With 0.4 stored, SetProgress(0.3) returns false and changes nothing;
            // SetProgress(1.5) clamps to 1.0, sets Earned, clears Submitted and returns true.
            if (_Progress > ProgressAsPercent)
            {
                ProgressAsPercent = _Progress;

                NeedToUpdate = true;
                if (ProgressAsPercent >= 1.0f)
                {
                    Earned = true;
                }
                Submitted = false;
            }
            return NeedToUpdate;
        }

        public void SaveAchievementStatus(Writer writer)
        {
            writer.WriteBool("a", Submitted);
            writer.WriteBool("a", Earned);
        }
        public void SaveAchievementStatus(BinaryWriter binarywriter)
        {
            binarywriter.Write(Submitted);
            binarywriter.Write(Earned);
        }
    }
}
