using System.Collections.Generic;

namespace ALTALIX.Diver.DataFormats
{
    /// <summary>
    /// The sections a DataLogger downloads from a DXT, in the order they arrive.
    /// </summary>
    public class DxtFileSectionCollection : List<DxtFileSection>
    {
    }
}
