/*
 * Declares an internal class with only an empty constructor and no state.
 */
namespace BrasaVel.CloudSave.PS4
{
    class CloudSave_PS4
    {
        public CloudSave_PS4()
        {
        }
    }
}
