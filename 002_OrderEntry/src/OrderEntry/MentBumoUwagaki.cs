namespace OrderEntry
{
    // Values of the setting AppSettings.MentBumoUwagaki (an int, default 0): which row stays
    // when a department change meets a code that both departments hold.
    // Nothing in the files names the numbers; 0, the default, is the one that deletes nothing.
    public enum EMentBumoUwagaki
    {
        NoChg = 0,
        CodeOld = 1,
        CodeNew = 2,
    }

    // The same setting as DepartmentChangeService compares it (in a switch on the int).
    // 後勝ち drops the row already under the new department, as CodeOld does;
    // 前勝ち drops the moved row, as CodeNew does.
    public static class C_MentBumoUwagaki
    {
        public const int 後勝ち = (int)EMentBumoUwagaki.CodeOld;
        public const int 前勝ち = (int)EMentBumoUwagaki.CodeNew;
    }
}
