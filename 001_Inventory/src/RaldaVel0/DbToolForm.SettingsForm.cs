namespace RaldaVel0
{
    using Inventory;

    /// <summary>
    /// The settings grids of the tool sit on this window, so it is the settings window they
    /// report changed restart settings to.
    /// </summary>
    public partial class DbToolForm : ISettingsForm
    {
        public bool ViewStyleHenkouAri { get; set; }
        public bool NaijiStatusHenkouAri { get; set; }
    }
}
