/*
 * Has one static update method, which always returns false.
 */
namespace BrasaVel.PixBox
{
    class ReturnedMessageHolder
    {

        public static bool UpdateReturnedMessageHolder()
        {
            return false;
        }
    }
}
