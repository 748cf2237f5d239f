/*
 * Holds global flags for save handling: whether saves run threaded, the last loaded text, and a
 * read/write state whose setter logs each change. With AutoSimForPC on, setting Reading or Writing
 * stores ReadSuccess or WriteSuccess at once, so code waiting for completion moves on without a
 * real operation.
 */
namespace GalvoVio.FileInOut
{
    public class ThreadedSaveStatus
    {
        private static bool IsUsingThreadingForSave = false;
        public static string LastLoadedString;
        
        public static bool AutoSimForPC = false;

        public static void SetToThreadedSaving(bool UseThreading)
        {
            IsUsingThreadingForSave = UseThreading;
        }

        public static bool GetIsThreadedSave()
        {
            return IsUsingThreadingForSave;
        }        

        private static ThreadedWriteState threadedwritestate = ThreadedWriteState.Count; //not ready yet
        public static ThreadedWriteState threadedWriteState
        {
            get
            {
                return threadedwritestate;
            }
            set
            {
                // The log shows the value that was requested, not the one substituted under
                // AutoSimForPC.
                Utils.Logger.Print("threadedWriteState set to " + value.ToString());

                threadedwritestate = value;

                if (AutoSimForPC)
                {
                    if (threadedwritestate == ThreadedWriteState.Reading)
                    {
                        threadedwritestate = ThreadedWriteState.ReadSuccess;
                    }

                    if (threadedwritestate == ThreadedWriteState.Writing)
                    {
                        threadedwritestate = ThreadedWriteState.WriteSuccess;
                    }
                }
            }
        }
        
    }
}
