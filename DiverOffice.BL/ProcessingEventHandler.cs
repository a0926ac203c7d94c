/*
 * Delegate for processing events, taking the sender and ProcessEventArgs data.
 */
namespace DiverOffice.BL
{
    public delegate void ProcessingEventHandler(object sender, ProcessEventArgs e);
}
