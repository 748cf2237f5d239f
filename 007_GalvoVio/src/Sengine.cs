using Microsoft.Xna.Framework;

namespace GalvoVio
{
    /// <summary>
    /// The screen the code lays out on: a 1024 by 768 reference screen, which the host scales to
    /// its window. The multipliers adapt layouts to other shapes and are 1 on the reference
    /// landscape screen, as on desktop.
    /// </summary>
    public class Sengine
    {
        public static Vector2 ReferenceScreenRes = new Vector2(1024, 768);
        public static Vector2 ScreenRationReductionMultiplier = Vector2.One;
        public static Vector2 ScreenRatioUpwardsMultiplier = Vector2.One;
        public static float DifferenceInXWidthWhenInPortrait_ReductionMultiplierEquivilant = 1f;
        public static float DifferenceInXWidthWhenInPortrait_UpwardsMultiplierEquivilant = 1f;
        public static float UltraWideSreenUpwardsMultiplier = 1f;
    }

    /// <summary>
    /// Desktop screens are landscape.
    /// </summary>
    public class Orientation
    {
        public static bool IsLandscape = true;
    }

    /// <summary>
    /// A phone's screen notch; desktop screens have none.
    /// </summary>
    public class iOSNotch
    {
        public static bool HasNotch = false;
        public static bool IsNotchRight = false;
        public static float NotchWidth = 0f;
    }
}
