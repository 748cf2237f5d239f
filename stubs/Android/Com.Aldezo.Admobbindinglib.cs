// Stand-in for the studio's Java binding over AdMob: no advert ever loads, unless a test stocks rewarded videos.
// Results are ints in the order of SpringAdvert.AdvertResult: 3 is CompletedSuccessfully, 8 is None.
using Android.App;

namespace Com.Aldezo.Admobbindinglib
{
    public class AdmobManager : Java.Lang.Object
    {
        /// <summary>
        /// Whether the ad network has a rewarded video to serve: never, unless a test sets it.
        /// </summary>
        public static bool RewardedVideosInStock = false;

        private int lastVideoAdResult = 8;

        public bool IsRewardedVideoLoaded { get; private set; }
        public bool IsInterstitialLoaded { get { return false; } }

        public void Init(Activity activity, string appID, string rewardedID, string interstitialID) { }
        public void InitTestDevice(string deviceID) { }
        public void StopTesting() { }
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }

        public int LastVideoAdResult() { return lastVideoAdResult; }
        public int LastInterstitialResult() { return 8; }

        public void RequestNewRewardedVideo()
        {
            IsRewardedVideoLoaded = RewardedVideosInStock;
        }

        public void ShowRewardedVideo()
        {
            if (IsRewardedVideoLoaded)
            {
                // The player watches it to the end.
                IsRewardedVideoLoaded = false;
                lastVideoAdResult = 3;
            }
        }

        public void RequestNewInterstitial() { }
        public void ShowInterstitial() { }
    }
}
