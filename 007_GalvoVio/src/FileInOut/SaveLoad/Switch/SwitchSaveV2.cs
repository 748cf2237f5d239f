/*
 * Holds the shared state for a threaded save: a lazily created single instance, a buffer size, a
 * save-status enum, a thread handle and a completion delegate type. The static save data size
 * starts at a constant and can be replaced through OverrideDefaultSwitchSaveDataHeapSize.
 */
using System.Threading;

namespace GalvoVio.FileInOut.SaveLoad.Switch
{
    public class SwitchSaveV2
    {
        public delegate void OnAsyncSaveComplete_Writer(bool Success);
        private const int loadBufferSize = 0x0F8000;
        Thread thread;
        bool isThreadRunning;
        byte[] saveData;
        private OnAsyncSaveComplete_Writer onasyncsavecomplete_writer;

        #region ---SaveStatus---
        private enum SaveStatus
        {
            DoSaveNow,
            CurrentlySaving,
            JustCompletedSave,
            None,
        }
        #endregion ---SaveStatus---

        private SaveStatus currentSaveStatus = SaveStatus.None;

        private static SwitchSaveV2 singleton;
        /// <summary>
        /// The instance is created on the first read and then reused.
        /// </summary>
        public static SwitchSaveV2 Singleton
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new SwitchSaveV2();
                }
                return singleton;
            }
        }

        private static int saveDataSize = 0x0F8000;
        private static bool init = false;
        public static bool callSwitchExit = false;

        /// <summary>
        /// The parameter's default differs from the initial saveDataSize, so calling with no
        /// argument still changes the size.
        /// </summary>
        public static void OverrideDefaultSwitchSaveDataHeapSize(int _savedataSize = 1045504)
        {
            saveDataSize = _savedataSize; //USER SETTABLE!!
        }

        public SwitchSaveV2()
        {
            
        }
    }
}
