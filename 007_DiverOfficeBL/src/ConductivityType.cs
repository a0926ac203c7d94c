namespace DiverOffice.BL
{
    /// <summary>
    /// The StringValue attribute gives the text shown for each type.
    /// </summary>
    public enum ConductivityType
    {
        [StringValue("Conductivity")]
        Normal = 1,
        [StringValue("Spec.cond.")]
        Special = 2
    }
}
