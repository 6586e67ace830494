/*
 * Form library whose only member, a constructor, calls SharedServices' constructor.
 */
namespace OrderEntry {

    public class DefaultFormBaseLibrary : SharedServices {
        public DefaultFormBaseLibrary() : base() {
        }
    }
}
