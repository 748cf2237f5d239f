/*
 * Tracks one game event for this user. It holds a copy of the server's EventBase, a personal score
 * kept inside a NumberObfiscatorV1, a plain CollectiveScore total, and flags for a pending
 * submission and for having been claimed. HandleScore takes new scores according to the event's
 * score type and goal type, capping NoGoal events at the target score. SubmittedScoreToServer
 * takes back what a collective event already sent. Save and load exist in a named-key format and a
 * BinaryWriter format, and each load reads fields in exactly the order its save writes them.
 */
using System;
using System.IO;

namespace BrasaVel.User.U_Events
{
    /// <summary>
    /// represents an event that this user has a score for
    /// note that any event may be this for multiple users, as long as the starttime has passed
    /// </summary>
    public class UserEvent
    {
        public Spring.Comms.Core.GameEvents.EventBase eventbase;        //this is a copy of what is on the server, displaying the events...

        private GalvoVio.Objects.NumberObfiscatorV1 pScore;

        /// <summary>
        /// Updated alongside pScore in HandleScore but never capped or reduced by a submission, so
        /// it can differ from GetScore.
        /// </summary>
        int CollectiveScore;

        public int GetCollectiveScore()
        { return CollectiveScore; }

        public bool HasScoreToSubmit = false;                                        //this score hasn't been submitted yet...
        /// <summary>
        /// Only loaded and saved here. UserEvents reads it to filter unclaimed expired events.
        /// </summary>
        public bool HasBeenClaimed = false;


        public UserEvent(Spring.Comms.Core.GameEvents.EventBase _eventbase)
        {


            eventbase = _eventbase;


            pScore = new GalvoVio.Objects.NumberObfiscatorV1(SocialManagerMain.rnd);
        }


        public UserEvent(GalvoVio.Reader reader)
        {
            eventbase = new Spring.Comms.Core.GameEvents.EventBase();
            LoadEventBase(reader);
            pScore = new GalvoVio.Objects.NumberObfiscatorV1();
            pScore.LoadObfiscatorValuesFromFile(SocialManagerMain.rnd, reader);
            
            reader.ReadInt("e", ref CollectiveScore);

            reader.ReadBool("e", ref HasScoreToSubmit);
            reader.ReadBool("e", ref HasBeenClaimed);

        }

        /// <summary>
        /// The same field order as the named-key constructor, read as raw values with no keys.
        /// </summary>
        public UserEvent(BinaryReader binaryreader)
        {
            eventbase = new Spring.Comms.Core.GameEvents.EventBase();

            LoadEventBase(binaryreader);

            pScore = new GalvoVio.Objects.NumberObfiscatorV1();
            pScore.LoadObfiscatorValuesFromFile(SocialManagerMain.rnd, binaryreader);

            CollectiveScore = binaryreader.ReadInt32();


            HasScoreToSubmit = binaryreader.ReadBoolean();
            HasBeenClaimed = binaryreader.ReadBoolean();
        }

        /// <summary>
        /// Write order is the contract with the loading constructor. Adding or moving a field means
        /// changing both sides and the BinaryWriter pair.
        /// </summary>
        public void SaveUserEvent(GalvoVio.Writer writer)
        {
            SaveEvntBase(writer);
            pScore.SaveObfiscator(writer);
            writer.WriteInt("e", CollectiveScore);

            writer.WriteBool("e", HasScoreToSubmit);
            writer.WriteBool("e", HasBeenClaimed);
        }

        public void SaveUserEvent(BinaryWriter binarywriter)
        {

            SaveEvntBase(binarywriter);

            pScore.SaveObfiscator(binarywriter);

            binarywriter.Write(CollectiveScore);

            binarywriter.Write(HasScoreToSubmit);
            binarywriter.Write(HasBeenClaimed);
        }

