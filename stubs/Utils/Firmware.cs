// Stand-in for the maker's firmware hash check (Utils.Firmware). The list of hashes of released
// Diver firmware belongs to the maker, so no firmware file is known here and none passes the check.
namespace Utils
{
    public static class Firmware
    {
        public enum FirmwareHashStatus
        {
            Ok,
            Unknown
        }

        public static FirmwareHashStatus ValidateHashFromFirmware(string firmware, int typeId, string fileName)
        {
            return FirmwareHashStatus.Unknown;
        }
    }
}
