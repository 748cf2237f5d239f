using System;
using System.IO;

namespace GalvoVio.Objects
{
    /// <summary>
    /// An int that never stands plainly in memory: it is kept XOR-masked with a random key, beside
    /// a check copy. If one of the two is changed from outside, they no longer agree and the Smart
    /// calls treat the value as tampered. A save holds the masked value and its key.
    /// </summary>
    public class NumberObfiscatorV1
    {
        private int MaskedValue;
        private int Mask;
        private int CheckValue;

        /// <summary>
        /// Holds 0 until a value is set or loaded.
        /// </summary>
        public NumberObfiscatorV1()
        {
        }

        public NumberObfiscatorV1(Random rnd)
        {
            ForceSetNewValue(rnd, 0);
        }

        /// <summary>
        /// Stores the value under a new random key.
        /// </summary>
        public void ForceSetNewValue(Random rnd, int value)
        {
            Mask = rnd.Next(int.MinValue, int.MaxValue);
            SetValue(value);
        }

        private void SetValue(int value)
        {
            MaskedValue = value ^ Mask;
            CheckValue = unchecked(value + Mask);
        }

        /// <summary>
        /// The stored value, without checking it against the check copy.
        /// </summary>
        public int GetUnvallidatedValue()
        {
            return MaskedValue ^ Mask;
        }

        /// <summary>
        /// The stored value if it agrees with its check copy; otherwise ValueIfTampered, which is
        /// also stored when ResetIfTampered is set.
        /// </summary>
        public int SmartGetValue(bool ResetIfTampered, int ValueIfTampered)
        {
            int value = GetUnvallidatedValue();
            if (unchecked(value + Mask) == CheckValue)
            {
                return value;
            }
            if (ResetIfTampered)
            {
                SetValue(ValueIfTampered);
            }
            return ValueIfTampered;
        }

        /// <summary>
        /// Adds to the checked value (see SmartGetValue) and keeps the result at or above
        /// MinimumThreshold.
        /// </summary>
        public void SmartAddValue_MinimumThreshold(bool ResetIfTampered, int AddValue, int MinimumThreshold, int ValueIfTampered)
        {
            int value = SmartGetValue(ResetIfTampered, ValueIfTampered) + AddValue;
            if (value < MinimumThreshold)
            {
                value = MinimumThreshold;
            }
            SetValue(value);
        }

        /// <summary>
        /// Adds a positive or negative amount to the stored value, with no check or threshold.
        /// </summary>
        public void AddOrRemoveValue(int amount)
        {
            SetValue(GetUnvallidatedValue() + amount);
        }

        public void SaveObfiscator(Writer writer)
        {
            writer.WriteInt("o", MaskedValue);
            writer.WriteInt("o", Mask);
        }

        public void SaveObfiscator(BinaryWriter binarywriter)
        {
            binarywriter.Write(MaskedValue);
            binarywriter.Write(Mask);
        }

        /// <summary>
        /// Reads what SaveObfiscator wrote and keeps the value under a new random key.
        /// </summary>
        public void LoadObfiscatorValuesFromFile(Random rnd, Reader reader)
        {
            reader.ReadInt("o", ref MaskedValue);
            reader.ReadInt("o", ref Mask);
            ForceSetNewValue(rnd, MaskedValue ^ Mask);
        }

        public void LoadObfiscatorValuesFromFile(Random rnd, BinaryReader binaryreader)
        {
            MaskedValue = binaryreader.ReadInt32();
            Mask = binaryreader.ReadInt32();
            ForceSetNewValue(rnd, MaskedValue ^ Mask);
        }
    }
}
