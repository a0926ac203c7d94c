/*
 * Declares an empty public class, AdvancedQAQC, with no members.
 */
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class AdvancedQAQC
    {
        
    }
}
