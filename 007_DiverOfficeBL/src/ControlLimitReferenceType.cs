namespace DiverOffice.BL
{
    /// <summary>
    /// The reference level that control limits are measured from.
    /// </summary>
    public enum ControlLimitReferenceType
    {
        TopOfCasing = 0,
        MeanSeaLevel = 1,
        GroundSurface = 2
    }
}
