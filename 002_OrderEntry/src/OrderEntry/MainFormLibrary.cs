/*
 * Main form's library; its constructor only forwards to FormLibraryDefault.
 */
namespace OrderEntry {

    public class MainFormLibrary : FormLibraryDefault {
        public MainFormLibrary() : base() { }
    }
}
