namespace Spring.Comms
{
    /// <summary>
    /// Receives a request's reply: the RETURN message, or an ErrorDataPacket when it failed.
    /// </summary>
    public delegate void RequestProcessed(object inResponse);

    /// <summary>
    /// Marks a request with the type of its reply (the HTTP-era requests in this folder).
    /// </summary>
    public interface IReturn<T>
    {
    }
}
