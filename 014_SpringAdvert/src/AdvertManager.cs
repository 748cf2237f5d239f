/*
 * Gives the game one static entry point for ads, and forwards most calls to AdvertManager_Android,
 * which holds the binding and all ad state. Initialize has to run before the forwarded calls that
 * use the binding directly. The activity's resume, pause and destroy events are passed on through
 * the OnApp methods. GetAdvertResult can consume a finished video so a reward is handed out once.
 * MuteGame and RestoreSoundVolume share two saved volumes so the game's audio can be silenced
 * while an ad plays and put back afterwards.
 */
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace SpringAdvert
{
    public static class AdvertManager
    {
        /// <summary>
        /// MuteGame saves the volumes here and RestoreSoundVolume reads them back; both start at 0,
        /// so restoring before any mute sets music and sound effects to 0.
        /// </summary>
        private static float mediaplayerVolumeBeforeAd = 0f;
        private static float soundeffectVolumeBeforeAd = 0f;

        /* Setup methods*/

        public static void Initialize(Android.App.Activity inMainActivity, string inRewardedID, string inInterstitialID, string appID)
        {
            // Stores the activity and the three ids and creates the binding, which the other
            // Android-side methods then read.
            AdvertManager_Android.Initialize(inMainActivity, inRewardedID, inInterstitialID, appID);
        }

        public static void OnAppResume()
        {
            // Before Initialize has created the binding, the Android side ignores these lifecycle
            // calls.
            AdvertManager_Android.OnAppResume();
        }

        public static void OnAppPause()
        {
            AdvertManager_Android.OnAppPause();
        }

        public static void OnAppDestroy()
        {
            AdvertManager_Android.OnAppDestroy();
        }

        public static bool IsInitialized()
        {
            return AdvertManager_Android.IsInitialized();
        }

        public static void Enable()
        {
            AdvertManager_Android.Enable();
        }

        public static void Disable()
        {
            AdvertManager_Android.Disable();
        }

        public static void EnableAutoFetch()
        {
            throw new Exception("Not implemented!");
        }

        public static void DisableAutoFetch()
        {
            throw new Exception("Not implemented!");
        }

        /// <summary>
        /// With ConsumeIfCompletedSuccessfully set, a completed result is returned as
        /// CompletedSuccessfully once; later reads give None until the next video plays.
        /// </summary>
        public static AdvertResult GetAdvertResult(bool ConsumeIfCompletedSuccessfully = false)
        {
            AdvertResult result = AdvertManager_Android.GetAdvertResult();

            // Example: the binding reports CompletedSuccessfully and the flag is set. The first
            // call holds None and returns CompletedSuccessfully. The next call sees the hold and
            // returns None until PlayVideoAd releases it.
            if (result == AdvertResult.CompletedSuccessfully && ConsumeIfCompletedSuccessfully)
            {
                AdvertManager_Android.HoldAdvertResult(AdvertResult.None);
                return AdvertResult.CompletedSuccessfully;
            }
            else
            {
                return result;
            }
        }

        public static void Update()
        {
            AdvertManager_Android.Update();
        }

        public static bool ThereAreVideoAdsToShow()
        {
            // True only when the manager is initialized and a rewarded video is loaded; otherwise
            // the Android side asks for a rebuild of the binding and returns false.
            return AdvertManager_Android.ThereAreAdsToShow();
        }


        public static bool IsVideoAdPlaying()
        {
            return AdvertManager_Android.IsVideoAdPlaying();
        }

        public static void FetchInterstitials()
        {
            AdvertManager_Android.FetchInterstitial();
        }

        public static bool IsCheckingForAvailableAds()
        {
            return AdvertManager_Android.IsCheckingForAvailableAds();
        }

        public static void FetchVideoAds()
        {
            AdvertManager_Android.FetchVideoAds();
        }

        public static void PlayVideoAd()
        {
            // Shows the video only if one is loaded, and releases any held result so
            // GetAdvertResult follows the new video.
            AdvertManager_Android.PlayVideoAd();
        }

        public static void CancelVideoAd()
        {
            // Playback is not stopped here; the reported result is pinned to Cancelled until the
            // next video plays.
            AdvertManager_Android.CancelVideoAd();
        }

        public static bool HasUserEarnedReward()
        {
            return AdvertManager_Android.HasUserEarnedReward();
        }

        public static bool ThereAreInterstitialAdsToShow()
        {
            return AdvertManager_Android.ThereAreInterstitialAdsToShow();
        }

        public static void ShowInterstitialAdvert()
        {
            AdvertManager_Android.ShowInterstitialAdvert();
        }       

        public static AdvertResult GetInterstitialResult()
        {
            return AdvertManager_Android.GetInterstitialResult();
        }

        public static void MuteGame()
        {
            // Call once per ad: a second call before RestoreSoundVolume would save the already
            // zeroed volumes.
            mediaplayerVolumeBeforeAd = MediaPlayer.Volume;
            soundeffectVolumeBeforeAd = SoundEffect.MasterVolume;

            MediaPlayer.Volume = 0;
            SoundEffect.MasterVolume = 0;
        }

        public static void RestoreSoundVolume()
        {
            // Puts back whatever MuteGame saved last.
            MediaPlayer.Volume = mediaplayerVolumeBeforeAd;
            SoundEffect.MasterVolume = soundeffectVolumeBeforeAd;
        }
    }
}
