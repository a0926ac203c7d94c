/*
 * One cluster row of a sampling method: a sample count, an interval count and an ID. All three are
 * zero until set, and SamplingMethodClusterCollection gives each row its 1-based position as ID.
 */
namespace DiverOffice.BL
{
	public class SamplingMethodCluster
	{
        int id;
        int numberOfSamples;
        int numberOfIntervals;

		public SamplingMethodCluster()
		{
            id = 0;
            numberOfSamples = 0;
            numberOfIntervals = 0;
		}

        public int NumberOfSamples 
        {
            get { return numberOfSamples; }
            set { numberOfSamples = value; }
        }
        public int NumberOfIntervals
        {
            get { return numberOfIntervals; }
            set { numberOfIntervals = value; }
        }

        public int ID
        {
            get { return id; }
            set { id = value; }
        }	
	}
}
