// Stands in for Xamarin.Android's Android.App namespace: only the members the code calls.
namespace Android.App
{
    public class Application
    {
        /// <summary>
        /// The app's context; on this machine its files live under the user's local data folder.
        /// </summary>
        public static Android.Content.Context Context = new Android.Content.Context();
    }
}
