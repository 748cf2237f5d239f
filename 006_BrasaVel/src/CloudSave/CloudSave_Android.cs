using BrasaVel.CloudSave;
using Android.Graphics;

using GooglePlayServices;
using System;

namespace BrasaVel.CloudSave
{
    /// <summary>
    /// Bridges the cloud save manager and the Google Play services manager, turning the service's
    /// one-shot flags into cloud save states.
    /// </summary>
    public class CloudSave_Android
    {
        private static String TAG = "CloudSave_Android";
        public bool WaitingForGoogle = false;
        public bool HasLoadedSave = false;
        public bool HasSavedSave = false;
        public bool EmptyCloudSave = false;
        public bool IsDialogueOpen = false;

        public bool IsLoadingSave = false;

        string CloudData;
        GooglePlayServicesManager gpgsm;

        public bool WasError = false;
        public string ErrorDescription;

        private Android.Graphics.Bitmap saveBitmap;

        /// <summary>
        /// Created lazily on first access to Instance and shared by every caller.
        /// </summary>
        private static CloudSave_Android Singleton;
        public static CloudSave_Android Instance
        {
            get
            {
                if (Singleton == null)
                {
                    Singleton = new CloudSave_Android();
                }
                return Singleton;
            }
        }



        /// <summary>
        /// Must run before any save, load or dialogue call, since those use gpgsm without a null
        /// check.
        /// </summary>
        public void Init(GooglePlayServicesManager inManager, Bitmap inSaveBitmap)
        {
            gpgsm = inManager;
            saveBitmap = inSaveBitmap;

            IsLoadingSave = false;
            IsDialogueOpen = false;
            if (!IsConnected())
            {
                return;
            }

        }

        /// <summary>
        /// When not connected this only starts a connection and returns, so the save is dropped,
        /// the state says ErrorNotSignedIn, and the caller must retry later.
        /// </summary>
        public void SaveToCloud(string SaveData, string SaveDesc, string SaveFileName, bool needUserConsent = false)
        {
            if (!gpgsm.IsConnected)
            {
                gpgsm.Connect();
                CloudSaveManager.cloudesavestate = CloudSaveState.ErrorNotSignedIn;
                return;
            }
            InitCloudSaveData(SaveData, SaveDesc, SaveFileName);
            if (!needUserConsent)
            {
                gpgsm.SaveSnapshot(SaveFileName);
            }
            else
            {
                gpgsm.ShowSavedGamesUI();
            }

        }
        /// <summary>
        /// Order matters: flags reset and metadata set before the data, so the next status poll
        /// waits for this request only.
        /// </summary>
        public void InitCloudSaveData(string SaveData, string SaveDesc, string SaveFileName)
        {
            WaitingForGoogle = true;
            HasLoadedSave = false;
            HasSavedSave = false;
            gpgsm.saveBitmap = saveBitmap;
            gpgsm.currentSaveName = SaveFileName;
            gpgsm.currentDescription = SaveDesc;
            gpgsm.SetDataToBeSaved(SaveData);
        }
        /// <summary>
        /// If not connected, this only triggers a connection; the saved games screen is not shown
        /// until called again.
        /// </summary>
        public void OpenCloudSaveDialogue()
        {
            if (!gpgsm.IsConnected)
            {
                gpgsm.Connect();
                return;
            }
            else
            {
                gpgsm.ShowSavedGamesUI();
            }
        }

