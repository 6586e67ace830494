namespace OrderEntry
{
    /// <summary>
    /// The screen that the top-menu button of the main window (MainForm6.OnHelpClick) opens under
    /// the root function. Nothing in the code gives its contents, so it is a bare data screen like
    /// MainForm7: its panels are the ones stored for its name in the screen settings.
    /// </summary>
    public class MenuDefForm : DataEntryForm
    {
        public static MenuDefForm Instance;

        public MenuDefForm()
        {
            // The base form's Load expects a screen library; this screen has no functions of its
            // own, so the shared one serves.
            Lib = new SharedServices();
            this.Name = "MenuDef";
            this.Text = "MenuDef";
        }

        public static System.Type formType = typeof(MenuDefForm);
    }
}
