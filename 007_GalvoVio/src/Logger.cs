namespace GalvoVio
{
    public class Logger
    {
        /// <summary>
        /// Prints "tag: message" through Utils.Logger.
        /// </summary>
        public static void Log(string tag, string message)
        {
            Utils.Logger.Print(tag + ": " + message);
        }
    }
}
