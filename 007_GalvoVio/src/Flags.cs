namespace GalvoVio
{
    /// <summary>
    /// The platform this build runs on. All start false, which is a desktop development build; a
    /// game sets the one that applies when it starts.
    /// </summary>
    public class Flags
    {
        public static bool PlatformIsAndroid;
        public static bool PlatformIsIOS;
        public static bool PlatformIsSteam;

        public static PlatformName GetActivePlatform()
        {
            if (PlatformIsAndroid)
                return PlatformName.Android;
            if (PlatformIsIOS)
                return PlatformName.iOS;
            if (PlatformIsSteam)
                return PlatformName.Steam;
            return PlatformName.WINDOWS_DevelopmentBuild;
        }
    }
}
