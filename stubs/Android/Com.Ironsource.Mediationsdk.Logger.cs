// Stand-in for the IronSource SDK's error, which the listener is handed and does not read.
namespace Com.Ironsource.Mediationsdk.Logger
{
    public class IronSourceError : Java.Lang.Object
    {
    }
}
