using System;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Custom event args for when the DiverField sequence number of a location has changed.
    /// </summary>
    public class DiverFieldSequenceNumberChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor that populate the args.
        /// </summary>
        /// <param name="locationId">
        /// Location id that is updated.
        /// </param>
        public DiverFieldSequenceNumberChangedEventArgs(int locationId)
        {
            this.LocationId = locationId;
        }

        /// <summary>
        /// Location id that is updated.
        /// </summary>
        public int LocationId
        {
            get;
            set;
        }
    }
}
