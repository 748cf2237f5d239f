// Stand-in for the Xamarin.Facebook Android SDK's login manager: every login is cancelled, as on
// a device where the player closes the Facebook dialogue.
using System.Collections.Generic;
using Android.App;
using Xamarin.Facebook;

namespace Xamarin.Facebook.Login
{
    public class LoginResult : Java.Lang.Object
    {
    }

    public class LoginManager
    {
        public static LoginManager Instance = new LoginManager();

        IFacebookCallback callback;

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            this.callback = callback;
        }

        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            if (callback != null)
            {
                callback.OnCancel();
            }
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            Profile.CurrentProfile = null;
        }
    }
}
