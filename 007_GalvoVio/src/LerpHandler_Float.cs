using System;

namespace GalvoVio
{
    /// <summary>
    /// Moves Value from a start to TargetValue, the whole way in 1/Speed seconds, and lands
    /// exactly on the target, so callers may compare the two with ==.
    /// </summary>
    public class LerpHandler_Float
    {
        public float Value;
        public float TargetValue;
        private float StartValue;
        private float Speed;
        private float Progress = 1f;
        private bool Smooth;

        /// <summary>
        /// Smooth eases in and out along a sine curve instead of moving evenly. FromCurrentValue
        /// starts from where Value is instead of From, so a turn mid-way goes on without a jump.
        /// </summary>
        public void SetLerp(bool _Smooth, float From, float To, float _Speed, bool FromCurrentValue = false)
        {
            StartValue = FromCurrentValue ? Value : From;
            Value = StartValue;
            TargetValue = To;
            Speed = _Speed;
            Smooth = _Smooth;
            Progress = 0f;
        }

        public void UpdateLerpHandler(float DeltaTime)
        {
            Progress = Math.Min(1f, Progress + Speed * DeltaTime);
            if (Progress >= 1f)
            {
                Value = TargetValue;
                return;
            }
            float t = Smooth ? (1f - (float)Math.Cos(Progress * Math.PI)) * 0.5f : Progress;
            Value = StartValue + (TargetValue - StartValue) * t;
        }
    }
}
