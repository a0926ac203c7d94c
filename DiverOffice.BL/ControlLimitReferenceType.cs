namespace DiverOffice.BL
{
    /// <summary>
    /// The reference level that control limits are measured from.
    /// </summary>
    public enum ControlLimitReferenceType
    {
        // The GUI's names: limits for compensated series refer to the vertical datum, water
        // levels to the top of casing, the customer's to the ground surface.
        Compensation = MeanSeaLevel,
        WaterLevel = TopOfCasing,
        Customer = GroundSurface,
        TopOfCasing = 0,
        MeanSeaLevel = 1,
        GroundSurface = 2
    }
}
