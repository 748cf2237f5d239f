/*
 * Holds this user's list of UserEvent records, keyed by EventUID. Server results are merged in by
 * overwriting known events and appending new ones. New scores are routed to the matching events.
 * Pending scores are batched for ServerQueryManager, and pending flags are cleared once a
 * submission is reported back. LastEventIndexGet and the events are saved and loaded in a
 * named-key format and in a BinaryWriter format.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BrasaVel.User.U_Events
{
    public class UserEvents
    {
        List<UserEvent> events;
        /// <summary>
        /// Set true when a merge appends a new event and false when a merge only overwrites
        /// existing ones. A merge that matches nothing and adds nothing leaves it alone.
        /// </summary>
        public bool EventsJustUpdated;
        /// <summary>
        /// Starts at -1. It is replaced on each merge that passes the early-return check, and it is
        /// persisted ahead of the event count.
        /// </summary>
        public int LastEventIndexGet = -1;

        public UserEvents()
        {
            events = new List<UserEvent>();
        }

        /// <summary>
        /// Returns the live list, not a copy, so callers' changes affect this object.
        /// </summary>
        public List<UserEvent> GetAllEvents()
        {
            return events;
        }

        /// <summary>
        /// Returns the first event with that UID, or null if none matches.
        /// </summary>
        public UserEvent GetEventByUID(string UID)
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].eventbase.EventUID == UID)
                    return events[i];
            }


            return null;
        }

        /// <summary>
        /// Each reported score is matched by UID. The event first takes the submission via
        /// SubmittedScoreToServer, and the flag is cleared only if the event's score then equals
        /// the submitted value. A highscore of 500 submitted as 500 is cleared. A collective event
        /// compares against its already reduced value.
        /// </summary>
        public void ScoresHaveBeenSubmittedToLeaderBoard(List<BrasaVel.ServerQuery.Events.EventScoreInfo> TheseScoresAreSubmitting, UserData user)
        {
            for (int i = 0; i < TheseScoresAreSubmitting.Count; ++i)
            {
                for (int e = 0; e < events.Count; ++e)
                {
                    if (TheseScoresAreSubmitting[i].EventUID == events[e].eventbase.EventUID)
                    {
                        events[e].SubmittedScoreToServer(TheseScoresAreSubmitting[i].Score);

                        int Score = events[e].GetScore();

                        if (TheseScoresAreSubmitting[i].Score == Score)
                            events[e].HasScoreToSubmit = false;


                        // The save flag is raised for every matched submission, whether or not the
                        // pending flag was cleared.
                        user.ThisUserWantsToSave = true;
                    }
                }
            }
        }

        public void VallidateNewEventsOnGetFromServer(List<Spring.Comms.Core.GameEvents.EventBase> eventsretrievedfromserver, int NewEventIndexGet)
        {
            // Returns only when there are no events and the index is negative. An empty list with
            // an index of 0 or more still updates LastEventIndexGet.
            if (eventsretrievedfromserver.Count == 0 && NewEventIndexGet <0)
                return;

            LastEventIndexGet = NewEventIndexGet;

            for (int i = 0; i < events.Count; ++i)
            {
                // Walks the server list backwards because matched entries are removed from it.
                // This means the caller's list is modified.
                for (int e = eventsretrievedfromserver.Count-1; e > -1; --e)
                {
                    if (events[i].eventbase.EventUID == eventsretrievedfromserver[e].EventUID)
                    {
                        events[i].OverwriteBase(eventsretrievedfromserver[e]);
                        eventsretrievedfromserver.RemoveAt(e);

                        EventsJustUpdated = false;
                    }
                }
            }
            
            // Whatever is left after matching is unknown locally, so each remaining entry becomes
            // a new UserEvent with a fresh score.
            for (int i = 0;  i < eventsretrievedfromserver.Count; ++i)
            {
                events.Add(new UserEvent(eventsretrievedfromserver[i]));
                EventsJustUpdated = true;
            }            
        }

        /// <summary>
        /// Returns 0 both for an unknown UID and for a real score of 0. The same holds for
        /// GetScoreFromEventByUID.
        /// </summary>
        public int GetScoreFromLocalEvent(string EventUID)
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].eventbase.EventUID == EventUID)
                    return events[i].GetScore();
            }

            return 0;
        
        }

        /// <summary>
        /// No break, so every event with that UID receives the score.
        /// </summary>
        internal void AddScoreTouserEvents(int NewScore, string EventUID)
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].eventbase.EventUID == EventUID)
                {
                    events[i].HandleScore(NewScore);
                }
            }
        }

        public int GetScoreFromEventByUID(string EventUID)
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].eventbase.EventUID == EventUID)
                return events[i].GetScore();
            }

            return 0;
        }

        public int GetCollectiveScoreFromEventByUID(string inEventUID)
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].eventbase.EventUID == inEventUID)
                    return events[i].GetCollectiveScore();
            }

            return 0;
        }

        public bool StillHasScoresToSubmitToServer()
        {
            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].HasScoreToSubmit == true)                
                    return true;                
            }

            return false;
        }

        /// <summary>
        /// Builds one EventScoreInfo per pending event and sends them all in a single call. Events
        /// that are skipped keep HasScoreToSubmit and are tried again on a later call.
        /// </summary>
        public void SubmitNewScoresToServer(UserData user)
        {
            List<BrasaVel.ServerQuery.Events.EventScoreInfo> ScoresToSend = new List<BrasaVel.ServerQuery.Events.EventScoreInfo>();

            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].HasScoreToSubmit == true)
                {                    
                    bool Fine;
                    // Stays empty for events not tied to a party type.
                    string ClanUID="";                

                    bool Valid = true;

                    // A party event is sent only if the user belongs to a party of that type, and
                    // it carries that party's ClanID.
                    if (events[i].eventbase.eventclan != Spring.Comms.PartyType.None)
                    {
                        bool Found;
                        var Party = user.Partylists.GetThisParty(events[i].eventbase.eventclan, out Found);
                        if (Found == true)
                        {
                            ClanUID = Party.GetClanDescriptor().ClanID;
                            Valid = true;
                        }
                        else
                        {
                            Valid = false;                            
                        }
                    }

                    string PixID = user.GetPixUID(out Fine);                
                    // Both the pix UID lookup and the party check must succeed, otherwise this
                    // event is left out of the batch.
                    if (Fine == true && Valid == true)
                        ScoresToSend.Add(new BrasaVel.ServerQuery.Events.EventScoreInfo(events[i].eventbase.EventUID, events[i].GetScore(), PixID, ClanUID));
                }
            }

            // Nothing is sent when the batch is empty.
            if (ScoresToSend.Count > 0)
                BrasaVel.ServerQuery.ServerQueryManager.SubmitEventScores(ScoresToSend, user);
        }

        public List<UserEvent> GetActiveEvents(DateTime TimeNow)
        {
            List<UserEvent> Active = new List<UserEvent>();

            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].GetIsActive(TimeNow) == true)
                    Active.Add(events[i]);
            }
            return Active;
        }

        /// <summary>
        /// The events that have ended by the given time, as GetExpired tells.
        /// </summary>
        public List<UserEvent> GetExpiredEventsByDateTime(DateTime TimeToCheckAgainst, bool UnclaimedOnly)
        {
            List<UserEvent> Active = new List<UserEvent>();

            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].GetExpired(TimeToCheckAgainst) == true)
                {
                    // With UnclaimedOnly false, every expired event is returned. With true,
                    // claimed ones are left out.
                    if (UnclaimedOnly == false || events[i].HasBeenClaimed == false)
                        Active.Add(events[i]);
                }
            }
            return Active;
        }

        /// <summary>
        /// Same selection as GetExpiredEventsByDateTime.
        /// </summary>
        public List<UserEvent> GetExpiredEvents(DateTime TimeNow, bool UnclaimedOnly)
        {
            List<UserEvent> Active = new List<UserEvent>();

            for (int i = 0; i < events.Count; ++i)
            {
                if (events[i].GetExpired(TimeNow) == true)
                {
                    if (UnclaimedOnly == false || events[i].HasBeenClaimed == false)
                        Active.Add(events[i]);
                }
            }
            return Active;
        }


        /// <summary>
        /// Reads LastEventIndexGet, then the count, then each event. This is the order
        /// SaveUserEvents writes them.
        /// </summary>
        public UserEvents(GalvoVio.Reader reader)
        {
            int NumLoaded = 0;
            reader.ReadInt("u", ref LastEventIndexGet);
            reader.ReadInt("u", ref NumLoaded);
            events = new List<UserEvent>();


            for (int i = 0; i < NumLoaded; ++i)
            {
                events.Add(new UserEvent(reader));
            }
        }


        public UserEvents(System.IO.BinaryReader binaryreader)
        {

            int NumLoaded = 0;

            // The BinaryReader format has the same order with no keys, so the reader must already
            // be positioned at this block.
            LastEventIndexGet = binaryreader.ReadInt32();

            NumLoaded = binaryreader.ReadInt32();

            events = new List<UserEvent>();


            for (int i = 0; i < NumLoaded; ++i)
            {
                events.Add(new UserEvent(binaryreader));
            }

        }

        public void SaveUserEvents(GalvoVio.Writer writer)
        {
            // Write order must stay in step with both loading constructors.
            writer.WriteInt("u", LastEventIndexGet);
            writer.WriteInt("u", events.Count);

            for (int i = 0; i < events.Count; ++i)
            {
               events[i].SaveUserEvent(writer);
            }
        }


        public void SaveUserEvents(System.IO.BinaryWriter binarywriter)
        {

            binarywriter.Write(LastEventIndexGet);

            binarywriter.Write(events.Count);

            for (int i = 0; i < events.Count; ++i)
            {
                events[i].SaveUserEvent(binarywriter);
            }
        }
    }
}
