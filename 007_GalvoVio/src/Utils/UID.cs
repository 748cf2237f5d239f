using System;

namespace SEngine.Utils
{
    public class UID
    {
        /// <summary>
        /// A new unique id as text, such as a message id.
        /// </summary>
        public static string GetGUID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
