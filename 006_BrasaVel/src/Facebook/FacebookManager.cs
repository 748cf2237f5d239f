#if (__ANDROID__)
using System.Collections.Generic;
using BrasaVel.User;
using Xamarin.Facebook;
using Android.OS;
using Java.Lang;
using Xamarin.Facebook.Login;
using BrasaVel.SocialPlatforms;
using Android.App;
using Spring.Comms;



namespace BrasaVel.Facebook
{
    public class FacebookManager
    {
        public RequestMode request;
        public SocialSignInStateAndeErrors FacebookSignInState = SocialSignInStateAndeErrors.None;
        public static FacebookAndroidManager facebookAndroidManager;
        bool SignedIn;

        public void InitializeFacebookSDK(Activity Activity)
        {
            if (facebookAndroidManager == null)
            {
                facebookAndroidManager = new FacebookAndroidManager();
            }
            facebookAndroidManager.InitFacebookSDK(Activity);
        }

        public Xamarin.Facebook.ICallbackManager GetCallBackManager()
        {
            return facebookAndroidManager.CallbackManager;
        }

        public void GetFriendsFromSocialPlatform(BrasaVel.SocialPlatforms.SocialPlatformManager.Del_GotListOfPlayersFromSocialPlatform CallBack)
        {
            List<SocialPair> FriendsList = new List<SocialPair>();
            for (int i = 0; i < facebookAndroidManager.Friendlist.Count; i++)
            {
                var data = facebookAndroidManager.Friendlist[i].id;
                var data2 = facebookAndroidManager.Friendlist[i].name;
                var data3 = facebookAndroidManager.Friendlist[i].accessToken;
                SocialPair social = new SocialPair(SocialType.FACEBOOK, data, data2, data3);
                FriendsList.Add(social);
            }

            CallBack(FriendsList, ServerCommunicationErrorType.SUCCESS);
        }

        public List<FacebookUser> ListOfFriends()
        {
            if (facebookAndroidManager.Friendlist == null)
            {
                facebookAndroidManager.Friendlist = new List<FacebookUser>();

            }
            return facebookAndroidManager.Friendlist;
        }

        public bool IsSignedIn() { return facebookAndroidManager.isSignedIn(); }

        /// <summary>
        /// Initiates a request to sign-in to the platform.
        /// </summary>
        public bool SignIn()
        {
            return facebookAndroidManager.LoginToFacebook();
        }

        public void SignOut() { facebookAndroidManager.LogoutOfFacebook(); }



        public List<FacebookUser> GetUserFriends()
        {
            if (facebookAndroidManager.Friendlist == null)
            {
                facebookAndroidManager.Friendlist = new List<FacebookUser>();
            }

            facebookAndroidManager.GetFriendsList();
            return facebookAndroidManager.Friendlist;
        }

        public FacebookUser GetUserInfo()
        {
            return facebookAndroidManager.UserInfo;
        }


        public SocialSignInStateAndeErrors GetSignInState() { return facebookAndroidManager.FacebookAndroidSignInState; }
    }
}
#endif