        /// <summary>
        /// Reads the EventBase fields in the same order SaveEvntBase writes them, every one under
        /// key "e".
        /// </summary>
        private void LoadEventBase(GalvoVio.Reader reader)
        {
            eventbase.revealeventtime = reader.ReadDateTime("e");
            eventbase.starteventtime = reader.ReadDateTime("e");
            eventbase.endeventtime = reader.ReadDateTime("e");
            eventbase.eventexpiretime = reader.ReadDateTime("e");


            // One int buffer is reused for each value. Enum fields are stored as ints and cast
            // back, so an enum's numeric values must stay stable between save and load.
            int GenericValue = 0;
            reader.ReadInt("e", ref GenericValue);
            eventbase.EntryTickets = GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.ticketperiod = (Spring.Comms.Core.GameEvents.Ev_TimePeriodForTickets)GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.TicketRefreshAmount = GenericValue;

            // TimeSecondary is a single byte, matching WriteByte in the save.
            byte GenericByteValue = 0;
            reader.ReadByte("e", ref GenericByteValue);
            eventbase.TimeSecondary = GenericByteValue;


            reader.ReadInt("e", ref GenericValue);
            eventbase.PlatformsAvailable = (Spring.Comms.Core.GameEvents.EventPlatforms)GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.entrygroup = (Spring.Comms.Core.GameEvents.Ev_Group)GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.scoretype = (Spring.Comms.Core.GameEvents.Ev_ScoreType)GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.goaltype = (Spring.Comms.Core.GameEvents.Ev_GoalType)GenericValue;

            reader.ReadInt("e", ref GenericValue);
            eventbase.eventclan = (Spring.Comms.PartyType)GenericValue;



            // These fields are read straight into the EventBase through ref, so no buffer is
            // needed.
            reader.ReadInt("e", ref eventbase.TGTScore);
            reader.ReadString("e", ref eventbase.EventUID);
            reader.ReadString("e", ref eventbase.EventName);

            reader.ReadString("e", ref eventbase.ObjectiveString);

            reader.ReadBool("e", ref eventbase.IsAPersistentEvent);
            reader.ReadString("e", ref eventbase.RewardString);
            reader.ReadString("e", ref eventbase.ParticipationRewardString);
            reader.ReadString("e", ref eventbase.EventData);

            reader.ReadBool("e", ref eventbase.Beta);
        }

        private void LoadEventBase(BinaryReader binaryreader)
        {
            // Dates come back from raw ticks via new DateTime(long). The Kind is not stored, so
            // restored values are DateTimeKind.Unspecified.
            eventbase.revealeventtime = new DateTime(binaryreader.ReadInt64());            
            eventbase.starteventtime = new DateTime(binaryreader.ReadInt64());            
            eventbase.endeventtime = new DateTime(binaryreader.ReadInt64());            
            eventbase.eventexpiretime = new DateTime(binaryreader.ReadInt64());            


            int GenericValue = 0;

            GenericValue = binaryreader.ReadInt32();
            eventbase.EntryTickets = GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.ticketperiod = (Spring.Comms.Core.GameEvents.Ev_TimePeriodForTickets)GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.TicketRefreshAmount = GenericValue;

            byte GenericByteValue = 0;
            GenericByteValue = binaryreader.ReadByte();
            eventbase.TimeSecondary = GenericByteValue;


            GenericValue = binaryreader.ReadInt32();
            eventbase.PlatformsAvailable = (Spring.Comms.Core.GameEvents.EventPlatforms)GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.entrygroup = (Spring.Comms.Core.GameEvents.Ev_Group)GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.scoretype = (Spring.Comms.Core.GameEvents.Ev_ScoreType)GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.goaltype = (Spring.Comms.Core.GameEvents.Ev_GoalType)GenericValue;

            GenericValue = binaryreader.ReadInt32();
            eventbase.eventclan = (Spring.Comms.PartyType)GenericValue;



            eventbase.TGTScore = binaryreader.ReadInt32();
            // BinaryReader.ReadString reads the length-prefixed form that
            // BinaryWriter.Write(string) produces.
            eventbase.EventUID = binaryreader.ReadString();
            eventbase.EventName = binaryreader.ReadString();

            eventbase.ObjectiveString = binaryreader.ReadString();

            eventbase.IsAPersistentEvent = binaryreader.ReadBoolean();
            eventbase.RewardString = binaryreader.ReadString();
            eventbase.ParticipationRewardString = binaryreader.ReadString();
            eventbase.EventData = binaryreader.ReadString();

            eventbase.Beta = binaryreader.ReadBoolean();
        }

