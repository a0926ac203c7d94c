/*
 * Copies time-series data files from field devices into a local staging folder, imports them into
 * the database through DataController, and builds a text report of the run.
 * SychronizeDataController is a lazily created singleton that keeps the device list
 * (FieldDeviceCollection) and the files copied in the current run (FieldFileCollection). Devices
 * of type DP are reached through OpenNETCF RAPI and added or removed by ActiveSync connect and
 * disconnect events; DM devices are removable drives found by RefreshDriveInfo. For DP, the
 * device's ProjectSettings.xml is restored by TimeSeriesSychController into ProjectFolder, DATFile
 * and Parameter objects that list the files to fetch and supply the settings matched to each file
 * on import. A run is: select a device with SetSelectedStatus, then CopyFiles,
 * ImportDATFilesToDatabase and GiveReport, which clears the per-run lists.
 */
using System;
using Microsoft.Win32;
using System.Collections;
using System.IO;
using OpenNETCF.Desktop.Communication;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.DB;
using System.Xml.Serialization;
using System.Xml;
using System.Data;
using System.Text;

namespace DiverOffice.BL
{
    /// <summary>
    /// 시계열 데이터를 PC로 가져오는 작업을 담당하는 command 클래스
    /// Diver-Pocket 장비의 경우는 OpenNETCF.Desktop.Communition.RAPI에 의존하고 있다.
    /// </summary>
    public class SychronizeDataController : IDisposable
    {
        private const string DPEXEFILENAME = "DiverPocket.exe";
        /// <summary>
        /// Not const because CopyFiles resets it to this default on every run and may replace it
        /// with the folder read from the device's ExtraFileName.
        /// </summary>
        private string DPEXEFOLDERNAME = @"\Program Files\DiverPocket";
        /// <summary>
        /// Volume label a removable drive must carry, compared ignoring case, to be listed as a DM
        /// device.
        /// </summary>
        private const string DIVERMATE = "DIVER-MATE";
        /// <summary>
        /// Appended straight to the export folder name with no separator.
        /// </summary>
        private const string DAT = "DAT";
        /// <summary>
        /// Created only when the ActiveSync registry key exists; otherwise it stays null and every
        /// DP path through this class depends on it.
        /// </summary>
        private OpenNETCF.Desktop.Communication.RAPI m_openRAPI;
        private FieldDeviceCollection m_fieldDevices;
        private FieldFileCollection m_fieldFiles;

        private static SychronizeDataController m_sychronizeDataController;

        /// <summary>
        /// Set through DeleteDeviceFiles; when true, each file imported without corruption is
        /// deleted from the device or drive it came from.
        /// </summary>
        private bool m_deleteDeviceFile;
        /// <summary>
        /// Cleared at the start of CopyFiles and set by GiveReport when at least one file was
        /// imported; read through HasDataImported.
        /// </summary>
        private bool m_existsDataImported;

        /// <summary>
        /// Staging folder "&lt;ProjectFolder&gt;\SychData" that every copied file lands in before
        /// import; also handed to m_fieldFiles so each FieldFile records it.
        /// </summary>
        private string m_destPath = String.Empty;
        public event EventHandler FieldDeviceChanged;
        public event EventHandler ApplicationDoEvent;
        /// <summary>
        /// Subscribers get message, min, max and value; calls with 0, 0, 0 are used to reset the
        /// bar before and after each loop.
        /// </summary>
        public event DelegateProgressBar FieldDeviceProgressBar;

        /// <summary>
        /// Only its presence under HKEY_LOCAL_MACHINE is checked; a missing key sets m_noActiveSync
        /// and RAPI is never created.
        /// </summary>
        private const string ACTIVESYNCKEY = @"Software\microsoft\windows\currentversion\app paths\ceappmgr.exe";
        /// <summary>
        /// Device-root file that may hold another install folder; its leading backslash makes it a
        /// root path on the device and is also reused when building the local copy's name.
        /// </summary>
        private const string ExtraFileName = @"\DPInstalledPath.txt";

        private bool m_noActiveSync;

        /// <summary>
        /// Recorded by CopyFiles and read during import to choose between File.Delete and RAPI
        /// deletion and to decide whether ImportDATFile exports the series.
        /// </summary>
        FieldDeviceType m_currentConnectedDeviceType;

