/*
 * Values are the character codes 'T' and 'L', not sequential integers.
 */
namespace ALTALIX.Diver.DataFormats
{
	public enum SampleType : int
	{
		FixedTime = 'T',
		EventBased = 'L'
	}
}
