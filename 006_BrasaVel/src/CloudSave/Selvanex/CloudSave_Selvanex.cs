/*
 * Sends a save string to a server for the Selvanex social type, or asks the server for one, and
 * writes the outcome into CloudSaveManager's static state. Each public entry point passes its own
 * completion handler as a delegate to a private worker. A null or empty id is answered at once
 * through that handler with ErrorNotSignedIn. Otherwise the worker prefixes the id with the
 * Selvanex social type, fills a request object and hands it, with the handler, to a ServerQuery
 * class. The handlers replace the SavingToCloud or LoadingFromCloud state that CloudSaveManager
 * set before calling in.
 */
using Spring.Comms;
using Spring.DataBinding.Data;
using BrasaVel.ServerQuery;

namespace BrasaVel.CloudSave.Selvanex
{
    class CloudSave_Selvanex
    {
        public delegate void Del_SaveToSelvanexCloudComplete(CloudSaveState cloudsaveresult);
        public static void DoCloudSaveToSelvanex(string pixId, string data)
        {
            DoSave(SaveToSelvanexCloudComplete, pixId, data);
        }

        private static void DoSave(Del_SaveToSelvanexCloudComplete outdelegate, string pixID, string Save)
        {
            if (string.IsNullOrEmpty(pixID))
            {
                outdelegate(CloudSaveState.ErrorNotSignedIn);
                return;
            }
            // add in the socialtype to the pixID, but not to the SocialId being sent out to other providers,
            pixID = SocialTypes.PrependReturn(SocialType.SELVANEX, pixID);

            CloudSaveOnServer sdc = new CloudSaveOnServer();
            // The request carries the game's own social type from GetThisGameSocial, not SELVANEX;
            // SELVANEX appears only in the id prefix.
            sdc.socialtype = (int)SocialManagerMain.GetThisGameSocial();
            sdc.pixid = pixID;
            sdc.savedata = Save;

            var GetCommStatus = new ServerQuery.DoCloudSaveOnServer(outdelegate, sdc);
        }

        public static void SaveToSelvanexCloudComplete(CloudSaveState cloudsaveresult)
        {
            CloudSaveManager.cloudesavestate = cloudsaveresult;
        }


        // ***************************************************************************
        // Load from Cloud Functions

        public delegate void Del_LoadFromSelvanexCloudComplete(CloudSaveState cloudsaveresult, string SaveResult);

        public static void LoadFromCloud(string pixID)
        {
            DoLoad(LoadFromSelvanexCloudComplete, pixID);
        }

        private static void DoLoad(Del_LoadFromSelvanexCloudComplete outdelegate, string pixID)
        {
            if (string.IsNullOrEmpty(pixID))
            {
                // Passing an empty string sets LastLoadedCLoudSave to "" rather than null on this
                // path.
                outdelegate(CloudSaveState.ErrorNotSignedIn, "");
                return;
            }
            // add in the socialtype to the pixID, but not to the SocialId being sent out to other providers,
            pixID = SocialTypes.PrependReturn(SocialType.SELVANEX, pixID);

            GetCloudSaveFromServer sdc = new GetCloudSaveFromServer();
            sdc.socialtype = (int)SocialManagerMain.GetThisGameSocial();
            sdc.pixid = pixID;

            var GetCommStatus = new ServerQuery.DoCloudLoadFromServer(outdelegate, sdc);
        }


        private static void LoadFromSelvanexCloudComplete(CloudSaveState cloudsaveresult, string SaveResult)
        {
            CloudSaveManager.cloudesavestate = cloudsaveresult;
            CloudSaveManager.LastLoadedCLoudSave = SaveResult;
        }

    }
}
