using System;

namespace DiverOffice.BL
{
    public class ProcessEventArgs : EventArgs
    {
        private int percent;
        private int samplesTaken;

        public int Percent
        {
            get
            {
                return percent;
            }
            // Every progress update also signals that the program is alive, so long downloads that
            // report progress keep it marked alive.
            set
            {
                percent = value;
                // Tell Administration that application is alive!
                MachineInformation.KeepProgramAlive();
            }
        }

        /// <summary>
        /// A text to show with the progress; empty when there is none.
        /// </summary>
        public string Message { get; set; } = string.Empty;

        public int SamplesTaken
        {
            get { return samplesTaken; }
            set { samplesTaken = value; }
        }

        public ProcessEventArgs()
            : base()
        {
            percent = 0;
            samplesTaken = 0;
        }
    }
}
