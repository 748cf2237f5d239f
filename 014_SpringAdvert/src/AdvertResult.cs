/*
 * Ad outcomes; the Android layer casts the binding's integers by this declaration order.
 */
namespace SpringAdvert
{
    public enum AdvertResult
    {
        PreparingToPlay,
        Playing,
        Cancelled,
        CompletedSuccessfully,
        Error_FailedToPlay,
        Error_VideosDepleted,
        Error_NotConnectedToNet,
        Error_ManagerNotInitialized,
        None
    }
}
