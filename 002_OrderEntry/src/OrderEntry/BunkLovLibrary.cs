/*
 * Adds nothing to SharedServices; the form uses it as its library.
 */
using System.Windows.Forms;
using AlneNix;

namespace OrderEntry {
	public class BunkLovLibrary : SharedServices {
		public BunkLovLibrary() : base() {
		}
	}
}
