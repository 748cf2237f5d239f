// Stand-in for Google Play services' Android.Gms.Tasks: a task that never completes here.
namespace Android.Gms.Tasks
{
    public class Task : Java.Lang.Object
    {
    }
}
