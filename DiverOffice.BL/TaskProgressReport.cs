namespace DiverOffice.BL
{
    /// <summary>
    /// Progress of a background task, reported through IProgress to the form that shows it.
    /// </summary>
    public class TaskProgressReport
    {
        public string Message { get; set; }

        public int Percentage { get; set; }
    }
}
