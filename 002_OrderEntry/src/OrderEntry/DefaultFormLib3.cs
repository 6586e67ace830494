/*
 * Declares DefaultFormLib3, an empty SharedServices subclass with a parameterless constructor.
 */
namespace OrderEntry
{
    public class DefaultFormLib3 : SharedServices
    {
        public DefaultFormLib3() : base() { }
    }
}
