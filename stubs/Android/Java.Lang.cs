// Stand-in for Xamarin.Android's Java.Lang: the base of every bound Java object, and the boxed double.
namespace Java.Lang
{
    public class Object
    {
    }

    public class Double : Object
    {
    }
}
