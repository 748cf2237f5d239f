/*
 * Fetches friend lists from social platforms, one platform at a time across all instances. The
 * static IsGettingPlatformFriends flag acts as a shared lock. Each instance queues its requested
 * platform types. GetFriendsFromSocialPlatform starts the first type when the lock is free;
 * otherwise it puts the instance on the static WaitingManagers list.
 * GotListOfPlayersFromSocialPlatform is the callback for every platform. It merges results without
 * duplicates, records failures, and then starts this instance's next queued type or hands over to
 * the next waiting manager. Callers poll GetAllFreindsFromRequestedPltforms until StillWaiting is
 * false.
 */
using System.Collections.Generic;
using System.Linq;
using BrasaVel;
using Spring.Comms;

namespace BrasaVel.SocialPlatforms
{
    public class SocialPlatformManager
    {
        public static bool IsGettingPlatformFriends = false;
        private SocialManagerMain refOfParentSocialManager;
        /// <summary>
        /// Reset to None when each platform request starts and set on that request's failure. It
        /// therefore reflects only the latest request. For example, if FACEBOOK fails and then IOS
        /// succeeds, it ends as None.
        /// </summary>
        static public ServerCommunicationErrorType LastErrorstatussReturned;

        List<SocialType> SocialTypesRequested = new List<SocialType>();
        private static List<SocialPlatformManager> WaitingManagers = new List<SocialPlatformManager>();
        public List<SocialPair> SocialPairsReturnedFromPlatform = new List<SocialPair>();

        public void GetFriendsFromSocialPlatform(List<SocialType> platformsToGet, SocialManagerMain socialManager, out bool RequestStartedSUccessfully)
        {
            refOfParentSocialManager = socialManager;
            // The loop walks backwards so RemoveAt does not skip entries. It edits the caller's
            // list in place and only removes types already queued here. A list of [FACEBOOK,
            // FACEBOOK] with an empty queue keeps both.
            for (int i = platformsToGet.Count - 1; i > -1; i--)//check against our existing list and remove any duplicates
            {
                for (int ii = 0; ii < SocialTypesRequested.Count; ii++)
                {
                    if (platformsToGet[i] == SocialTypesRequested[ii])
                    {
                        platformsToGet.RemoveAt(i);//already exists in our list, so remove from request list
                        break;
                    }
                }
            }

            for (int i = 0; i < platformsToGet.Count; i++)//add all new items to our list
            {
                SocialTypesRequested.Add(platformsToGet[i]);//wasnt already in there, stick it in
            }

            RequestStartedSUccessfully = false;
            // The lock is shared by all instances, so this starts only if no instance has a
            // platform request running.
            if (IsGettingPlatformFriends == false && SocialTypesRequested.Count > 0)//only do a request if not currently doing one
            {
                RequestStartedSUccessfully = true;
                //lets do a request now
                SocialType socialtypeToGet = SocialTypesRequested[0];
                SocialTypesRequested.RemoveAt(0);
                DoRequest(socialtypeToGet, refOfParentSocialManager);
            }
            else if (SocialTypesRequested.Count > 0 && !WaitingManagers.Contains(this))
            {
                // The Contains check keeps an instance from being queued twice and handed over
                // twice.
                WaitingManagers.Add(this);//another instance is busy, its callback hands over to us
            }
        }

        public List<SocialPair> GetAllFreindsFromRequestedPltforms(out bool StillWaiting, bool ConsumeListOnceReturned = true)
        {
            // StillWaiting follows the shared lock, so it is true while any instance's request
            // runs. The partial list is returned without being consumed.
            if (IsGettingPlatformFriends)
            {
                StillWaiting = true;
                return SocialPairsReturnedFromPlatform;
            }
            else
            {
                StillWaiting = false;
                List<SocialPair> returning = SocialPairsReturnedFromPlatform;
                // Swapping in a new list gives the caller sole use of the returned one, and the
                // next results start empty.
                if (ConsumeListOnceReturned)
                    SocialPairsReturnedFromPlatform = new List<SocialPair>();

                return returning;
            }
        }

