/*
 * Checks the static AdvertManager in three ways. With no rewarded videos in stock, it initializes
 * but offers nothing to play. A finished or cancelled result stays readable until it is consumed
 * or replaced. Muting for an advert zeroes the music and sound-effect volumes, and restoring
 * brings back the values set before.
 */
using Android.App;
using Com.Aldezo.Admobbindinglib;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using SpringAdvert;
using Xunit;

namespace Tests.Wrappers
{
    // AdvertManager and the AdMob stand-in's stock are static, so these run one at a time.
    [Collection("SpringAdvert")]
    public class SpringAdvertTests
    {
        [Fact]
        public void AfterInitializeThereIsNoVideoToShow()
        {
            AdvertManager.Initialize(new Activity(), "rewarded-id", "interstitial-id", "app-id");
            AdvertManager.FetchVideoAds();
            AdvertManager.PlayVideoAd();

            Assert.True(AdvertManager.IsInitialized());
            Assert.False(AdvertManager.ThereAreVideoAdsToShow());
            Assert.False(AdvertManager.IsVideoAdPlaying());
        }

        [Fact]
        public void AConsumedOrCancelledResultHoldsUntilTheNextVideoPlays()
        {
            // Set before Initialize and reset in finally, so the other tests in this collection
            // start with no stock even if an assert fails.
            AdmobManager.RewardedVideosInStock = true;
            try
            {
                AdvertManager.Initialize(new Activity(), "rewarded-id", "interstitial-id", "app-id");
                AdvertManager.FetchVideoAds();
                AdvertManager.PlayVideoAd();
                // Passing true consumes the result, so the next read gives None.
                Assert.Equal(AdvertResult.CompletedSuccessfully, AdvertManager.GetAdvertResult(true));
                Assert.Equal(AdvertResult.None, AdvertManager.GetAdvertResult());

                AdvertManager.FetchVideoAds();
                AdvertManager.PlayVideoAd();
                // Read without consuming, so the result stays until the cancel replaces it.
                Assert.Equal(AdvertResult.CompletedSuccessfully, AdvertManager.GetAdvertResult());
                AdvertManager.CancelVideoAd();
                Assert.Equal(AdvertResult.Cancelled, AdvertManager.GetAdvertResult());
            }
            finally
            {
                AdmobManager.RewardedVideosInStock = false;
            }
        }

        [Fact]
        public void TheGameIsMutedDuringAnAdvertAndGetsItsVolumesBack()
        {
            // Values other than the defaults, so the restore check shows that the earlier volumes
            // came back.
            MediaPlayer.Volume = 0.5f;
            SoundEffect.MasterVolume = 0.25f;

            AdvertManager.MuteGame();
            Assert.Equal(0f, MediaPlayer.Volume);
            Assert.Equal(0f, SoundEffect.MasterVolume);

            AdvertManager.RestoreSoundVolume();
            Assert.Equal(0.5f, MediaPlayer.Volume);
            Assert.Equal(0.25f, SoundEffect.MasterVolume);
        }
    }
}
