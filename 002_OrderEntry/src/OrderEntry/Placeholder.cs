/*
 * Empty class with only a parameterless constructor; it holds no state.
 */
namespace OrderEntry
{
    public class Placeholder
    {
        public Placeholder()
        {
        }
    }
}
