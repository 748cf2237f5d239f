/*
 * Declares an empty public class whose constructor does nothing and holds no state.
 */
namespace BrasaVel.CloudSave
{
    public class CloudSave_Steam
    {
        public CloudSave_Steam()
        {
        }
    }
}
