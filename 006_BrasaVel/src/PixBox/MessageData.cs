/*
 * Declares an empty message data class with only a parameterless constructor.
 */
namespace BrasaVel.PixBox
{
    class MessageData
    {
        public MessageData()
        {
        }
    }
}
