// Stand-in for Xamarin.Android's Android.Runtime.PreserveAttribute: it only marks members for the linker.
using System;

namespace Android.Runtime
{
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
    }
}
