using System;

namespace Spring.Comms.Core.PushProcessors
{
    /// <summary>
    /// Handles one kind of push from the server; a subclass names the DataPacket type its push is
    /// read into.
    /// </summary>
    public class BasePushProcessor
    {
        public Type DataSerialzeType;

        public virtual void OnHandlePush(object inResponse)
        {
        }
    }
}
