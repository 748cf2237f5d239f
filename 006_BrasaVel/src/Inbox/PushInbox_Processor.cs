using Spring.Comms;
using Spring.Comms.Core.PushProcessors;


namespace BrasaVel.Inbox
{
    internal class PushInbox_Processor : BasePushProcessor
    {
        public PushInbox_Processor()
        {
            // This tells the base processor which packet type to read the push data into.
            DataSerialzeType = typeof(PushInboxResponse);
        }

        public override void OnHandlePush(object inResponse)
        {
            // The cast gives null when the push is not a PushInboxResponse.
            var _inResponse = inResponse as PushInboxResponse;
        }
    }
}