        /// <summary>
        /// This will be false under both of the scenerios
        /// a) the user choose not to be signed in when asked the first time.
        /// b) if the player did sign in when asked, but didn't give 
        /// us permission to save or load some games.
        /// </summary>
        /// <returns>true if Google Play Games has successfully signed in</returns>
        public bool IsConnected()
        {

            //To save basing Native memory initilasing a new object about every frame,
            //we will keep to the one instance created in init, and check for null
            if (gpgsm == null)
            {
                return false;
            }

            if(!gpgsm.IsConnected)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns null for both an unset and an empty save, so callers test only for null.
        /// </summary>
        public string GetCloudSaveData()
        {
            if (!String.IsNullOrEmpty(CloudData))
            {
                return CloudData;
            }
            else
                return null;
        }


        /// <summary>
        /// Reads the most recently loaded save game data from Google Play Games.
        /// </summary>
        /// <returns>True if successfully loaded from cloud</returns>
        public bool LoadFromCloud()
        {
            // State is cleared first so a failed or disconnected read leaves empty data and no
            // stale error text.
            bool GotSaveFromCloud = false;
            CloudData = String.Empty;
            WasError = false;
            ErrorDescription = String.Empty;
            CloudSaveManager.cloudesavestate = CloudSaveState.LoadingFromCloud;
            if (gpgsm.IsConnected)

            {
                WaitingForGoogle = true;
                IsLoadingSave = true;

                // Reads data already fetched by the service; it does not start a new download.
                CloudData = gpgsm.GetMostRecentlyLoadedSnapshotDataAsString();




                if (String.IsNullOrEmpty(CloudData))
                {
                    GotSaveFromCloud = false;
                }
                else
                {
                    GotSaveFromCloud =  true;
                }
            }
            else
            {
                GotSaveFromCloud =  false;
            }
            return GotSaveFromCloud;
        }
        /// <summary>
        /// This should be called every update/onframe, the SaveManager actually does this.
        /// </summary>
        /// <returns>True of the event is sucessfull</returns>
        public bool CheckCloudSaveDialogueStatus()
        {
            // Each flag from the service is cleared here once handled, so every result is reported
            // once; true means a save or load finished or failed this frame.
            bool UpdateComplete = false;
            if (WaitingForGoogle)
            {
                if (gpgsm.hasSavedSnapshotSuccessfully)
                {
                    gpgsm.hasSavedSnapshotSuccessfully = false;
                    WaitingForGoogle = false;
                    UpdateComplete = true;
                    HasSavedSave = true;
                    CloudSaveManager.cloudesavestate = CloudSaveState.Saving_SaveSuccess;

                }
                if (gpgsm.hasLoadedSnapshotSuccessfully)
                {
                    gpgsm.hasLoadedSnapshotSuccessfully = false;
                    UpdateComplete = true;
                    HasLoadedSave = true;
                    // Runs after the loaded flag so CloudData holds the snapshot just delivered; it
                    // marks a read in progress, which ends here.
                    LoadFromCloud();
                    WaitingForGoogle = false;
                    IsLoadingSave = false;
                    if (GetCloudSaveData() != null)
                    {
                        EmptyCloudSave = false;
                        CloudSaveManager.LastLoadedCLoudSave = CloudData;
                        CloudSaveManager.cloudesavestate = CloudSaveState.Loading_Success;
                    }
                    else
                    {
                        // A load that succeeded but returned no text is reported as an error
                        // state.
                        EmptyCloudSave = true;
                        CloudSaveManager.cloudesavestate = CloudSaveState.Error_StringNullOrEmpty;
                    }
                }

                // Both error flags share SnapshotErrorDescription, so whichever is handled last
                // sets the message.
                if (gpgsm.SaveSnapshotError)
                {
                    gpgsm.SaveSnapshotError = false;
                    WaitingForGoogle = false;
                    UpdateComplete = true;
                    WasError = true;
                    ErrorDescription = gpgsm.SnapshotErrorDescription;
                    CloudSaveManager.cloudesavestate = CloudSaveState.Saving_SaveFailed;
                    CloudSaveManager.CloudSaveErrorMessage = ErrorDescription;

                }

                if (gpgsm.LoadSnapshotError)
                {
                    gpgsm.LoadSnapshotError = false;
                    WaitingForGoogle = false;
                    UpdateComplete = true;
                    WasError = true;
                    ErrorDescription = gpgsm.SnapshotErrorDescription;
                    CloudSaveManager.cloudesavestate = CloudSaveState.Loading_LoadError;
                    CloudSaveManager.CloudSaveErrorMessage = ErrorDescription;
                }
            }
            return UpdateComplete;



        }

      
    }



}
