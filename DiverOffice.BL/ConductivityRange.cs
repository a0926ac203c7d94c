namespace DiverOffice.BL
{
    /// <summary>
    /// Numeric values are not in range order: Thirty is 0.
    /// </summary>
    public enum ConductivityRange
    {
        // The GUI's names of the ranges in the order of its list.
        mSpecific = Thirty,
        mSNormal = Eighty,
        mSHigh = HundredTwenty,
        Eighty = 1,
        HundredTwenty = 2,
        Thirty = 0,
        ThreeHundred = 3
    }
}
