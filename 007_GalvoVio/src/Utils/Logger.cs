/*
 * Writes each log message to standard output as one line.
 */
using System;

namespace GalvoVio.Utils
{
    public class Logger
    {
        public static void Print(string message)
        {
            Console.WriteLine(message);
        }
    }
}
