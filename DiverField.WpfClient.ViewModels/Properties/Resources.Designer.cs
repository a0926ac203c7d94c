//------------------------------------------------------------------------------
// Strongly typed access to Resources.resx: the view models' texts. The action status keys
// (DiverRestarted, DiverNotRestarted, ...) are read by name through ResourceManager.
//------------------------------------------------------------------------------

namespace DiverField.WpfClient.Properties {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("DiverField.WpfClient.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CancelMessage_Text {
            get {
                return ResourceManager.GetString("CancelMessage_Text", resourceCulture);
            }
        }

        public static string CancelMessage_Title {
            get {
                return ResourceManager.GetString("CancelMessage_Title", resourceCulture);
            }
        }

        public static string Conductivity {
            get {
                return ResourceManager.GetString("Conductivity", resourceCulture);
            }
        }

        public static string DatabaseSaveErrorTitle {
            get {
                return ResourceManager.GetString("DatabaseSaveErrorTitle", resourceCulture);
            }
        }

        public static string DatabaseSaveLocationErrorText {
            get {
                return ResourceManager.GetString("DatabaseSaveLocationErrorText", resourceCulture);
            }
        }

        public static string Difference {
            get {
                return ResourceManager.GetString("Difference", resourceCulture);
            }
        }

        public static string DifferenceIfBaroCheck {
            get {
                return ResourceManager.GetString("DifferenceIfBaroCheck", resourceCulture);
            }
        }

        public static string DifferenceLimit {
            get {
                return ResourceManager.GetString("DifferenceLimit", resourceCulture);
            }
        }

        public static string DiverClockSyncSuccessPopup_Text {
            get {
                return ResourceManager.GetString("DiverClockSyncSuccessPopup_Text", resourceCulture);
            }
        }

        public static string DiverClockSyncSuccessPopup_Title {
            get {
                return ResourceManager.GetString("DiverClockSyncSuccessPopup_Title", resourceCulture);
            }
        }

        public static string DiverDoesNotContainData_Text {
            get {
                return ResourceManager.GetString("DiverDoesNotContainData_Text", resourceCulture);
            }
        }

        public static string DiverDoesNotContainData_Title {
            get {
                return ResourceManager.GetString("DiverDoesNotContainData_Title", resourceCulture);
            }
        }

        public static string DiverPressure {
            get {
                return ResourceManager.GetString("DiverPressure", resourceCulture);
            }
        }

        public static string ERROR_AccessDenied_Text {
            get {
                return ResourceManager.GetString("ERROR_AccessDenied_Text", resourceCulture);
            }
        }

        public static string ERROR_AccessDenied_Title {
            get {
                return ResourceManager.GetString("ERROR_AccessDenied_Title", resourceCulture);
            }
        }

        public static string ERROR_AccessingLocationError_Text {
            get {
                return ResourceManager.GetString("ERROR_AccessingLocationError_Text", resourceCulture);
            }
        }

        public static string ERROR_AccessingLocationError_Title {
            get {
                return ResourceManager.GetString("ERROR_AccessingLocationError_Title", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSyncClockIsNotSynced_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSyncClockIsNotSynced_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSyncClockIsSynced_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSyncClockIsSynced_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSyncDiverIsFutureStarted_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSyncDiverIsFutureStarted_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSyncDiverIsRecording_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSyncDiverIsRecording_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSyncDiverIsStopped_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSyncDiverIsStopped_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverClockSync_Title {
            get {
                return ResourceManager.GetString("ERROR_DiverClockSync_Title", resourceCulture);
            }
        }

        public static string ERROR_DiverConnection_Tile {
            get {
                return ResourceManager.GetString("ERROR_DiverConnection_Tile", resourceCulture);
            }
        }

        public static string ERROR_DiverDataDownload_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverDataDownload_Text", resourceCulture);
            }
        }

        public static string ERROR_DiverDataDownload_Title {
            get {
                return ResourceManager.GetString("ERROR_DiverDataDownload_Title", resourceCulture);
            }
        }

        public static string ERROR_DiverReadSettings_Text {
            get {
                return ResourceManager.GetString("ERROR_DiverReadSettings_Text", resourceCulture);
            }
        }

        public static string ERROR_NonExistingLocation_Text {
            get {
                return ResourceManager.GetString("ERROR_NonExistingLocation_Text", resourceCulture);
            }
        }

        public static string ERROR_NonExistingLocation_Title {
            get {
                return ResourceManager.GetString("ERROR_NonExistingLocation_Title", resourceCulture);
            }
        }

        public static string ERROR_ProjectFolderDoesNotExist_Title {
            get {
                return ResourceManager.GetString("ERROR_ProjectFolderDoesNotExist_Title", resourceCulture);
            }
        }

        public static string FirmwareUpdate_Text {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Text", resourceCulture);
            }
        }

