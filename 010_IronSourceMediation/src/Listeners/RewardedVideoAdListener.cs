/*
 * Receives rewarded-video callbacks from the IronSource SDK and records the latest outcome in the
 * lastRewardedVideoResult field of the IronSourceManager passed in at construction. Opening sets
 * Playing, a reward sets CompletedSuccessfully, a show failure sets Error_FailedToPlay, and
 * closing turns any result other than success into Cancelled. The remaining callbacks only log to
 * the console.
 */
using Com.Ironsource.Mediationsdk;
using Com.Ironsource.Mediationsdk.Logger;
using Com.Ironsource.Mediationsdk.Model;
using Com.Ironsource.Mediationsdk.Sdk;
using Java.Lang;

namespace IronSourceMediation.Listeners
{
    public class RewardedVideoAdListener: Java.Lang.Object, IRewardedVideoListener
    {
        /// <summary>
        /// Shared state holder; every handler that reports an outcome writes its
        /// lastRewardedVideoResult field.
        /// </summary>
        IronSourceManager manager;

     public RewardedVideoAdListener (IronSourceManager ironSourceManager)
        {
            manager = ironSourceManager;
        }

        //rewarded video

        
        public void OnRewardedVideoAdClosed()
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdClosed");
            // Only success survives a close: Playing or Error_FailedToPlay becomes Cancelled, so a
            // failure followed by a close reads as Cancelled.
            if(manager.lastRewardedVideoResult != AdvertResult.CompletedSuccessfully)
            {
                manager.lastRewardedVideoResult = AdvertResult.Cancelled;
            }
        }

        public void OnRewardedVideoAdEnded()
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdEnded");
        }

        public void OnRewardedVideoAdOpened()
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdOpened");
            manager.lastRewardedVideoResult = AdvertResult.Playing;
        }
            

        public void OnRewardedVideoAdRewarded(Placement placement)
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdRewarded");
            // Set unconditionally, so a reward reported after the close replaces Cancelled with
            // CompletedSuccessfully.
            manager.lastRewardedVideoResult = AdvertResult.CompletedSuccessfully;
        }

        public void OnRewardedVideoAdShowFailed(IronSourceError error)
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdShowFailed");
            manager.lastRewardedVideoResult = AdvertResult.Error_FailedToPlay;
        }

        public void OnRewardedVideoAdStarted()
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdStarted");
        }
	
        public void OnRewardedVideoAdClicked(Placement placement)
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAdClicked");
        }

        /// <summary>
        /// Availability is logged but not stored; the manager's result is unchanged.
        /// </summary>
        public void OnRewardedVideoAvailabilityChanged(bool available)
        {
            System.Console.WriteLine("[IRONSOURCE LISTENERRRRR] OnRewardedVideoAvailabilityChanged");
         }
    }
}
