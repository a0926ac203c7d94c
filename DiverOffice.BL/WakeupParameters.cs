/*
 * Holds a start time and a TimeSpan interval; the setters accept any value.
 */
namespace DiverOffice.BL
{
    using DiverOffice.DB;
    using System;

    public class WakeupParameters
    {
        public DateTime StartTime { get; set; }

        public TimeSpan Interval { get; set; }
    }
}
