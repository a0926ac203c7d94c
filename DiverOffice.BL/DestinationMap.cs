namespace DiverOffice.BL
{
    /// <summary>
    /// The monitoring point settings an imported column can be mapped to. The names are the
    /// column names of the mapped table; the order is the order of the import's column map.
    /// </summary>
    public enum DestinationMap
    {
        location,
        field_sequence_number,
        cablelength,
        topofcasing,
        field_action_diver,
        field_sample_rate,
        field_instructions,
        maxdifferencemanualmeasurementdiver,
        field_max_project_time_and_diver_time_difference
    }
}
