// Stand-in: the way a Diver takes new firmware is not in this code or in 004, so no firmware is
// sent and the update reports failure (an empty message). Reached only with a licence that
// enables firmware updates.
namespace DiverOffice.BL
{
    public static class UpdateFirmwareController
    {
        /// <summary>
        /// Sends the firmware text to the connected Diver; returns the new version, or an empty
        /// string when the firmware was not updated.
        /// </summary>
        public static string UpdateDiverFirmware(string firmware)
        {
            return string.Empty;
        }
    }
}
