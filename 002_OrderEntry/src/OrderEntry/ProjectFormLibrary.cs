/*
 * Empty SharedServices subclass that ProjectForm creates and stores as its base Lib.
 */
namespace OrderEntry
{
    public class ProjectFormLibrary : SharedServices
    {
    }
}
