using System;

namespace Telnetia.DiverOffice.DHO
{
    /// <summary>
    /// ProcessEventArgs 
    /// Parameter passing for ProcessEventHandler.
    /// </summary>
    public class ProcessEventArgs : EventArgs
    {
        private int percent;
        /// <summary>
        /// Progress percentage; no range is enforced, so the sender must keep it within 0 to 100.
        /// </summary>
        public int Percent
        {
            get { return percent; }
            set { percent = value; }
        }

        private int step;
        /// <summary>
        /// Current import step; starts at 0 and has no upper bound here.
        /// </summary>
        public int Step
        {
            get { return step; }
            set { step = value; }
        }

        private int projectId;
        public int ProjectId
        {
            get { return projectId; }
            set { projectId = value; }
        }

        /// <summary>
        /// Check the import process end status.
        /// If true, the process of import has been successfully.
        /// If false, the process of import doesn t fully complete or it had been canceled.
        /// </summary>
        private bool success = false;

        /// <summary>
        /// A ProjectId of -1 means no project has been assigned yet; Success stays false until the
        /// import reports completion.
        /// </summary>
        public ProcessEventArgs() { 
            percent = 0;
            step = 0;
            projectId = -1;
            success = false;
        }

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }
    }

    /// <summary>
    /// Event procedure delegate.
    /// The process event handler delegate
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The event arguments</param>
    public delegate void ImportEventHandler(object sender, ProcessEventArgs e);

}
