// Stand-in for Xamarin.Android's Java.Lang: the base of every bound Java object, and the boxed double.
namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
    }

    public class Double : Object
    {
    }
}
