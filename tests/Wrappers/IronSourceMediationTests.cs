/*
 * Checks that IronSourceManager.Init hands the SDK a rewarded-video listener that records each
 * callback in lastRewardedVideoResult. Opening gives Playing, and a reward followed by close gives
 * CompletedSuccessfully. A show failure gives Error_FailedToPlay, and a close with no reward after
 * it gives Cancelled.
 */
using Android.App;
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Model;
using Com.Ironsource.Mediationsdk.Sdk;
using IronSourceMediation;
using Xunit;

namespace Tests.Wrappers
{
    public class IronSourceMediationTests
    {
        [Fact]
        public void TheListenerHandedToTheSdkMovesTheLastRewardedVideoResult()
        {
            IronSourceManager manager = new IronSourceManager();
            manager.Init(new Activity(), "app-key");
            // Read back from the SDK class after Init, so the test drives the same listener the
            // SDK would call.
            IRewardedVideoListener sdkListener = IronSource.RewardedVideoListener;

            sdkListener.OnRewardedVideoAdOpened();
            Assert.Equal(AdvertResult.Playing, manager.lastRewardedVideoResult);
            sdkListener.OnRewardedVideoAdRewarded(new Placement());
            sdkListener.OnRewardedVideoAdClosed();
            Assert.Equal(AdvertResult.CompletedSuccessfully, manager.lastRewardedVideoResult);

            sdkListener.OnRewardedVideoAdOpened();
            sdkListener.OnRewardedVideoAdShowFailed(new IronSourceError());
            Assert.Equal(AdvertResult.Error_FailedToPlay, manager.lastRewardedVideoResult);
            sdkListener.OnRewardedVideoAdClosed();
            Assert.Equal(AdvertResult.Cancelled, manager.lastRewardedVideoResult);
        }
    }
}
