/*
 * Declares a public SharedServices subclass that adds nothing beyond an empty parameterless
 * constructor.
 */
namespace OrderEntry
{
    public class DefaultComponent4 : SharedServices
    {
        public DefaultComponent4()
        {
        }
    }
}
