// Stand-in for the IronSource SDK's listener interfaces.
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Model;

namespace Com.Ironsource.Mediationsdk.Sdk
{
    public interface IRewardedVideoListener
    {
        void OnRewardedVideoAdClosed();
        void OnRewardedVideoAdEnded();
        void OnRewardedVideoAdOpened();
        void OnRewardedVideoAdRewarded(Placement placement);
        void OnRewardedVideoAdShowFailed(IronSourceError error);
        void OnRewardedVideoAdStarted();
        void OnRewardedVideoAdClicked(Placement placement);
        void OnRewardedVideoAvailabilityChanged(bool available);
    }
}
