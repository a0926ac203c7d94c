namespace DiverOffice.BL
{
    /// <summary>
    /// STANDARD is 0 and is the enum default.
    /// </summary>
    public enum DensityType
    {
        CONSTANT = 1,
        STANDARD = 0,
        TEMPERATURECORRECTED = 2
    }
}
