/*
 * Supplies the library that the main area form attaches, adding nothing to SharedServices.
 */
namespace OrderEntry {
    public class MainAreaLibrary : SharedServices {
        public MainAreaLibrary() //constructor
        {
        }
    }
}