        /// <summary>
        /// Field order here defines the named-key layout that LoadEventBase reads back.
        /// </summary>
        private void SaveEvntBase(GalvoVio.Writer writer)
        {
            writer.WriteDateTime("e", eventbase.revealeventtime);
            writer.WriteDateTime("e", eventbase.starteventtime);
            writer.WriteDateTime("e", eventbase.endeventtime);
            writer.WriteDateTime("e", eventbase.eventexpiretime);
            writer.WriteInt("e", eventbase.EntryTickets);
            writer.WriteInt("e", (int)eventbase.ticketperiod);
            writer.WriteInt("e", eventbase.TicketRefreshAmount);
            writer.WriteByte("e", eventbase.TimeSecondary);

            writer.WriteInt("e", (int)eventbase.PlatformsAvailable);
            writer.WriteInt("e", (int)eventbase.entrygroup);
            writer.WriteInt("e", (int)eventbase.scoretype);
            writer.WriteInt("e", (int)eventbase.goaltype);
            writer.WriteInt("e", (int)eventbase.eventclan);
            writer.WriteInt("e", eventbase.TGTScore);            
            writer.WriteString("e", eventbase.EventUID);
            writer.WriteString("e", eventbase.EventName);
            writer.WriteString("e", eventbase.ObjectiveString);

            writer.WriteBool("e", eventbase.IsAPersistentEvent);
            writer.WriteString("e", eventbase.RewardString);
            writer.WriteString("e", eventbase.ParticipationRewardString);
            writer.WriteString("e", eventbase.EventData);

            writer.WriteBool("e", eventbase.Beta);
            
        }

        private void SaveEvntBase(BinaryWriter binarywriter)
        {


            // Only Ticks are written for each date, which is why the loader rebuilds them with new
            // DateTime(long).
            binarywriter.Write(eventbase.revealeventtime.Ticks);
            binarywriter.Write(eventbase.starteventtime.Ticks);
            binarywriter.Write(eventbase.endeventtime.Ticks);
           binarywriter.Write(eventbase.eventexpiretime.Ticks);
            binarywriter.Write(eventbase.EntryTickets);
            binarywriter.Write((int)eventbase.ticketperiod);
            binarywriter.Write(eventbase.TicketRefreshAmount);
            binarywriter.Write(eventbase.TimeSecondary);

            binarywriter.Write((int)eventbase.PlatformsAvailable);
            binarywriter.Write((int)eventbase.entrygroup);
            binarywriter.Write((int)eventbase.scoretype);
            binarywriter.Write((int)eventbase.goaltype);
            binarywriter.Write((int)eventbase.eventclan);
            binarywriter.Write(eventbase.TGTScore);
            // BinaryWriter.Write(string) throws ArgumentNullException on null, so every string
            // field must be non-null before saving in this format.
            binarywriter.Write(eventbase.EventUID);
            binarywriter.Write(eventbase.EventName);
            binarywriter.Write(eventbase.ObjectiveString);

            binarywriter.Write(eventbase.IsAPersistentEvent);
            binarywriter.Write(eventbase.RewardString);
            binarywriter.Write(eventbase.ParticipationRewardString);
            binarywriter.Write(eventbase.EventData);

            binarywriter.Write(eventbase.Beta);
           
        }

        /// <summary>
        /// Swaps the whole EventBase reference. The score, CollectiveScore and flags stay as they
        /// were.
        /// </summary>
        public void OverwriteBase(Spring.Comms.Core.GameEvents.EventBase newbase)
        {
            eventbase = newbase;
        }

