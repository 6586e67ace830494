namespace Inventory
{
    /// <summary>
    /// A window that shows a SettingGrid: the grid marks on it which settings that need a
    /// restart were changed.
    /// </summary>
    public interface ISettingsForm
    {
        bool ViewStyleHenkouAri { get; set; }
        bool NaijiStatusHenkouAri { get; set; }
    }
}
