using System;
using System.Globalization;

namespace Spring.Comms.Core.GameEvents
{
    public enum Ev_ScoreType
    {
        highscore,
        collecitvescore
    }

    public enum Ev_GoalType
    {
        NoGoal
    }

    public enum Ev_TimePeriodForTickets
    {
    }

    public enum EventPlatforms
    {
    }

    public enum Ev_Group
    {
    }

    /// <summary>
    /// Get_GameEventLeaderBoard.LTYPE: ServerQuery_Events reads around an id with 0 and from
    /// START with 2.
    /// </summary>
    public enum EVENTLEADERBOARDTYPE
    {
        AroundPlayer = 0,
        FromRank = 2
    }

    /// <summary>
    /// One game event as the server describes it. Fields rather than properties: the save code
    /// reads into them by ref.
    /// </summary>
    public class EventBase
    {
        public DateTime revealeventtime;
        public DateTime starteventtime;
        public DateTime endeventtime;
        public DateTime eventexpiretime;
        public int EntryTickets;
        public Ev_TimePeriodForTickets ticketperiod;
        public int TicketRefreshAmount;
        public byte TimeSecondary;
        public EventPlatforms PlatformsAvailable;
        public Ev_Group entrygroup;
        public Ev_ScoreType scoretype;
        public Ev_GoalType goaltype;
        public PartyType eventclan;
        public int TGTScore;
        public string EventUID;
        public string EventName;
        public string ObjectiveString;
        public bool IsAPersistentEvent;
        public string RewardString;
        public string ParticipationRewardString;
        public string EventData;
        public bool Beta;

        /// <summary>
        /// Reads Get_GameEventGetEventMetaFromEventID_Response.SEME, 42 strings: the four times
        /// (reveal, start, end, expire) as year, month, day, hour, minute, second each, then the
        /// other fields in the order above, the same order as the event's save. Numbers and enums
        /// are invariant-culture integers, bools "True"/"False".
        /// </summary>
        public static EventBase GetEventBaseFromStringArr(string[] SEME)
        {
            int index = 0;
            Func<int> nextInt = () => int.Parse(SEME[index++], CultureInfo.InvariantCulture);
            Func<DateTime> nextTime = () => new DateTime(nextInt(), nextInt(), nextInt(), nextInt(), nextInt(), nextInt());

            EventBase eventbase = new EventBase();
            eventbase.revealeventtime = nextTime();
            eventbase.starteventtime = nextTime();
            eventbase.endeventtime = nextTime();
            eventbase.eventexpiretime = nextTime();
            eventbase.EntryTickets = nextInt();
            eventbase.ticketperiod = (Ev_TimePeriodForTickets)nextInt();
            eventbase.TicketRefreshAmount = nextInt();
            eventbase.TimeSecondary = (byte)nextInt();
            eventbase.PlatformsAvailable = (EventPlatforms)nextInt();
            eventbase.entrygroup = (Ev_Group)nextInt();
            eventbase.scoretype = (Ev_ScoreType)nextInt();
            eventbase.goaltype = (Ev_GoalType)nextInt();
            eventbase.eventclan = (PartyType)nextInt();
            eventbase.TGTScore = nextInt();
            eventbase.EventUID = SEME[index++];
            eventbase.EventName = SEME[index++];
            eventbase.ObjectiveString = SEME[index++];
            eventbase.IsAPersistentEvent = bool.Parse(SEME[index++]);
            eventbase.RewardString = SEME[index++];
            eventbase.ParticipationRewardString = SEME[index++];
            eventbase.EventData = SEME[index++];
            eventbase.Beta = bool.Parse(SEME[index++]);
            return eventbase;
        }
    }
}
