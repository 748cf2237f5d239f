/*
 * A request carrying only a Name, answered with a DefaultResponse.
 */
namespace Spring.Comms
{
    public class MetaCancel : IReturn<DefaultResponse>
    {
        public string Name { get; set; }
    }
}
