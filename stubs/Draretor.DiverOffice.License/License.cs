// Stand-in for the maker's licence component (Draretor.DiverOffice.License and .Core).
// It always refuses: no file, string or key makes a licence valid, so no DraretorLicense object is
// ever handed out and every feature flag stays false.
using System;

namespace Draretor.DiverOffice.License
{
    /// <summary>The licensed feature flags the program reads. None is ever set.</summary>
    public class DraretorLicense
    {
        public bool EnableCalibrationCertificateOption { get; private set; }
        public bool EnableCustomWaterDensity { get; private set; }
        public bool EnableDI8xxSpecial { get; private set; }
        public bool EnableDatFileExport { get; private set; }
        public bool EnableDataDownloadBaudRateSelection { get; private set; }
        public bool EnableDeleteTimeSeriesRecordsOption { get; private set; }
        public bool EnableDiagnosticDataDownloadOption { get; private set; }
        public bool EnableDiverHubUpload { get; private set; }
        public bool EnableExportDiverSettings { get; private set; }
        public bool EnableFirmwareUpdateForDiver { get; private set; }
        public bool EnableMultiProgramOption { get; private set; }
        public bool EnableNonCorruptDownloadOption { get; private set; }
        public bool EnableRowNumbersInDataTable { get; private set; }
        public bool EnableSetDefaultBarometricCompensationOptions { get; private set; }
        public bool EnableUidProgramming { get; private set; }
        public bool EnableUserSelectableManualMeasurementForBaroComp { get; private set; }
    }
}

namespace Draretor.DiverOffice.License.Core
{
    public enum LicenseStatus
    {
        Invalid
    }

    public static class LicenseHandler
    {
        /// <summary>Always refuses: returns no licence object and the status Invalid.</summary>
        public static object ParseLicenseFromBASE64String(Type licenseObjectType, string licenseBase64, byte[] certificatePublicKeyData, out LicenseStatus licenseStatus)
        {
            licenseStatus = LicenseStatus.Invalid;
            return null;
        }
    }
}
