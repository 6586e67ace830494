/*
 * Declares an empty SharedServices subclass that MainForm7 creates as its library.
 */
using System.Windows.Forms;

namespace OrderEntry {
    public class MainFormLibrary4 : SharedServices {
        public MainFormLibrary4() {
        }
    }//End_MainFormLibrary4
}
