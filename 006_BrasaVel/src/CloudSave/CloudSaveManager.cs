using BrasaVel.CloudSave.Selvanex;
#if (__ANDROID__)
using Android.Graphics;
#endif
using GooglePlayServices;
using System;
using Spring.Comms;


namespace BrasaVel.CloudSave
{
    public static class CloudSaveManager
    {
        public static CloudSaveState cloudesavestate = CloudSaveState.None;
        public static float TimeToTimeout = 5f;
        public static float TimeoutTimer = 0f;
        public static bool HasPix = false;
        public static string LastLoadedCLoudSave = null;
        public static string CloudSaveErrorMessage = null;
        static DateTime WaitStarted = DateTime.UtcNow;

        public static void Init(GooglePlayServicesManager gpgsm, Bitmap bitmap)
        {
            CloudSave_Android.Instance.Init(gpgsm, bitmap);
        }


        public static void OpenCloudSaveDialogue()
        {
            CloudSave_Android.Instance.OpenCloudSaveDialogue();
        }
        /// <summary>
        /// If the player moved the app to the background while the Dialogue box was open, this needs to be called
        /// </summary>
        public static void OnAppPause()
        {
            CloudSave_Android.Instance.IsDialogueOpen = true;
        }

        public static void OnAppResume()
        {
            CloudSave_Android.Instance.IsDialogueOpen = false;
        }
        /// <summary>
        /// This will be false under both of the scenerios
        /// a) the user choose not to be signed in when asked the first time.
        /// b) if the player did sign in when asked, but didn't give 
        /// us permission to save or load some games.
        /// </summary>
        /// <returns>true if Google Play Games has successfully signed in</returns>
        public static bool IsConnectedToService()
        {
            return CloudSave_Android.Instance.IsConnected();

        }
        /// <summary>
        /// This updates the cloud save, and should only be called every frame, where before it was per user
        /// </summary>
        public static void UpdateCloudSaveManager()
        {
            CloudSave_Android.Instance.CheckCloudSaveDialogueStatus();
            // TimeoutTimer counts the seconds a Google save or load has waited; one still unanswered
            // after TimeToTimeout ends in Error_TimeOut.
            if (CloudSave_Android.Instance.WaitingForGoogle && (cloudesavestate == CloudSaveState.SavingToCloud || cloudesavestate == CloudSaveState.LoadingFromCloud))
            {
                TimeoutTimer = (float)(DateTime.UtcNow - WaitStarted).TotalSeconds;
                if (TimeoutTimer > TimeToTimeout)
                {
                    CloudSave_Android.Instance.WaitingForGoogle = false;
                    cloudesavestate = CloudSaveState.Error_TimeOut;
                }
            }
            else
            {
                WaitStarted = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// This saves the passed in data string
        /// </summary>
        public static void TryToSaveToCloud(SocialType socialtype, out bool SaveWasStarted,
            string selvanexID,  // Only required for the selvanex cloud save
            string SaveAsString,
            string SaveDescription = "")
        {
            SaveWasStarted = false;
            if (SaveAsString == null ||
                SaveAsString.Length == 0 ||
                cloudesavestate == CloudSaveState.SavingToCloud ||
                cloudesavestate == CloudSaveState.LoadingFromCloud)
            {
                return;
            }
            SaveWasStarted = true;
            switch (socialtype)
            {
                case SocialType.SELVANEX:
                    cloudesavestate = CloudSaveState.SavingToCloud;
                    CloudSave_Selvanex.DoCloudSaveToSelvanex(selvanexID, SaveAsString);
                    break;
                case SocialType.GOOGLE:
                case SocialType.GOOGLEPLAYGAMES:
                    cloudesavestate = CloudSaveState.SavingToCloud;
                    CloudSave_Android.Instance.SaveToCloud(SaveAsString, SaveDescription, GetSaveFileName());
                    break;
                case SocialType.NONE:
                    break;
                case SocialType.FACEBOOK:
                    break;
                case SocialType.RMV:
                    break;
                case SocialType.GAMECENTER:
                    break;
                case SocialType.STEAM:
                    break;
                case SocialType.GAMECIRCLE:
                    break;
                case SocialType.XBOXLIVE:
                    break;
                default:
                    break;
            }

        }






        /// <summary>
        /// Loads the connected to the player saved game from the cloud
        /// </summary>
        public static void TryToLoadFromCloudSave(SocialType socialtype,
            out bool LoadWasStarted,
            string selvanexID)
        {
            LoadWasStarted = false;
            if (cloudesavestate == CloudSaveState.SavingToCloud || cloudesavestate == CloudSaveState.LoadingFromCloud)
            {
                return;
            }
            LoadWasStarted = true;
            switch (socialtype)
            {
                case SocialType.SELVANEX:
                    cloudesavestate = CloudSaveState.LoadingFromCloud;
                    CloudSave_Selvanex.LoadFromCloud(selvanexID);
                    break;
                case SocialType.GOOGLEPLAYGAMES:
                    cloudesavestate = CloudSaveState.LoadingFromCloud;
                    CloudSave_Android.Instance.OpenCloudSaveDialogue();
                    CloudSave_Android.Instance.WaitingForGoogle = true;
                    break;
                case SocialType.GOOGLE:
                    throw new Exception("WRONG PLATFORM");
                case SocialType.NONE:
                    break;
                case SocialType.FACEBOOK:
                    break;
                case SocialType.RMV:
                    break;
                case SocialType.GAMECENTER:
                    break;
                case SocialType.STEAM:
                    break;
                case SocialType.GAMECIRCLE:
                    break;
                case SocialType.XBOXLIVE:
                    break;
                default:
                    break;
            }


        }


        /// <summary>
        /// Sets up the data to be saved and invokes Google Play Game's saved game select UI,
        /// where the user selects the save game they want to load.
        /// 
        /// It is also at this point a user could create a new save
        /// </summary>
        public static void TryToOpenGoogleDrive(string saveData, string description, string fileName)
        {
            if (saveData == null)
            {
                cloudesavestate = CloudSaveState.Error_StringNullOrEmpty;
                return;
            }
            if (!IsConnectedToService())
            {
                cloudesavestate = CloudSaveState.ErrorNotSignedIn;
                return;
            }
            cloudesavestate = CloudSaveState.LoadingFromCloud;
            CloudSave_Android.Instance.InitCloudSaveData(saveData, description, fileName);
            CloudSave_Android.Instance.OpenCloudSaveDialogue();
        }


        public static string GetSaveFileName()
        {
            return "SAVE_" + System.DateTime.Now.Day + "_" + System.DateTime.Now.Month + "_" + System.DateTime.Now.Year + 
                "_" + System.DateTime.Now.Hour +"_"+ System.DateTime.Now.Minute;
        }
    }
}
