namespace BrasaVel.CloudSave
{
    /// <summary>
    /// State of the last cloud save or load, read by the game from CloudSaveManager.cloudesavestate.
    /// </summary>
    public enum CloudSaveState
    {
        None,
        SavingToCloud,
        LoadingFromCloud,
        Saving_SaveSuccess,
        Saving_SaveFailed,
        Loading_Success,
        Loading_LoadError,
        ErrorNotSignedIn,
        Error_StringNullOrEmpty,
        Error_NoServer,
        Error_TimeOut,
    }
}
