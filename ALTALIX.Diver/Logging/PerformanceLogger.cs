using System;

namespace ALTALIX.Diver.Logging
{
    using log4net;
    using System.Globalization;
    using System.Reflection;

    /// <summary>
    /// Provides performance logging functionality
    /// </summary>
    public class PerformanceLogger : IDisposable
    {
        /// <summary>
        /// Gets a logger for writing performance information good for a metrics system
        /// </summary>
        private static readonly ILog performanceLog = LogManager.GetLogger("Performance");

        /// <summary>
        /// Gets a logger accessed outside of a class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Whether this logger has been disposed or not
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The message for this PerformanceLogger
        /// </summary>
        private string message;

        /// <summary>
        /// A datetime value to track the timespan for performance logging
        /// </summary>
        private DateTime startTime = DateTime.Now;

        /// <summary>
        /// Gets or sets a value indicating whether the logger is enabled
        /// </summary>
        public static bool Enabled { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="log">The log.</param>
        private PerformanceLogger(string message, ILog log)
        {
            this.message = message;
            // The parameter hides the static field, hence the qualified name. Passing null falls
            // back to this class's own logger.
            log = log ?? PerformanceLogger.log;

            // This line is written whether or not Enabled is set; only the performance log is
            // gated.
            log.Info(this.message);
            if (Enabled)
            {
                performanceLog.Info(string.Format("[STARTED] {0}", this.message));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceLogger"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        private PerformanceLogger(string message)
            : this(message, null)
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="PerformanceLogger" /> class.
        /// </summary>
        ~PerformanceLogger()
        {
            // No ENDED entry is written from the finalizer, so a logger that is never disposed
            // leaves only its STARTED entry.
            Dispose(false);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose performance logger
        /// </summary>
        /// <param name="disposing">Whether disposing</param>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing && Enabled)
                {
                    // Enabled is read again here, so changing it between Begin and Dispose can
                    // produce a STARTED entry without an ENDED one, or the reverse.
                    TimeSpan span = DateTime.Now - startTime;
                    // For example, 1.5 seconds prints as 00:00:01.500. Because hh is the hours
                    // component, whole days are dropped. The extra spaces line the message up with
                    // the STARTED entries.
                    performanceLog.Info(string.Format("[ENDED]   {0} : {1}", message, span.ToString("hh\\:mm\\:ss\\.fff", CultureInfo.InvariantCulture)));
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Starts a performance logger wrapping anything going on in this inside this using statement.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="log">The log.</param>
        /// <returns>Returns a PerformanceLog instance for using within a using statement.</returns>
        public static PerformanceLogger Begin(string message, ILog log = null)
        {
            // The timed span runs from this call until Dispose, so the logger is meant to be used
            // in a using block.
            return new PerformanceLogger(message, log);
        }
    }
}
