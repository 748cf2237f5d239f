#if (__ANDROID__)

using System;
using System.Collections.Generic;
using BrasaVel.User;
using Xamarin.Facebook;
using Android.OS;
using Java.Lang;
using Xamarin.Facebook.Login;
using Android.App;
using Spring.Comms;
using Android.Runtime;
using Org.Json;
using Newtonsoft.Json;
using Android.Graphics;

namespace BrasaVel.Facebook
{
    // Implement the ICallback interface used for the GraphRequest
    public class FacebookAndroidManager : Java.Lang.Object, GraphRequest.IGraphJSONObjectCallback, Xamarin.Facebook.AccessToken.IAccessTokenRefreshCallback
    {
        private static string[] ReadPermissions = new string[] { "public_profile", "user_friends", "email" };
        private static readonly string[] PublishPermissions = { "publish_actions" };


        public List<FacebookUser> Friendlist;
        public SocialSignInStateAndeErrors FacebookAndroidSignInState = SocialSignInStateAndeErrors.None; //This is an android only signin state, representing the state of the Android Specific Sigin

        RequestMode requestMode = RequestMode.NONE;
        bool isLoggedIn = false; //This is an android only bool, representing the android signin
        public bool RequestReturned; //this is the Bool the Facebook.Cs polls to know when the Android side is done.
        Activity storedActivity;
        public FacebookUser UserInfo;
        //Used for a Callback back into C#
        public ICallbackManager CallbackManager;
        [Android.Runtime.PreserveAttribute()]
        public void InitFacebookSDK(Activity Activity)
        {
            if (!DebugFlags.UsingFBfriendslist)
            {
                //Remove the friends permission
                ReadPermissions = new string[] { "public_profile", "email" };
            }

            Xamarin.Facebook.FacebookSdk.SdkInitialize(Activity);
            UserInfo = null;
            Friendlist = new List<FacebookUser>();
            storedActivity = Activity;
            CallbackManager = CallbackManagerFactory.Create();

            //Setup the Login Callback Its told about in the Onresume
            FacebookCallback<LoginResult> LoginCallBack = new FacebookCallback<LoginResult>
            {
                HandleCancel = () =>
                {
                    FacebookAndroidSignInState = SocialSignInStateAndeErrors.UserCancelled;
                    isLoggedIn = false;
                },

                HandleSuccess = loginResult =>
                {
                    FacebookAndroidSignInState = SocialSignInStateAndeErrors.SignInSuccess;
                    isLoggedIn = true;
                    GetUserInfo();


                },

                HandleError = loginError =>
                {
                    FacebookAndroidSignInState = SocialSignInStateAndeErrors.SigninInFailed;
                    isLoggedIn = false;

                }
            };
            LoginManager.Instance.RegisterCallback(CallbackManager, LoginCallBack);

            // If we already have a valid, unexpired, facebook access token, just log in.
            if ((Profile.CurrentProfile != null) && (AccessToken.CurrentAccessToken != null))
            {
                if (AccessToken.CurrentAccessToken.IsExpired)
                {
                    AccessToken.RefreshCurrentAccessTokenAsync(this);
                }
                else
                {
                    FacebookAndroidSignInState = SocialSignInStateAndeErrors.SignInSuccess;
                    isLoggedIn = true;
                    GetUserInfo();
                }

            }
            else
            {
                LogoutOfFacebook();
            }



        }

        public bool LoginToFacebook()
        {
            if (FacebookSdk.IsInitialized)
            {
                if (storedActivity != null && !isSignedIn())
                {
                    FacebookAndroidSignInState = SocialSignInStateAndeErrors.SigningIn;
                    LoginManager.Instance.LogInWithReadPermissions(storedActivity, ReadPermissions);
                }

            }
            else
            {
                FacebookAndroidSignInState = SocialSignInStateAndeErrors.SigninInFailed;
            }
            return false;
        }

        public void LogoutOfFacebook()
        {
            if (FacebookSdk.IsInitialized)
            {
                LoginManager.Instance.LogOut();
                isLoggedIn = false;
            }
        }

        //Generate a Request For the Friends list
        public void GetFriendsList()
        {
            if (!DebugFlags.UsingFBfriendslist)
            {
                return;
            }
            if (AccessToken.CurrentAccessToken != null)
            {
                GraphRequest request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, this);
                Bundle parameters = new Bundle();
                parameters.PutString("fields", "friends");
                request.Parameters = parameters;
                request.ExecuteAsync();
                requestMode = RequestMode.FRIENDS;
                RequestReturned = false;
            }
        }

        public void GetUserInfo()
        {

            if (AccessToken.CurrentAccessToken != null)
            {

                GraphRequest request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, this);
                Bundle parameters = new Bundle();
                parameters.PutString("fields", "id,name,first_name,middle_name,last_name,email");
                request.Parameters = parameters;
                request.ExecuteAsync();
                requestMode = RequestMode.USERINFO;
                RequestReturned = false;


            }
        }

        public bool isSignedIn()
        {
            return isLoggedIn && AccessToken.CurrentAccessToken != null;
        }

        #region callbacks
        //FB Graph request Callback for user data and friends list
        public void OnCompleted(JSONObject p0, GraphResponse p1)
        {
            if (AccessToken.CurrentAccessToken != null)
            {
                if (requestMode == RequestMode.FRIENDS)
                {
                    if (p0 != null && p0.Has("friends"))
                    {
                        string parsedData = p0.GetJSONObject("friends").GetJSONArray("data").ToString();
                        List<FacebookUsers> contact_list = JsonConvert.DeserializeObject<List<FacebookUsers>>(parsedData);
                        Friendlist = new List<FacebookUser>();
                        foreach (var item in contact_list)
                        {
                            FacebookUser user = new FacebookUser();
                            user.name = item.name;
                            user.id = item.id;
                            Friendlist.Add(user);
                        }
                        requestMode = RequestMode.NONE;
                        RequestReturned = true;

                    }
                }
                else if (requestMode == RequestMode.USERINFO)
                {
                    if (p0 != null)
                    {
                        FacebookUser user = new FacebookUser();
                        user.accessToken = AccessToken.CurrentAccessToken.Token;
                        if (p0.Has("id"))
                        {
                            user.id = p0.GetString("id");
                        }
                        if (p0.Has("name"))
                        {
                            user.name = p0.GetString("name");
                        }

                        if (p0.Has("first_name"))
                        {
                            user.firstName = p0.GetString("first_name");
                        }

                        if (p0.Has("middle_name"))
                        {
                            user.middleName = p0.GetString("middle_name");
                        }

                        if (p0.Has("last_name"))
                        {
                            user.lastName = p0.GetString("last_name");
                        }

                        if (p0.Has("email"))
                        {
                            user.email = p0.GetString("email");
                        }

                        UserInfo = user;
                        RequestReturned = true;
                        GetFriendsList();
                    }

                }
            }
        }

        public void OnTokenRefreshed(AccessToken p0)
        {
            AccessToken.CurrentAccessToken = p0;
            FacebookAndroidSignInState = SocialSignInStateAndeErrors.SignInSuccess;
            isLoggedIn = true;
            GetUserInfo();
        }

        public void OnTokenRefreshFailed(FacebookException p0)
        {
            LogoutOfFacebook();
            isLoggedIn = false;
        }



        #endregion
    }
}

#endif
