/*
 * Enumerates states and outcomes of showing an advert: preparation, playback, cancellation,
 * success, four error kinds, and None.
 */
namespace IronSourceMediation
{
    internal enum AdvertResult
    {
        PreparingToPlay = 0,
        Playing = 1,
        Cancelled = 2,
        CompletedSuccessfully = 3,
        Error_FailedToPlay = 4,
        Error_VideosDepleted = 5,
        Error_NotConnectedToNet = 6,
        Error_ManagerNotInitialized = 7,
        None = 8,
    }
}
