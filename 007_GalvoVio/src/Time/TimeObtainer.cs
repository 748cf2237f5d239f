/*
 * Enums for time checks: error states for a date-time fetched from the internet, with OK last, and
 * kinds of time pack.
 */
namespace GalvoVio.Time
{
    public enum DateTimeError
    {
        OverTwentyFourHoursSinceServerConnect,
        LastRecordedTimeInFuture,
        DateTimeHasNeverBeenRetrievedFromInternet,
        OK
    }

    public enum TimePackType
    {
        NewDay,
        ExtendableTimeWindow,
        NonExtendableTimeWondow
    }
}
