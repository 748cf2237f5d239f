namespace BrasaVel.ServerQuery.DeletionRequests
{
    /// <summary>
    /// What a delete request removes from the server; sent as its number.
    /// </summary>
    public enum TypeOfDeletion
    {
        CloudSave,
        SubAccount,
    }
}
