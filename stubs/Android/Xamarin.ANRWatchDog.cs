// Stand-in for the ANR-WatchDog binding: there is no Android main thread here to freeze, so it never reports.
namespace Xamarin.ANRWatchDog
{
    public class ANRError : Java.Lang.Object
    {
    }

    public class ANRWatchDog : Java.Lang.Object
    {
        public interface IANRListener
        {
            void OnAppNotResponding(ANRError error);
        }

        public ANRWatchDog(int timeoutInterval)
        {
        }

        public ANRWatchDog SetANRListener(IANRListener listener) { return this; }
        public ANRWatchDog SetReportAllThreads() { return this; }
        public ANRWatchDog SetIgnoreDebugger(bool ignoreDebugger) { return this; }

        public void Start()
        {
        }
    }
}