        private void DoRequest(SocialType socialtypeToGet, SocialManagerMain socialManager)
        {
            if (IsGettingPlatformFriends == false)
            {
                IsGettingPlatformFriends = true;
                LastErrorstatussReturned = ServerCommunicationErrorType.None;
                // Social types with no case here answer at once with NotFound.
                switch (socialtypeToGet)
                {
                    case (SocialType.FACEBOOK):
                        SocialManagerMain.facebookmanager.GetFriendsFromSocialPlatform(new Del_GotListOfPlayersFromSocialPlatform(GotListOfPlayersFromSocialPlatform));
                        break;
				case (SocialType.IOS):

                    SocialManagerMain.iOS_gamecentermanager.GetFriends(new Del_GotListOfPlayersFromSocialPlatform(GotListOfPlayersFromSocialPlatform));
                    break;
				case (SocialType.PLAYSERVICES):
			
						SocialManagerMain.playservicesmanager.GetFriends(new Del_GotListOfPlayersFromSocialPlatform(GotListOfPlayersFromSocialPlatform));
					break;
                    default:
                        // An unsupported type answers at once inside this call. Because NotFound
                        // is not SUCCESS, the null list is never read, and the chain continues
                        // from here.
                        GotListOfPlayersFromSocialPlatform(null, ServerCommunicationErrorType.NotFound);
                        break;
			}
            }
        }

        public delegate void Del_GotListOfPlayersFromSocialPlatform(List<SocialPair> SocialPairsReturnedFromPlatform, ServerCommunicationErrorType errortype);
        public void GotListOfPlayersFromSocialPlatform(List<SocialPair> _SocialPairsReturnedFromPlatform, ServerCommunicationErrorType error)
        {
            // The lock is cleared first so the chained DoRequest calls below pass their guard.
            IsGettingPlatformFriends = false;
			
            if (error == ServerCommunicationErrorType.SUCCESS)
            {
                for (int i = 0; i < _SocialPairsReturnedFromPlatform.Count; i++)
                {
                    bool addThisValueToList = true;
                    // A returned pair is skipped if a stored pair already has the same social type
                    // and UID. Kept pairs are copied with an empty fourth argument.
                    for (int ii = 0; ii < SocialPairsReturnedFromPlatform.Count; ii++)
                    {
                        if (_SocialPairsReturnedFromPlatform[i].GetThisSocialtype() == SocialPairsReturnedFromPlatform[ii].GetThisSocialtype() && _SocialPairsReturnedFromPlatform[i].UID == SocialPairsReturnedFromPlatform[ii].UID)
                        {
                            addThisValueToList = false;//already exists in this list, dont add!
                        }
                    }
                    if (addThisValueToList)
                        SocialPairsReturnedFromPlatform.Add(new SocialPair(_SocialPairsReturnedFromPlatform[i].GetThisSocialtype(), _SocialPairsReturnedFromPlatform[i].UID, _SocialPairsReturnedFromPlatform[i].GetDisplayName(),""));

                }
            }
            else
            {
                LastErrorstatussReturned = error;
            }

            // This instance's own queue is drained before any waiting manager gets a turn.
            if (SocialTypesRequested.Count > 0)//do another request if there is another one on the stack
            {
                SocialType socialtypeToGet = SocialTypesRequested[0];
                SocialTypesRequested.RemoveAt(0);
                DoRequest(socialtypeToGet, refOfParentSocialManager);
            }
            else
            {
                // A waiting manager with nothing queued is dropped and the next one tried. The
                // loop stops once a started request has set the lock.
                while (WaitingManagers.Count > 0 && IsGettingPlatformFriends == false)
                {
                    SocialPlatformManager nextManager = WaitingManagers[0];
                    WaitingManagers.RemoveAt(0);
                    if (nextManager.SocialTypesRequested.Count > 0)
                    {
                        SocialType nextType = nextManager.SocialTypesRequested[0];
                        nextManager.SocialTypesRequested.RemoveAt(0);
                        // Each handed-over request uses that manager's own parent reference, so
                        // its results land in that manager's list.
                        nextManager.DoRequest(nextType, nextManager.refOfParentSocialManager);
                    }
                }
            }
        }
    }
}
