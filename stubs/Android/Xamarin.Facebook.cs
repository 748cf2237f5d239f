// Stand-in for the Xamarin.Facebook Android SDK binding: the SDK initialises, but nobody is signed
// in (no profile, no access token), so no graph request is ever answered.
using System;
using Android.Content;
using Android.OS;
using Org.Json;

namespace Xamarin.Facebook
{
    public class FacebookException : Exception
    {
    }

    public interface IFacebookCallback
    {
        void OnCancel();
        void OnError(FacebookException error);
        void OnSuccess(Java.Lang.Object result);
    }

    public interface ICallbackManager
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        class CallbackManager : ICallbackManager
        {
            public bool OnActivityResult(int requestCode, int resultCode, Intent data)
            {
                return false;
            }
        }

        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }
    }

    public static class FacebookSdk
    {
        public static bool IsInitialized { get; private set; }

        public static void SdkInitialize(Context context)
        {
            IsInitialized = true;
        }
    }

    public class Profile
    {
        public static Profile CurrentProfile { get; set; }
    }

    public class AccessToken : Java.Lang.Object
    {
        public interface IAccessTokenRefreshCallback
        {
            void OnTokenRefreshed(AccessToken accessToken);
            void OnTokenRefreshFailed(FacebookException exception);
        }

        public static AccessToken CurrentAccessToken { get; set; }

        public bool IsExpired { get; }
        public string Token { get; }

        public static void RefreshCurrentAccessTokenAsync(IAccessTokenRefreshCallback callback)
        {
            // Fails at once with no request made, where the SDK refreshes the token over the
            // network and calls back later.
            callback.OnTokenRefreshFailed(new FacebookException());
        }
    }

    public class GraphResponse : Java.Lang.Object
    {
    }

    public class GraphRequest : Java.Lang.Object
    {
        public interface IGraphJSONObjectCallback
        {
            void OnCompleted(JSONObject jsonObject, GraphResponse response);
        }

        public Bundle Parameters { get; set; }

        public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
        {
            // The callback is dropped and ExecuteAsync does nothing, so it is never called, unlike
            // in the SDK.
            return new GraphRequest();
        }

        public void ExecuteAsync()
        {
        }
    }
}
