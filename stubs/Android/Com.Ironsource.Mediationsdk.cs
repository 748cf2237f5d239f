// Stand-in for the IronSource mediation SDK: no advert is ever loaded; it keeps the rewarded video listener it is handed.
using Android.App;
using Com.Ironsource.Mediationsdk.Sdk;

namespace Com.Ironsource.Mediationsdk
{
    public class IronSource
    {
        public static IRewardedVideoListener RewardedVideoListener { get; private set; }

        public static void Init(Activity activity, string appKey)
        {
        }

        public static void SetRewardedVideoListener(IRewardedVideoListener listener)
        {
            RewardedVideoListener = listener;
        }
    }
}
