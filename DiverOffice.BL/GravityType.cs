namespace DiverOffice.BL
{
    /// <summary>
    /// DEFAULT (0) or CACULATED (1).
    /// </summary>
    public enum GravityType
    {
        // The GUI's names: Local is calculated from latitude and altitude, Material is a
        // value the user enters.
        Standard = DEFAULT,
        StandardValue = DEFAULT,
        Local = CACULATED,
        Material = 2,
        DEFAULT = 0,
        CACULATED = 1
    }
}
