/*
 * Declares an internal class with no fields or methods.
 */
namespace BrasaVel.Inbox
{
    internal class PollInbox
    {
    }
}
