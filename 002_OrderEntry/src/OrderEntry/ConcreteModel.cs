/*
 * Declares a concrete SharedServices subclass that adds no members of its own.
 */
namespace OrderEntry {
    public class ConcreteModel : SharedServices {
        /// <summary>
        /// Does no setup beyond the base constructor.
        /// </summary>
        public ConcreteModel() {
        }
    }
}
