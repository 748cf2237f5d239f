/*
 * Holds the AdMob binding and all ad state behind AdvertManager as static fields. Initialize
 * stores the activity and ids, builds the binding and marks the manager ready. Most other methods
 * call the binding directly, so they need Initialize to have run first. Video results flow from
 * the binding's LastVideoAdResult through GetAdvertResult, unless HoldAdvertResult has pinned
 * lastAdResult; PlayVideoAd releases that pin. ThereAreAdsToShow and PlayVideoAd call Reinitialize
 * when the manager is not ready, and it builds a fresh binding from the stored ids.
 */
using System;
using Com.Aldezo.Admobbindinglib;
using Android.App;

namespace SpringAdvert
{
    public static class AdvertManager_Android
    {
        /// <summary>
        /// Kept from Initialize so Reinitialize can rebuild the binding without the caller passing
        /// anything again.
        /// </summary>
        static Android.App.Activity mainActivity = null;
        internal static bool isManagerInitialized = false;

        private static string rewardedVideoID;
        private static string interstitialID;
        private static string mobileAdsAppID;

        /// <summary>
        /// Set to Environment.TickCount, in milliseconds, when Reinitialize starts a rebuild.
        /// </summary>
        private static int reinitTimestampMilliSeconds = 0;
        /// <summary>
        /// Reinitialize does its work only while this is false, and sets it to true when it does.
        /// </summary>
        internal static bool isInitializingManager = false;

        // State variables
        internal static bool areVideoAdsAvailable = false;
        internal static bool isFetchingVideoAds = false;
        private static bool hasUserEarnedReward = false;
        /// <summary>
        /// The last video result given to the game; holdLastAdResult decides whether it is
        /// refreshed from the binding.
        /// </summary>
        private static AdvertResult lastAdResult = AdvertResult.None;
        // Set when the game cancels or consumes the result; AdMob's result is read again once the next video plays.
        private static bool holdLastAdResult = false;
        private static AdvertResult LastInterstitialResult= AdvertResult.None;

        /// <summary>
        /// Created by Initialize or Reinitialize; the methods without a null check throw if it is
        /// still null.
        /// </summary>
        private static AdmobManager admobManager = null;

        public static void Initialize(Activity inMainActivity, string rvID, string inInterstitialID, string appID)
        {
            mainActivity = inMainActivity;
            rewardedVideoID = rvID;
            interstitialID = inInterstitialID;
            mobileAdsAppID = appID;
            admobManager = new AdmobManager();
            // Init receives the app id and both ad unit ids before the ready flag is set.
            admobManager.Init(mainActivity, mobileAdsAppID, rewardedVideoID, interstitialID);
            isManagerInitialized = true;
        }

        public static void InitTestDevice(string deviceID)
        {
            admobManager.InitTestDevice(deviceID);
        }

        public static void StopTestAds()
        {
            admobManager.StopTesting();
        }

        public static void Update()
        {

        }

        public static bool IsInitialized()
        {
            return isManagerInitialized;
        }

        public static void Enable()
        {

        }

        public static void Disable()
        {

        }

        public static void OnAppResume()
        {
            // Lifecycle calls are skipped until the binding exists, so they have no effect before
            // Initialize.
            if (admobManager != null)
            {
                admobManager.OnResume();
            }
        }

        public static void OnAppPause()
        {
            if(admobManager != null)
            {
                admobManager.OnPause();
            }
        }

        public static void OnAppDestroy()
        {
            if(admobManager != null)
            {
                admobManager.OnDestroy();
            }
        }

        public static SpringAdvert.AdvertResult GetAdvertResult()
        {
            // While the result is held, the binding is not queried, so a cancelled or consumed
            // result stays even if the binding still reports completion.
            if (!holdLastAdResult)
                lastAdResult = (AdvertResult)admobManager.LastVideoAdResult();

            return lastAdResult;
        }

        public static SpringAdvert.AdvertResult GetLastInterstitialResult()
        {
            return (AdvertResult)admobManager.LastInterstitialResult();
        }

        public static bool ThereAreAdsToShow()
        {
            if (isManagerInitialized && admobManager != null)
                return admobManager.IsRewardedVideoLoaded;

            // Not ready: this asks for a rebuild and reports that no ads are available.
            Reinitialize();

            return false;
        }


        public static bool IsVideoAdPlaying()
        {
            return (AdvertResult)admobManager.LastVideoAdResult() == AdvertResult.Playing;
        }
        public static bool IsInterstitialPlaying()
        {
            return (AdvertResult)admobManager.LastInterstitialResult() == AdvertResult.Playing;
        }

        public static bool IsCheckingForAvailableAds()
        {
            return isFetchingVideoAds;
        }

        public static bool ThereAreInterstitialAdsToShow()
        {
            return admobManager.IsInterstitialLoaded;
        }

        public static void FetchInterstitial()
        {
            admobManager.RequestNewInterstitial();
        }

        public static void ShowInterstitialAdvert()
        {
            admobManager.ShowInterstitial();
        }

        public static SpringAdvert.AdvertResult GetInterstitialResult()
        {
            // Unlike GetLastInterstitialResult, this also keeps the value in
            // LastInterstitialResult.
            LastInterstitialResult= (AdvertResult)admobManager.LastInterstitialResult();
            return LastInterstitialResult;
        }


        public static void FetchVideoAds()
        {
            admobManager.RequestNewRewardedVideo();
        }

        public static void PlayVideoAd()
        {
            if (isManagerInitialized && admobManager != null)
            {
                // If no video is loaded, nothing happens and any held result stays in place.
                if (admobManager.IsRewardedVideoLoaded)
                {
                    // The hold is released before showing, so GetAdvertResult tracks the new video
                    // instead of a held Cancelled or None.
                    holdLastAdResult = false;
                    admobManager.ShowRewardedVideo();
                }
            }
            else
            {
                Reinitialize();
            }
        }

        public static void CancelVideoAd()
        {
            // Playback is left to the binding; only the result reported to the game changes.
            HoldAdvertResult(AdvertResult.Cancelled);
        }

        /// <summary>
        /// Pins lastAdResult, and GetAdvertResult returns it unchanged until PlayVideoAd starts
        /// another video.
        /// </summary>
        internal static void HoldAdvertResult(AdvertResult result)
        {
            lastAdResult = result;
            holdLastAdResult = true;
        }

        public static bool HasUserEarnedReward()
        {
            return hasUserEarnedReward;
        }


        /// <summary>
        /// Replaces the binding with a new one and clears the ready flag; Init runs only if
        /// Initialize stored the activity and the video and interstitial ids earlier.
        /// </summary>
        private static void Reinitialize()
        {
            // Only a call made while isInitializingManager is false does any work; any later call
            // returns at once.
            if (!isInitializingManager)
            {
                admobManager = new AdmobManager();
                isInitializingManager = true;
                isManagerInitialized = false;
                reinitTimestampMilliSeconds = Environment.TickCount;

                if (mainActivity != null && rewardedVideoID != null && interstitialID != null && admobManager != null)
                {
                    admobManager.Init(mainActivity, mobileAdsAppID, rewardedVideoID, interstitialID);
                }

            }
        }
    }
}
