/*
 * An empty DataPacket subclass that PushInbox_Processor names as its data type.
 */
namespace BrasaVel.Inbox
{
    public class PushInboxResponse : Spring.Comms.DataPacket
    {
        public PushInboxResponse()
        {

        }
    }

}
