/*
 * A request type with no fields, answered with a DefaultResponse.
 */
namespace Spring.Comms
{
    public class CrossDomain : IReturn<DefaultResponse>
    {

    }
}
