namespace DiverOffice.BL
{
    /// <summary>
    /// DEFAULT (0) or CACULATED (1).
    /// </summary>
    public enum GravityType
    {
        DEFAULT = 0,
        CACULATED = 1
    }
}
