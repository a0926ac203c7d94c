namespace DiverOffice.BL
{
    /// <summary>
    /// Numeric values are not in range order: Thirty is 0.
    /// </summary>
    public enum ConductivityRange
    {
        Eighty = 1,
        HundredTwenty = 2,
        Thirty = 0,
        ThreeHundred = 3
    }
}