        /// <summary>
        /// Both bounds are strict. At exactly starteventtime or exactly endeventtime the event is
        /// not active.
        /// </summary>
        public bool GetIsActive(DateTime timenow)
        {            
            if (timenow > eventbase.starteventtime && timenow < eventbase.endeventtime)
                return true;
            return false;
        }

        /// <summary>
        /// Strictly after endeventtime. At exactly that moment an event is neither active nor
        /// expired, and before its start it is neither either.
        /// </summary>
        public bool GetExpired(DateTime timenow)
        {
            if (timenow > eventbase.endeventtime)
                return true;
            return false;
        }

        /// <summary>
        /// Reads with a first argument of true, whereas HandleScore and ChackMaxTargetScore read
        /// with false.
        /// </summary>
        public int GetScore()
        {
            return pScore.SmartGetValue(true,0);
        }

        /// <summary>
        /// For highscore events the stored value is replaced only when NewScore is larger. For
        /// collective events NewScore is added. Both paths skip the update when the goal type is
        /// NoGoal and the unvalidated value has already reached TGTScore. Any other score type
        /// changes nothing.
        /// </summary>
        public void HandleScore(int NewScore)
        {
            if (eventbase.scoretype == Spring.Comms.Core.GameEvents.Ev_ScoreType.highscore)
            {
                // For a goal type other than NoGoal, the second half of the condition is always
                // true, so only the "higher than stored" test applies.
                if (pScore.SmartGetValue(false, 0) < NewScore && ( eventbase.goaltype != Spring.Comms.Core.GameEvents.Ev_GoalType.NoGoal || pScore.GetUnvallidatedValue() < eventbase.TGTScore))
                {
                    pScore.ForceSetNewValue(SocialManagerMain.rnd, NewScore);
                    ChackMaxTargetScore();
                    HasScoreToSubmit = true;
                    // For highscore, CollectiveScore simply mirrors the latest accepted score.
                    CollectiveScore = NewScore;
                }
            }
            else if (eventbase.scoretype == Spring.Comms.Core.GameEvents.Ev_ScoreType.collecitvescore)
            {
                // With NoGoal, TGTScore 100 and a stored 100, further scores are ignored. With a
                // stored 90 the next score is still added, and the cap below trims any overshoot.
                if (eventbase.goaltype != Spring.Comms.Core.GameEvents.Ev_GoalType.NoGoal || pScore.GetUnvallidatedValue() < eventbase.TGTScore)
                {
                    pScore.SmartAddValue_MinimumThreshold(false, NewScore, 0, 0);
                    ChackMaxTargetScore();
                    HasScoreToSubmit = true;
                    // CollectiveScore is not capped. In the NoGoal example above, adding 30 to 90
                    // leaves pScore at 100 but CollectiveScore 30 higher.
                    CollectiveScore += NewScore;
                }
            }
        }

        /// <summary>
        /// Only collective events change here: the submitted amount is subtracted, so what remains
        /// is what was added since the submission began. Highscore events keep their value.
        /// </summary>
        public void SubmittedScoreToServer(int ValueSubmitted)
        {
            if (eventbase.scoretype == Spring.Comms.Core.GameEvents.Ev_ScoreType.collecitvescore)
            {
                pScore.AddOrRemoveValue(-(ValueSubmitted));           //this could have changed by the time the server has been contacted                
                pScore.GetUnvallidatedValue();                                //an unvallidated submition
            }
        }

        /// <summary>
        /// Caps only NoGoal events. For example, a read of 120 with TGTScore 100 is forced back to
        /// 100. Other goal types are never capped.
        /// </summary>
        private void ChackMaxTargetScore()
        {
            int CurrentAmount = pScore.SmartGetValue(false,0);

            {
                if (eventbase.goaltype == Spring.Comms.Core.GameEvents.Ev_GoalType.NoGoal)                    
                {
                    if (CurrentAmount > eventbase.TGTScore)
                        pScore.ForceSetNewValue(SocialManagerMain.rnd, eventbase.TGTScore);
                }
            }
        }
    }
}
