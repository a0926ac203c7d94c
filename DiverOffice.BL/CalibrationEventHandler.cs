/*
 * Delegate for calibration events, taking the sender and CalibrationEventArgs data.
 */
namespace DiverOffice.BL
{
    public delegate void CalibrationEventHandler(object sender, CalibrationEventArgs e);
}
