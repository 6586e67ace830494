/*
 * StandardComponent adds no members, so it behaves exactly like FormLibraryDefault.
 */
namespace OrderEntry
{
    public class StandardComponent : FormLibraryDefault
    {
    }
}
