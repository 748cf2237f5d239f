namespace GalvoVio.FileInOut
{
    public enum ThreadedWriteState
    {
        Reading,
        ReadSuccess,
        Writing,
        WriteSuccess,
        /// <summary>
        /// Count also means no read or write has started yet.
        /// </summary>
        Count
    }
}
