/*
 * Two display texts for the programmed state of a quick-program setting.
 */
namespace DiverOffice.BL
{
    public class QuickProgramSettingsStatus
    {
        public const string Finished = "Programmed";
        public const string Unfinished = "Not Programmed";
    }
}
