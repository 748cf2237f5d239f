using Microsoft.Xna.Framework;

namespace SEngine.Rendering
{
    /// <summary>
    /// Turns sizes laid out for landscape into their portrait equivalents. Desktop is always
    /// landscape, so every value comes back as it was given.
    /// </summary>
    public class OrientationMath
    {
        public static float GetScaleToMatchRotation(float Value, bool IsWidth = false)
        {
            return Value;
        }

        public static Vector2 GetVectorToRotation_RetainSize_Ex_768_1204IsFullScreenPortrait(Vector2 Value)
        {
            return Value;
        }
    }
}
