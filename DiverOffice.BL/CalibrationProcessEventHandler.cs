/*
 * Delegate for calibration process events, taking the sender and ProcessEventArgs.
 */
namespace DiverOffice.BL
{
    public delegate void CalibrationProcessEventHandler(object sender, ProcessEventArgs e);
}