        public static string FirmwareUpdate_Title {
            get {
                return ResourceManager.GetString("FirmwareUpdate_Title", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string NoLimitSet {
            get {
                return ResourceManager.GetString("NoLimitSet", resourceCulture);
            }
        }

        public static string SaveAndExit {
            get {
                return ResourceManager.GetString("SaveAndExit", resourceCulture);
            }
        }

        public static string SaveAndInstall {
            get {
                return ResourceManager.GetString("SaveAndInstall", resourceCulture);
            }
        }

        public static string SaveAndReplace {
            get {
                return ResourceManager.GetString("SaveAndReplace", resourceCulture);
            }
        }

        public static string SaveAndReprogram {
            get {
                return ResourceManager.GetString("SaveAndReprogram", resourceCulture);
            }
        }

        public static string SaveAndRestart {
            get {
                return ResourceManager.GetString("SaveAndRestart", resourceCulture);
            }
        }

        public static string SaveDataBeforeLeavingMonitoringPoint_Text {
            get {
                return ResourceManager.GetString("SaveDataBeforeLeavingMonitoringPoint_Text", resourceCulture);
            }
        }

        public static string SaveDataBeforeLeavingMonitoringPoint_Title {
            get {
                return ResourceManager.GetString("SaveDataBeforeLeavingMonitoringPoint_Title", resourceCulture);
            }
        }

        public static string SaveDataBeforeProgramDiver_Text {
            get {
                return ResourceManager.GetString("SaveDataBeforeProgramDiver_Text", resourceCulture);
            }
        }

        public static string SaveDataBeforeProgramDiver_Title {
            get {
                return ResourceManager.GetString("SaveDataBeforeProgramDiver_Title", resourceCulture);
            }
        }

        public static string Temperature {
            get {
                return ResourceManager.GetString("Temperature", resourceCulture);
            }
        }

        public static string Warning_BarometricPressureMissing {
            get {
                return ResourceManager.GetString("Warning_BarometricPressureMissing", resourceCulture);
            }
        }

        public static string Warning_CableLengthMissing {
            get {
                return ResourceManager.GetString("Warning_CableLengthMissing", resourceCulture);
            }
        }

        public static string Warning_DiverPressureMissing {
            get {
                return ResourceManager.GetString("Warning_DiverPressureMissing", resourceCulture);
            }
        }

        public static string Warning_DownloadCanceled {
            get {
                return ResourceManager.GetString("Warning_DownloadCanceled", resourceCulture);
            }
        }

        public static string Warning_ManualMeasurementMissing {
            get {
                return ResourceManager.GetString("Warning_ManualMeasurementMissing", resourceCulture);
            }
        }

        public static string Warning_MultipleValuesMissing {
            get {
                return ResourceManager.GetString("Warning_MultipleValuesMissing", resourceCulture);
            }
        }

        public static string Warning_OutsideOfAllowedDifference {
            get {
                return ResourceManager.GetString("Warning_OutsideOfAllowedDifference", resourceCulture);
            }
        }

        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
