/*
 * Declares a SharedServices subclass that adds only an empty public constructor.
 */
namespace OrderEntry
{
    public class UnusedFormLib : SharedServices
    {
        public UnusedFormLib()
        {
        }
    }
}
