// Application settings of Diver-Office: user-scoped values kept in user.config, with the
// defaults below (the class the Settings.settings designer generates).
namespace DiverOffice.Gui.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        // Mono writes a setting that still holds its default as an empty value, which reads back
        // as "" on the next start; each value is set to itself first so that it is written.
        public override void Save() {
            foreach (global::System.Configuration.SettingsPropertyValue value in PropertyValues) {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpdateSettings {
            get {
                return ((bool)(this["UpdateSettings"]));
            }
            set {
                this["UpdateSettings"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool firstTimeLaunchingFreeDO {
            get {
                return ((bool)(this["firstTimeLaunchingFreeDO"]));
            }
            set {
                this["firstTimeLaunchingFreeDO"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime installationDate {
            get {
                return ((global::System.DateTime)(this["installationDate"]));
            }
            set {
                this["installationDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DiverOfficeMaximized {
            get {
                return ((bool)(this["DiverOfficeMaximized"]));
            }
            set {
                this["DiverOfficeMaximized"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0, 0, 0")]
        public global::System.Drawing.Rectangle DiverOfficePositionOnScreen {
            get {
                return ((global::System.Drawing.Rectangle)(this["DiverOfficePositionOnScreen"]));
            }
            set {
                this["DiverOfficePositionOnScreen"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8780/diver-office/updates.xml")]
        public string diverOfficeUpdatesXml {
            get {
                return ((string)(this["diverOfficeUpdatesXml"]));
            }
            set {
                this["diverOfficeUpdatesXml"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string versionNotification {
            get {
                return ((string)(this["versionNotification"]));
            }
            set {
                this["versionNotification"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8780/diver-office/")]
        public string link_to_update_available_website {
            get {
                return ((string)(this["link_to_update_available_website"]));
            }
            set {
                this["link_to_update_available_website"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8780/diver-office/welcome.xml")]
        public string welcomeToDiverOfficeXmlUrl {
            get {
                return ((string)(this["welcomeToDiverOfficeXmlUrl"]));
            }
            set {
                this["welcomeToDiverOfficeXmlUrl"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000-01-01")]
        public global::System.DateTime latestWelcomeToDate {
            get {
                return ((global::System.DateTime)(this["latestWelcomeToDate"]));
            }
            set {
                this["latestWelcomeToDate"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool showWelcomeToForm {
            get {
                return ((bool)(this["showWelcomeToForm"]));
            }
            set {
                this["showWelcomeToForm"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string importFileFolder {
            get {
                return ((string)(this["importFileFolder"]));
            }
            set {
                this["importFileFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int importFileType {
            get {
                return ((int)(this["importFileType"]));
            }
            set {
                this["importFileType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string importCsvFileFolder {
            get {
                return ((string)(this["importCsvFileFolder"]));
            }
            set {
                this["importCsvFileFolder"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("mybackup.sdf")]
        public string backupDatabaseFilename {
            get {
                return ((string)(this["backupDatabaseFilename"]));
            }
            set {
                this["backupDatabaseFilename"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string restoreDatabaseFilename {
            get {
                return ((string)(this["restoreDatabaseFilename"]));
            }
            set {
                this["restoreDatabaseFilename"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ctdCalUser {
            get {
                return ((bool)(this["ctdCalUser"]));
            }
            set {
                this["ctdCalUser"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ctdCalSol1413 {
            get {
                return ((bool)(this["ctdCalSol1413"]));
            }
            set {
                this["ctdCalSol1413"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ctdCalSol5000 {
            get {
                return ((bool)(this["ctdCalSol5000"]));
            }
            set {
                this["ctdCalSol5000"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ctdCalSol12880 {
            get {
                return ((bool)(this["ctdCalSol12880"]));
            }
            set {
                this["ctdCalSol12880"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ctdCalSol80000 {
            get {
                return ((bool)(this["ctdCalSol80000"]));
            }
            set {
                this["ctdCalSol80000"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool exportSettingSelect_Comp {
            get {
                return ((bool)(this["exportSettingSelect_Comp"]));
            }
            set {
                this["exportSettingSelect_Comp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("None")]
        public global::DiverOffice.BL.BarometricCompensationMethod BaroCompOption {
            get {
                return ((global::DiverOffice.BL.BarometricCompensationMethod)(this["BaroCompOption"]));
            }
            set {
                this["BaroCompOption"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool rememberDiverHubUsernamePassword {
            get {
                return ((bool)(this["rememberDiverHubUsernamePassword"]));
            }
            set {
                this["rememberDiverHubUsernamePassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_Baro {
            get {
                return ((bool)(this["dataFilterData_Baro"]));
            }
            set {
                this["dataFilterData_Baro"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_SuitableForHub {
            get {
                return ((bool)(this["dataFilterData_SuitableForHub"]));
            }
            set {
                this["dataFilterData_SuitableForHub"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_Regular {
            get {
                return ((bool)(this["dataFilterData_Regular"]));
            }
            set {
                this["dataFilterData_Regular"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_comp {
            get {
                return ((bool)(this["dataFilterData_comp"]));
            }
            set {
                this["dataFilterData_comp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_uncomp {
            get {
                return ((bool)(this["dataFilterData_uncomp"]));
            }
            set {
                this["dataFilterData_uncomp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_partly {
            get {
                return ((bool)(this["dataFilterData_partly"]));
            }
            set {
                this["dataFilterData_partly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterData_SelectAll {
            get {
                return ((bool)(this["dataFilterData_SelectAll"]));
            }
            set {
                this["dataFilterData_SelectAll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_Baro {
            get {
                return ((bool)(this["dataFilterBaro_Baro"]));
            }
            set {
                this["dataFilterBaro_Baro"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_SuitableForHub {
            get {
                return ((bool)(this["dataFilterBaro_SuitableForHub"]));
            }
            set {
                this["dataFilterBaro_SuitableForHub"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_Regular {
            get {
                return ((bool)(this["dataFilterBaro_Regular"]));
            }
            set {
                this["dataFilterBaro_Regular"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_comp {
            get {
                return ((bool)(this["dataFilterBaro_comp"]));
            }
            set {
                this["dataFilterBaro_comp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_uncomp {
            get {
                return ((bool)(this["dataFilterBaro_uncomp"]));
            }
            set {
                this["dataFilterBaro_uncomp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_partly {
            get {
                return ((bool)(this["dataFilterBaro_partly"]));
            }
            set {
                this["dataFilterBaro_partly"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dataFilterBaro_SelectAll {
            get {
                return ((bool)(this["dataFilterBaro_SelectAll"]));
            }
            set {
                this["dataFilterBaro_SelectAll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("60")]
        public int CommuncationSessionDuration {
            get {
                return ((int)(this["CommuncationSessionDuration"]));
            }
            set {
                this["CommuncationSessionDuration"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("All")]
        public global::DiverOffice.BL.DataDownloadMethod DataDownLoadMethod {
            get {
                return ((global::DiverOffice.BL.DataDownloadMethod)(this["DataDownLoadMethod"]));
            }
            set {
                this["DataDownLoadMethod"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AutoExportDiagnosticData {
            get {
                return ((bool)(this["AutoExportDiagnosticData"]));
            }
            set {
                this["AutoExportDiagnosticData"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool checkBoxDeleteDataFile {
            get {
                return ((bool)(this["checkBoxDeleteDataFile"]));
            }
            set {
                this["checkBoxDeleteDataFile"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public int realTimeDataSampleInterval {
            get {
                return ((int)(this["realTimeDataSampleInterval"]));
            }
            set {
                this["realTimeDataSampleInterval"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int realTimeDataSampleIntervalUnit {
            get {
                return ((int)(this["realTimeDataSampleIntervalUnit"]));
            }
            set {
                this["realTimeDataSampleIntervalUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int realTimeDataWaterLevelType {
            get {
                return ((int)(this["realTimeDataWaterLevelType"]));
            }
            set {
                this["realTimeDataWaterLevelType"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int realTimeDataBarometricPressureUnit {
            get {
                return ((int)(this["realTimeDataBarometricPressureUnit"]));
            }
            set {
                this["realTimeDataBarometricPressureUnit"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global::System.Nullable<decimal> realTimeDataBarometricPressureValue {
            get {
                return ((global::System.Nullable<decimal>)(this["realTimeDataBarometricPressureValue"]));
            }
            set {
                this["realTimeDataBarometricPressureValue"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool diverStartSyncTime {
            get {
                return ((bool)(this["diverStartSyncTime"]));
            }
            set {
                this["diverStartSyncTime"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool diverStartFutureStart {
            get {
                return ((bool)(this["diverStartFutureStart"]));
            }
            set {
                this["diverStartFutureStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool diverStartSmartFutureStart {
            get {
                return ((bool)(this["diverStartSmartFutureStart"]));
            }
            set {
                this["diverStartSmartFutureStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool diverStartImmediateStart {
            get {
                return ((bool)(this["diverStartImmediateStart"]));
            }
            set {
                this["diverStartImmediateStart"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool plotSettingsApplyToAll {
            get {
                return ((bool)(this["plotSettingsApplyToAll"]));
            }
            set {
                this["plotSettingsApplyToAll"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool plotSettingSetAsDefault {
            get {
                return ((bool)(this["plotSettingSetAsDefault"]));
            }
            set {
                this["plotSettingSetAsDefault"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool chartZoomX {
            get {
                return ((bool)(this["chartZoomX"]));
            }
            set {
                this["chartZoomX"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool chartZoomY {
            get {
                return ((bool)(this["chartZoomY"]));
            }
            set {
                this["chartZoomY"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableSelectDataPointsInGraph {
            get {
                return ((bool)(this["EnableSelectDataPointsInGraph"]));
            }
            set {
                this["EnableSelectDataPointsInGraph"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DataSeriesViewVerticalTableSize {
            get {
                return ((int)(this["DataSeriesViewVerticalTableSize"]));
            }
            set {
                this["DataSeriesViewVerticalTableSize"] = value;
            }
        }
    }
}
