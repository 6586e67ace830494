namespace AlneNix
{
    /// <summary>
    /// How the date for looking up a unit price (and its exchange rate) is chosen: the setting
    /// SearchTankDateHouhou. 0 takes YDATE, 1 takes NDATE, 2 takes the vendor department's own
    /// choice (TANKSEARCHKU, see TTankSearchMode).
    /// </summary>
    public enum TTankSearchHouhouMode
    {
        cY = 0,
        cK = 1,
        cShousai = 2
    }

    /// <summary>
    /// A department's own choice of that date (TANKSEARCHKU of the section table): 0 YDATE, 1 NDATE.
    /// </summary>
    public enum TTankSearchMode
    {
        cY = 0,
        cK = 1
    }
}
