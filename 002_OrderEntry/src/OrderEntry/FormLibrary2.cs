/*
 * Declares an empty subclass of SharedServices with a constructor that adds nothing.
 */
using System.Windows.Forms;

namespace OrderEntry {
    public class FormLibrary2 : SharedServices {
        public FormLibrary2() {
        }
    }//FormLibrary2
}
