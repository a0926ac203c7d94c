/*
 * Delegate that takes one EventArgsProgressBar and returns nothing.
 */
namespace DiverOffice.BL
{
    public delegate void DelegateProgressBar(EventArgsProgressBar eventArgsProgressBar);
}
