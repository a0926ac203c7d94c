namespace DiverOffice.BL
{
    /// <summary>
    /// Column positions in the sampling method list that SamplingMethodController.LoadMethodList
    /// returns: gui_name is column 0, then the columns of SamplingMethods in their SELECT order.
    /// </summary>
    public enum SamplingMethodAttributeNames
    {
        ShortName = 1,
        DisplayName = 2
    }
}
