using System;
using System.CodeDom.Compiler;
using Android.Runtime;

namespace Spring.Comms
{
    [GeneratedCode("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public Resource() { }

        public class String
        {
            public static int ApplicationName = 0x7f010000;
            public static int Hello = 0x7f010001;
            public static int library_name = 0x7f010002;

            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String() { }
        }


        public class Attribute
        {

            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute() { }
        }
    }
}