        #region == Constructor & Listener methods==
        /// <summary>
        /// Protected so instances come from GetInstance. Order matters: the staging path must exist
        /// on m_fieldFiles before any copy, and a DP device already connected at this point is
        /// added at once, while later connects and disconnects arrive through the two handlers
        /// attached at the end.
        /// </summary>
        protected SychronizeDataController()
        {
            try
            {
                if (Registry.LocalMachine.OpenSubKey(ACTIVESYNCKEY) == null)
                {
                    m_noActiveSync = true;
                }

                // Every staged file and the copied settings XML go into this folder; it is created
                // below if absent.
                m_destPath = Utility.GetFolder("ProjectFolder") + @"\SychData";

                m_fieldDevices = new FieldDeviceCollection();
                m_fieldFiles = new FieldFileCollection();
                m_fieldFiles.DestPath = m_destPath;

                if (!Directory.Exists(m_destPath))
                {
                    Directory.CreateDirectory(m_destPath);
                }

                if (!m_noActiveSync)
                {
                    m_openRAPI = new RAPI();
                    // Adds the DP entry only when a device is reported present right now.
                    if (m_openRAPI.DevicePresent)
                    {
                        m_fieldDevices.AddFieldDeviceForDP();
                    }
                    m_openRAPI.ActiveSync.Active += new ActiveHandler(ActiveSync_Active);
                    m_openRAPI.ActiveSync.Disconnect += new DisconnectHandler(ActiveSync_Disconnect);
                }
            }
            catch (DataBLException exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Creates the instance on the first call; construction reads the registry, creates the
        /// staging folder and may open RAPI, so the first call does real work.
        /// </summary>
        public static SychronizeDataController GetInstance()
        {
            if (m_sychronizeDataController == null)
            {
                m_sychronizeDataController = new SychronizeDataController();
            }

            return m_sychronizeDataController;
        }

        /// <summary>
        /// After this the next GetInstance call runs the constructor again, re-reading the registry
        /// and re-attaching RAPI handlers.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_sychronizeDataController != null)
            {
                m_sychronizeDataController.Dispose();
                m_sychronizeDataController = null;

            }
        }
        /// <summary>
        /// Dispose drops references and detaches the RAPI event handlers, and the static
        /// instance is cleared so that the next GetInstance builds a fresh one.
        /// </summary>
        public void Dispose()
        {
            // Removal with freshly built delegates works because delegate equality compares target
            // and method, so these match the handlers added in the constructor.
            if (m_openRAPI != null)
            {
                m_openRAPI.ActiveSync.Active -= new ActiveHandler(ActiveSync_Active);
                m_openRAPI.ActiveSync.Disconnect -= new DisconnectHandler(ActiveSync_Disconnect);
            }
            // Any later call on this same instance that reaches the device or file collections
            // will throw NullReferenceException; callers must obtain a new instance through
            // GetInstance.
            m_fieldDevices = null;
            m_fieldFiles = null;
            m_sychronizeDataController = null;
        }

        /// <summary>
        /// Removes the first DP entry (at most one) and tells subscribers the device list changed.
        /// </summary>
        private void ActiveSync_Disconnect()
        {
            m_fieldDevices.RemoveFieldDeviceForDP();
            OnFieldDeviceChanged(new EventArgs());
        }

        /// <summary>
        /// AddFieldDeviceForDP appends without looking for an existing DP entry, so each Active
        /// event adds one more entry.
        /// </summary>
        private void ActiveSync_Active()
        {
            m_fieldDevices.AddFieldDeviceForDP();
            OnFieldDeviceChanged(new EventArgs());
        }

        #endregion
        #region == FieldDevice methods ==
        /// <summary>
        /// Compares only counts: the number of DM entries in the singleton's list against the
        /// number of matching drives found. With one DM entry and one drive found it returns false
        /// whatever drive letter that drive has; with 2 entries and 1 drive it returns true.
        /// </summary>
        private bool DoesDiverMateListChanged(ArrayList diverDrives)
        {
            // Goes through GetInstance, which is this same object when called on the singleton.
            FieldDeviceCollection diverMateFields = GetInstance().Devices;
            int countDiverMate = 0;

            int fieldDevicesLen = diverMateFields.Length;

            for (int i = 0; i < fieldDevicesLen; i++)
            {
                if (diverMateFields[i].Type == FieldDeviceType.DM) countDiverMate++;
            }
            int loopCount = diverDrives.Count;
            if (countDiverMate > loopCount) return true;
            else
                if (countDiverMate < loopCount) return true;

            return false;
        }

        /// <summary>
        /// Each item is cast back to DriveInfo; the root directory text, such as "E:\", becomes
        /// VolumnName and is later the folder that CopyFilesFromDM searches.
        /// </summary>
        private void AddDevicesForDM(ArrayList diverDrives)
        {
            int loopCount = diverDrives.Count;
            for (int i = 0; i < loopCount; i++)
            {
                DriveInfo driveInfo = diverDrives[i] as DriveInfo;
                string volumnName = driveInfo.RootDirectory.ToString();
                string labelName = driveInfo.VolumeLabel;
                GetInstance().Devices.AddFieldDeviceForDM(volumnName, labelName);
            }
        }
        #endregion
        #region == Action methods ==
        /// <summary>
        /// Polls all drives and keeps only removable ones that are ready and labelled DIVERMATE
        /// ignoring case. IsReady is tested before VolumeLabel because reading the label of a drive
        /// that isn't ready throws IOException; the &amp;&amp; operator stops evaluation first.
        /// </summary>
        public void RefreshDriveInfo()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();
            ArrayList diverDrives = new ArrayList();

            foreach (DriveInfo drive in drives)
            {
                if (drive.DriveType != DriveType.CDRom && drive.DriveType == DriveType.Removable && drive.IsReady)
                {
                    if (string.Compare(drive.VolumeLabel, DIVERMATE, true) == 0)
                    {
                        diverDrives.Add(drive);
                    }
                }
            }
            // On a change every DM entry is dropped and rebuilt, so a Selected flag on a DM entry
            // is lost; DP entries are left untouched.
            if (DoesDiverMateListChanged(diverDrives))
            {
                GetInstance().Devices.RemoveAllFieldDeviceForDM();
                AddDevicesForDM(diverDrives);
                OnFieldDeviceChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Raised by RefreshDriveInfo and by both ActiveSync handlers; with no subscribers nothing
        /// happens.
        /// </summary>
        protected void OnFieldDeviceChanged(EventArgs e)
        {
            if (FieldDeviceChanged != null)
            {
                FieldDeviceChanged(this, e);
            }
        }
        protected void OnFieldDeviceProgressBar(string message, int min, int max, int value)
        {
            if (FieldDeviceProgressBar != null)
            {
                EventArgsProgressBar e = new EventArgsProgressBar(message, min, max, value);
                FieldDeviceProgressBar(e);
            }
        }


        /// <summary>
        /// Raised once per file in the copy and import loops so a subscriber can keep the UI
        /// responsive; in the copy loops UserCancel is checked just before it.
        /// </summary>
        protected void OnApplicationDoEvent(EventArgs e)
        {
            if (ApplicationDoEvent != null)
            {
                ApplicationDoEvent(this, e);
            }
        }

        /// <summary>
        /// Wraps the RAPI existence check; any failure, including m_openRAPI being null, becomes a
        /// FieldDeviceException carrying the application's device error message without the
        /// original exception.
        /// </summary>
        private bool DoesFileExitsOnDP(string fullFileName)
        {
            try
            {
                bool exists = false;
                if (m_openRAPI.DeviceFileExists(fullFileName)) exists = true;

                return exists;
            }
            catch
            {
                throw new FieldDeviceException(AppStrings.appMsgFieldDeviceError);
            }
        }

        /// <summary>
        /// Fills m_fieldFiles with files copied to the staging folder from the selected device. If
        /// nothing is selected, GetSelectFieldDevice yields -1 and the indexer throws
        /// ArgumentOutOfRangeException, which the catch below wraps as a FieldDeviceException like
        /// every other failure.
        /// </summary>
        public void CopyFiles()
        {
            try
            {
                m_fieldFiles.Clear();
                m_existsDataImported = false;
                OnFieldDeviceProgressBar(string.Empty, 0, 0, 0);
                //측정데이터 파일 복사
                int index = -1;
                // When several entries are flagged Selected, the last one in list order is used.
                m_fieldDevices.GetSelectFieldDevice(out index);

                FieldDevice fieldDevice = m_fieldDevices[index];
                m_currentConnectedDeviceType = fieldDevice.Type;

                if (fieldDevice.Type == FieldDeviceType.DP)
                {
                    m_openRAPI.Connect(true);

                    // Reset on every run so a folder found through ExtraFileName on an earlier run
                    // does not carry over to a different device.
                    DPEXEFOLDERNAME = @"\Program Files\DiverPocket";
                    bool exists = DoesFileExitsOnDP(DPEXEFOLDERNAME + @"\" + DPEXEFILENAME);
                    // Fallback: when the executable isn't in the default folder but ExtraFileName
                    // exists at the device root, that file is copied to staging, its text is read
                    // with line breaks removed, and the result is used as the folder only if the
                    // executable exists there too.
                    if (!exists && DoesFileExitsOnDP(ExtraFileName))
                    {
                        // The local name gets two backslashes before the file name because one is
                        // added here and ExtraFileName already starts with one.
                        m_openRAPI.CopyFileFromDevice(m_destPath + @"\" + @"\DPInstalledPath.txt", ExtraFileName, true);
                        string installedPath = ReadFiles(m_destPath + @"\" + @"\DPInstalledPath.txt");
                        exists = DoesFileExitsOnDP(installedPath + @"\" + DPEXEFILENAME);
                        if (exists)
                        {
                            DPEXEFOLDERNAME = installedPath;
                        }
                    }

                    // If the executable is found in neither folder, or the settings XML is
                    // missing, nothing is copied and m_fieldFiles stays empty, so GiveReport later
                    // returns the no-data message.
                    if (exists)
                    {
                        string projectXmlFile = TimeSeriesSychController.GetInstance().ProjectSettingsFileName;
                        if (DoesFileExitsOnDP(DPEXEFOLDERNAME + @"\" + projectXmlFile))
                        {
                            m_openRAPI.CopyFileFromDevice(m_destPath + @"\" + projectXmlFile, DPEXEFOLDERNAME + @"\" + projectXmlFile, true);
                            // FullFileName is pointed at the staged copy before RestoreFromFile,
                            // so the device's settings replace whatever folder list was held
                            // before.
                            TimeSeriesSychController.GetInstance().FullFileName = (m_destPath + @"\" + projectXmlFile);
                            TimeSeriesSychController.GetInstance().RestoreFromFile();
                            CopyFileFromDP();
                        }
                    }
                }
                else
                {
                    // For DM entries VolumnName holds the drive root that AddDevicesForDM stored.
                    string folderName = fieldDevice.VolumnName;
                    CopyFilesFromDM(folderName);
                }
                OnFieldDeviceProgressBar(string.Empty, 0, 0, 0);
            }
            catch (Exception ex)
            {
                // Every failure is rethrown as a FieldDeviceException keeping the original message
                // and inner exception, including FieldDeviceExceptions raised by
                // DoesFileExitsOnDP.
                throw new FieldDeviceException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Copies *.dat files from the top folder of the drive only; Directory.GetFiles without a
        /// SearchOption does not descend into subfolders. Nothing happens if the folder doesn't
        /// exist.
        /// </summary>
        private void CopyFilesFromDM(string folderName)
        {
            if (Directory.Exists(folderName))
            {
                string[] files = Directory.GetFiles(folderName, "*.dat");
                int countFiles = files.Length;

                for (int i = 0; i < countFiles; i++)
                {
                    // A cancel returns early; files already copied stay in m_fieldFiles and are
                    // still imported by a later ImportDATFilesToDatabase call.
                    if (m_userCancel) return;
                    OnApplicationDoEvent(new EventArgs());
                    string sourceFileName = files[i];
                    // The name after the last backslash is kept, e.g. "E:\A1.dat" gives "A1.dat"
                    // and the staged copy "<SychData>\A1.dat"; File.Copy overwrites, so a staged
                    // file with the same name is replaced.
                    int lastIndex = files[i].LastIndexOf(@"\");
                    string fullFileName = files[i].Substring(lastIndex + 1);
                    string destFileName = m_destPath + @"\" + fullFileName;
                    // Progress runs from 1 to the file count; for 3 files the values sent are 1,
                    // 2, 3.
                    OnFieldDeviceProgressBar(string.Empty, 1, countFiles, (i + 1));
                    File.Copy(sourceFileName, destFileName, true);
                    // SourcePath is the drive root, which ImportDATFilesToDatabase later combines
                    // with the name to delete the original.
                    m_fieldFiles.AddSourceFile(fullFileName, folderName );
                }
            }
        }

        /// <summary>
        /// Walks every ProjectFolder restored from the device's settings XML and copies each listed
        /// DATFile, whose m_fileName is a full device path, into staging.
        /// </summary>
        private void CopyFileFromDP()
        {

            TimeSeriesSychController projectFoldersList = TimeSeriesSychController.GetInstance();
            //폴더 개수 확인
            int countFolder = projectFoldersList.ProjectFoldersList.Length;

            for (int i = 0; i < countFolder; i++)
            {
                ProjectFolder projectFolder = projectFoldersList.ProjectFoldersList[i];

                //파일 개수 확인
                int countFile = projectFolder.Length;
                // Progress is reset per folder, so the bar restarts from zero for each project
                // folder.
                OnFieldDeviceProgressBar(string.Empty, 0, 0, 0);

                for (int j = 0; j < countFile; j++)
                {
                    if (m_userCancel) return;
                    OnApplicationDoEvent(new EventArgs());

                    // For "\Data\P1\W1.dat" this gives name "W1.dat", path "\Data\P1" and staged
                    // "<SychData>\W1.dat". A name without any backslash gives lastIndex -1, and
                    // Substring(0, -1) throws ArgumentOutOfRangeException, which CopyFiles wraps.
                    string sourceFileName = (projectFolder.m_fileNames[j] as DATFile).m_fileName;
                    int lastIndex = sourceFileName.LastIndexOf(@"\");
                    string fullFileName = sourceFileName.Substring(lastIndex + 1);
                    string sourcePath = sourceFileName.Substring(0, lastIndex);
                    string destFileName = m_destPath + @"\" + fullFileName;

                    OnFieldDeviceProgressBar(string.Empty, 1, countFile, (j + 1));

                    // A file listed in the settings but absent on the device is skipped without
                    // being added to m_fieldFiles, so it does not appear in the report at all.
                    if (m_openRAPI.DeviceFileExists(sourceFileName))
                    {
                        m_openRAPI.CopyFileFromDevice(destFileName, sourceFileName, true);
                        m_fieldFiles.AddSourceFile(fullFileName, sourcePath);
                    }
                }
            }
        }

        /// <summary>
        /// For each staged file: import it, store its corruption and QA/QC texts, and when no
        /// corruption was reported mark it imported, optionally delete the original, then move the
        /// staged copy into the export DAT folder. A failure in any step of one file is swallowed
        /// so the rest still run; a file whose failure comes after the imported flag is set stays
        /// marked imported.
        /// </summary>
        public void ImportDATFilesToDatabase()
        {
            string corrupted = string.Empty;
            string badValues = string.Empty;

            try
            {
                int lenFieldFiles = m_fieldFiles.Length;
                OnFieldDeviceProgressBar(string.Empty, 0, 0, 0);
                for (int i = 0; i < lenFieldFiles; i++)
                {
                    OnApplicationDoEvent(new EventArgs());

                    FieldFile fieldFile = m_fieldFiles[i];
                    // Built the same way as FieldFile.FullNameOfDest, which is what lets
                    // ImportDATFile find this entry again through FindFieldFile.
                    string fullFilename = fieldFile.DestPath + @"\" + fieldFile.DestName;

                    try
                    {
                        OnFieldDeviceProgressBar(string.Empty, 1, lenFieldFiles, i + 1);

                        // Reset before each call; if ImportDATFile throws, the entry's report
                        // texts and imported flag stay as they were, so the file is listed as
                        // unsuccessful with no detail.
                        corrupted = string.Empty ;
                        badValues = string.Empty;

                        ImportDATFile(fullFilename, out corrupted, out badValues);

                        fieldFile.CorruptedReport = corrupted;
                        fieldFile.QAQCReport = badValues;

                        // A non-empty corruption text leaves the file in staging, keeps the
                        // original on the device, and leaves it marked not imported.
                        if (!corrupted.Equals(String.Empty))
                        {
                            //read exception 발생시 reporting은 하지만, 다른 파일 처리를 계속한다.
                            continue;
                        }

                        m_fieldFiles[i].IsImportedSuccessfully = true;
                        // DestName equals SourceName for every entry made by AddSourceFile, so
                        // this rebuilds the original's location.
                        string sourceFullFileName = fieldFile.SourcePath + @"\" + fieldFile.DestName;
                        // DM originals are deleted from the drive with File.Delete; any other type
                        // goes through RAPI, so m_currentConnectedDeviceType must still describe
                        // the device used by the last CopyFiles.
                        if (this.m_deleteDeviceFile)
                        {
                            //delete Field device file
                            if (m_currentConnectedDeviceType == FieldDeviceType.DM)
                            {
                                File.Delete(sourceFullFileName);
                            }
                            else
                            {
                                m_openRAPI.DeleteDeviceFile(sourceFullFileName);
                            }
                            m_fieldFiles[i].IsSourceDeleted = true;
                        }
                        //export 폴더에 저장
                        string exportFolder = ProjectController.Instance.GetExportFolderName() + DAT;
                        if (!Directory.Exists(exportFolder))
                        {
                            Directory.CreateDirectory(exportFolder);
                        }

                        string targetFile = exportFolder + @"\" + fieldFile.DestName;
                        // File.Move throws IOException when the target already exists; the catch
                        // below then leaves the staged copy in place while the entry keeps its
                        // imported and deleted flags.
                        File.Move(fullFilename, targetFile);
                    }
                    catch 
                    {
                        //can step over to next file
                    }
                }
                OnFieldDeviceProgressBar(string.Empty, 0, 0, 0);
            }
            catch (Exception)
            {
                // Rethrows unchanged; only failures outside the per-file try, such as in the
                // progress handlers, reach here.
                throw;
            }
        }

        /// <summary>
        /// Looks up the settings DATFile that matches the staged file, or uses a blank DATFile with
        /// TypeId -1 when none matches, and hands both to DataController, which fills corrupted and
        /// badValues. Only for DM files without corruption is the stored series then exported with
        /// default ExportSettings, keyed by the DataSeriesID returned.
        /// </summary>
        private void ImportDATFile(string fileName, out string corrupted, out string badValues)
        {
            DataController dataController = DataController.GetInstance();

            try
            {
                // Returns null when the original's path is not listed in the restored settings,
                // which is the usual case for files copied from a DM drive.
                DATFile datFile = GetDATFileWithFileName(fileName);
                if (datFile == null) datFile = new DATFile();
                DataSeries dataSeries = dataController.ReadDataSeriesInDatFileAndSave(fileName, out corrupted, out badValues, datFile,false);
                if (corrupted.Equals(String.Empty) && m_currentConnectedDeviceType == FieldDeviceType.DM)
                {
                    int dataSeriesId = dataSeries.DataSeriesID;
                    ExportSettings exportSettings = new ExportSettings();
                    dataController.ExportDataSeries(dataSeriesId, exportSettings);
                }
                return ;
            }
            catch (FileContentErrorException fileException)
            {
                // Only FileContentErrorException is caught here and it is thrown again; all other
                // exceptions pass through unchanged.
                throw fileException;
            }
        }

        /// <summary>
        /// Maps a staged path to its FieldFile, then the FieldFile's original path to a DATFile in
        /// the settings list; both lookups use exact, case-sensitive string comparison.
        /// </summary>
        public DATFile GetDATFileWithFileName(string fileName)
        {
            FieldFile fieldFile = m_fieldFiles.FindFieldFile(fileName);
            if ( fieldFile == null) return null;
            string sourceFileName = fieldFile.FullNameOfSource;
            return TimeSeriesSychController.GetInstance().FindDATFile(sourceFileName);
        }

        /// <summary>
        /// Builds the report text of the current run in three optional sections: imported files
        /// with their QA/QC text, failed files with their corruption text, and deleted originals.
        /// It also sets HasDataImported and clears both the file list and the settings folder list,
        /// so it must follow ImportDATFilesToDatabase and a second call returns the no-data
        /// message.
        /// </summary>
        public string GiveReport()
        {
            int fieldFilesLen = m_fieldFiles.Length;
            string returnMessage = string.Empty;
            if (fieldFilesLen <= 0)
            {
                returnMessage = AppStrings.appMsgNoDataSychronized;
                return returnMessage;
            }
            StringBuilder successMessage = new StringBuilder();
            StringBuilder unsccessMessage = new StringBuilder();
            StringBuilder deleteMessage = new StringBuilder();
            for (int i = 0; i < fieldFilesLen; i++)
            {
                if (m_fieldFiles[i].IsImportedSuccessfully)
                {
                    // Each entry starts with a line break, so the section text begins on the line
                    // after its header.
                    successMessage.Append(Environment.NewLine + m_fieldFiles[i].SourceName);
                    if (m_fieldFiles[i].QAQCReport != String.Empty)
                    {
                        successMessage.Append(Environment.NewLine + m_fieldFiles[i].QAQCReport);
                    }
                }
                else
                {
                    unsccessMessage.Append(Environment.NewLine + m_fieldFiles[i].SourceName);
                    if (m_fieldFiles[i].CorruptedReport != String.Empty)
                    {
                        unsccessMessage.Append(Environment.NewLine + m_fieldFiles[i].CorruptedReport);
                    }
                }
                if (m_fieldFiles[i].IsSourceDeleted)
                {
                    // Path and name are joined directly with no separator added, e.g. "E:\" and
                    // "A1.dat" give "E:\A1.dat".
                    deleteMessage.AppendFormat("{0}{1}{2}",
                        Environment.NewLine,
                        m_fieldFiles[i].SourcePath,
                        m_fieldFiles[i].SourceName);
                        
                }
            }
            // A section is added only when it has at least one entry; each has a rule line, the
            // localized title, a second rule line, the entries and two line breaks.
            if (!successMessage.ToString().Equals(String.Empty))
            {
                returnMessage += "=====================================================================================" + Environment.NewLine
                +  AppStrings.appMsgSychSuccess + Environment.NewLine
                +  "=====================================================================================" + successMessage.ToString() + Environment.NewLine + Environment.NewLine;
            }
            if (!unsccessMessage.ToString().Equals(String.Empty))
            {
                returnMessage += "=====================================================================================" + Environment.NewLine
                +  AppStrings.appMsgSychUnSuccess + Environment.NewLine
                +  "=====================================================================================" + unsccessMessage.ToString()+ Environment.NewLine + Environment.NewLine;
            }
            if (!deleteMessage.ToString().Equals(String.Empty))
            {
                returnMessage += "=====================================================================================" + Environment.NewLine
                +  AppStrings.appMsgDeviceFileDeleted + Environment.NewLine
                +  "=====================================================================================" + deleteMessage.ToString() + Environment.NewLine + Environment.NewLine;
            }
            // Must run before ClearAfterReceive because it scans the entries that
            // ClearAfterReceive removes.
            m_existsDataImported = ExistsDataImported(); 
            ClearAfterReceive();
            return returnMessage;
        }

        /// <summary>
        /// True as soon as one entry is flagged imported; false for an empty list.
        /// </summary>
        private bool ExistsDataImported()
        {
            bool exists = false;
            int len = m_fieldFiles.Length;
            for (int i = 0; i < len; i++)
            {
                if (m_fieldFiles[i].IsImportedSuccessfully)
                {
                    exists = true;
                    break;
                }
            }
            return exists;
        }

        /// <summary>
        /// Empties the per-run file list and the folder list restored from the device settings, so
        /// the next CopyFiles starts from nothing.
        /// </summary>
        private void ClearAfterReceive()
        {
            m_fieldFiles.Clear();
            TimeSeriesSychController.GetInstance().ProjectFoldersList.Clear();
            
        }

        /// <summary>
        /// Returns all lines of the file joined with the line breaks removed, e.g. lines "ab" and
        /// "cd" give "abcd"; a missing file gives an empty string.
        /// </summary>
        public static string ReadFiles(string fileName)
        {
            string fullData = String.Empty;
            if (File.Exists(fileName) )
            {
                StreamReader sr = File.OpenText(fileName);
                string data = String.Empty;

                while ((data = sr.ReadLine()) != null)
                {
                    fullData += data ;
                }
                sr.Close();
            }

            return fullData;
        }

        #endregion

        /// <summary>
        /// Returns the live collection, so selection changes made by callers affect the next
        /// CopyFiles.
        /// </summary>
        public FieldDeviceCollection Devices
        {
            get { return m_fieldDevices; }
        }

        public string DestPath
        {
            get { return m_destPath; }
        }

        public bool DeleteDeviceFiles
        {
            get { return m_deleteDeviceFile; }
            set { m_deleteDeviceFile = value; }
        }
        /// <summary>
        /// Checked once per file only in the two copy loops, not during import; nothing in this
        /// class resets it to false.
        /// </summary>
        private bool m_userCancel;

        public bool UserCancel
        {
            get { return m_userCancel; }
            set { m_userCancel = value; }
        }

        /// <summary>
        /// Only stored and returned; nothing in this class reads it.
        /// </summary>
        private bool m_isInProcess;
        public bool InProcess
        {
            get { return m_isInProcess; }
            set { m_isInProcess = value; }
        }
        public bool HasDataImported
        {
            get { return m_existsDataImported; }
        }
        /// <summary>
        /// True when the ActiveSync registry key was missing at construction; then m_openRAPI stays
        /// null and this class adds no DP entry.
        /// </summary>
        public bool NoActiveSync
        {
            get { return m_noActiveSync; }
        }

    }

    #region == FieldDeviceCollection class ==
    /// <summary>
    /// Ordered list of FieldDevice entries: DP entries come and go with device connections, DM
    /// entries are rebuilt from the drive scan, and at most one is kept selected by
    /// SetSelectedStatus.
    /// </summary>
    public class FieldDeviceCollection
    {
        private ArrayList m_fieldDevice;

        /// <summary>
        /// Names given to every DP entry; CopyFiles takes the RAPI branch for DP, so this volume
        /// name is never used as a folder.
        /// </summary>
        private const string DIVERPOCKETLABLENAME = "Diver-Pocket";
        private const string DIVERPOCKETVOLUMNNAME = "DP";

        public FieldDeviceCollection()
        {
            m_fieldDevice = new ArrayList();
        }

        public void AddFieldDeviceForDP()
        {
            FieldDevice fieldDevice = new FieldDevice();
            fieldDevice.Type = FieldDeviceType.DP;
            fieldDevice.LabelName = DIVERPOCKETLABLENAME;
            fieldDevice.VolumnName = DIVERPOCKETVOLUMNNAME;

            m_fieldDevice.Add(fieldDevice);
        }
        /// <summary>
        /// Removes only the first DP entry found and reports whether one existed.
        /// </summary>
        public bool RemoveFieldDeviceForDP()
        {
            bool removed = false;
            int len = m_fieldDevice.Count;
            for (int i = 0; i < len; i++)
            {
                if ((m_fieldDevice[i] as FieldDevice).Type == FieldDeviceType.DP)
                {
                    m_fieldDevice.RemoveAt(i);
                    removed = true;
                    break;
                }
            }
            return removed;
        }
        /// <summary>
        /// Removes the first entry whose volume and label both match ignoring case; the type is not
        /// checked.
        /// </summary>
        public bool RemoveFieldDeviceForDM(string volumnName, string LabelName)
        {
            bool removed = false;
            int len = m_fieldDevice.Count;
            for (int i = 0; i < len; i++)
            {
                FieldDevice fieldDevice = (m_fieldDevice[i] as FieldDevice);
                if (string.Compare(fieldDevice.VolumnName, volumnName, true) == 0
                    && string.Compare(fieldDevice.LabelName, LabelName, true) == 0)
                {
                    m_fieldDevice.RemoveAt(i);
                    removed = true;
                    break;
                }
            }
            return removed;
        }

        /// <summary>
        /// Removes every DM entry in one pass. After RemoveAt the next item slides into slot i, so
        /// i and len are stepped back: for [DM, DM, DP] the first item is removed twice at i = 0,
        /// then DP is kept. Always returns true.
        /// </summary>
        public bool RemoveAllFieldDeviceForDM()
        {
            bool removed = true;
            int len = m_fieldDevice.Count;
            for (int i = 0; i < len; i++)
            {
                if ((m_fieldDevice[i] as FieldDevice).Type == FieldDeviceType.DM)
                {
                    m_fieldDevice.RemoveAt(i);
                    len--;
                    i--;
                }
            }
            return removed;
        }

        public void AddFieldDeviceForDM(string volumnName, string labelName)
        {
            FieldDevice fieldDevice = new FieldDevice();
            fieldDevice.Type = FieldDeviceType.DM;
            fieldDevice.LabelName = labelName;
            fieldDevice.VolumnName = volumnName;

            m_fieldDevice.Add(fieldDevice);
        }

        public int Length
        {
            get { return m_fieldDevice.Count; }
        }

        /// <summary>
        /// An index outside 0..Length-1 reaches the ArrayList indexer, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public FieldDevice this[int index]
        {
            get
            {
                if (Length >= 0
                    && m_fieldDevice != null)
                {
                    return (m_fieldDevice[index] as FieldDevice);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Exclusive selection: with 3 entries and index 1 the flags become false, true, false.
        /// Passing false, or an index outside the list, clears all of them.
        /// </summary>
        public void SetSelectedStatus(int index, bool status)
        {
            for (int i = 0; i < Length; i++)
            {
                if (i == index) this[i].Selected = status;
                else this[i].Selected = false;
            }
        }

        /// <summary>
        /// Yields the last entry flagged Selected, or -1 when none is.
        /// </summary>
        public void GetSelectFieldDevice(out int index)
        {
            index = -1;
            for (int i = 0; i < Length; i++)
            {
                if ((m_fieldDevice[i] as FieldDevice).Selected)
                {
                    index = i;
                }
            }
        }

    }
    #endregion

    #region == FieldDevice class ==
    /// <summary>
    /// Plain data for one listed device; for DM, VolumnName is the drive root such as "E:\".
    /// </summary>
    public class FieldDevice
    {
        private string m_fieldDeviceVolumnName;
        private FieldDeviceType m_fieldDeviceType;
        private string m_fieldDeviceLabelName;
        private bool m_selectedStatus;

        public string VolumnName
        {
            get { return m_fieldDeviceVolumnName; }
            set { m_fieldDeviceVolumnName = value; }
        }
        public string LabelName
        {
            get { return m_fieldDeviceLabelName; }
            set { m_fieldDeviceLabelName = value; }
        }
        public FieldDeviceType Type
        {
            get { return m_fieldDeviceType; }
            set { m_fieldDeviceType = value; }
        }
        public bool Selected
        {
            get { return m_selectedStatus; }
            set { m_selectedStatus = value; }
        }
    }
    #endregion

    #region == TimeSeriesSychController class ==

    /// <summary>
    /// Singleton holding the project folder list restored from a settings XML file; the file path
    /// defaults to beside the executing assembly and CopyFiles points it at the staged copy from
    /// the device.
    /// </summary>
    public class TimeSeriesSychController
    {
        /// <summary>
        /// One fixed name serves both as the default local file and as the file looked for in the
        /// device's install folder.
        /// </summary>
        private const string m_fileName = @"ProjectSettings.xml";
        private static TimeSeriesSychController m_timeSeriesSychController;
        private ProjectFolderCollection m_projectFolders = new ProjectFolderCollection();
        //파일의 Full Name을 명시적으로 지정할 수도 있어야 한다.
        private string m_fullFileName = String.Empty;

        protected TimeSeriesSychController()
        {
            // Takes the directory of the assembly's CodeBase; CopyFiles overwrites the result
            // before restoring from a device copy.
            string directory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            m_fullFileName = directory + @"\" + m_fileName;
        }

        /// <summary>
        /// TimeSeriesSychController의 singleton object를 생성한다.
        /// </summary>
        /// <returns>TimeSeriesSychController object</returns>
        public static TimeSeriesSychController GetInstance()
        {
            if (m_timeSeriesSychController == null)
            {
                m_timeSeriesSychController = new TimeSeriesSychController();
            }
            return m_timeSeriesSychController;
        }


        /// <summary>
        /// Serializes the current folder list to an XML string through UtilXmlPersist.
        /// </summary>
        private string ParseProjectFoldersToXMLString()
        {
            string XMLString = String.Empty;
            UtilXmlPersist.PersistData2String(m_projectFolders, typeof(ProjectFolderCollection), out XMLString);
            return XMLString;
        }

        /// <summary>
        /// An empty string makes RestoreDataFromString return false with obj null, so the folder
        /// list itself becomes null; a result of another type also yields null through the as cast.
        /// </summary>
        private void RetoreProjectFoldersFromXMLString(string XMLString)
        {
            object obj;
            UtilXmlPersist.RestoreDataFromString(out obj, typeof(ProjectFolderCollection), XMLString);
            m_projectFolders = obj as ProjectFolderCollection;
        }
        /// <summary>
        /// Reads the file at FullFileName with line breaks removed and replaces the folder list
        /// with what it parses to; a missing file leads to the null list described above.
        /// </summary>
        public void RestoreFromFile()
        {
            string data = this.ReadFiles();
            this.RetoreProjectFoldersFromXMLString(data);
        }

        private string ReadFiles()
        {
            string fullData = String.Empty;
            if (File.Exists(m_fullFileName))
            {
                StreamReader sr = File.OpenText(m_fullFileName);
                string data = String.Empty;

                while ((data = sr.ReadLine()) != null)
                {
                    fullData += data;
                }
                sr.Close();
            }

            return fullData;
        }

        /// <summary>
        /// Groups the file under its project, matched ignoring case, creating the project entry
        /// when needed.
        /// </summary>
        public void AddProjectFolder(string projectName, string fileName, int typeId, ArrayList parameters)
        {
            m_projectFolders.AddProjectFolder(projectName, fileName, typeId, parameters);
        }

        /// <summary>
        /// Builds Parameter objects from the columns parameter_name, parameter_type_id,
        /// parameter_unit, range and reference. Every value goes through ToString, so a DBNull
        /// becomes "" and Convert.ToInt32 or Double.Parse then throws FormatException; Double.Parse
        /// uses the current culture, so "2.5" reads differently where the comma is the decimal
        /// mark.
        /// </summary>
        public ArrayList MakeParameters(DataTable dtParameters)
        {
             ArrayList parameters = new ArrayList();
             int rowCnt = dtParameters.Rows.Count;
             for (int i = 0; i < rowCnt; i++)
             {
                 Parameter param = new Parameter();
                 param.m_parameterName = dtParameters.Rows[i]["parameter_name"].ToString();
                 param.m_parameterType = Convert.ToInt32( dtParameters.Rows[i]["parameter_type_id"].ToString());
                 param.m_parameterUnit =  dtParameters.Rows[i]["parameter_unit"].ToString();
                 param.m_range = Double.Parse(dtParameters.Rows[i]["range"].ToString());
                 param.m_reference = Double.Parse(dtParameters.Rows[i]["reference"].ToString());
                 parameters.Add(param);
             }
             return parameters;
        }

        /// <summary>
        /// Scans folders and their files in order and returns the first DATFile whose full path
        /// matches exactly, case included, or null.
        /// </summary>
        public DATFile FindDATFile(string fileName)
        {
            int folderCount = m_projectFolders.Length;
            for (int i = 0; i < folderCount; i++)
            {
                ProjectFolder projectFolder = m_projectFolders[i];
                int fileCount = projectFolder.m_fileNames.Count;
                for (int j = 0; j < fileCount; j++)
                {
                    DATFile datFile = projectFolder.m_fileNames[j] as DATFile;
                    if (datFile.m_fileName.Equals(fileName))
                    {
                        return datFile;
                    }
                }
            }
          
            return null;
        }

        public ProjectFolderCollection ProjectFoldersList
        {
            get { return m_projectFolders; }
        }
        public string ProjectSettingsFileName
        {
            get { return m_fileName; }
        }

        /// <summary>
        /// Settable so CopyFiles can restore from the staged copy instead of the default location.
        /// </summary>
        public string FullFileName
        {
            get { return m_fullFileName;}
            set { m_fullFileName = value; }
        }

    }
    #endregion

    #region == ProjectFolderCollection class ==

    /// <summary>
    /// Root object for XML persistence; the public ArrayList is serialized as a ProjectFolder
    /// element whose children are ProjectFolder items.
    /// </summary>
    public class ProjectFolderCollection
    {
        [XmlArray("ProjectFolder")]
        [XmlArrayItem("ProjectFolder", typeof(ProjectFolder))]
        public ArrayList m_projectFolder;

        public ProjectFolderCollection()
        {
            m_projectFolder = new ArrayList();
        }

        public int Length
        {
            get { return m_projectFolder.Count; }
        }

        /// <summary>
        /// The two checks are exclusive because index is computed once before any folder is added:
        /// -1 creates a folder holding the file, any other value appends to the existing folder.
        /// </summary>
        public void AddProjectFolder(string projectName, string fileName, int typeId, ArrayList parameters)
        {
            int index = GetProjectIndex(projectName);

            if (index == -1)
            {
                ProjectFolder projectFolder = new ProjectFolder();
                projectFolder.m_projectName = projectName;
                projectFolder.AddFileName(fileName, typeId, parameters);
                m_projectFolder.Add(projectFolder);
            }
            if (index >= 0)
            {
                (m_projectFolder[index] as ProjectFolder).AddFileName(fileName, typeId, parameters);
            }
        }

        /// <summary>
        /// First folder whose name matches ignoring case, or -1.
        /// </summary>
        public int GetProjectIndex(string projectName)
        {
            int len = m_projectFolder.Count;
            int index = -1;

            for (int i = 0; i < len; i++)
            {
                ProjectFolder projectFolder = m_projectFolder[i] as ProjectFolder;
                if (String.Compare(projectName, projectFolder.m_projectName, true) == 0)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Negative indexes give null; indexes past the end throw from the ArrayList.
        /// </summary>
        public ProjectFolder this[int index]
        {
            get
            {
                if (index < 0)
                {
                    return null;
                }
                else
                {
                    return (m_projectFolder[index] as ProjectFolder);
                }
            }
        }

        public void Clear()
        {
            m_projectFolder.Clear();
        }
    }
    #endregion

    #region == ProjectFolder class ==
    /// <summary>
    /// One project in the settings XML: its name as an attribute and its files under FileNames.
    /// </summary>
    [XmlRoot("ProjectFolder")]
    public class ProjectFolder
    {
        [XmlAttribute("ProjectName")]
        public string m_projectName = String.Empty;
        [XmlArray("FileNames")]
        [XmlArrayItem("FileNames", typeof(DATFile))]
        public ArrayList m_fileNames;
        
        public ProjectFolder()
        {
            m_fileNames = new ArrayList();
        }
        
        public int Length
        {
            get { return m_fileNames.Count; }
        }
        
        /// <summary>
        /// Builds one DATFile and adds the given Parameter objects themselves, not copies; a null
        /// parameters list throws NullReferenceException.
        /// </summary>
        public void AddFileName(string fileName, int typeId, ArrayList parameters)
        {
            DATFile datFile = new DATFile();
            datFile.m_fileName = fileName;
            datFile.m_typeId = typeId;
            for (int i = 0; i < parameters.Count; i++)
            {
                Parameter param = parameters[i] as Parameter;
                datFile.AddParameter(param);
            }
            m_fileNames.Add(datFile);
        }
    }
    #endregion

    #region == DATFile class ==
    /// <summary>
    /// One device file listed in the settings; TypeId stays -1 unless set, as for the blank DATFile
    /// made in ImportDATFile.
    /// </summary>
    [XmlRoot("File")]
    public class DATFile
    {
        [XmlAttribute("FileName")]
        public string m_fileName = String.Empty;
        [XmlAttribute("TypeId")]
        public int m_typeId = -1;
        [XmlArray("Parameters")]
        [XmlArrayItem("Parameters", typeof(Parameter))]
        public System.Collections.ArrayList m_parameters;
        public DATFile()
        {
            m_parameters = new ArrayList();
        }
        public void AddParameter(Parameter parameter)
        {
            m_parameters.Add(parameter);
        }
    }
    #endregion

    #region == Parameter class ==
    /// <summary>
    /// DAT 파일에 저장되는 Parameter 정보
    /// </summary>
    [XmlRoot("Parameters")]
    public class Parameter
    {
        /// <summary>
        /// Each field maps to an XML attribute of the same-named Parameters element.
        /// </summary>
        [XmlAttribute("ParameterType")]
        public int m_parameterType;
        [XmlAttribute("ParameterName")]
        public string m_parameterName = String.Empty;
        [XmlAttribute("ParameterUnit")]
        public string m_parameterUnit = String.Empty;
        [XmlAttribute("Range")]
        public double m_range;
        [XmlAttribute("Reference")]
        public double m_reference;

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build instances while
        /// deserializing.
        /// </summary>
        public Parameter()
        {
        }
    }
    #endregion

    /// <summary>
    /// Static helpers that turn an object into an XML string and back with XmlSerializer for a
    /// given type.
    /// </summary>
    public class UtilXmlPersist
    {
        public UtilXmlPersist()
        {
        }

        #region PersistData2String ======================================================
        /// <summary>
        /// 주어진 Type의 인스턴스를 String 형으로 직렬화합니다
        /// </summary>
        /// <param name="obj">Type 클래스의 인스턴스</param>
        /// <param name="type">Serialization 될 클래스의 Type 정보</param>
        /// <param name="strData">직렬화 된 결과값이 반환되어지는 구역</param>
        /// <returns>직렬화 완료의 경우 true를, 아닌 경우 false 반환</returns>
        public static bool PersistData2String(object obj, Type type, out string strData)
        {
            //===== local vars ========================================
            bool ret = false;

            // Assigned first because an out parameter must be set before a normal return; a
            // serialization error propagates as an exception instead of returning false.
            strData = null;

            //===== conditional: create String =======================
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {

                // Create an instance of the XmlSerializer specifying type and namespace.
                XmlSerializer serializer = new XmlSerializer(type);

                // Serialize this instance and then close the stream.
                serializer.Serialize(ms, obj);

                // Each ToArray call makes a copy of the stream's bytes; the whole buffer is
                // decoded as UTF-8.
                int size = ms.ToArray().Length;

                strData = System.Text.Encoding.UTF8.GetString(ms.ToArray(), 0, size);

                // Reached only when serialization completed, so a false result is never returned.
                ret = true;
            }

            return ret;
        }
        #endregion

        #region RestoreDataFromString
        /// <summary>
        /// 주어진 String 형의 현재 Data 구조를 복원합니다.
        /// </summary>
        /// <param name="obj">Type의 구조를 가진 객체</param>
        /// <param name="type">Serialize 된 클래스 Type</param>
        /// <param name="strData">직렬화 된 Data</param>
        /// <returns>복원 성공의 경우 true를, 아닌 경우 false 반환</returns>
        public static bool RestoreDataFromString(out object obj, Type type, string strData)
        {
            //===== local vars ============================ 
            bool ret = false;

            // Null or empty input returns false with obj null before any parsing.
            obj = null;

            //==== conditional: to detemine whether there is a String data
            if (strData == null || strData.Length <= 0)
                return false;

            // The string is encoded back to UTF-8 bytes so XmlReader can read it from a stream.
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(strData)))
            {
                // Create an instance of the XmlSerializer specifying type and namespace.
                XmlSerializer serializer = new XmlSerializer(type);

                // With DTD processing prohibited, a document containing a DOCTYPE makes the reader
                // throw XmlException, and a null resolver keeps external resources from being
                // fetched.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;

                //===== conditional : to persist =========================
                using (XmlReader reader = XmlReader.Create(ms, settings))
                {
                    // XmlSerializer reports malformed or mismatched XML by throwing
                    // InvalidOperationException, which propagates to the caller.
                    obj = serializer.Deserialize(reader);
                }

                ret = obj != null;
            }
            //===== return:  obj ===================================

            return ret;
        }
        #endregion

    }

    #region == FieldFileCollection class ==
    /// <summary>
    /// Files staged in the current run; every entry added records the collection's DestPath at the
    /// time of adding, so DestPath must be set before the first AddSourceFile.
    /// </summary>
    public class FieldFileCollection
    {
        private ArrayList m_fieldFiles;

        private string m_destPath = String.Empty;

        public FieldFileCollection()
        {
            m_fieldFiles = new ArrayList();
        }

        /// <summary>
        /// Treats a null inner list as empty.
        /// </summary>
        public int Length
        {
            get
            {
                if (m_fieldFiles == null)
                {
                    return 0;
                }
                return m_fieldFiles.Count;
            }
        }
        /// <summary>
        /// Negative indexes give null; indexes past the end throw from the ArrayList.
        /// </summary>
        public FieldFile this[int index]
        {
            get
            {
                if (index >= 0)
                {
                    if (m_fieldFiles == null) return null;
                    return (m_fieldFiles[index] as FieldFile);
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Staged copies keep the original name, so DestName is set equal to SourceName.
        /// </summary>
        public void AddSourceFile(string sourceName, string sourcePath)
        {
            FieldFile fieldFile = new FieldFile();
            fieldFile.SourceName = sourceName;
            fieldFile.SourcePath = sourcePath;
            fieldFile.DestName = sourceName;
            fieldFile.DestPath = m_destPath;

            m_fieldFiles.Add(fieldFile);
        }

        /// <summary>
        /// Ignores indexes outside the list; the controller sets these flags through the indexer
        /// instead.
        /// </summary>
        public void SetImportedStatus(int index, bool status)
        {
            if (m_fieldFiles == null || index < 0 || index >= Length) return;
            this[index].IsImportedSuccessfully = status;
        }

        public void SetDeletedStatus(int index, bool status)
        {
            if (m_fieldFiles == null || index < 0 || index >= Length) return;
            this[index].IsSourceDeleted = status;

        }

        public string DestPath
        {
            get { return m_destPath; }
            set { m_destPath = value; }
        }

        public void Clear()
        {
            m_fieldFiles.Clear();
        }

        /// <summary>
        /// Exact, case-sensitive match on DestPath plus backslash plus DestName, the same form
        /// ImportDATFilesToDatabase builds, so every staged entry can be found from its staged
        /// path.
        /// </summary>
        public FieldFile FindFieldFile(string fileName)
        {
            int cnt = Length;
            for (int i = 0; i < cnt; i++)
            {
                FieldFile fieldFile = (m_fieldFiles[i] as FieldFile);
                if (fieldFile.FullNameOfDest.Equals(fileName))
                {
                    return fieldFile;
                }
            }
            return null;
        }
    }
    #endregion

    #region == FieldFile class ==
    /// <summary>
    /// One staged file: where it came from, where it was copied, whether it was imported and its
    /// original deleted, and the report texts from import.
    /// </summary>
    public class FieldFile
    {
        private string m_sourceName = String.Empty;
        private string m_sourcePath = String.Empty;
        private string m_destName = String.Empty;
        private string m_destPath = String.Empty;
        private bool m_isImportedSuccessfully;
        private bool m_isSourceDeleted;

        /// <summary>
        /// QA/QC text comes from badValues; a non-empty corruption text marks a file that was not
        /// imported.
        /// </summary>
        private string m_qaqc = String.Empty;
        private string m_corrupted = String.Empty;

        #region == Properties ==
        public string SourceName
        {
            get { return m_sourceName; }
            set { m_sourceName = value; }
        }

        public string SourcePath
        {
            get { return m_sourcePath; }
            set { m_sourcePath = value; }
        }

        public string DestName
        {
            get { return m_destName; }
            set { m_destName = value; }
        }

        public string DestPath
        {
            get { return m_destPath; }
            set { m_destPath = value; }
        }

        public bool IsImportedSuccessfully
        {
            get { return m_isImportedSuccessfully; }
            set { m_isImportedSuccessfully = value; }
        }

        public bool IsSourceDeleted
        {
            get { return m_isSourceDeleted; }
            set { m_isSourceDeleted = value; }
        }

        /// <summary>
        /// For DP files this rebuilds the device path from the settings, e.g. "\Data\P1" and
        /// "W1.dat" give "\Data\P1\W1.dat", which FindDATFile compares exactly.
        /// </summary>
        public string FullNameOfSource
        {
            get { return (m_sourcePath + @"\" + m_sourceName); }
        }
        
        public string FullNameOfDest
        {
            get { return (m_destPath + @"\" + m_destName); }
        }

        public string QAQCReport
        {
            get { return m_qaqc; }
            set { m_qaqc = value; }
        }
        public string CorruptedReport
        {
            get { return m_corrupted; }
            set { m_corrupted = value; }
        }

        #endregion 

    }
    #endregion

    /// <summary>
    /// 현장 장비(Field Device)와의 데이터 동기화 중 발생하는 예외에 대한 정의
    /// </summary>
    public class FieldDeviceException : ApplicationException
    {
        #region == Member fields ==
        /// <summary>
        /// Only stored and returned; the exceptions thrown in this file never set it.
        /// </summary>
        private string m_deviceOfError = string.Empty;
        #endregion
        #region == Constructors ==
        /// <summary>
        /// 기본 생성자
        /// </summary>
        public FieldDeviceException() : base()
        {
        }

        public FieldDeviceException(string strMessage)
            :
            base(strMessage)
        {
        }

        /// <summary>
        /// CopyFiles uses this form to keep the original failure as the inner exception.
        /// </summary>
        public FieldDeviceException(string strMessage, System.Exception inner)
            :
            base(strMessage, inner)
        {
        }
        #endregion

        #region == Properties ==
        public string DeviceOfError
        {
            get { return m_deviceOfError; }
            set { m_deviceOfError = value; }
        }
        #endregion
    }
}
