// Stand-in for App Center Crashes: enabled once started; no crash was ever recorded here, so there is nothing to confirm.
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Crashes
{
    public enum UserConfirmation
    {
        DontSend,
        Send,
        AlwaysSend
    }

    public class Crashes
    {
        public static Task<bool> IsEnabledAsync()
        {
            return Task.FromResult(AppCenter.startedServices.Contains(typeof(Crashes)));
        }

        public static void NotifyUserConfirmation(UserConfirmation userConfirmation)
        {
        }
    }
}
