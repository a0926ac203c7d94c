/*
 * Progress sink with a settable maximum and increments that carry a description.
 */
namespace DiverOffice.BL
{
    public interface IProgressBar
    {
        void Increment(int value, string description);
        void SetMaxValue(int value);
    }
}
