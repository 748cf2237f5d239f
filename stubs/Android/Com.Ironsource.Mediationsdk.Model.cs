// Stand-in for the IronSource SDK's ad placement, which the listener is handed and does not read.
namespace Com.Ironsource.Mediationsdk.Model
{
    public class Placement : Java.Lang.Object
    {
    }
}
