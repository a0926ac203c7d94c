namespace DiverOffice.BL
{
    /// <summary>
    /// STANDARD is 0 and is the enum default.
    /// </summary>
    public enum DensityType
    {
        // The GUI's names: fresh water has the standard density, salt (sea) water a given
        // value, Other follows the temperature.
        Fresh = STANDARD,
        Salt = CONSTANT,
        SeaWater = CONSTANT,
        NewValue = CONSTANT,
        Other = TEMPERATURECORRECTED,
        CONSTANT = 1,
        STANDARD = 0,
        TEMPERATURECORRECTED = 2
    }
}
