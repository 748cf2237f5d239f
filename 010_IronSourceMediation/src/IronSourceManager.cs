using Android.App;
using Com.Ironsource.Mediationsdk;
using IronSourceMediation.Listeners;

namespace IronSourceMediation
{
    /// <summary>
    /// Starts the IronSource SDK with a rewarded video listener, which keeps the result of the
    /// last video here.
    /// </summary>
    public class IronSourceManager
    {
        internal AdvertResult lastRewardedVideoResult = AdvertResult.None;

        public void Init(Activity activity, string appKey)
        {
            IronSource.SetRewardedVideoListener(new RewardedVideoAdListener(this));
            IronSource.Init(activity, appKey);
        }
    }
}
