/*
 * Fixed-size array of cluster rows for a sampling method. Values converts the rows to and from the
 * byte block that SamplingMethodCollection saves and loads. The IsValid methods check the sample
 * and interval counts both per row and across rows, and the total of all samples.
 */
using System;
namespace DiverOffice.BL
{
	public class SamplingMethodClusterCollection
	{
        SamplingMethodCluster[] clusters;
        public static readonly  int MinimumNumberOfSamples = 0;
        /// <summary>
        /// Total that IsValidClustersSummary demands and upper bound for a single row; it fits in
        /// the two bytes Values stores per row.
        /// </summary>
        public static readonly int MaximumNumberOfSamples = 48000;

		/// <summary>
		/// Creates nCount empty clusters with IDs 1 through nCount; the size never changes
		/// afterwards.
		/// </summary>
		public SamplingMethodClusterCollection(int nCount)
		{
            clusters = new SamplingMethodCluster[nCount];
            for (int i = 0; i < nCount; i++)
            {
                SamplingMethodCluster newSamplingMethodCluster = new SamplingMethodCluster();
                newSamplingMethodCluster.ID = i + 1;
                clusters[i] = newSamplingMethodCluster;
            }
		}

        public int Count
        {
            get { return clusters.GetLength(0); }
        }

        /// <summary>
        /// Each row takes 3 bytes: the high byte of the sample count, the low byte, then the
        /// interval count. The total is rounded up to a multiple of 16, so 10 rows need 30 bytes
        /// and give 32, with the last 2 left as zero.
        /// </summary>
        public byte[] Values // 3-bytes block x 10 clusters x rounded up to 16 (1 block)
        {
            get
            {
                int nCount = Count * 3;
                if (nCount % 16 > 0)
                {
                    nCount = ((nCount / 16) + 1) * 16;
                }
                byte[] bValues = new byte[nCount];
                byte bTEMP;
                for (int i = 0; i < Count; i++)
                {
                    // For 48000 samples this stores 187 and 128 (187*256 + 128 = 48000).
                    bTEMP = (byte)(clusters[i].NumberOfSamples / 256);
                    bValues[i * 3] = bTEMP;
                    bTEMP = (byte)(clusters[i].NumberOfSamples % 256);
                    bValues[(i * 3) + 1] = bTEMP;
                    // Only the low 8 bits of the interval count are kept, so values above 255
                    // wrap.
                    bValues[(i * 3) + 2] = (byte)(clusters[i].NumberOfIntervals);
                }
                return bValues;
            }
            // Reads the first Count*3 bytes back into the existing rows and ignores any padding. A
            // null array leaves the rows unchanged.
            set
            {
                if (value == null)
                    return;
                if (Count == 0)
                    return;
                for (int i = 0; i < Count; i++)
                {
                    clusters[i].NumberOfSamples = (int)(value[i*3])*256 + (int)(value[(i*3)+1]);
                    clusters[i].NumberOfIntervals = (int)(value[(i*3)+2]);
                }
            }
        }

        /// <summary>
        /// Accepts integer text whose value Utility.IsInRange places within 0 and
        /// MaximumNumberOfSamples.
        /// </summary>
        public static bool IsValidNumberOfSamples(string strNumberOfSamples)
        {
            if (!Utility.IsInteger(strNumberOfSamples))
                return false;
            if (!Utility.IsInRange(System.Convert.ToInt32(strNumberOfSamples), MinimumNumberOfSamples, MaximumNumberOfSamples))
                return false;
            return true;
        }   
        /// <summary>
        /// A row must have both counts set or both zero. A row with samples but no intervals, or
        /// the reverse, fails.
        /// </summary>
        public bool IsValidClustersEveryRow()
        {
            for (int i = 0; i < Count; i++)
            {
                if (clusters[i].NumberOfSamples == 0 || clusters[i].NumberOfIntervals == 0)
                {
                    if (clusters[i].NumberOfIntervals+ clusters[i].NumberOfSamples != 0)
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Once a row has zero samples, every later row must also have zero, so the used rows form
        /// an unbroken run from the start.
        /// </summary>
        public bool IsValidClustersAllRows()
        {
            bool foundEmptyCluster = false;
            for (int i = 0; i < Count; i++)
            {
                if (foundEmptyCluster && clusters[i].NumberOfSamples != 0)
                    return false;
                if (!foundEmptyCluster && clusters[i].NumberOfSamples == 0)
                    foundEmptyCluster = true;
            }
            return true;
        }

        /// <summary>
        /// The samples of all rows must add up to exactly MaximumNumberOfSamples; any other total
        /// fails.
        /// </summary>
        public bool IsValidClustersSummary()
        {
            int totalSamples = 0;
            for (int i = 0; i < Count; i++)
            {
                totalSamples += clusters[i].NumberOfSamples;
            }
            if (totalSamples != MaximumNumberOfSamples)
                return false;
            return true;
        }
      
        public SamplingMethodCluster this[int nIndex]
        {
            get { return clusters[nIndex]; }
            set { clusters[nIndex] = value; }
        }
        
        /// <summary>
        /// Compares the packed byte blocks, so intervals above 255 that wrap to the same byte count
        /// as equal. A null argument gives false.
        /// </summary>
        public bool Equals(SamplingMethodClusterCollection smcc)
        {
            bool isSame = true;
            if (smcc != null)
            {
                // Values is rebuilt on every access. Setting i past the end stops the loop at the
                // first differing byte.
                for (int i = 0; i < this.Values.Length - 1; i++)
                {
                    if (this.Values[i] != smcc.Values[i])
                    {
                        isSame = false;
                        i = this.Values.Length;
                    }
                }
            }
            else
                isSame = false;
            return isSame;
        }
	}
}
