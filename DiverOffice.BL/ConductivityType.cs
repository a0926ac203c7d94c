namespace DiverOffice.BL
{
    /// <summary>
    /// The StringValue attribute gives the text shown for each type.
    /// </summary>
    public enum ConductivityType
    {
        // Fresh water is read as specific conductivity, sea water as conductivity.
        [StringValue("Spec.cond.")]
        Freshwater = Special,
        [StringValue("Conductivity")]
        Seawater = Normal,
        [StringValue("Spec.cond.")]
        Specific = Special,
        [StringValue("Conductivity")]
        Normal = 1,
        [StringValue("Spec.cond.")]
        Special = 2
    }
}
