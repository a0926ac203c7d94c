/*
 * Reads, saves, merges, edits and exports logger data series, with DataController as a lazily
 * created single instance in front of its nested DataSeriesCollection, which works through the
 * IDataDB that DataDBController hands out. A DAT file becomes a DataSeries and is saved in a fixed
 * order: location by name, logger by serial information, settings row, parameter rows, then every
 * record packed into one Blob on the series row. Reading runs the other way. Merges, QAQC edits
 * and compensation changes load whole series, change them in memory and rewrite the complete Blob.
 * Progress events from file reading and exporters surface through DataController.Processing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;

using DiverOffice.DB;

using Telnetia.Ms.Units;
using Telnetia.Ms.Units.UnitConverter;


namespace DiverOffice.BL
{
    /// <summary>
    /// Callers get the controller through GetInstance, and most public calls are thin passes to
    /// dataSeriesCollection; the export, report and file-name helpers work on series the collection
    /// loads. Dispose or DisposeInstanceIfExists drop the shared instance, so the next GetInstance
    /// builds a fresh controller with a new collection.
    /// </summary>
    public class DataController : IDisposable
    {
        /// <summary>
        /// The one shared instance; null until the first GetInstance call and null again after
        /// Dispose or DisposeInstanceIfExists.
        /// </summary>
        private static DataController dataController = null;
        /// <summary>
        /// Created in the constructor and set to null in Dispose. The collection takes the IDataDB
        /// from DataDBController when it is built, so a controller created after
        /// DisposeInstanceIfExists picks up whatever database object DataDBController then hands
        /// out.
        /// </summary>
        private DataSeriesCollection dataSeriesCollection = null;

        private const int NUMBEROFExtendParameters = 5;

        /// <summary>
        /// Raised with this controller as sender. Its arguments come unchanged from
        /// DataSeriesCollection during file reading or from the MON, CSV and XLSX exporters, so
        /// listeners see one progress source whatever produced the event.
        /// </summary>
        public event ProcessingEventHandler Processing;

        #region IDisposable Members
        /// <summary>
        /// Disposes the collection, which lets go of the shared database object and disposes its
        /// own DataTable, then clears the static instance. After that, GetInstance returns a new
        /// controller instead of this disposed one.
        /// </summary>
        public void Dispose()
        {
            if (this.dataSeriesCollection != null)
            {
                this.dataSeriesCollection.Dispose();
                this.dataSeriesCollection = null;
            }

            // Cleared even when Dispose is called on the object directly, so the static field
            // never keeps handing out a controller whose collection is gone.
            DataController.dataController = null;
        }

        /// <summary>
        /// Protected, so callers go through GetInstance. Building the collection here reads
        /// DataDBController's IDataDB at once, so the database controller must be usable before the
        /// first GetInstance call.
        /// </summary>
        protected DataController()
        {
            this.dataSeriesCollection = new DataSeriesCollection();
        }

        /// <summary>
        /// Does nothing when no instance was ever created or it was already disposed; otherwise it
        /// disposes the instance, which also clears the static field.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (DataController.dataController == null)
            {
                return;
            }

            DataController.dataController.Dispose();
            DataController.dataController = null;
        }

        #endregion

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call
        /// until Dispose clears it.
        /// </summary>
        public static DataController GetInstance()
        {
            if (DataController.dataController == null)
            {
                DataController.dataController = new DataController();
            }

            return DataController.dataController;
        }

        /// <summary>
        /// Reads a DAT file and, when its header is sound and its first parameter has records,
        /// saves it as a new series and stores the file's bytes with it. corrupted is non-empty
        /// when the header is corrupt or the Diver is empty, and the returned series is then null.
        /// badValues carries the text from the QAQC filter. A series whose first parameter has no
        /// records is returned unsaved, without a database ID. Reading errors such as an
        /// unsupported Diver type reach the caller as thrown.
        /// </summary>
        public DataSeries ReadDataSeriesInDatFileAndSave(string fileName,out string corrupted,out string badValues,DATFile datFile,bool downloadNewData)
        {
            try
            {
                badValues = string.Empty;
                corrupted = string.Empty;

                // The handler is attached only around the read so that progress from the file
                // reaches Processing. Detaching with a fresh delegate works because two delegates
                // compare equal when they name the same target and method.
                this.dataSeriesCollection.Processing += new ProcessingEventHandler(this.dataSeriesCollection_Processing);

                DataSeries dataSeries = this.dataSeriesCollection.ReadDataSeriesInDatFile(fileName, out corrupted,out badValues, datFile);

                this.dataSeriesCollection.Processing -= new ProcessingEventHandler(this.dataSeriesCollection_Processing);

                // The collection returns null on both of its corrupt paths, so the branch that
                // handles a non-empty corrupted hands that null back without touching the
                // database.
                if (corrupted.Equals(string.Empty))
                {

                    if (dataSeries != null)
                    {
                        // Saving depends on the first parameter alone: if it has no records, the
                        // series is returned as read, even when other parameters hold records.
                        if (dataSeries.ParameterList.GetFirstParameter().Records.Count > 0)
                        {


                            // The save returns the same object, now carrying its new DataSeriesID,
                            // the stored location and the stored logger. KeepDatFile needs that ID
                            // and skips any ID of zero or below.
                            dataSeries = this.SaveNewDataSeriesToDB(dataSeries,downloadNewData);
                            KeepDatFile(dataSeries, fileName);

                        }
                    }
                }
                else
                {
                    return dataSeries;
                }
                

                return dataSeries;
            }
            catch (FileContentErrorException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Saves a series read from a file, then records its settings as the location's logger
        /// defaults. A database-full failure, which the collection wraps as the inner exception of
        /// a DataBLException, is rethrown as is. Every other failure, including the
        /// empty-first-parameter check below, leaves as a FileContentErrorException whose
        /// PartOfError says either that the Diver is empty or that saving failed; only the saving
        /// failure is logged.
        /// </summary>
        public DataSeries SaveNewDataSeriesToDB(DataSeries dataSeries,bool downloadNewData)
        {
            FileContentErrorException fileContentException = new FileContentErrorException();
            try
            {
                this.dataSeriesCollection.Processing += new ProcessingEventHandler(this.dataSeriesCollection_Processing);

                DataSeries dataSeriesReturned = this.dataSeriesCollection.SaveNewDataSeriesToDB(dataSeries);

                this.dataSeriesCollection.Processing -= new ProcessingEventHandler(this.dataSeriesCollection_Processing);

                // Runs after the save because the collection replaces
                // dataSeries.LocationInformation and LoggerBasic with the stored location and
                // logger, whose IDs the settings need. dataSeries and dataSeriesReturned are the
                // same object.
                UpdateLocationLoggerSettings(dataSeries, downloadNewData);

                // When the first parameter has no records, the collection stored only the location
                // and logger, not the series, and the location defaults have already been updated
                // by this point. The exception thrown here is caught just below, which sets the
                // same empty-Diver message again and rethrows it.
                if (dataSeries.ParameterList.GetFirstParameter().Records.Count == 0)
                {
                    fileContentException.PartOfError = AppStrings.appMsgDiverEmpty;
                    throw fileContentException;
                }

                return dataSeriesReturned;
            }
            catch (Exception e)
            {
                // AddDataSeriesSettings, AddParameter and UpdateDataSeriesBlob in the collection
                // turn a DataBaseFullDBException into a DataBLException that holds it as
                // InnerException. Testing for it here lets that case keep its database-full
                // message instead of the generic save error.
                if (e.InnerException is DataBaseFullDBException)
                {
                    throw e;
                }

                // Null input, or a first parameter without records, maps to the empty-Diver
                // message without logging. Any other failure maps to the save-to-database message
                // and is logged with its original exception.
                if (dataSeries == null || dataSeries.ParameterList.GetFirstParameter().Records.Count == 0)
                {
                    fileContentException.PartOfError = AppStrings.appMsgDiverEmpty;
                }
                else
                {
                    fileContentException.PartOfError = AppStrings.appMsgDataFileSaveToDatabaseError;
                    //Send log
                    Utility.LogErrorMessage(e);
                }

                throw fileContentException;
            }
        }

        /// <summary>
        /// Saves an already built series, from a merge or an import, as a new one; the collection
        /// deletes the series whose IDs are in list once the new one is stored. The location's
        /// logger defaults are then updated with mergeTimeSeries as the flag. No progress handler
        /// is attached. Database-full errors pass through unchanged; anything else becomes a
        /// FileContentErrorException and, unlike SaveNewDataSeriesToDB, is logged in both the null
        /// and the non-null case.
        /// </summary>
        public DataSeries SaveNewDataSeriesToDBForImportDO(DataSeries dataSeries, List<int> list, bool mergeTimeSeries)
        {
            FileContentErrorException fileContentException = new FileContentErrorException();
            try
            {
                DataSeries dataSeriesReturned = this.dataSeriesCollection.SaveNewDataSeriesToDBForImportDO(dataSeries, list);

                // mergeTimeSeries fills the same flag slot that SaveNewDataSeriesToDB fills with
                // downloadNewData.
                UpdateLocationLoggerSettings(dataSeries, mergeTimeSeries);

                return dataSeriesReturned;
            }
            catch (Exception e)
            {
                if (e.InnerException is DataBaseFullDBException)
                {
                    throw e;
                }

                if (dataSeries == null)
                {
                    fileContentException.PartOfError = AppStrings.appMsgDiverEmpty;
                }
                else
                {
                    fileContentException.PartOfError = AppStrings.appMsgDataFileSaveToDatabaseError;
                }
                //Send log
                Utility.LogErrorMessage(e);

                throw fileContentException;
            }
        }

        /// <summary>
        /// Builds the location's default logger settings from a saved series and passes them to
        /// LocationController. It needs the stored IDs of the location and logger, so callers run
        /// it only after the save has replaced LocationInformation and LoggerBasic. A series with
        /// no parameters changes nothing.
        /// </summary>
        private void UpdateLocationLoggerSettings(DataSeries dataSeries,bool downloadNewDataOrMergeTimeSeries)
        {
            //Location settings: System.Int32 LocationId,System.String defaultSerialNumber, System.Int32 defDiver
            //Diver Setting: System.Int32 locationId,System.Int32 defaultDiverID,System.String locationDescription,System.Int32 defaultSampleRateValue,System.String defaultSampleRateUnit,System.String defaultSampleMode, System.Int32 defaultLoggerAltitudeValue, System.String defaultLoggerAltitudeUnit, System.Double defaultLoggerMasterLevelValue, System.String defaultLoggerMasterLevelUnit, System.Double defCondRefValue, System.String defaultCondRefUnit, System.String defCondType,System.String defaultCommentForDownload, System.DateTime defaultStartTime, System.Int32 defaultCapacity

            int locationId = dataSeries.LocationInformation.ID;
            int defDiver = dataSeries.LoggerBasic.ID;
            string defaultSerialNumber = dataSeries.LoggerBasic.SerialNumber;
            int diverTypeId = dataSeries.LoggerBasic.TypeID;
            string defaultSampleMode = dataSeries.Settings.SampleMode;
            // The sample rate is stored as the unit followed by the value padded to two digits, so
            // unit M with value 7 gives M07 and value 12 gives M12. The unit T with value 5 alone
            // is written as T50 instead of T05.
            string defaultSampleRate = (dataSeries.Settings.SampleRateUnit == "T" && dataSeries.Settings.SampleRateValue == 5) ? "T50" : dataSeries.Settings.SampleRateUnit + dataSeries.Settings.SampleRateValue.ToString("D2");
            DateTime defaultStartTime = dataSeries.Settings.StartTime;
            ValueUnit altitude = dataSeries.Settings.Altitude;

            double defaultLoggerMasterLevelValue=0.0;
            string defaultLoggerMasterLevelUnit="";
            // Checked before GetFirstParameter is used, so an empty parameter list returns early
            // and the location settings stay as they were.
            if (dataSeries.ParameterList.Count <= 0)
            {
                return;
            }
            // The master level defaults come from the first parameter's OriginalRange, as value
            // and export unit, so the order of the parameter list decides which parameter sets
            // them.
            ValueUnit originalRange = dataSeries.ParameterList.GetFirstParameter().OriginalRange;
            defaultLoggerMasterLevelValue = originalRange.Value;
            defaultLoggerMasterLevelUnit = originalRange.ExportUnit;


            double defCondRefValue = 0; string defaultCondRefUnit = ""; string defCondType = "";
            // Conductivity defaults stay 0 and empty strings unless the series has a conductivity
            // parameter. defCondType is the first character of that parameter's name, and
            // Substring(0, 1) throws on an empty name.
            if (dataSeries.ParameterList.HasConductivityParameter())
            {
                LoggerParameter CondParameter = dataSeries.ParameterList.GetParameterByType(ParameterType.Conductivity);
                ValueUnit originalRangeConductivity = CondParameter.OriginalRange;
                defCondRefValue = originalRangeConductivity.Value;
                defaultCondRefUnit = originalRangeConductivity.ExportUnit;
                defCondType = CondParameter.ParameterName.Substring(0, 1);
            }

            

            int loggerCapacity = Logger.GetDiverCapacity(diverTypeId);
            // (int)altitude.Value drops any fraction toward zero, so 12.7 is stored as 12 and -3.9
            // as -3. defaultStartTime and the later Settings.StartTime argument are the same
            // value, and the download comment is always empty.
            LocationLoggerSettings settings
                            = new LocationLoggerSettings(defaultSerialNumber,
                                                        diverTypeId,
                                                        locationId,
                                                        defDiver,
                                                        defaultStartTime,
                                                        defaultSampleRate,
                                                        defaultSampleMode,
                                                        (int)altitude.Value,
                                                        altitude.ExportUnit,
                                                        defaultLoggerMasterLevelValue,
                                                        defaultLoggerMasterLevelUnit,
                                                        defCondRefValue,
                                                        defaultCondRefUnit,
                                                        defCondType,
                                                        "",
                                                        dataSeries.Settings.StartTime,
                                                        loggerCapacity);

            // The flag is passed on unchanged: SaveNewDataSeriesToDB sends its download flag in
            // this slot, and SaveNewDataSeriesToDBForImportDO sends its merge flag.
            LocationController.GetInstance().UpdateLocationLoggerSettings(settings,downloadNewDataOrMergeTimeSeries);
          
        }

        /// <summary>
        /// Returns false instead of throwing when anything fails, because the collection catches
        /// every exception in this operation.
        /// </summary>
        public bool RemoveCompensatedParameterFromDataSeries(int dataSeriesID)
        {
            return dataSeriesCollection.RemoveCompensatedParameterFromDataSeries(dataSeriesID);
        }
        /// <summary>
        /// Forwards collection progress with this controller as sender; when nobody listens, the
        /// event is dropped.
        /// </summary>
        private void dataSeriesCollection_Processing(object sender, ProcessEventArgs e)
        {
            if (this.Processing != null)
            {
                this.Processing(this, e);
            }
        }

        #region for DHO

#region Plot Settings:
        /// <summary>
        /// Stores the 3D, legend and chart-title options of dataSeries.Settings under its ID.
        /// setAsDefault and applyToAll go to the database layer as they are.
        /// </summary>
        public void UpdatePlotSettingsInDataSeries(DataSeries dataSeries, bool setAsDefault, bool applyToAll)
        {
            this.dataSeriesCollection.UpdateDataSeriesPlotSettings(dataSeries, setAsDefault, applyToAll);
        }
        /// <summary>
        /// Writes the axis settings first and the chart type second, each as its own database call.
        /// A failure in the second call leaves the first already written.
        /// </summary>
        public void UpdatePlotSettings4ParameterInDataSeries(DataSeries dataSeries, int parameterID, bool setAsDefault, bool applySettingsToAllSeries)
        {
            this.dataSeriesCollection.UpdateParameterAxis(dataSeries, parameterID, applySettingsToAllSeries, setAsDefault);
            this.dataSeriesCollection.UpdateParameterChartType(dataSeries, parameterID, applySettingsToAllSeries, setAsDefault);

        }
        /// <summary>
        /// The stored maximum and minimum come from ChartMaxValueRaw and ChartMinValueRaw of the
        /// parameter with that ID in dataSeries, so set those on the parameter before calling.
        /// </summary>
        public void SavePlotSettingsMinMax4CurrentDataSeriesParameter(DataSeries dataSeries, int parameterID, ValueUnit chartMaxValue, ValueUnit chartMinValue)
        {
            this.dataSeriesCollection.SavePlotSettingsMinMax4CurrentDataSeriesParameter(dataSeries, parameterID, chartMaxValue, chartMinValue);
        }
        /// <summary>
        /// Stores new default chart limits for a parameter type, passed to the database as its
        /// integer value. Exceptions are not wrapped on this path.
        /// </summary>
        public void UpdatedefaultMinMax4PlotSettingsByParameterType(double max, double min, ParameterType parameterType)
        {
            this.dataSeriesCollection.UpdatedefaultMinMax4PlotSettingsByParameterType(max, min, parameterType);
        }
        /// <summary>
        /// Fills the caller's DataTable with the stored chart maximum and minimum for the parameter
        /// type given as an integer.
        /// </summary>
        public void GetParameterMaxMin(int parameterType, DataTable dt)
        {
            this.dataSeriesCollection.GetParameterMaxMin(parameterType, dt);
        }
        /// <summary>
        /// Passes dt unchanged to the database layer, which writes its maxima and minima to
        /// parameters that already exist.
        /// </summary>
        public void UpdateParametersMaxMinForExisted(DataTable dt)
        {
            this.dataSeriesCollection.UpdateParametersMaxMinForExisted(dt);
        }
#endregion
        /// <summary>
        /// Returns the database layer's result for one series; a DataDBException arrives as
        /// DataBLException.
        /// </summary>
        public bool DeleteDataSeries(int dataSeriesID)
        {
            return this.dataSeriesCollection.DeleteDataSeries(dataSeriesID);
        }

        /// <summary>
        /// Deletes the location's series one by one; see the collection method for how a single
        /// failed delete ends the loop.
        /// </summary>
        public bool DeleteDataSeriesOnLocation(int locationID)
        {
            return this.dataSeriesCollection.DeleteDataSeriesOnLocation(locationID);
        }

        /// <summary>
        /// Only moves the series row to another location; nothing is merged with the series already
        /// on the new location.
        /// </summary>
        public bool ChangeDataSeriesLocation(int newLocationId, int dataSeriesId)
        {
            return this.dataSeriesCollection.ChangeDataSeriesLocation(newLocationId, dataSeriesId);
        }

        /// <summary>
        /// Rewrites the series' parameter rows and Blob from the given object and returns it with
        /// new parameter IDs. Exceptions are rethrown unchanged.
        /// </summary>
        public DataSeries UpdateCompensatedDataSeries(DataSeries dataSeries)
        {
            try
            {
                dataSeries = this.dataSeriesCollection.UpdateCompensatedDataSeries(dataSeries);
            }
            catch (Exception ex)
            {
                throw;
            }
            return dataSeries;
        }

        /// <summary>
        /// Only the DHO version checks anything: it requires write access to the export folder and
        /// asks MachineInformation about free space there, while other versions get true. A
        /// CustomBLException reaches the caller. Any other failure is logged, as a marker message
        /// and as the exception, and counted as enough space.
        /// </summary>
        public bool HasEnoughSpace()
        {
            bool enoughSpaceFlag = true;
            try
            {
                string exportFolderName = ProjectController.Instance.GetExportFolderName();
                MachineInformation myMachineInformation = MachineInformation.GetInstance();
                // The export folder name is fetched before the version test, so a failure there is
                // also logged and answered with true outside DHO.
                if (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO)
                {
                    Utility.WriteAccessRightCheck(exportFolderName);
                    enoughSpaceFlag = myMachineInformation.HasEnoughSpace(exportFolderName);
                }


            }
            catch (CustomBLException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // A failed check does not block the caller: the result is forced to true.
                enoughSpaceFlag = true;
                Utility.LogErrorMessage(new Exception("DID NOT finish method HasEnoughSpace() ok. failed!"));
                Utility.LogErrorMessage(ex);
            }
            return enoughSpaceFlag;
        }

        /// <summary>
        /// Loads settings, parameters and records. In a QAQC Blob, deleted compensated-pressure
        /// records are left out and values come back with their correction factor added, as
        /// GetRecordsFromBlob does.
        /// </summary>
        public DataSeries GetDataSeries(int dataSeriesID)
        {
            return this.dataSeriesCollection.GetDataSeries(dataSeriesID);
        }

        /// <summary>
        /// With at least one series on the location, returns a single unsaved series built from all
        /// of them with the first as base; its DataSeriesID is -1.
        /// </summary>
        public DataSeries GetMergedDataSeriesOnLocation(int locationID)
        {
            return this.dataSeriesCollection.GetMergedDataSeriesOnLocation(locationID);
        }

        /// <summary>
        /// Adds the Blob's records to the parameters already in dataSeries and returns the same
        /// object. Every parameter ID in the Blob must be present in its ParameterList.
        /// </summary>
        public DataSeries GetDataRecordsFromBlob(Blob blob, DataSeries dataSeries)
        {
            return dataSeriesCollection.GetDataRecordsFromBlob(blob, dataSeries);
        }
        /// <summary>
        /// The only reason that we wrote this method is because we need to get records for QAQC version of time series.
        /// We feel that we do not have a choice. This method is intend for both DHO and DVO !!!!!!!!!!!!!
        /// </summary>
        /// <param name="dataSeriesID"></param>
        /// <returns></returns>
        public DataSeries GetDataSeriesForExport(int dataSeriesID)
        {
            // Unlike GetDataSeries, keeps deleted records with their flags and returns stored
            // values with the correction factor kept separate.
            return this.dataSeriesCollection.GetDataSeriesForExport(dataSeriesID);
        }

        /// <summary>
        /// Averages pressure per time across the location's series in cmH2O; the collection method
        /// shows how repeated times are combined.
        /// </summary>
        public LoggerRecordCollection MergeDataSeriesByLocationInCmH2O(int locationId)
        {
            return this.dataSeriesCollection.MergeDataSeriesByLocationInCmH2O(locationId);
        }

        /// <summary>
        /// Loads the series, converts its values into GUI units in place and writes each format
        /// enabled on the temporary project into exportSettings.ExportFolder, returning one
        /// ExportResult per format. All four entries are created up front so ExportReport can index
        /// any format without checking. Exporter exceptions are not caught here, so they leave this
        /// method without a result.
        /// </summary>
        public Dictionary<ExportFileType, ExportResult> ExportDataSeries(int dataSeriesID, ExportSettings exportSettings)
        {
            Dictionary<ExportFileType, ExportResult> exportResultForLocation = new Dictionary<ExportFileType, ExportResult>();
            ProjectController myProjectController = ProjectController.Instance;

            // DHO reads the export copy, which keeps deleted records and uncorrected values; other
            // versions use GetDataSeries.
            DataSeries dataSeries = ApplicationController.DOVersion.DHO == ApplicationController.ProgramVersion ? this.GetDataSeriesForExport(dataSeriesID) : this.GetDataSeries(dataSeriesID);

            string exportPath = exportSettings.ExportFolder;

            // The file name is built once from the location name, the serial number and whether
            // compensated data is wanted. It is then passed through GetLegalFileName for each
            // exporter, so characters such as / or : become _.
            string filename = myProjectController.GetExportFileName(dataSeries.LocationInformation.Name, dataSeries.LoggerBasic.SerialNumber, !exportSettings.ExportUncompensated);
            // The conversion changes dataSeries in place, so every exporter below receives values
            // already in GUI units.
            dataSeries = this.ConvertDataSeriesIntoGuiUnits(dataSeries);

            exportResultForLocation.Add(ExportFileType.MON, new ExportResult());
            exportResultForLocation.Add(ExportFileType.CSV, new ExportResult());
            exportResultForLocation.Add(ExportFileType.NITG, new ExportResult());
            exportResultForLocation.Add(ExportFileType.XLSX, new ExportResult());

            #region Export MON, CSV and NITG
            // MON, CSV and NITG are written only when HasUserSelectedPressure accepts the series
            // or Logger.IsFlowMan holds for its type. Otherwise all three are marked as not
            // matching, and ExportReport lists the series under that heading.
            if (dataSeries.HasUserSelectedPressure(exportSettings.ExportUncompensated) || Logger.IsFlowMan(dataSeries.LoggerBasic.TypeID))
            {
                if (myProjectController.TempProject.ExportMON)//Export MON
                {
                    MONReport mon = new MONReport();
                    // Each exporter's Downloading event feeds the same forwarder, so progress
                    // reaches Processing with this controller as sender. A success flag is set
                    // only after Export returns without throwing.
                    mon.Downloading += new ProcessingEventHandler(this.export_Processing);
                    mon.Export(exportPath, GetLegalFileName(filename), dataSeries, exportSettings);

                    exportResultForLocation[ExportFileType.MON].ExportSuccessfully = true;
                }

                if (myProjectController.TempProject.ExportCSV)//Export CSV
                {
                    CSVReport mon = new CSVReport();
                    mon.Downloading += new ProcessingEventHandler(this.export_Processing);
                    mon.Export(exportPath, GetLegalFileName(filename), dataSeries, exportSettings);

                    exportResultForLocation[ExportFileType.CSV].ExportSuccessfully = true;
                }


                if (myProjectController.TempProject.ExportNITG)//Export NITG
                {
                    // For types where IsFlowMan holds, NITG is not attempted and Flowman is set,
                    // so ExportReport lists them separately. Other types are exported only when
                    // Logger.IsSupportedDiverByNITG accepts them; an unsupported type leaves
                    // ExportSuccessfully as the new ExportResult set it.
                    if (!Logger.IsFlowMan(dataSeries.LoggerBasic.TypeID))
                    {
                        ExportNitgFileController nitgController = ExportNitgFileController.GetInstance();
                        if (Logger.IsSupportedDiverByNITG(dataSeries.LoggerBasic.TypeID))
                        {
                            nitgController.CreateNITGFile(dataSeries,exportSettings,GetLegalFileName(filename));
                            exportResultForLocation[ExportFileType.NITG].ExportSuccessfully = true;
                        }
                    }
                    else
                    {
                        exportResultForLocation[ExportFileType.NITG].Flowman = true;
                    }
                }
            }
            else
            {
                // All three are cleared together, which lets ExportReport test only the MON entry.
                exportResultForLocation[ExportFileType.MON].MatchUserSelection = false;
                exportResultForLocation[ExportFileType.CSV].MatchUserSelection = false;
                exportResultForLocation[ExportFileType.NITG].MatchUserSelection = false;
            }
            #endregion
            // XLSX does not depend on the pressure test above, so a series that failed it can
            // still be exported here. The columns come from the project's ExportColumnsXLSX.
            if (myProjectController.TempProject.ExportXLSX)  //Export XLSX
            {
                ExportXlsxFile excel = new ExportXlsxFile();
                excel.Downloading += new ProcessingEventHandler(this.export_Processing);
                excel.Export(exportPath, GetLegalFileName(filename), dataSeries, exportSettings, myProjectController.TempProject.ExportColumnsXLSX);
                exportResultForLocation[ExportFileType.XLSX].ExportSuccessfully = true;
            }
            
            return exportResultForLocation;
        }

        /// <summary>
        /// Turns the per-series results of ExportDataSeries into one message. Entry i of
        /// arrayListExportReport must be the dictionary for row i of dataSeriesInfo, whose columns
        /// 0 and 1 are printed side by side, and numberOfRecords must not exceed either input.
        /// Lines are gathered per format, then joined as successes first and failures second, each
        /// block headed by its format name.
        /// </summary>
        public string ExportReport(string[,] dataSeriesInfo, ArrayList arrayListExportReport, int numberOfRecords)
        {
            ProjectController myProjectController = ProjectController.Instance;

            string result = string.Empty;

            string successAll = string.Empty;
            string unsuccessAll = string.Empty;
            string successMon = string.Empty;
            string successCSV = string.Empty;
            string unsuccessMon = string.Empty;
            string notMatchSettings = string.Empty;
            string unsuccessCSV = string.Empty;
            string successNITG = string.Empty;
            string unsuccessNITG = string.Empty;
            string successXLSX = string.Empty;
            string unsuccessXLSX = string.Empty;
            string notSupportedFlowman = string.Empty;

            bool flagDataNotMatch = false;
            bool flgaFlowman = false;

            // numberOfRecords bounds the loop, so any entries beyond it in either input are
            // ignored.
            for (int i = 0; i < numberOfRecords; i++)
            {
                Dictionary<ExportFileType, ExportResult> exportResultOfLocation = arrayListExportReport[i] as Dictionary<ExportFileType, ExportResult>;
                // A series is listed as not matching and skipped only when XLSX export is off.
                // With XLSX on it goes through the format checks, so a mismatched series with MON
                // enabled is listed as MON unsuccessful, because its MON result was never marked
                // successful.
                if (!exportResultOfLocation[ExportFileType.MON].MatchUserSelection && !myProjectController.TempProject.ExportXLSX)
                {
                    // Each listed line is column 0, two spaces, column 1 and a line break.
                    notMatchSettings = notMatchSettings + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                    flagDataNotMatch = true;
                    continue;
                }
                else
                {
                    // Flowman is set only when NITG export was on, so this list holds the series
                    // that NITG skipped for their type.
                    if (exportResultOfLocation[ExportFileType.NITG].Flowman)
                    {
                        notSupportedFlowman = notSupportedFlowman + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        flgaFlowman = true;
                    }
                    

                    if (myProjectController.TempProject.ExportMON)
                    {
                        if (exportResultOfLocation[ExportFileType.MON].ExportSuccessfully)
                        {
                            successMon = successMon + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                        else
                        {
                            unsuccessMon = unsuccessMon + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                    }
                    if (myProjectController.TempProject.ExportCSV)
                    {
                        if (exportResultOfLocation[ExportFileType.CSV].ExportSuccessfully)
                        {
                            successCSV = successCSV + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                        else
                        {
                            unsuccessCSV = unsuccessCSV + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }

                    }
                    if (myProjectController.TempProject.ExportXLSX)
                    {
                        if (exportResultOfLocation[ExportFileType.XLSX].ExportSuccessfully)
                        {
                            successXLSX = successXLSX + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                        else
                        {
                            unsuccessXLSX = unsuccessXLSX + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }

                    }
                    // Series flagged Flowman are kept out of NITG successes and failures, because
                    // they already appear in the separate note.
                    if (myProjectController.TempProject.ExportNITG && !exportResultOfLocation[ExportFileType.NITG].Flowman)
                    {
                        if (exportResultOfLocation[ExportFileType.NITG].ExportSuccessfully)
                        {
                            successNITG = successNITG + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                        else
                        {
                            unsuccessNITG = unsuccessNITG + dataSeriesInfo[i, 0] + "  " + dataSeriesInfo[i, 1] + Environment.NewLine;
                        }
                    }
                }
            }

            // Blocks are appended in a fixed order: MON, CSV, XLSX, NITG, then the not-matching
            // and not-supported notes. A format whose list is empty adds no heading.
            if (myProjectController.TempProject.ExportMON)
            {
                if (!successMon.Equals(string.Empty))
                {
                    successAll = successAll + AppStrings.appMsgExportMONName + ":" + Environment.NewLine + successMon + Environment.NewLine;
                }

                if (!unsuccessMon.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgExportMONName + ":" + Environment.NewLine + unsuccessMon + Environment.NewLine;
                }
            }

            if (myProjectController.TempProject.ExportCSV)
            {
                if (!successCSV.Equals(string.Empty))
                {
                    successAll = successAll + AppStrings.appMsgExportCSVName + ":" + Environment.NewLine + successCSV + Environment.NewLine;
                }

                if (!unsuccessCSV.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgExportCSVName + ":" + Environment.NewLine + unsuccessCSV + Environment.NewLine;
                }
            }
            if (myProjectController.TempProject.ExportXLSX)
            {
                if (!successXLSX.Equals(string.Empty))
                {
                    successAll = successAll + AppStrings.appMsgExportXLSXName + ":" + Environment.NewLine + successXLSX + Environment.NewLine;
                }

                if (!unsuccessXLSX.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgExportXLSXName + ":" + Environment.NewLine + unsuccessXLSX + Environment.NewLine;
                }
            }
            if (myProjectController.TempProject.ExportNITG)
            {
                if (!successNITG.Equals(string.Empty))
                {
                    successAll = successAll + AppStrings.appMsgExportNITGName + ":" + Environment.NewLine + successNITG + Environment.NewLine;
                }

                if (!unsuccessNITG.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgExportNITGName + ":" + Environment.NewLine + unsuccessNITG + Environment.NewLine;
                }
            }

            if (flagDataNotMatch)
            {
                if (!notMatchSettings.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgExportDataNotMatchSettings + ":" + Environment.NewLine + notMatchSettings + Environment.NewLine;
                }
            }

            if (flgaFlowman)
            {
                if (!notSupportedFlowman.Equals(string.Empty))
                {
                    unsuccessAll = unsuccessAll + AppStrings.appMsgNITGNotSupportFlowman + ":" + Environment.NewLine + notSupportedFlowman + Environment.NewLine;
                }

            }


            // The overall headings are added only to non-empty parts. The two parts are always
            // joined with a line break, so with nothing to report the result is a single
            // Environment.NewLine.
            if (!successAll.Equals(string.Empty))
            {
                successAll = AppStrings.appMsgExportSuccessfully + Environment.NewLine + successAll;
            }
            if (!unsuccessAll.Equals(string.Empty))
            {
                unsuccessAll = AppStrings.appMsgExportUnsuccessfully + Environment.NewLine + unsuccessAll;
            }

            result = successAll + Environment.NewLine + unsuccessAll;

            return result;
        }

        private void export_Processing(object sender, ProcessEventArgs e)
        {
            if (this.Processing != null)
            {
                this.Processing(this, e);
            }
        }

        /// <summary>
        /// Converts dsSource in place and returns the same object, so the caller's series ends up
        /// in application units. Altitude is converted except for IsFlowMan types. The source unit
        /// of each record is read from its parameter's OriginalReference, which is not changed
        /// here, so values must still be in that unit when this is called. A UnitConvertException
        /// becomes a CustomBLException with the same message and inner exception.
        /// </summary>
        public DataSeries ConvertDataSeriesIntoGuiUnits(DataSeries dsSource)
        {
            DataSeries result = dsSource;
            try
            {
                if (!Logger.IsFlowMan(result.LoggerBasic.TypeID))
                {
                    result.Settings.Altitude = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(result.Settings.Altitude, ParameterType.Altitude);
                }



                // Every parameter is visited, including ones without records.
                foreach (LoggerParameter parameter in result.ParameterList)
                {
                    foreach (LoggerRecord record in parameter.Records)
                    {
                        // Only CurrentValue changes; correction factors and the parameters' ranges
                        // and references keep their original units.
                        record.CurrentValue = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(record.CurrentValue, parameter.OriginalReference.ExportUnit, parameter.ParameterType).Value;
                    }
                }
            }
            catch (UnitConvertException ucEx)
            {
                throw new CustomBLException(ucEx.Message, ucEx.InnerException);
            }
            return result;
        }





        /// <summary>
        /// Replaces the nine characters listed below with _, then IsLegalFileName catches any other
        /// character the platform reports as invalid in file names. For example, Well A/B:1 becomes
        /// Well A_B_1. Spaces and dots are kept.
        /// </summary>
        public string GetLegalFileName(string locationName)
        {
            locationName = locationName.Replace("\\", "_");//Path
            locationName = locationName.Replace("/", "_");//Path
            locationName = locationName.Replace(":", "_");
            locationName = locationName.Replace("?", "_");
            locationName = locationName.Replace("*", "_");
            locationName = locationName.Replace("\"", "_");
            locationName = locationName.Replace("<", "_");
            locationName = locationName.Replace(">", "_");
            locationName = locationName.Replace("|", "_");

            locationName = this.IsLegalFileName(locationName);
            return locationName;
        }
        /// <summary>
        /// Returns the cleaned string. Each pass finds the first invalid character and replaces
        /// every occurrence of it, so the loop runs once per distinct invalid character: twice for
        /// a name holding three copies of one invalid character and one of another.
        /// </summary>
        private string IsLegalFileName(string locationName)
        {
            while (locationName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
            {
                int index = locationName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars());
                string badChar = locationName.Substring(index, 1);
                locationName = locationName.Replace(badChar, "_");
            }
            return locationName;
        }

        /// <summary>
        /// Returns an empty DataTable without querying when no compensation status is selected and
        /// baro locations are not requested.
        /// </summary>
        public DataTable SearchDataSeries(DataFilter dataFilter)
        {
            return this.dataSeriesCollection.SearchDataSeries(dataFilter);
        }

        public DataTable GetLocationsWithRecentDataSeries()
        {
            return this.dataSeriesCollection.GetLocationsWithRecentDataSeries();
        }
        /// <summary>
        /// Each row of the result holds the series ID, its start and end times as start  ---  end
        /// text, and its compensation status ID, in the database's row order.
        /// </summary>
        public string[,] GetDataSeriesOnLocation(int locationID)
        {
            return this.dataSeriesCollection.GetDataSeriesOnLocation(locationID);
        }
        /// <summary>
        /// Returns the latest end time among the location's series, or null when the database gives
        /// no row or only empty values.
        /// </summary>
        public DateTime? GetMaxEndTimeDataSeriesOnLocation(int locationID)
        {
            return this.dataSeriesCollection.GetMaxEndTimeDataSeries(locationID);
        }

        private void RemoveDuplicatedAndMergeDataSeries(DataSeries dataSeries)
        {
            string locationName = dataSeries.LocationInformation.Name;
            Location existLocation = LocationController.GetInstance().GetExistingLocation(locationName);
            if (existLocation != null)
            {
                DataTable dt = this.dataSeriesCollection.GetDataSeriesListOnLocation(existLocation.ID);
            }

        }

        /// <summary>
        /// monitoringPointID is used as a location ID. The edit is made only when that location
        /// holds exactly one series; otherwise false is returned.
        /// </summary>
        public bool ApplyEdit(string parameterType, int monitoringPointID, double correctionFactor, DateTime recordTime, string comments, bool isDeleted, bool isEdit)
        {
            return this.dataSeriesCollection.ApplyEdit(parameterType, monitoringPointID, correctionFactor, recordTime, comments, isDeleted, isEdit);
        }

        /// <summary>
        /// Marks every pressure and compensated-pressure record from beginTime to endTime, both
        /// inclusive, as approved or not, and passes the same range to the location's manual
        /// measurements.
        /// </summary>
        public bool ApplyApprove(int monitoringPointID, DateTime beginTime, DateTime endTime, string comment, bool isApproved)
        {
            return this.dataSeriesCollection.ApplyApprove(monitoringPointID, beginTime, endTime, comment, isApproved);
        }

        /// <summary>
        /// compendatedParameter maps each time to a pair: index 0 is the compensated value and
        /// index 1 its correction factor, both in unitName.
        /// </summary>
        public bool AddCompensatedParameter(int monitoringPointId, string unitName, SortedList<DateTime, double[]> compendatedParameter,int barometricCompensationMethod)
        {
            return this.dataSeriesCollection.AddCompensatedParameter(monitoringPointId, unitName, compendatedParameter, barometricCompensationMethod);
        }

        /// <summary>
        /// Copies one parameter's records, or the manual measurements, from one location's single
        /// series to another's. Both locations must hold exactly one series for the record copy to
        /// run.
        /// </summary>
        public bool CopyData(string ParameterType, int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime)
        {
            return this.dataSeriesCollection.CopyData(ParameterType, MonitoringPointIDFrom, MonitoringPointIDTo, StartTime, EndTime);
        }

        /// <summary>
        /// List form of ApplyEdit: item i of each list belongs to RecordTime[i], and the count is
        /// taken from CorrectionFactor.
        /// </summary>
        public bool ApplyEdit(string parameterType, int monitoringPointID, List<double> CorrectionFactor, List<DateTime> RecordTime, List<string> Comments, List<bool> isDeleted, bool isEdit)
        {
            return this.dataSeriesCollection.ApplyEdit(parameterType, monitoringPointID, CorrectionFactor, RecordTime, Comments, isDeleted, isEdit);
        }

        /// <summary>
        /// value is stored as given, together with the current application length unit ID; it is
        /// not converted.
        /// </summary>
        public bool EditManualmeasurements(int manualmeasurementId, double value, DateTime dateTime)
        {
            return this.dataSeriesCollection.EditManualmeasurements(manualmeasurementId, value, dateTime);
        }

        /// <summary>
        /// Marks the given times of the location's compensated pressure as deleted; times that
        /// parameter does not hold are ignored.
        /// </summary>
        public bool DeleteSelectedPointsOnCompensatedParameter(int monitoringpointId, List<DateTime> points)
        {
            return this.dataSeriesCollection.DeleteSelectedPointsOnCompensatedParameter(monitoringpointId, points);
        }

        #endregion for DHO



        /// <summary>
        /// True when compensated series on the location, each compared with the series just before
        /// it, never disagree on compensation method; the collection method holds the exact rule.
        /// </summary>
        public bool IsCompensationTypeSameForAllDataSeries(int locationId)
        {
            bool bIsSame = false;
            DataSeries tempDataSeries;
            try
            {
                tempDataSeries = new DataSeries(true);
                bIsSame = this.dataSeriesCollection.IsCompensationTypeSameForAllDataSeries(locationId);
            }
            catch (Exception)
            {
                throw;
            }
            return bIsSame;

        }

        /// <summary>
        /// Merges every series on the location into tempDataSeries, saves the result as a new
        /// series, deletes the originals and, when asked, strips its compensated pressure. Nothing
        /// is saved when the collection returns no IDs to delete. Exceptions are rethrown
        /// unchanged; otherwise the result is true.
        /// </summary>
        public bool MergeAndRemoveDuplicatedDataByLocation(int locationId, bool removeCompensatedData)
        {
            bool bResult = false;
            DataSeries tempDataSeries;
            try
            {
                tempDataSeries = new DataSeries(true);
                List<int> dataSeriesToRemove = this.dataSeriesCollection.MergeAndRemoveDuplicatedDataSeriesByLocation(locationId, tempDataSeries);
                if (dataSeriesToRemove.Count > 0)
                {
                    // The import save deletes the listed series after the merged one is stored and
                    // sets tempDataSeries.DataSeriesID to the new ID, which the removal below then
                    // uses.
                    this.SaveNewDataSeriesToDBForImportDO(tempDataSeries, dataSeriesToRemove, true);
                }
                if (removeCompensatedData)
                {
                    // Runs whether or not a merged series was saved, on whatever ID tempDataSeries
                    // holds at that point.
                    this.RemoveCompensatedParameterFromDataSeries(tempDataSeries.DataSeriesID);
                }
                bResult = true;
            }
            catch (Exception)
            {
                throw;
            }
            return bResult;

        }

        /// <summary>
        /// Merges one location's series as the overload above does, then reports the series done
        /// so far out of totalDataSeries; dataSeriesDone carries over from location to location.
        /// </summary>
        public bool MergeAndRemoveDuplicatedDataByLocation(Location location, bool removeCompensatedData, IProgress<TaskProgressReport> progress, int totalDataSeries, ref int dataSeriesDone)
        {
            // Counted before the merge, which deletes the originals: a location with 4 series adds
            // 3 to dataSeriesDone, one with a single series adds 0, and an empty one gives -1,
            // which Math.Max keeps at 0.
            int mergedDataSeries = this.CountDataSeriesForLocation(location.ID) - 1;
            bool bResult = this.MergeAndRemoveDuplicatedDataByLocation(location.ID, removeCompensatedData);
            dataSeriesDone += Math.Max(mergedDataSeries, 0);
            if (progress != null)
            {
                // Integer percentage: 7 done out of 20 gives 35, and a total of 0 reports 100
                // instead of dividing by zero.
                progress.Report(new TaskProgressReport { Message = location.Name, Percentage = totalDataSeries > 0 ? dataSeriesDone * 100 / totalDataSeries : 100 });
            }
            return bResult;
        }

        public int CountDataSeriesForLocation(int locationId)
        {
            return this.dataSeriesCollection.GetDataSeriesListOnLocation(locationId).Rows.Count;
        }

        /// <summary>
        /// Moves the series into the location by merging it with the location's own series; the
        /// merged series is saved as a new one and the location's old ones are deleted. The moved
        /// series itself stays for the caller to delete. The merged series keeps the settings and
        /// Diver of the location's first series, the merge's base. Returns the ID of the merged series.
        /// </summary>
        public int MergeDataSeriesIntoOtherDataSeries(int locationId, int dataSeriesId, bool removeOtherIfExists)
        {
            // Read with deleted records and uncorrected values kept, the same way the location's
            // own series are read during the merge.
            DataSeries dataSeries = this.dataSeriesCollection.GetDataSeriesForExport(dataSeriesId);
            // The location's first listed series is read without records, only for its settings
            // and Diver. With no series on the location, the [0, 0] index throws.
            DataSeries target = this.GetDataSeriesWithoutDataPoints(int.Parse(this.dataSeriesCollection.GetDataSeriesOnLocation(locationId)[0, 0]));
            // Settings and Diver are taken from the target by reference. The location is read
            // fresh by ID, so the save, which looks the location up by name, finds this location.
            dataSeries.Settings = target.Settings;
            dataSeries.LoggerBasic = target.LoggerBasic;
            dataSeries.LocationInformation = LocationController.GetInstance().GetLocation(locationId);
            // With ID -1 the moved series joins the merge under key -1. The merge lists only IDs
            // above 0 for deletion, so the moved series' stored original survives, while the
            // location's own series, base included, are listed.
            dataSeries.DataSeriesID = -1;
            List<int> dataSeriesToRemove = this.dataSeriesCollection.MergeAndRemoveDuplicatedDataSeriesByLocation(locationId, dataSeries);
            this.SaveNewDataSeriesToDBForImportDO(dataSeries, dataSeriesToRemove, true);
            if (removeOtherIfExists)
            {
                // After the save, dataSeries.DataSeriesID holds the merged series' new ID, so only
                // the merged series loses its compensated pressure.
                this.RemoveCompensatedParameterFromDataSeries(dataSeries.DataSeriesID);
            }
            return dataSeries.DataSeriesID;
        }

        /// <summary>
        /// Saves the Deleted flags of the series' records. The values of the series may be in GUI
        /// units, so only the flags are copied onto the stored records.
        /// </summary>
        public void UpdateDataSeries(DataSeries dataSeries)
        {
            // DataSeriesID must name a stored series; records whose times the stored series lacks
            // are ignored.
            this.dataSeriesCollection.UpdateDeletedFlags(dataSeries);
        }

        /// <summary>
        /// Settings, location, logger and parameters of the series, without its records.
        /// </summary>
        public DataSeries GetDataSeriesWithoutDataPoints(int dataSeriesID)
        {
            return this.dataSeriesCollection.GetDataSeriesWithoutDataPoints(dataSeriesID);
        }

        public (int locationId, string name) GetLocationIdAndNameFromDataSeries(int dataSeriesID)
        {
            // Reads settings and parameters only; the location is the one the settings row
            // currently points to.
            Location location = this.GetDataSeriesWithoutDataPoints(dataSeriesID).LocationInformation;
            return (location.ID, location.Name);
        }

        /// <summary>
        /// An uncompensated series has no method (None), whatever method it last held.
        /// </summary>
        public BarometricCompensationMethod GetBarometricCompensationMethod(int dataSeriesID)
        {
            DataSeriesSettings settings = this.GetDataSeriesWithoutDataPoints(dataSeriesID).Settings;
            return settings.CompensationStatusID == CompensationStatus.Uncompensated ? BarometricCompensationMethod.None : settings.BarometricCompensationMethod;
        }

        /// <summary>
        /// The stored integer is cast to Baudrate without validation, so any value the database
        /// holds comes back as that enum value.
        /// </summary>
        public Baudrate GetMaxBaudRateForDataDownload()
        {
            return (Baudrate)DataDBController.GetInstance().IDataDB.GetMaxBaudRateForDataDownload();
        }

        public void SetMaxBaudRateForDataDownload(int baudRate)
        {
            DataDBController.GetInstance().IDataDB.SetMaxBaudRateForDataDownload(baudRate);
        }

        /// <summary>
        /// Stores the DAT file the series was read from (name and bytes) with the series.
        /// </summary>
        private static void KeepDatFile(DataSeries dataSeries, string fileName)
        {
            // Does nothing for a null or unsaved series (ID 0 or below) or for a file whose
            // extension is not .DAT in any letter case. Backslashes become slashes before
            // GetFileName, so a Windows path yields just the name on any platform: C:\Data\W1.dat
            // gives W1.dat. The whole file is read into memory.
            if (dataSeries == null || dataSeries.DataSeriesID <= 0 || !string.Equals(System.IO.Path.GetExtension(fileName), ".DAT", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            DataDBController.GetInstance().IDataDB.UpdateDataSeriesDatFile(dataSeries.DataSeriesID, System.IO.Path.GetFileName(fileName.Replace('\\', '/')), System.IO.File.ReadAllBytes(fileName));
        }

        /// <summary>
        /// The DAT file of the series, if it has one: dat_filename and the file's bytes in dat.
        /// </summary>
        public DataTable GetDatFiles(int dataSeriesID)
        {
            // Returns a new DataTable filled by the database layer; it has no rows when the series
            // has no stored DAT file.
            DataTable dt = new DataTable();
            DataDBController.GetInstance().IDataDB.GetDatFiles(dataSeriesID, dt);
            return dt;
        }

        /// <summary>
        /// Diver-HUB takes DAT files, so a series is suitable when it has one.
        /// </summary>
        public bool IsDataSerieSuitableForUpload(int dataSeriesID)
        {
            // True exactly when a DAT file is stored for the series, whatever else the series
            // holds.
            return this.GetDatFiles(dataSeriesID).Rows.Count > 0;
        }
        #region Nested type: DataSeriesCollection

        /// <summary>
        /// Does the database work behind DataController: it reads settings, parameter rows and
        /// record Blobs into DataSeries objects, writes them back, merges the series of a location
        /// and applies QAQC edits. Every record change ends by packing all records of the series
        /// into a new Blob with WriteRecordsToBlob and replacing the stored one. Database
        /// exceptions are mostly rethrown as DataBLException carrying the method name and message;
        /// the full-database case keeps the original as InnerException.
        /// </summary>
        public class DataSeriesCollection : IDisposable
        {
            #region Fields

            /// <summary>
            /// DataDBController's shared database object, taken in the constructor; every query in
            /// this class goes through it.
            /// </summary>
            private IDataDB db;
            private DataTable dtDataSeriesList;

            /// <summary>
            /// loggerDataFile_Processing raises this without a null check, so
            /// ReadDataSeriesInDatFile expects a subscriber; DataController attaches one around
            /// that call.
            /// </summary>
            public event ProcessingEventHandler Processing;

            #endregion

            #region Constructors

            #region IDisposable Members

            public void Dispose()
            {
                // The database object is DataDBController's, shared by every controller: it is
                // let go here, not disposed.
                this.db = null;

                if (this.dtDataSeriesList != null)
                {
                    this.dtDataSeriesList.Dispose();
                    this.dtDataSeriesList = null;
                }
            }

            #endregion

            /// <summary>
            /// The database object is captured here once; a later change in DataDBController is not
            /// seen by this instance.
            /// </summary>
            public DataSeriesCollection()
            {
                this.db = DataDBController.GetInstance().IDataDB;
                this.dtDataSeriesList = new DataTable();
            }

            #endregion
            
            /// <summary>
            /// Fills a new DataTable on each call. Callers read its data_series_id and time
            /// columns, and a DataDBException becomes a DataBLException.
            /// </summary>
            public DataTable GetDataSeriesListOnLocation(int locationID)
            {
                try
                {
                    DataTable dt = new DataTable();
                    this.db.GetDataSeriesListOnLocation(locationID, dt);
                    return dt;
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetDataSeriesListOnLocation(int locationID)", dbEx.Message);
                }
            }

            /// <summary>
            /// Returns the database layer's result for one ID.
            /// </summary>
            public bool DeleteDataSeries(int dataSeriesID)
            {
                try
                {
                    return this.db.DeleteDataSeries(dataSeriesID);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.DeleteDataSeries(int dataSeriesID)", dbEx.Message);
                }
            }

            /// <summary>
            /// With no series on the location the loop never runs, and true is returned.
            /// </summary>
            public bool DeleteDataSeriesOnLocation(int locationID)
            {
                DataTable dt = GetDataSeriesListOnLocation(locationID);
                int dsCount = dt.Rows.Count;
                bool returnValue = true;
                for (int i = 0; i < dsCount; i++)
                {
                    int dataSeriesId = int.Parse(dt.Rows[i]["data_series_id"].ToString());
                    // && short-circuits, so once one delete returns false the remaining series are
                    // not attempted and the result stays false. An exception from a delete ends
                    // the loop at once.
                    returnValue = returnValue && this.DeleteDataSeries(dataSeriesId);
                }
                return returnValue;
            }

            /// <summary>
            /// This operation assumes that the series being moved doesnt have
            /// a duplicate series in the new location
            /// </summary>
            /// <param name="newLocationId"></param>
            /// <param name="dataSeriesId"></param>
            /// <returns></returns>
            public bool ChangeDataSeriesLocation(int newLocationId, int dataSeriesId)
            {
                bool breturnValue = false;
                try
                {
                    // Only the series' location changes; its parameters and records are left
                    // untouched.
                    breturnValue = this.db.UpdateDataSeriesLocation(newLocationId, dataSeriesId);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.ChangeDataSeriesLocation(int newLocationId, int dataSeriesID)", dbEx.Message);
                }
                return breturnValue;
            }

            /// <summary>
            /// Replaces the whole parameter list. The list is built with the
            /// BarometricCompensationMethod already in dataSeries.Settings, so settings must be
            /// loaded first, as every reader here does.
            /// </summary>
            public void LoadParameterList(int nDataSeriesID, DataSeries dataSeries)
            {
                DataTable dt = new DataTable();
                this.db.GetParameterList(nDataSeriesID, dt);

                dataSeries.ParameterList = new LoggerParameterCollection(dt, dataSeries.Settings.BarometricCompensationMethod);

            }

            public DataSeries GetDataRecordsFromBlob(Blob blob, DataSeries dataSeries)
            {
                GetRecordsFromBlob(blob, dataSeries.ParameterList, dataSeries);
                return dataSeries;
            }

            /// <summary>
            /// The order matters. Settings come first, because they set LoggerBasic, whose serial
            /// number GetRecordsFromBlob starts from, and the compensation method LoadParameterList
            /// needs. Parameters come next, then records, which are filed under parameter IDs that
            /// must already exist.
            /// </summary>
            public DataSeries GetDataSeries(int dataSeriesID)
            {
                DataSeries dataSeries = new DataSeries();
                try
                {
                    // The ID is set first, so the returned object names the series even when no
                    // settings row exists.
                    dataSeries.DataSeriesID = dataSeriesID;
                    this.SetDataSeriesSettings(dataSeriesID, dataSeries);
                    this.LoadParameterList(dataSeriesID, dataSeries);

                    this.GetRecordsInSeries(dataSeriesID, dataSeries);

                    return dataSeries;
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetDataSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                }
            }

            public DataSeries GetDataSeriesWithoutDataPoints(int dataSeriesID)
            {
                DataSeries dataSeries = new DataSeries();
                try
                {
                    dataSeries.DataSeriesID = dataSeriesID;
                    this.SetDataSeriesSettings(dataSeriesID, dataSeries);
                    this.LoadParameterList(dataSeriesID, dataSeries);
                    return dataSeries;
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetDataSeriesWithoutDataPoints(int dataSeriesID)", dbEx.Message);
                }
            }

            /// <summary>
            /// The stored records are read raw (as QAQC does, deleted ones included), given the
            /// Deleted flag of the same parameter and time in dataSeries, and written back.
            /// </summary>
            public void UpdateDeletedFlags(DataSeries dataSeries)
            {
                // Parameters are matched by ParameterID and records by time. Stored records with
                // no matching time in dataSeries keep their flag, and the rewritten Blob keeps the
                // stored values.
                DataSeries stored = this.GetDataSeriesForQAQC(dataSeries.DataSeriesID);
                foreach (LoggerParameter changed in dataSeries.ParameterList)
                {
                    foreach (LoggerParameter parameter in stored.ParameterList)
                    {
                        if (parameter.ParameterID != changed.ParameterID)
                        {
                            continue;
                        }
                        foreach (LoggerRecord record in parameter.Records)
                        {
                            if (changed.Records.Contains(record.DateTime))
                            {
                                record.Deleted = changed.Records[record.DateTime].Deleted;
                            }
                        }
                    }
                }
                // The whole Blob is rebuilt from the stored series, so the records of every
                // parameter are written back as read.
                Blob blob = this.WriteRecordsToBlob(stored.ParameterList);
                this.UpdateDataSeriesBlob(dataSeries.DataSeriesID, blob.BlobBuffer, blob.Length);
            }

            /// <summary>
            /// Copies the settings row onto dataSeries.Settings and loads the logger and location
            /// it points to. The casts expect master_level as decimal, altitude as int and the
            /// status and chart title IDs as int; a DBNull in any of these columns throws
            /// InvalidCastException. With no row, the series keeps the defaults of a new
            /// DataSeries.
            /// </summary>
            private void SetDataSeriesSettings(int dataSeriesID, DataSeries dataSeries)
            {
                DataTable dtDataSeriesSettings = new DataTable();
                db.GetDataSeriesSettings(dataSeriesID, dtDataSeriesSettings);
                int nLoggerID, nLocationID;

                foreach (DataRow dataRow in dtDataSeriesSettings.Rows)
                {
                    nLoggerID = (int)dataRow["logger_id"];
                    nLocationID = (int)dataRow["location_id"];
                    dataSeries.Settings.DownloadTime = (DateTime)dataRow["download_time"];
                    dataSeries.Settings.StartTime = (DateTime)dataRow["start_time"];
                    dataSeries.Settings.EndTime = (DateTime)dataRow["end_time"];
                    dataSeries.Settings.SampleMode = (string)dataRow["sample_mode"];
                    dataSeries.Settings.SampleRate = (string)dataRow["sample_rate"];
                    dataSeries.Settings.ShowIn3D = (bool)dataRow["show_three_dimension"];
                    dataSeries.Settings.ShowLegend = (bool)dataRow["show_legend"];
                    dataSeries.Settings.SerialInformation = (string)dataRow["serial_information"];
                    dataSeries.Settings.InstrumentNumber = (string)dataRow["instrument_number"];
                    // The decimal master level is widened to double before it is wrapped with its
                    // unit.
                    dataSeries.Settings.Master = new ValueUnit(Convert.ToDouble((decimal)dataRow["master_level"]), (string)dataRow["master_unit"]);
                    dataSeries.Settings.Altitude = new ValueUnit((double)((int)dataRow["altitude"]), (string)dataRow["altitude_unit"]);
                    dataSeries.Settings.CompensationStatusID = (CompensationStatus)((int)dataRow["compensation_status_id"]);
                    dataSeries.Settings.BarometricCompensationMethod = (BarometricCompensationMethod)((int)dataRow["compensation_type"]);
                    dataSeries.Settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id1"]);
                    dataSeries.Settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id2"]);
                    dataSeries.Settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id3"]);

                    LoggerCollection loggers = new LoggerCollection();
                    dataSeries.LoggerBasic = loggers.GetLogger(nLoggerID);
                    //Should be reviewed later, but the information in location DB might change.
                    dataSeries.LocationInformation = LocationController.GetInstance().GetLocation(nLocationID);
                }
            }


            /// <summary>
            /// Loads each series on the location in list order, keeps the first as base and merges
            /// them into it with MergeTwoTimeseries, which adds only times the base lacks and sets
            /// its ID to -1. The result is not saved. A DataDBException is rethrown as a
            /// DataBLException.
            /// </summary>
            public DataSeries GetMergedDataSeriesOnLocation(int locationID)
            {
                int nLoggerID;
                Dictionary<int, DataSeries> minorDataSeriesList = new Dictionary<int, DataSeries>();
                DataSeries majorDataSeries = new DataSeries();
                DataTable dtDataSeriesSettings = new DataTable();

                string[,] strDataSeriesOnLocation = this.GetDataSeriesOnLocation(locationID);
                if (strDataSeriesOnLocation != null)
                {
                    // The array has three columns per series, so Length / 3 is the series count: 4
                    // series give Length 12 and four passes.
                    for (int i = 0; i < strDataSeriesOnLocation.Length / 3; i++)
                    {
                        int dataSeriesID = Convert.ToInt32(strDataSeriesOnLocation[i, 0]);
                        try
                        {
                            DataSeries dataSeries = new DataSeries();
                            dataSeries.DataSeriesID = dataSeriesID;

                            this.db.GetDataSeriesSettings(dataSeriesID, dtDataSeriesSettings);
                            foreach (DataRow dataRow in dtDataSeriesSettings.Rows)
                            {
                                nLoggerID = (int)dataRow["logger_id"];
                                locationID = (int)dataRow["location_id"];
                                dataSeries.Settings.DownloadTime = (DateTime)dataRow["download_time"];
                                dataSeries.Settings.StartTime = (DateTime)dataRow["start_time"];
                                dataSeries.Settings.EndTime = (DateTime)dataRow["end_time"];
                                dataSeries.Settings.SampleMode = (string)dataRow["sample_mode"];
                                dataSeries.Settings.SampleRate = (string)dataRow["sample_rate"];
                                dataSeries.Settings.ShowIn3D = (bool)dataRow["show_three_dimension"];
                                dataSeries.Settings.ShowLegend = (bool)dataRow["show_legend"];
                                dataSeries.Settings.SerialInformation = (string)dataRow["serial_information"];
                                dataSeries.Settings.InstrumentNumber = (string)dataRow["instrument_number"];
                                dataSeries.Settings.Master = new ValueUnit(Convert.ToDouble((decimal)dataRow["master_level"]), (string)dataRow["master_unit"]);
                                dataSeries.Settings.Altitude = new ValueUnit((double)((int)dataRow["altitude"]), (string)dataRow["altitude_unit"]);
                                dataSeries.Settings.CompensationStatusID = (CompensationStatus)((int)dataRow["compensation_status_id"]);
                                dataSeries.Settings.BarometricCompensationMethod = (BarometricCompensationMethod)((int)dataRow["compensation_type"]);
                                dataSeries.Settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id1"]);
                                dataSeries.Settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id2"]);
                                dataSeries.Settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id3"]);

                                LoggerCollection loggers = new LoggerCollection();
                                dataSeries.LoggerBasic = loggers.GetLogger(nLoggerID);
                                //Should be reviewed later, but the information in location DB might change.
                                dataSeries.LocationInformation = LocationController.GetInstance().GetLocation(locationID);

                            }

                            this.LoadParameterList(dataSeriesID, dataSeries);
                            if (i == 0)
                            {
                                majorDataSeries = dataSeries;
                            }
                            GetRecordsInSeries(dataSeriesID, dataSeries);
                            minorDataSeriesList.Add(dataSeriesID, dataSeries);
                        }
                        catch (DataDBException dbEx)
                        {
                            throw new DataBLException("DataSeriesCollection.GetDataSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                        }
                    }
                }

                //merge
                foreach (int key in minorDataSeriesList.Keys)
                {
                    majorDataSeries = MergeTwoTimeseries(majorDataSeries, minorDataSeriesList[key]);
                }
                return majorDataSeries;
            }

            public DataTable GetLocationsWithRecentDataSeries()
            {
                DataTable dt = new DataTable();
                // Fills a new DataTable with whatever the database layer returns; exceptions are
                // not wrapped here.
                this.db.GetLocationsWithRecentDataSeries(dt);
                return dt;
            }
            /// <summary>
            /// Returns maximun time of data in locations
            /// </summary>
            /// <param name="locationID"></param>
            /// <returns></returns>
            public DateTime? GetMaxEndTimeDataSeries(int locationID)
            {
                // Returns the first row whose first column is not empty. A DBNull value prints as
                // an empty string and is skipped, so a location without end times gives null.
                try
                {
                    DataTable dt = new DataTable();
                    this.db.GetMaxEndTimeDataSeriesOnLocation(locationID, dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr[0].ToString() != String.Empty)
                        {
                            return (DateTime)dr[0];
                        }
                    }
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetMaxEndDateTimeDataSeries(int locationID=" + locationID + ")", dbEx.Message);
                }
                return null;
            }

            /// <summary>
            /// Like GetDataSeries, but reads records with GetRecordsInSeriesForDVOQAQC, which keeps
            /// deleted records and keeps values and correction factors apart, and does not load the
            /// location. QAQC edits load through here, so the Blob they write back holds the same
            /// values and deleted records that were read.
            /// </summary>
            public DataSeries GetDataSeriesForQAQC(int dataSeriesID)
            {
                DataSeries dataSeries = new DataSeries();
                try
                {
                    dataSeries.DataSeriesID = dataSeriesID;

                    DataTable dtDataSeriesSettings = new DataTable();
                    this.db.GetDataSeriesSettings(dataSeriesID, dtDataSeriesSettings);
                    int nLoggerID;
                    foreach (DataRow dataRow in dtDataSeriesSettings.Rows)
                    {
                        nLoggerID = (int)dataRow["logger_id"];
                        int nLocationID = (int)dataRow["location_id"];
                        dataSeries.Settings.DownloadTime = (DateTime)dataRow["download_time"];
                        dataSeries.Settings.StartTime = (DateTime)dataRow["start_time"];
                        dataSeries.Settings.EndTime = (DateTime)dataRow["end_time"];
                        dataSeries.Settings.SampleMode = (string)dataRow["sample_mode"];
                        dataSeries.Settings.SampleRate = (string)dataRow["sample_rate"];
                        dataSeries.Settings.ShowIn3D = (bool)dataRow["show_three_dimension"];
                        dataSeries.Settings.ShowLegend = (bool)dataRow["show_legend"];
                        dataSeries.Settings.SerialInformation = (string)dataRow["serial_information"];
                        dataSeries.Settings.InstrumentNumber = (string)dataRow["instrument_number"];
                        dataSeries.Settings.Master = new ValueUnit(Convert.ToDouble((decimal)dataRow["master_level"]), (string)dataRow["master_unit"]);
                        dataSeries.Settings.Altitude = new ValueUnit((double)((int)dataRow["altitude"]), (string)dataRow["altitude_unit"]);
                        dataSeries.Settings.CompensationStatusID = (CompensationStatus)((int)dataRow["compensation_status_id"]);
                        dataSeries.Settings.BarometricCompensationMethod = (BarometricCompensationMethod)((int)dataRow["compensation_type"]);
                        dataSeries.Settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id1"]);
                        dataSeries.Settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id2"]);
                        dataSeries.Settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id3"]);

                        LoggerCollection loggers = new LoggerCollection();
                        dataSeries.LoggerBasic = loggers.GetLogger(nLoggerID);
                    }

                    this.LoadParameterList(dataSeriesID, dataSeries);

                    this.GetRecordsInSeriesForDVOQAQC(dataSeriesID, dataSeries);

                    return dataSeries;
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetDataSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                }
            }
            /// <summary>
            /// The only reason that we wrote this method is because we need to get records for Export version of time series.
            /// We feel that we do not have a choice. This method is intend for both DHO and DVO !!!!!!!!!!!!!
            /// </summary>
            /// <param name="dataSeriesID"></param>
            /// <returns></returns>
            public DataSeries GetDataSeriesForExport(int dataSeriesID)
            {
                
                // Same read as GetDataSeriesForQAQC plus the location. Merging uses it, so deleted
                // records and their flags carry into the merged series.
                DataSeries dataSeries = new DataSeries();
                try
                {
                    dataSeries.DataSeriesID = dataSeriesID;

                    DataTable dtDataSeriesSettings = new DataTable();
                    this.db.GetDataSeriesSettings(dataSeriesID, dtDataSeriesSettings);
                    int nLoggerID, nLocationID;
                    foreach (DataRow dataRow in dtDataSeriesSettings.Rows)
                    {
                        nLoggerID = (int)dataRow["logger_id"];
                        nLocationID = (int)dataRow["location_id"];
                        dataSeries.Settings.DownloadTime = (DateTime)dataRow["download_time"];
                        dataSeries.Settings.StartTime = (DateTime)dataRow["start_time"];
                        dataSeries.Settings.EndTime = (DateTime)dataRow["end_time"];
                        dataSeries.Settings.SampleMode = (string)dataRow["sample_mode"];
                        dataSeries.Settings.SampleRate = (string)dataRow["sample_rate"];
                        dataSeries.Settings.ShowIn3D = (bool)dataRow["show_three_dimension"];
                        dataSeries.Settings.ShowLegend = (bool)dataRow["show_legend"];
                        dataSeries.Settings.SerialInformation = (string)dataRow["serial_information"];
                        dataSeries.Settings.InstrumentNumber = (string)dataRow["instrument_number"];
                        dataSeries.Settings.Master = new ValueUnit(Convert.ToDouble((decimal)dataRow["master_level"]), (string)dataRow["master_unit"]);
                        dataSeries.Settings.Altitude = new ValueUnit((double)((int)dataRow["altitude"]), (string)dataRow["altitude_unit"]);
                        dataSeries.Settings.CompensationStatusID = (CompensationStatus)((int)dataRow["compensation_status_id"]);
                        dataSeries.Settings.BarometricCompensationMethod = (BarometricCompensationMethod)((int)dataRow["compensation_type"]);
                        dataSeries.Settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id1"]);
                        dataSeries.Settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id2"]);
                        dataSeries.Settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)((int)dataRow["chart_title_id3"]);

                        LoggerCollection loggers = new LoggerCollection();
                        dataSeries.LoggerBasic = loggers.GetLogger(nLoggerID);

                        dataSeries.LocationInformation = LocationController.GetInstance().GetLocation(nLocationID);
                    }

                    this.LoadParameterList(dataSeriesID, dataSeries);

                    this.GetRecordsInSeriesForDVOQAQC(dataSeriesID, dataSeries);

                    return dataSeries;
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetDataSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                }
            }

            /// <summary>
            /// Loads the series, drops its compensated-pressure parameter, deletes that parameter's
            /// row and rewrites the Blob from the remaining parameters with status Uncompensated
            /// and compensation type 0. Any exception yields false instead of propagating.
            /// </summary>
            public bool RemoveCompensatedParameterFromDataSeries(int dataSeriesID)
            {
                bool removed = false;
                try
                {
                    LoggerParameterCollection myLoggerParameterCollection = this.GetDataSeries(dataSeriesID).ParameterList;
                    int id4remove = myLoggerParameterCollection.GetParameterIdByType(ParameterType.CompensatedPressure);
                    myLoggerParameterCollection.Remove(id4remove);

                    int[] param = new int[] { (int)ParameterType.CompensatedPressure };
                    int[] dataSeriesIDarray = new int[] { dataSeriesID };
                    // The parameter row is deleted before the Blob is rewritten without that
                    // parameter's records.
                    this.db.DeleteParameters(dataSeriesIDarray, param);

                    Blob blob = this.WriteRecordsToBlob(myLoggerParameterCollection);
                    int newStatus = (int)CompensationStatus.Uncompensated;
                    int newType = 0;
                    this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length, newStatus, newType);
                    removed = true;
                    return removed;
                }
                catch
                {
                    return removed;
                }
            }

            /// <summary>
            /// Deletes every parameter row of the series, adds each parameter again and takes its
            /// new ID, and only then writes the Blob, because records are filed in the Blob under
            /// those IDs; writing it earlier would store the old ones. The compensation status and
            /// method from dataSeries.Settings are stored with the Blob.
            /// </summary>
            public DataSeries UpdateCompensatedDataSeries(DataSeries dataSeries)
            {
                int dataSeriesID = dataSeries.DataSeriesID;
                //1 remove all the parameters
                this.db.DeleteParametersForDataSeries(dataSeriesID);
                LoggerParameter[] myLoggerParameter = new LoggerParameter[dataSeries.ParameterList.Count];

                //2 insert all the parameters one by one.

                int n = 0;
                
                foreach (LoggerParameter item in dataSeries.ParameterList)
                {
                    int tempId;
                    this.AddParameter(out tempId, dataSeriesID, item);
                    item.ParameterID = tempId;
                    myLoggerParameter[n++] = item;
                }
                LoggerParameterCollection myLoggerParameterCollection = new LoggerParameterCollection(myLoggerParameter);
                Blob blob = this.WriteRecordsToBlob(myLoggerParameterCollection);
                this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length, (int)dataSeries.Settings.CompensationStatusID, (int)dataSeries.Settings.BarometricCompensationMethod);

                dataSeries.ParameterList = myLoggerParameterCollection;
                return dataSeries;

            }

            private void GetRecordsInSeries(int nDataSeriesID, DataSeries dataSeries)
            {
                byte[] loggerData;
                try
                {
                    // The raw bytes from the database are wrapped in a Blob and read record by
                    // record.
                    this.db.GetBlobInSeries(nDataSeriesID, out loggerData);

                    //get the blob
                    Blob blobLoggerData = new Blob(loggerData);

                    GetRecordsFromBlob(blobLoggerData, dataSeries.ParameterList, dataSeries);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetRecordsInSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                }
            }

            private void GetRecordsInSeriesForDVOQAQC(int nDataSeriesID, DataSeries dataSeries)
            {
                byte[] loggerData;
                try
                {
                    this.db.GetBlobInSeries(nDataSeriesID, out loggerData);

                    //get the blob
                    Blob blobLoggerData = new Blob(loggerData);

                    GetRecordsFromBlobForDVOQAQC(blobLoggerData, dataSeries.ParameterList, dataSeries);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetRecordsInSeries(int nDataSeriesID, DataSeries dataSeries)", dbEx.Message);
                }
            }

            /// <summary>
            /// Decodes every record, then every stored comment, into the given parameters by
            /// parameter ID. In a QAQC Blob the stored value and its correction factor are added,
            /// so 100.0 with correction 0.5 comes back as 100.5, and deleted compensated-pressure
            /// records are left out; other QAQC records keep their deleted, resampled, QAQCd and
            /// comment data. Any other Blob yields plain records with value, correction and serial
            /// number only.
            /// </summary>
            private void GetRecordsFromBlob(Blob blobLoggerData, LoggerParameterCollection loggerParameterCollection, DataSeries dataSeries)
            {
                long longDate = 0L;
                double currentValue;
                string serialNumber = dataSeries.LoggerBasic.SerialNumber;
                bool bDeleted = false;
                bool bResampled = false;
                bool bQAQCd = false;
                string comments = "";

                blobLoggerData.Reset();
                for (int i = 0; i < blobLoggerData.Count; i++)
                {
                    int parameterID;
                    double correctionFactor;
                    string commentsForApprove = "";
                    //read a record.
                    blobLoggerData.ReadRecord(out parameterID, out currentValue, out longDate, out correctionFactor, out serialNumber, out bDeleted, out bResampled, out bQAQCd, out comments, out commentsForApprove);
                    // Times are stored as DateTime ticks and rebuilt with new DateTime(ticks), so
                    // their Kind is Unspecified.
                    System.DateTime dateTime = new System.DateTime(longDate);

                    ParameterType pt = loggerParameterCollection[parameterID].ParameterType;
                    bool isoriginal = false;
                    isoriginal = (pt == ParameterType.CompensatedPressure);

                    // The compensated-pressure branch differs from the next one only in dropping
                    // deleted records.
                    if (blobLoggerData.IsQAQCBlob && isoriginal)
                    {
                        if (!bDeleted)
                        {
                            loggerParameterCollection[parameterID].Records.Add(new LoggerRecord(dateTime, currentValue + correctionFactor, correctionFactor, serialNumber, bDeleted, bResampled, bQAQCd, comments, commentsForApprove));
                        }
                    }
                    else if (blobLoggerData.IsQAQCBlob)
                    {
                        loggerParameterCollection[parameterID].Records.Add(new LoggerRecord(dateTime, currentValue + correctionFactor, correctionFactor, serialNumber, bDeleted, bResampled, bQAQCd, comments, commentsForApprove));
                    }
                    else
                    {
                        loggerParameterCollection[parameterID].Records.Add(new LoggerRecord(dateTime, currentValue, correctionFactor, serialNumber));
                    }

                }

                //read comments on records
                for (int i = 0; i < blobLoggerData.CountOfComments; i++)
                {
                    int parameterID;
                    long recordTime;
                    string commentsOnRecord;
                    string commentsForApprove;

                    blobLoggerData.ReadCommentsOfRecord(out parameterID, out recordTime, out commentsOnRecord, out commentsForApprove);
                    System.DateTime dtRecordTime = new System.DateTime(recordTime);
                    //assign the comments to the record.
                    LoggerParameter par = loggerParameterCollection[parameterID];
                    // A comment is attached only where both the parameter and the time exist, so
                    // comments of dropped compensated records are discarded.
                    if (par != null && par.Records.Keys.Contains(dtRecordTime))
                    {
                        LoggerRecord record = par.Records[dtRecordTime];
                        if (record != null)
                        {
                            record.Comments = commentsOnRecord;
                            record.CommentsForApprove = commentsForApprove;
                        }

                    }
                }

            }

            /// <summary>
            /// Unlike GetRecordsFromBlob, keeps every record and stores CurrentValue exactly as it
            /// is in the Blob, with the correction factor separate. The records therefore carry the
            /// same fields that WriteRecordsToBlob writes.
            /// </summary>
            private void GetRecordsFromBlobForDVOQAQC(Blob blobLoggerData, LoggerParameterCollection loggerParameterCollection, DataSeries dataSeries)
            {
                long longDate = 0L;
                double currentValue;
                string serialNumber = dataSeries.LoggerBasic.SerialNumber;
                bool bDeleted = false;
                bool bResampled = false;
                bool bQAQCd = false;
                string comments = "";

                blobLoggerData.Reset();
                for (int i = 0; i < blobLoggerData.Count; i++)
                {
                    int parameterID;
                    double correctionFactor;
                    string commentsForApprove = "";
                    //read a record.
                    blobLoggerData.ReadRecord(out parameterID, out currentValue, out longDate, out correctionFactor, out serialNumber, out bDeleted, out bResampled, out bQAQCd, out comments, out commentsForApprove);
                    System.DateTime dateTime = new System.DateTime(longDate);
                    
                    if (blobLoggerData.IsQAQCBlob)
                    {
                        loggerParameterCollection[parameterID].Records.Add(new LoggerRecord(dateTime, currentValue, correctionFactor, serialNumber, bDeleted, bResampled, bQAQCd, comments, commentsForApprove));
                    }
                    else
                    {
                        loggerParameterCollection[parameterID].Records.Add(new LoggerRecord(dateTime, currentValue, correctionFactor, serialNumber));
                    }

                }

                //read comments on records
                for (int i = 0; i < blobLoggerData.CountOfComments; i++)
                {
                    int parameterID;
                    long recordTime;
                    string commentsOnRecord;
                    string commentsForApprove;

                    blobLoggerData.ReadCommentsOfRecord(out parameterID, out recordTime, out commentsOnRecord, out commentsForApprove);
                    System.DateTime dtRecordTime = new System.DateTime(recordTime);
                    //assign the comments to the record.
                    LoggerParameter par = loggerParameterCollection[parameterID];
                    if (par != null && par.Records.Keys.Contains(dtRecordTime))
                    {
                        LoggerRecord record = par.Records[dtRecordTime];
                        if (record != null)
                        {
                            record.Comments = commentsOnRecord;
                            record.CommentsForApprove = commentsForApprove;
                        }

                    }
                }

            }

            /// <summary>
            /// Packs every record of every parameter into a new Blob. The record area is sized as
            /// records times Blob.NumberOfBytesPerExtendRecord and the comment area as commented
            /// records times Blob.NumberOfBytesPerComments: 3 parameters of 1000 records, 12 of
            /// them commented, give 3000 record slots and 12 comment slots. ShrinkBlob runs before
            /// returning. Any exception returns null.
            /// </summary>
            private Blob WriteRecordsToBlob(LoggerParameterCollection loggerParameterCollection)
            {
                try
                {
                    int numberOfRecord = 0;
                    int numberOfComments = 0;
                    int blobSize;
                    int commentsOfBlobSize;

                    foreach (LoggerParameter loggerParameter in loggerParameterCollection)
                    {
                        numberOfRecord += loggerParameter.Records.Count;
                        foreach (LoggerRecord record in loggerParameter.Records)
                        {
                            // A record counts as commented when either comment text is non-blank
                            // after trimming. Both texts must be non-null, or Trim throws and the
                            // method returns null.
                            if (record.Comments.Trim().Length > 0 || record.CommentsForApprove.Trim().Length > 0)
                            {
                                numberOfComments++;
                            }
                        }
                    }

                    blobSize = numberOfRecord * Blob.NumberOfBytesPerExtendRecord;
                    commentsOfBlobSize = numberOfComments * Blob.NumberOfBytesPerComments;

                    Blob blobLoggerData = new Blob(blobSize, commentsOfBlobSize);

                    foreach (LoggerParameter loggerParameter in loggerParameterCollection)
                    {
                        for (int i = 0; i < loggerParameter.Records.Count; i++)
                        {
                            // Records are read here by position in the collection's own order,
                            // while the readers look them up by time.
                            LoggerRecord loggerRecord = loggerParameter.Records[i];
                            int parameterID = loggerParameter.ParameterID;
                            double currentValue = loggerRecord.CurrentValue;
                            DateTime dateTime = loggerRecord.DateTime;
                            string serialNumber = loggerRecord.SerialNumber;
                            bool bDeleted = loggerRecord.Deleted;
                            bool bResampled = loggerRecord.Resampled;
                            bool bQAQCd = loggerRecord.QAQCd;
                            string comments = loggerRecord.Comments;
                            double correctionFactor = loggerRecord.CorrectionFactor;
                            string commentsForApprove = loggerRecord.CommentsForApprove;
                            blobLoggerData.AddRecord(parameterID, currentValue, dateTime, correctionFactor, serialNumber, bDeleted, bResampled, bQAQCd, comments,commentsForApprove);
                        }

                    }
                    blobLoggerData.ShrinkBlob();
                    return blobLoggerData;
                }
                catch
                {
                    return null;
                }

            }

            public void UpdateDataSeriesPlotSettings(DataSeries dataSeries, bool setAsDefault, bool applyToAll)
            {
                try
                {
                    this.db.UpdateDataSeriesPlotSettings(dataSeries.DataSeriesID, dataSeries.Settings.ShowIn3D, dataSeries.Settings.ShowLegend, (int)dataSeries.Settings.ChartTitleID1, (int)dataSeries.Settings.ChartTitleID2, (int)dataSeries.Settings.ChartTitleID3, setAsDefault, applyToAll);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateDataSeriesPlotSettings(int nDataSeriesID, bool bShowIn3D, bool bShowLegend)", dbEx.Message);
                }
            }

            public void UpdateParameterChartType(DataSeries dataSeries, int parameterID, bool applySettingsToAllSeries, bool setAsDefault)
            {
                try
                {
                    // ParameterList indexed with an int finds the parameter by ID; the chart type
                    // is sent as its enum integer.
                    this.db.UpdateParameterChartType(parameterID, (int)dataSeries.ParameterList[parameterID].ChartTypeID, applySettingsToAllSeries, setAsDefault);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateParameterChartType(int nParameterID, int nChartTypeID)", dbEx.Message);
                }
            }

            public void UpdateParameterMaxMin(DataSeries dataSeries, int parameterID, bool applySettingsToAllSeries, bool setAsDefault)
            {
                try
                {
                    // Both the maximum and the minimum are stored with the maximum's export unit.
                    this.db.UpdateParameterMaxMin(parameterID, dataSeries.ParameterList[parameterID].ChartMaxValueRaw.Value, dataSeries.ParameterList[parameterID].ChartMinValueRaw.Value, dataSeries.ParameterList[parameterID].ChartMaxValueRaw.ExportUnit, applySettingsToAllSeries, setAsDefault);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateParameterAxis(int nParameterID, int nAxisID)", dbEx.Message);
                }
            }

            public void GetParameterMaxMin(int parameterType, DataTable dt )
            {
                try
                {
                    this.db.GetParameterMaxMin( parameterType, dt);
                    
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.GetParameterMaxMin(parameterType, dt)", dbEx.Message);
                }
            }

            public void UpdateParametersMaxMinForExisted(DataTable dt )
            {
                try
                {
                    this.db.UpdateParametersMaxMinForExisted( dt);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateParametersMaxMinForExisted(DataTable dt)", dbEx.Message);
                }
            }
            public void SavePlotSettingsMinMax4CurrentDataSeriesParameter(DataSeries dataSeries, int parameterID, ValueUnit chartMaxValue, ValueUnit chartMinValue)
            {
                try
                {
                    this.db.UpdateParameterMaxMin4CurrentDataSeriesParameter(parameterID, dataSeries.ParameterList[parameterID].ChartMaxValueRaw.Value, dataSeries.ParameterList[parameterID].ChartMinValueRaw.Value);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.SavePlotSettingsMinMax4CurrentDataSeriesParameter(DataSeries dataSereis, int parameterID,ValueUnit chartMaxValue, ValueUnit chartMinValue)", dbEx.Message);
                }
            }
			/// <summary>
			/// There is no try block, so a DataDBException reaches the caller unwrapped.
			/// </summary>
			public void UpdatedefaultMinMax4PlotSettingsByParameterType(double max, double min,ParameterType parameterType)
            {
                this.db.UpdatedefaultMinMax4PlotSettingsByParameterType(max, min, (int)parameterType);
            }

            public void UpdateParameterAxis(DataSeries dataSeries, int parameterID, bool applySettingsToAllSeries, bool setAsDefault)
            {
                try
                {
                    this.db.UpdateParameterAxis(parameterID, (int)dataSeries.ParameterList[parameterID].ChartAxisID, dataSeries.ParameterList[parameterID].AxisInverted, dataSeries.ParameterList[parameterID].AxisAutoscale, dataSeries.ParameterList[parameterID].ChartSeriesColor, applySettingsToAllSeries, setAsDefault);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateParameterAxis(int nParameterID, int nAxisID)", dbEx.Message);
                }
            }

            /// <summary>
            /// Stores the settings row and returns its new ID through dataSerialID. When the
            /// database has default plot options, they overwrite ShowIn3D, ShowLegend and the three
            /// chart-title orders on the caller's settings object before it is saved; otherwise the
            /// object's own values are stored. The starting values 0, 1, 2 and true are replaced by
            /// the out parameters either way.
            /// </summary>
            public void AddDataSeriesSettings(out int dataSerialID, int loggerID, int locationID, DataSeriesSettings settings)
            {
                try
                {
                    bool bShow3D = true;
                    bool bShowLegend = true;
                    int countOrder1 = 0;
                    int countOrder2 = 1;
                    int countOrder3 = 2;
                    if (this.db.GetShowThreeDimensionAndShowLegend(out bShow3D, out bShowLegend, out countOrder1, out countOrder2, out countOrder3))
                    {
                        settings.ShowIn3D = bShow3D;
                        settings.ShowLegend = bShowLegend;
                        settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)countOrder1;
                        settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)countOrder2;
                        settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)countOrder3;
                    }
                    // (int)settings.Altitude.Value drops any fraction, so the stored altitude is
                    // always a whole number.
                    this.db.AddDataSeriesSettings(out dataSerialID, loggerID, locationID, (int)settings.CompensationStatusID, (int)settings.BarometricCompensationMethod, settings.DownloadTime, settings.StartTime, settings.EndTime, settings.SampleMode, settings.SampleRate, settings.SampleRateValue, settings.SampleRateUnit, settings.SerialInformation, settings.InstrumentNumber, settings.Master.Value, settings.Master.ExportUnit, (int)settings.Altitude.Value, settings.Altitude.ExportUnit, settings.ShowIn3D, settings.ShowLegend, (int)settings.ChartTitleID1, (int)settings.ChartTitleID2, (int)settings.ChartTitleID3);
                }
                catch (DataBaseFullDBException sfEx)
                {
                    // A full database becomes a DataBLException that holds the original as
                    // InnerException, which DataController's save methods look for so they can let
                    // it through.
                    throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, sfEx);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.AddDataSeriesSettings(out int dataSerialID, int nLoggerID, DataSeriesSettings settings)", dbEx.Message);
                }
            }

            public void UpdateDataSeriesStartAndEndTime(int nDataSeriesID, DateTime startDateTime, DateTime endDateTime)
            {
                try
                {
                    this.db.UpdateDataSeriesStartAndEndTime(nDataSeriesID, startDateTime, endDateTime);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateDataSeriesStartAndEndTime(int nDataSeriesID, DateTime startDateTime, DateTime endDateTime)", dbEx.Message);
                }
            }

            /// <summary>
            /// Replaces only the stored records; the private overload below also stores
            /// compensation status and type.
            /// </summary>
            public void UpdateDataSeriesBlob(int nDataSeriesID, byte[] blobBuffer, int blobLength)
            {
                try
                {
                    this.db.UpdateDataSeriesBlob(nDataSeriesID, blobBuffer, blobLength);
                }
                catch (DataBaseFullDBException sfEx)
                {
                    throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, sfEx);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateDataSeriesBlob(int nDataSeriesID, byte[] blobBuffer, int blobLength)", dbEx.Message);
                }
            }

            /// <summary>
            /// Stores the compensation status and type together with the records; used when
            /// compensation changes.
            /// </summary>
            private void UpdateDataSeriesBlob(int nDataSeriesID, byte[] blobBuffer, int blobLength, int compensationStatusID, int compensationType)
            {
                try
                {
                    this.db.UpdateDataSeriesBlob(nDataSeriesID, blobBuffer, blobLength, compensationStatusID, compensationType);
                }
                catch (DataBaseFullDBException sfEx)
                {
                    throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, sfEx);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.UpdateDataSeriesBlob(int nDataSeriesID, byte[] blobBuffer, int blobLength)", dbEx.Message);
                }
            }

            /// <summary>
            /// Returns the new parameter ID through parameterID. Reference, range and chart limits
            /// go to the database as decimals; Convert.ToDecimal throws OverflowException for NaN,
            /// infinities or values beyond decimal's range, and that exception is not wrapped.
            /// </summary>
            public void AddParameter(out int parameterID, int dataSerialID, LoggerParameter loggerParameter)
            {
                try
                {
                    this.db.AddParameters(out parameterID, dataSerialID, (int)loggerParameter.ParameterType, loggerParameter.ParameterName, loggerParameter.OriginalReference.ExportUnit, Convert.ToDecimal(loggerParameter.OriginalReference.Value), Convert.ToDecimal(loggerParameter.OriginalRange.Value), (int)loggerParameter.ChartAxisID, (int)loggerParameter.ChartTypeID, loggerParameter.AxisInverted, loggerParameter.AxisAutoscale, loggerParameter.ChartSeriesColor, Convert.ToDecimal(loggerParameter.ChartMaxValueRaw.Value), Convert.ToDecimal(loggerParameter.ChartMinValueRaw.Value));                                  
                }
                catch (DataBaseFullDBException sfEx)
                {
                    throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, sfEx);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("DataSeriesCollection.AddParameters(out int nLoggerParameterID, int nDataSerialID, LoggerParameter loggerParameter)", dbEx.Message);
                }
            }
            

            

            /// <summary>
            /// Reads a DAT file into an unsaved DataSeries. A corrupt header returns null with the
            /// reason in corrupted, and an empty logger returns null with location: message
            /// appended. The Diver type is then settled, and an unsupported type throws
            /// DiverNotSupportedException. Parameter settings, records and the QAQC filter follow,
            /// with the filter's text returned in badValues. The location is only a name at this
            /// point; saving resolves it.
            /// </summary>
            public DataSeries ReadDataSeriesInDatFile(string fileName,out string corrupted,out string badValues,DATFile datFile)
            {
                DataSeries dataSeries = new DataSeries();

                LoggerDataFile loggerDataFile = new LoggerDataFile(fileName);

                //check if the headers are corrupted
                loggerDataFile.IsHeaderCorrupted(out corrupted);
                // Set before any early return, so both out parameters are assigned on every path.
                badValues = string.Empty;

                if (!corrupted.Equals(string.Empty))
                {
                    return null;
                }


                //get the name of the location.
                string locationName = loggerDataFile.GetLocationName();

                // Attached after the header and location checks, so progress starts with the
                // emptiness check and the reading of records.
                loggerDataFile.Processing+=new ProcessingEventHandler(this.loggerDataFile_Processing);
     

                //check if logger is empty,yes->record in "corrupted"
                if (loggerDataFile.IsLoggerDataFileEmpty())
                {
                    corrupted = corrupted + locationName + ": " + AppStrings.appMsgDiverEmpty;
                    return null;
                }
                
                
                

                DataSeriesSettings dataSeriesSettings = loggerDataFile.ReadDataSeriesSettingInDatFile();

                // When the serial information does not settle the type ID, a positive m_typeId
                // from datFile is used. Otherwise IncompleteDataController works the type out from
                // the serial information, conductivity range and altitude unit, and its result
                // replaces SerialInformation. The controller's Location is set before and Clear is
                // called after, so its state does not carry into the next file.
                if(!dataSeriesSettings.CheckTypeIdInSerialInformation())
                {
                    if (datFile.m_typeId > 0)
                    {
                        dataSeriesSettings.CheckTypeIdInSerialInformation(datFile.m_typeId);
                    }
                    else
                    {
                        string diverTypeId = string.Empty;

                        string conductivity = loggerDataFile.GetConductivityRange();

                        string altitudeUnit = loggerDataFile.GetAltitudeUnit();

                        IncompleteDataController.GetInstance().Location = loggerDataFile.GetLocationName();

                        IncompleteDataController.GetInstance().CheckTypeID(dataSeriesSettings.SerialInformation, conductivity, altitudeUnit, out diverTypeId);

                        dataSeriesSettings.SerialInformation = diverTypeId;

                        IncompleteDataController.GetInstance().Clear();
                    }
                }
                
                LoggerUnchangeableInformation loggerUnchangeableInformation = new LoggerUnchangeableInformation(dataSeriesSettings.SerialInformation);


                // A type ID of 14 from the serial information is replaced by the type ID stored in
                // the file itself, before the support check.
                if (loggerUnchangeableInformation.TypeID == 14)
                {
                    loggerUnchangeableInformation.TypeID = loggerDataFile.GetDiverTypeId();
                }

                // The check uses the type ID after any replacement above.
                if (!LoggerController.GetInstance().IsLoggerTypeSupported(loggerUnchangeableInformation.TypeID))
                {
                    throw new DiverNotSupportedException(AppStrings.appMsgDiverNotSupported+" "+loggerUnchangeableInformation.TypeID.ToString());
                }


                //read parameters settings of each parameter.
                LoggerParameter[] myLoggerParameter = new LoggerParameter[loggerUnchangeableInformation.NumberOfParameters];

                // Parameters get negative placeholder IDs, -100, -99, -98 and so on, until
                // AddParameter stores them and assigns real ones.
                int i = -100;
                for (int n = 0; n < loggerUnchangeableInformation.NumberOfParameters; n++)
                {
                    myLoggerParameter[n] = loggerDataFile.ReadLoggerParameterSettingsInDatFile(loggerUnchangeableInformation.TypeID, n);
                    myLoggerParameter[n].ParameterID = i + n;
                }
                
                string inValidLogs = string.Empty;
                IncompleteDataController.GetInstance().Location = locationName;
                IncompleteDataController.GetInstance().CheckRangeReference(myLoggerParameter, loggerUnchangeableInformation.TypeID, out inValidLogs, datFile,loggerUnchangeableInformation.SerialNumber,false);

   
                // ReadRecords fills the parameters' records and returns flags, which QAQCFilter
                // combines with the serial information to build the badValues text.
                bool[] bDataValues = loggerDataFile.ReadRecords(dataSeriesSettings, loggerUnchangeableInformation, myLoggerParameter);

                
                //use the new QAQC methodes
                badValues = loggerDataFile.QAQCFilter(dataSeriesSettings.SerialInformation, bDataValues);

                
              

                // new Location(name, false) holds only the name; SaveNewDataSeriesToDB later finds
                // or adds the stored location by that name.
                dataSeries.LocationInformation = new Location(locationName, false);
                dataSeries.ParameterList = new LoggerParameterCollection(myLoggerParameter);
                dataSeries.LoggerBasic = loggerUnchangeableInformation;
                dataSeries.Settings = dataSeriesSettings;
                return dataSeries;
            }

            /// <summary>
            /// Applies the database's default chart settings per parameter type, converting the
            /// default maximum and minimum from the unit named by unitTypeId into the parameter's
            /// range unit. It also tracks the parameter with the largest RangeOnGUIUnit; if that
            /// one had no defaults, it goes on the right axis. Example: pressure with range 10 and
            /// defaults, plus temperature with range 50 and no defaults, puts temperature on the
            /// right axis.
            /// </summary>
            public void AssignChartAxis(LoggerParameterCollection loggerParameterCollection)
            {

                if (loggerParameterCollection.Count >= 1)
                {

                    int index = -1;
                    double dRange = -1;
                    bool existPreDefineParameter = false;
                    foreach (LoggerParameter loggerParameter in loggerParameterCollection)
                    {
                        int axisId;
                        int typeId;
                        string strUnit = loggerParameter.OriginalRange.ExportUnit;
                        int unitTypeId = -1;
                        double maxValue;
                        double minValue;
                        int seriesColor;
                        bool autoScale;
                        bool inverted;
                        bool isDefineParameter = false;
                        if (this.db.GetChartDefatultSettingsByParameterType((int)(loggerParameter.ParameterType), out axisId, out typeId,out unitTypeId,out maxValue,out minValue,out seriesColor,out autoScale,out inverted))
                        {
                            // The stored default limits are in the unit that unitTypeId names for
                            // this parameter type; that unit's export name is the conversion
                            // source.
                            string defaultTimeUnit = ApplicationUnitController.GetInstance().GetUnitByUnitIdParameterType(unitTypeId, loggerParameter.ParameterType).ExportName;
                            loggerParameter.ChartAxisID = (ChartAxis)axisId; 
                            loggerParameter.ChartTypeID = (ChartType)typeId;
                            loggerParameter.AxisAutoscale = autoScale;
                            loggerParameter.AxisInverted = inverted;
                            double chartMaxValue = UnitConvertWrapper.ConvertValueFromSourceToDestination(maxValue, defaultTimeUnit, strUnit, loggerParameter.ParameterType);
                            double chartMinValue = UnitConvertWrapper.ConvertValueFromSourceToDestination(minValue, defaultTimeUnit, strUnit, loggerParameter.ParameterType);
                            loggerParameter.ChartMaxValue = new ValueUnit(chartMaxValue, strUnit);
                            loggerParameter.ChartMinValue = new ValueUnit(chartMinValue, strUnit);
                            loggerParameter.ChartSeriesColor = seriesColor;
                            isDefineParameter = true;
                        }
                        // Strict < keeps the earlier parameter on a tie. existPreDefineParameter
                        // follows whichever parameter currently holds the largest range, not any
                        // parameter with defaults.
                        if (dRange < loggerParameter.RangeOnGUIUnit.Value)
                        {
                            dRange = loggerParameter.RangeOnGUIUnit.Value;
                            index = loggerParameter.ParameterID;
                            existPreDefineParameter = isDefineParameter;
                        }
                    }
                    if (!existPreDefineParameter)
                    {
                        // index is the ID of the largest-range parameter and is used with the ID
                        // indexer.
                        loggerParameterCollection[index].ChartAxisID = ChartAxis.Right;
                    }
                }
            }
            /// <summary>
            /// Stores a new series read from a file. The location is found by name or added; in DHO
            /// the location's series are merged into dataSeries first; the logger is found or added
            /// by serial information. Only when the first parameter has records are the settings
            /// row, chart defaults, parameter rows and Blob written and the times updated. Location
            /// and logger are replaced by the stored ones either way, the series listed by the
            /// merge are deleted last, and the same object is returned.
            /// </summary>
            public DataSeries SaveNewDataSeriesToDB(DataSeries dataSeries)
            {
                DataSeriesSettings settings = dataSeries.Settings;

                //Add a new location or get the ID of the existsing location with the same name
                string locationName = dataSeries.LocationInformation.Name;
                Location location;
                LocationController lc = LocationController.GetInstance();

                // The location is matched by name only, so a file naming a known location joins it
                // whatever its other details.
                if (lc.DoesLocationNameExist(locationName))
                {
                    location = lc.GetExistingLocation(locationName);
                }
                else
                {
                    //not the first time:

                    if(!dataSeries.LocationInformation.BaroLocationID.HasValue)
                    {
                        // For a new location without a baro location ID, serial information
                        // starting with BB or .B, or the first parameter name checked below, marks
                        // the location as baro before it is added. An existing location keeps its
                        // flag.
                        if (settings.SerialInformation.Length >= 2)
                        {
                            if (settings.SerialInformation.Substring(0, 2) == "BB" || settings.SerialInformation.Substring(0, 2) == ".B" || dataSeries.ParameterList.GetFirstParameter().ParameterName == "DXT-BARO")
                            {
                                dataSeries.LocationInformation.IsBaro = true;
                            }
                        }
                    }
                    // AddNewLocation returns the stored location, whose ID the settings row needs.
                    location = lc.AddNewLocation(dataSeries.LocationInformation);

                }
                List<int> removeDataSeries = new List<int>();
                if (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO)
                {
                    // In DHO the new series absorbs every stored series of the location here,
                    // before it is saved; the returned IDs are deleted only at the end.
                    removeDataSeries = this.MergeAndRemoveDuplicatedDataSeriesByLocation(location.ID, dataSeries);
                }
				
				

                //Add Diver
                LoggerCollection myLoggerCollection = new LoggerCollection();
                LoggerUnchangeableInformation myLogger;

                //story this diver ty with the 4 or 3 last char in service information, so that when the dat is altered, it's very easy to check which diver it is.
                string temp = dataSeries.LoggerBasic.TypeID.ToString();
                // For type IDs 18 and 20, the two characters at index 13 of the serial information
                // are replaced by the type ID text, so TypeID 18 puts 18 there. The serial
                // information must then be at least 15 characters long, or Remove throws.
                if (dataSeries.LoggerBasic.TypeID ==18 || dataSeries.LoggerBasic.TypeID ==20)
                {
                    string tempSerialInformation = settings.SerialInformation;
                    tempSerialInformation = tempSerialInformation.Remove(13, 2).Insert(13, temp);
                    myLogger = myLoggerCollection.GetLoggerIfExistOtherwiseAddAndGet(tempSerialInformation); 
                }
                else
                {
                    myLogger = myLoggerCollection.GetLoggerIfExistOtherwiseAddAndGet(settings.SerialInformation);
                }

                // Only the first parameter is tested. With no records there, no settings row or
                // Blob is written and DataSeriesID keeps its earlier value.
                if (dataSeries.ParameterList.GetFirstParameter().Records.Count != 0)
                {

                    //Get the ID of the data series, save the settings to database
                    int dataserieID;


                    // Database plot defaults may overwrite parts of settings here, before the row
                    // is stored.
                    this.AddDataSeriesSettings(out dataserieID, myLogger.ID, location.ID, settings);

                    // Axes are assigned before the parameter rows are added, so AddParameter
                    // stores the chosen axis, chart type, colour and limits.
                    AssignChartAxis(dataSeries.ParameterList);

                    //Create the parameter and get the ids of them, update the data in database.

                    int parameterID;

                    LoggerParameter[] myLoggerParameter = new LoggerParameter[dataSeries.ParameterList.Count];

                    // Parameters are copied to an array first so each one can be stored and given
                    // its new ID; the Blob is written only after every ID is set, because records
                    // are filed under them.
                    int i = 0;
                    foreach (LoggerParameter item in dataSeries.ParameterList)
                    {
                        myLoggerParameter[i] = item;
                        i++;
                    }
                    for (int n = 0; n < myLoggerParameter.Length; n++)
                    {
                        this.AddParameter(out parameterID, dataserieID, myLoggerParameter[n]);
                        myLoggerParameter[n].ParameterID = parameterID;
                    }
                    LoggerParameterCollection myLoggerParameterCollection = new LoggerParameterCollection(myLoggerParameter);

                    //save
                    Blob blob = this.WriteRecordsToBlob(myLoggerParameterCollection);
                    this.UpdateDataSeriesBlob(dataserieID, blob.BlobBuffer, blob.Length);

                    dataSeries.DataSeriesID = dataserieID;

                    dataSeries.ParameterList = myLoggerParameterCollection;
                    dataSeries.Settings = settings;

                   

                    if (dataSeries.ParameterList.Count > 0)
                    {
                        foreach (LoggerParameter item in dataSeries.ParameterList)
                        {
                            if (item.Records.Count > 0)
                            {
                                // StartTime moves earlier to the first record of any parameter
                                // that starts before it and never moves later.
                                if (item.Records.FirstKey < dataSeries.Settings.StartTime)
                                {
                                    dataSeries.Settings.StartTime = item.Records.FirstKey;
                                }

                                dataSeries.Settings.EndTime = item.Records.LastKey;
                            }
                        }
                        // Runs after the Blob is stored, so the stored times also cover records
                        // merged in from the location's other series.
                        this.UpdateDataSeriesStartAndEndTime(dataSeries.DataSeriesID, dataSeries.Settings.StartTime, dataSeries.Settings.EndTime);
                    }
                }
                // Set even when nothing but the location and logger was stored.
                dataSeries.LocationInformation = location;
                dataSeries.LoggerBasic = myLogger;

                // Deleting last means that an exception in any earlier step leaves the merged
                // originals in place.
                foreach (int item in removeDataSeries)
                {
                    this.DeleteDataSeries(item);
                }

                return dataSeries;
            }

            /// <summary>
            /// This method is the same as SaveNewDataSeriesToDB, except that it won't produce conflict between new dataserie and old dataserie
            /// </summary>
            /// <param name="dataSeries"></param>
            /// <returns></returns>
            public DataSeries SaveNewDataSeriesToDBForImportDO(DataSeries dataSeries, List<int> idListNeedToDelete)
            {
                // Unlike SaveNewDataSeriesToDB, this always stores settings, parameters and Blob
                // even when there are no records, does no DHO merge, widens start and end times to
                // cover every parameter and deletes exactly the IDs given.
                DataSeriesSettings settings = dataSeries.Settings;

                //Add a new location or get the ID of the existsing location with the same name
                string locationName = dataSeries.LocationInformation.Name;
                Location location;
                LocationController lc = LocationController.GetInstance();

                if (lc.DoesLocationNameExist(locationName))
                {
                    location = lc.GetExistingLocation(locationName);

                }
                else
                {
                    //not the first time:

                    if (!dataSeries.LocationInformation.BaroLocationID.HasValue)
                    {
                        if (settings.SerialInformation.Length >= 2)
                        {
                            // Only the BB and .B prefixes mark a new location as baro here; the
                            // first parameter's name is not checked.
                            if (settings.SerialInformation.Substring(0, 2) == "BB" || settings.SerialInformation.Substring(0, 2) == ".B")
                            {
                                dataSeries.LocationInformation.IsBaro = true;
                            }
                        }
                    }
                    location = lc.AddNewLocation(dataSeries.LocationInformation);

                }

                //Add Diver
                LoggerCollection myLoggerCollection = new LoggerCollection();
                LoggerUnchangeableInformation myLogger;

                // The logger is found or added by the serial information exactly as given, without
                // the type-ID rewrite applied to types 18 and 20 in SaveNewDataSeriesToDB.
                myLogger = myLoggerCollection.GetLoggerIfExistOtherwiseAddAndGet(settings.SerialInformation);

                if (settings.BarometricCompensationMethod == BarometricCompensationMethod.Unknown)
                {
                    // An Unknown method becomes None for an uncompensated series and stays Unknown
                    // otherwise; a known method is kept.
                    settings.BarometricCompensationMethod = (BarometricCompensationMethod)(settings.CompensationStatusID == CompensationStatus.Uncompensated ? BarometricCompensationMethod.None : BarometricCompensationMethod.Unknown);
                }

                //Get the ID of the data series, save the settings to database
                int dataserieID;
                this.AddDataSeriesSettings(out dataserieID, myLogger.ID, location.ID, settings);

                AssignChartAxis(dataSeries.ParameterList);

                //Create the parameter and get the ids of them, update the data in database.
                int parameterID;

                LoggerParameter[] myLoggerParameter = new LoggerParameter[dataSeries.ParameterList.Count];

                int i = 0;
                foreach (LoggerParameter item in dataSeries.ParameterList)
                {
                    myLoggerParameter[i] = item;
                    i++;
                }
                for (int n = 0; n < myLoggerParameter.Length; n++)
                {
                    this.AddParameter(out parameterID, dataserieID, myLoggerParameter[n]);
                    myLoggerParameter[n].ParameterID = parameterID;
                }
                LoggerParameterCollection myLoggerParameterCollection = new LoggerParameterCollection(myLoggerParameter);

                //save
                Blob blob = this.WriteRecordsToBlob(myLoggerParameterCollection);
                this.UpdateDataSeriesBlob(dataserieID, blob.BlobBuffer, blob.Length);

                dataSeries.DataSeriesID = dataserieID;
                dataSeries.LocationInformation = location;
                dataSeries.ParameterList = myLoggerParameterCollection;
                dataSeries.LoggerBasic = myLogger;
                dataSeries.Settings = settings;

                // Both bounds only widen: StartTime moves to the earliest first record and EndTime
                // to the latest last record of any parameter.
                if (dataSeries.ParameterList.Count > 0)
                {
                    foreach (LoggerParameter item in dataSeries.ParameterList)
                    {
                        if (item.Records.Count > 0)
                        {
                            if (item.Records.FirstKey < dataSeries.Settings.StartTime)
                            {
                                dataSeries.Settings.StartTime = item.Records.FirstKey;
                            }
                            if (item.Records.LastKey > dataSeries.Settings.EndTime)
                            {
                                dataSeries.Settings.EndTime = item.Records.LastKey;
                            }
                        }
                    }
                    this.UpdateDataSeriesStartAndEndTime(dataSeries.DataSeriesID, dataSeries.Settings.StartTime, dataSeries.Settings.EndTime);
                }

                // Deleted only after the new series is stored, so an exception earlier leaves
                // these series in place.
                foreach (int item in idListNeedToDelete)
                {
                    this.DeleteDataSeries(item);
                }

                return dataSeries;
            }

            private void loggerDataFile_Processing(object sender, ProcessEventArgs e)
            {
                Processing(this, e);
            }
            #region Export Methods

            /// <summary>
            /// Collects the DiverPressure records of every series on the location in cmH2O, keyed
            /// by time. A repeated time is averaged with the value already held, so three series at
            /// one time with 10, 20 and 40 give (10 + 20) / 2 = 15, then (15 + 40) / 2 = 27.5, not
            /// the mean 23.33. Throws ArgumentException for an ID of 0 or below, a location without
            /// series, or a series without a pressure parameter.
            /// </summary>
            public LoggerRecordCollection MergeDataSeriesByLocationInCmH2O(int locationId)
            {
                if (locationId <= 0)
                {
                    throw new ArgumentException(AppStrings.appMsgInvalidLocationId, "LocationId");
                }

                DataTable dataSeriesList = new DataTable();

                this.db.GetDataSeriesListOnLocation(locationId, dataSeriesList);


                if (dataSeriesList.Rows.Count <= 0)
                {
                    throw new ArgumentException(AppStrings.appMsgLocationIdHasNoSeries, "LocationId");
                }

                Location locationInformation = new Location();


                LoggerRecordCollection mergedRecordCMH2O = new LoggerRecordCollection();

                for (int i = 0; i < dataSeriesList.Rows.Count; i++)
                {
                    int dataSeriesID = Convert.ToInt32(dataSeriesList.Rows[i]["data_series_id"]);

                    DataSeries dataSeries = this.GetDataSeries(dataSeriesID);

                    if (!dataSeries.ParameterList.HasPressureParameter())
                    {
                        throw new ArgumentException(AppStrings.appMsgSerieHasNoPressureParameter);
                    }

                    int paramId = dataSeries.ParameterList.GetParameterIdByType(ParameterType.DiverPressure);


                    string inputUnit = dataSeries.ParameterList[paramId].OriginalReference.ExportUnit;


                    foreach (LoggerRecord item in dataSeries.ParameterList[paramId].Records)
                    {
                        DateTime dt = item.DateTime;

                        // Each value is converted from its parameter's OriginalReference unit, so
                        // series stored in different pressure units can be combined.
                        double pressCMH2O = UnitConvertWrapper.ConvertPressureToCMH2O(item.CurrentValue, inputUnit);

                        if (mergedRecordCMH2O.Contains(dt))
                        {
                            pressCMH2O = (mergedRecordCMH2O[dt].CurrentValue + pressCMH2O) / 2;
                            // The record is removed and re-added instead of updated, so the stored
                            // record is a new one that carries only the time and the value.
                            mergedRecordCMH2O.Remove(dt);
                        }

                        LoggerRecord lr = new LoggerRecord(dt, pressCMH2O);

                        mergedRecordCMH2O.Add(lr);
                    }



                }
                return mergedRecordCMH2O;
            }

            /// <summary>
            /// Reads each series on the location in list order and compares its compensation method
            /// with the series before it. A difference counts only when both series have a status
            /// other than Uncompensated. Example: A compensated with one method, B uncompensated
            /// and C compensated with another gives true, because each check sees an uncompensated
            /// neighbour. Throws ArgumentException for an ID of 0 or below; an empty location gives
            /// true.
            /// </summary>
            public bool IsCompensationTypeSameForAllDataSeries(int locationId)
            {
                if (locationId <= 0)
                {
                    throw new ArgumentException(AppStrings.appMsgInvalidLocationId, "LocationId");
                }

                DataTable dataSeriesList = new DataTable();

                this.db.GetDataSeriesListOnLocation(locationId, dataSeriesList);

                BarometricCompensationMethod baroCompensationMethod = BarometricCompensationMethod.None;
                CompensationStatus compensationStatus = CompensationStatus.Uncompensated;
                foreach (DataRow dr in dataSeriesList.Rows)
                {
                    // The series ID is taken from the first column of the list, not by column
                    // name.
                    int dataSeriesID = Convert.ToInt32(dr.ItemArray[0]);

                    BarometricCompensationMethod tempBaroCompensationMethod = this.GetDataSeries(dataSeriesID).Settings.BarometricCompensationMethod;

                    CompensationStatus tempCompensationStatus = this.GetDataSeries(dataSeriesID).Settings.CompensationStatusID;

                    if (baroCompensationMethod != tempBaroCompensationMethod && compensationStatus != CompensationStatus.Uncompensated && tempCompensationStatus != CompensationStatus.Uncompensated)
                    {
                        return false;
                    }

                    // The current series becomes the one compared against next, whether it is
                    // compensated or not.
                    baroCompensationMethod = tempBaroCompensationMethod;

                    compensationStatus = tempCompensationStatus;
                }
                return true;
            }

            /// <summary>
            /// Returns a list of corrected dataseries that needs to be deleted
            /// </summary>
            /// <param name="locationId"></param>
            /// <param name="dataSeries"></param>
            /// <returns></returns>
            public List<int> MergeAndRemoveDuplicatedDataSeriesByLocation(int locationId, DataSeries dataSeries)
            {
                // The first stored series is the base; the other stored series and, unless
                // QAQCNullDataSeries is set, dataSeries itself are merged into it. The IDs above 0
                // of the base and of each merged series are returned. The merged parameters then
                // replace those of dataSeries; in the null case dataSeries also takes the base's
                // settings, location and logger.
                List<int> dataseriesToDelete = new List<int>();

                if (locationId <= 0)
                {
                    throw new ArgumentException(AppStrings.appMsgInvalidLocationId, "LocationId");
                }

                DataTable dataSeriesList = new DataTable();

                this.db.GetDataSeriesListOnLocation(locationId, dataSeriesList);

                Dictionary<int, DataSeries> allDataSeriesInLocation = new Dictionary<int, DataSeries>();
                DataSeries temppDataseries = null;

                // With no stored series, the list comes back empty and dataSeries is left as
                // given.
                if (dataSeriesList.Rows.Count > 0)
                {
                    for (int i = 0; i < dataSeriesList.Rows.Count; i++)
                    {
                        int dataSeriesID = Convert.ToInt32(dataSeriesList.Rows[i]["data_series_id"]);

                        DataSeries tempdataSeries = this.GetDataSeriesForExport(dataSeriesID);

                        if (i == 0)
                        {
                            temppDataseries = tempdataSeries;
                        }
                        else
                        {
                            allDataSeriesInLocation.Add(dataSeriesID, tempdataSeries);
                        }
                    }
                }
                else
                {
                    //No timeseries.
                    return dataseriesToDelete;
                }


                if (!dataSeries.QAQCNullDataSeries)
                {
                    // dataSeries joins under its own ID; Dictionary.Add throws when that ID
                    // matches a stored series other than the first.
                    allDataSeriesInLocation.Add(dataSeries.DataSeriesID, dataSeries);
                }
                else
                {
                    // When dataSeries is not merged and the location holds only one series,
                    // nothing is merged and dataSeries is left as given.
                    if (allDataSeriesInLocation.Count <= 0)
                    {
                        return dataseriesToDelete;
                    }
                }

                // The base's ID is taken here because MergeTwoTimeseries sets the base's
                // DataSeriesID to -1 on its first call.
                if (temppDataseries.DataSeriesID > 0)
                {
                    dataseriesToDelete.Add(temppDataseries.DataSeriesID);
                }

                foreach (int dataSeriesId in allDataSeriesInLocation.Keys)
                {
                    DataSeries dataSerie = allDataSeriesInLocation[dataSeriesId];

                    // Each merge changes the base, and the running result is carried on to the
                    // next series.
                    temppDataseries = this.MergeTwoTimeseries(temppDataseries, dataSerie);

                    // Series not yet stored (ID 0 or below) are merged but never listed, which
                    // keeps an unsaved incoming series out of the delete list.
                    if (dataSerie.DataSeriesID > 0)
                    {
                        //remove the duplicated dataseries from database.
                        dataseriesToDelete.Add(dataSerie.DataSeriesID);
                    }

                }

                if (!dataSeries.QAQCNullDataSeries)
                {
                    // After Clear and re-add, dataSeries holds the base's parameter objects
                    // themselves, and its start and end times only ever widen.
                    dataSeries.ParameterList.Clear();
                    //The compensation status has already changed in the merge!
                    dataSeries.Settings.CompensationStatusID = temppDataseries.Settings.CompensationStatusID;
                    foreach (LoggerParameter item in temppDataseries.ParameterList)
                    {
                        dataSeries.ParameterList.Add(item);

                        if (item.Records.Count > 0)
                        {
                            if (item.Records.FirstKey < dataSeries.Settings.StartTime)
                            {
                                dataSeries.Settings.StartTime = item.Records.FirstKey;
                            }
                            if (item.Records.LastKey > dataSeries.Settings.EndTime)
                            {
                                dataSeries.Settings.EndTime = item.Records.LastKey;
                            }
                        }
                    }

                }
                else
                {
                    dataSeries.ParameterList.Clear();

                    foreach (LoggerParameter item in temppDataseries.ParameterList)
                    {
                        dataSeries.ParameterList.Add(item);
                    }
                    // Master and altitude are passed as their ToString text, because this
                    // constructor takes strings.
                    dataSeries.Settings = new DataSeriesSettings(temppDataseries.Settings.StartTime, temppDataseries.Settings.EndTime, temppDataseries.Settings.SampleRate, temppDataseries.Settings.SampleMode, temppDataseries.Settings.SerialInformation, temppDataseries.Settings.InstrumentNumber, temppDataseries.Settings.Location, temppDataseries.Settings.Master.Value.ToString(), temppDataseries.Settings.Master.ExportUnit, temppDataseries.Settings.Altitude.Value.ToString(), temppDataseries.Settings.Altitude.ExportUnit);

                    dataSeries.Settings.CompensationStatusID = temppDataseries.Settings.CompensationStatusID;
                    dataSeries.Settings.BarometricCompensationMethod = temppDataseries.Settings.BarometricCompensationMethod;
                    // The location is copied, and the logger is rebuilt from the base's serial
                    // information.
                    dataSeries.LocationInformation = new Location(temppDataseries.LocationInformation);
                    dataSeries.LoggerBasic = new LoggerUnchangeableInformation(temppDataseries.Settings.SerialInformation);
                }
                return dataseriesToDelete;

            }

            /// <summary>
            /// Folds dataSerieTemp into dataSeriesBase in place and returns the base with
            /// DataSeriesID -1. Times the base already has keep the base's records. Other temp
            /// records are moved over, converted to the base's unit for pressure and temperature,
            /// and parameter types only temp has are added with an invalid ID. Afterwards temp
            /// shares those record and parameter objects with the result.
            /// </summary>
            public DataSeries MergeTwoTimeseries(DataSeries dataSeriesBase, DataSeries dataSerieTemp)
            {
                dataSeriesBase.DataSeriesID = -1;
                LoggerParameter basePrred = dataSeriesBase.ParameterList[ParameterType.CompensatedPressure];
                LoggerParameter tempPred = dataSerieTemp.ParameterList[ParameterType.CompensatedPressure];

                // Compensated pressure in both series with the same first and last times gives
                // Compensated. In both with other bounds, or in only one, it gives
                // PartiallyCompensated; in neither it gives Uncompensated. The status depends on
                // these two series alone, whatever the base held before.
                if (basePrred != null && tempPred != null)
                {
                    if (basePrred.Records.FirstKey == tempPred.Records.FirstKey && basePrred.Records.LastKey == tempPred.Records.LastKey)
                    {
                        dataSeriesBase.Settings.CompensationStatusID = CompensationStatus.Compensated;
                    }
                    else
                    {
                        dataSeriesBase.Settings.CompensationStatusID = CompensationStatus.PartiallyCompensated;
                    }
                }
                else if (basePrred == null && tempPred == null)
                {
                    dataSeriesBase.Settings.CompensationStatusID = CompensationStatus.Uncompensated;
                }
                else
                {
                    dataSeriesBase.Settings.CompensationStatusID = CompensationStatus.PartiallyCompensated;
                }

                foreach (LoggerParameter loggerParameter in dataSeriesBase.ParameterList)
                {
                    // Parameters are matched by type, one per type; stored IDs play no part in
                    // merging.
                    LoggerParameter paramInTemp = dataSerieTemp.ParameterList[loggerParameter.ParameterType];
                    if (paramInTemp != null)
                    {
                        //assert the difference of the unit,convert the value.

                        ValueUnit unitBase = loggerParameter.OriginalRange;
                        ValueUnit unitTemp = paramInTemp.OriginalRange;
                        // b1 stays true for types other than pressure and temperature, so their
                        // values are copied without conversion even when units differ.
                        bool b1 = true;
                        if (loggerParameter.ParameterType == ParameterType.DiverPressure || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
                        {
                            b1 = Pressure.IsSameUnit(unitBase.ExportUnit,unitTemp.ExportUnit);
                        }
                        if (loggerParameter.ParameterType == ParameterType.Temperature)
                        {
                            b1 = Temperature.IsSameUnit(unitBase.ExportUnit, unitTemp.ExportUnit);
                        }

                        // Iterates temp's times. A time the base already holds keeps the base
                        // record, and the temp value is dropped.
                        foreach (DateTime time in paramInTemp.Records.Keys)
                        {
                            LoggerRecord recordTemp = paramInTemp.Records[time];
                            double v1 = recordTemp.CurrentValue;
                            if (!b1)
                            {
                                if (loggerParameter.ParameterType == ParameterType.DiverPressure || loggerParameter.ParameterType == ParameterType.CompensatedPressure)
                                {
                                    v1=Pressure.Convert(v1, unitTemp.ExportUnit, unitBase.ExportUnit);
                                }
                                if (loggerParameter.ParameterType == ParameterType.Temperature)
                                {
                                    v1 = Temperature.Convert(v1, unitTemp.ExportUnit, unitBase.ExportUnit);
                                }
                            }
                            
                            if (!loggerParameter.Records.Contains(time))
                            {
                                // The temp record object itself receives the converted value and
                                // is added to the base.
                                recordTemp.CurrentValue = v1;
                                loggerParameter.Records.Add(recordTemp);
                            }
                        }

                    }
                }
                //copy the parameters in the new one to base one if it does not exist.
                foreach (LoggerParameter loggerParameter in dataSerieTemp.ParameterList)
                {
                    // Parameter types that only temp has are moved over whole with an invalid ID,
                    // so a later save stores them as new parameter rows.
                    if (dataSeriesBase.ParameterList[loggerParameter.ParameterType] == null)
                    {
                        loggerParameter.ParameterID = LoggerParameter.InvalidParameterID;
                        dataSeriesBase.ParameterList.Add(loggerParameter);

                    }
                }
                try
                {
                    DateTime endTimeBase = dataSeriesBase.Settings.EndTime;
                    // When the temp series ends later, the base takes its sample mode and rate, so
                    // the merged series shows the sampling of its latest part.
                    if (dataSerieTemp.Settings.EndTime > endTimeBase)
                    {
                        dataSeriesBase.Settings.SampleMode = dataSerieTemp.Settings.SampleMode;
                        dataSeriesBase.Settings.SampleRate = dataSerieTemp.Settings.SampleRate;
                        dataSeriesBase.Settings.SampleRateUnit = dataSerieTemp.Settings.SampleRateUnit;
                        dataSeriesBase.Settings.SampleRateValue = dataSerieTemp.Settings.SampleRateValue;
                    }
                }
                catch
                {
                }
                return dataSeriesBase;
            }


            #endregion Gerneral Methods

            public DataTable SearchDataSeries(DataFilter dataFilter)
            {
                DataTable dataSeries = new DataTable();
                int projectID = ProjectController.Instance.TempProject.ProjectID;
                string compenServer = this.AssembleCompensationSatus(dataFilter);
                if (!compenServer.Equals(string.Empty) || dataFilter.BaroLocation)
                {
                    // The date from StartDate and the clock time from StartTime are combined to
                    // the second; any milliseconds are dropped.
                    DateTime startDateTime = new DateTime(dataFilter.StartDate.Year, dataFilter.StartDate.Month, dataFilter.StartDate.Day, dataFilter.StartTime.Hour, dataFilter.StartTime.Minute, dataFilter.StartTime.Second);
                    DateTime endDateTime = new DateTime(dataFilter.EndDate.Year, dataFilter.EndDate.Month, dataFilter.EndDate.Day, dataFilter.EndTime.Hour, dataFilter.EndTime.Minute, dataFilter.EndTime.Second);
                    this.db.SearchDataSeries(projectID, compenServer, dataFilter.BaroLocation, startDateTime, endDateTime, dataSeries);
                }
                return dataSeries;
            }

            /// <summary>
            /// Returns an [n, 3] array even for n = 0, never null.
            /// </summary>
            public string[,] GetDataSeriesOnLocation(int locationID)
            {
                int projectID = ProjectController.Instance.TempProject.ProjectID;
                DataTable dtDataSeries = new DataTable();
                this.db.GetDataSeriesListOnLocation(locationID, dtDataSeries);
                int nCount = dtDataSeries.Rows.Count;
                string[,] dataSeriesInformation = new string[nCount, 3];
                for (int i = 0; i < nCount; i++)
                {
                    dataSeriesInformation[i, 0] = dtDataSeries.Rows[i]["data_series_id"].ToString();
                    // Both times are turned into text with the current culture's DateTime format.
                    dataSeriesInformation[i, 1] = dtDataSeries.Rows[i]["start_time"].ToString() + "  ---  " + dtDataSeries.Rows[i]["end_time"].ToString();
                    dataSeriesInformation[i, 2] = dtDataSeries.Rows[i]["compensation_status_id"].ToString();
                }

                return dataSeriesInformation;
            }

            /// <summary>
            /// Builds the integer values of the chosen statuses joined by commas; two chosen
            /// statuses give two numbers with one comma once the trailing comma is cut. The result
            /// is empty unless RegularLocation is set.
            /// </summary>
            private string AssembleCompensationSatus(DataFilter dataFilter)
            {
                string compenStatus = string.Empty;
                if (dataFilter.RegularLocation)
                {
                    if (dataFilter.UnCompensated)
                    {
                        compenStatus = compenStatus + (int)CompensationStatus.Uncompensated + ",";
                    }

                    if (dataFilter.Compensated)
                    {
                        compenStatus = compenStatus + (int)CompensationStatus.Compensated + ",";
                    }

                    if (dataFilter.PartlyCompensated)
                    {
                        compenStatus = compenStatus + (int)CompensationStatus.PartiallyCompensated + ",";
                    }

                    if (!compenStatus.Equals(string.Empty))
                    {
                        compenStatus = compenStatus.Substring(0, compenStatus.Length - 1);

                    }

                }
                return compenStatus;
            }

            //QAQC
            #region QAQC
            public bool ApplyEdit(string parameterType, int monitoringPointID, double correctionFactor, DateTime recordTime, string comments, bool isDeleted, bool isEdit)
            {
                // Loads the location's only series raw, sets the correction factor, comment and
                // Deleted flag on the chosen parameter's record at recordTime, and rewrites the
                // Blob. When isEdit is false, the Deleted flag is also set at that time on
                // pressure, compensated pressure, temperature and conductivity. Without exactly
                // one series or without the parameter, false is returned and nothing is written.
                bool dealResult = false;
                try
                {
                    DataTable dt = this.GetDataSeriesListOnLocation(monitoringPointID);
                    if (dt.Rows.Count == 1)
                    {
                        int dataSeriesID = Convert.ToInt32(dt.Rows[0]["data_series_id"]);
                        DataSeries dataSeries = this.GetDataSeriesForQAQC(dataSeriesID);
                        LoggerParameterCollection loggerParameterCollection = dataSeries.ParameterList;
                        ParameterType ptype = ParameterType.DiverPressure;
                        // Only the text compensated pressure, in any letter case and with
                        // surrounding spaces ignored, selects compensated pressure; any other text
                        // means DiverPressure.
                        if (parameterType.Trim().ToLower().Equals("compensated pressure"))
                        {
                            ptype = ParameterType.CompensatedPressure;
                        }
                        LoggerParameter loggerPara = dataSeries.ParameterList[ptype];
                        if (loggerPara != null)
                        {
                            // correctionFactor arrives in the application unit and is stored in
                            // the parameter's range unit.
                            double tempValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(correctionFactor, loggerPara.OriginalRange.ExportUnit, ptype);
                            loggerPara.Records[recordTime].CorrectionFactor = tempValue;
                            loggerPara.Records[recordTime].Comments = comments;
                            loggerPara.Records[recordTime].Deleted = isDeleted;
                            if (!isEdit)
                            {
                                foreach (LoggerParameter lp in dataSeries.ParameterList)
                                {
                                    if (lp.ParameterType == ParameterType.DiverPressure || lp.ParameterType == ParameterType.CompensatedPressure || lp.ParameterType == ParameterType.Temperature || lp.ParameterType == ParameterType.Conductivity)
                                    {
                                        lp.Records[recordTime].Deleted = isDeleted;
                                    }
                                }
                            }
                            Blob blob = this.WriteRecordsToBlob(loggerParameterCollection);
                            this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length);
                            dealResult = true;
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("ApplyEdit", ex.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// Flags pressure records and, if present, compensated-pressure records between
            /// beginTime and endTime inclusive, sets their approval comment and rewrites the Blob.
            /// The location's manual measurements are then approved for the same range in a
            /// separate call, which runs after the Blob is already written.
            /// </summary>
            public bool ApplyApprove(int monitoringPointID, DateTime beginTime, DateTime endTime, string comment, bool isApproved)
            {
                bool dealResult = false;
                try
                {
                    DataTable dt = this.GetDataSeriesListOnLocation(monitoringPointID);
                    if (dt.Rows.Count == 1)
                    {
                        int dataSeriesID = Convert.ToInt32(dt.Rows[0]["data_series_id"]);
                        DataSeries dataSeries = this.GetDataSeriesForQAQC(dataSeriesID);
                        LoggerParameterCollection loggerParameterCollection = dataSeries.ParameterList;
                        LoggerParameter pressure = dataSeries.ParameterList[ParameterType.DiverPressure];
                        LoggerParameter compenPressure = dataSeries.ParameterList[ParameterType.CompensatedPressure];
                        // The pressure parameter must exist; compensated pressure is optional.
                        foreach (DateTime dt4applying in pressure.Records.Keys)
                        {
                            if (dt4applying >= beginTime && dt4applying <= endTime )
                            {
                                pressure.Records[dt4applying].QAQCd = isApproved;
                                pressure.Records[dt4applying].CommentsForApprove = comment;
                            }
                        }

                        if (compenPressure != null)
                        {
                            foreach (DateTime dt4applying in compenPressure.Records.Keys)
                            {
                                if (dt4applying >= beginTime && dt4applying <= endTime )
                                {
                                    compenPressure.Records[dt4applying].QAQCd = isApproved;
                                    compenPressure.Records[dt4applying].CommentsForApprove = comment;
                                }
                            }

                        }

                        Blob blob = this.WriteRecordsToBlob(loggerParameterCollection);
                        this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length);
                        //change the Manual Measurements
                        this.db.ApproveManualmeasurementsForDVO(monitoringPointID, beginTime, endTime, isApproved);
                        dealResult = true;
                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("ApplyEdit", ex.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// Adds or updates compensated pressure on the location's only series. When units
            /// differ, the incoming pairs are converted in place into the pressure parameter's
            /// range unit, so the caller's list changes too. Without an existing compensated
            /// parameter, one is cloned from pressure and filled; otherwise existing times are
            /// overwritten and undeleted and new times are added. The method is then stored, and
            /// the parameters and Blob are rewritten. Returns false when there is not exactly one
            /// series or no pressure parameter.
            /// </summary>
            public bool AddCompensatedParameter(int monitoringPointId, string unitName, SortedList<DateTime, double[]> compendatedParameter 
                                                ,int barometricCompensationMethod)
            {
                bool dealResult = false;
                try
                {
                    DataTable dt = this.GetDataSeriesListOnLocation(monitoringPointId);

                    if (dt.Rows.Count == 1)
                    {
                        int dataSeriesID = Convert.ToInt32(dt.Rows[0]["data_series_id"]);
                        DataSeries dataSeries = this.GetDataSeriesForQAQC(dataSeriesID);
                        string serialNumber = dataSeries.LoggerBasic.SerialNumber;
                        LoggerParameterCollection loggerParameterCollection = dataSeries.ParameterList;

                        LoggerParameter parame = dataSeries.ParameterList[ParameterType.DiverPressure];
                        // Without a pressure parameter, nothing is written and false is returned.
                        if (parame == null)//no pressure log
                            return dealResult;
                        LoggerParameter compenParame = dataSeries.ParameterList[ParameterType.CompensatedPressure];


                        //1 unit
                        string parameUnit = parame.OriginalRange.ExportUnit;
                        if (!Pressure.IsSameUnit(parameUnit,unitName))
                        {
                            foreach (DateTime dt4exce in compendatedParameter.Keys)
                            {
                                compendatedParameter[dt4exce][0] = UnitConvertWrapper.ConvertPressure(compendatedParameter[dt4exce][0], unitName, parameUnit);
                                compendatedParameter[dt4exce][1] = UnitConvertWrapper.ConvertPressure(compendatedParameter[dt4exce][1], unitName, parameUnit);
                            }
                            

                        }

                        if (compenParame == null)
                        {
                            // These chart settings are set on the pressure parameter before it is
                            // cloned, so both the stored pressure and the new compensated
                            // parameter carry the left axis, line chart and 0-to-0 limits in
                            // unitName.
                            parame.ChartAxisID = ChartAxis.Left;
                            parame.ChartMaxValue = new ValueUnit(0,unitName);
                            parame.ChartMinValue = new ValueUnit(0,unitName);
                            parame.ChartTypeID = ChartType.Line;

                            LoggerParameter newCompensatedParameter = new LoggerParameter(parame);
                            newCompensatedParameter.ParameterType = ParameterType.CompensatedPressure;
                            newCompensatedParameter.ParameterID = LoggerParameter.InvalidParameterID;
                            // The clone's records are cleared so that it holds only the incoming
                            // compensated values.
                            newCompensatedParameter.Records.Clear();

                            
                            foreach (DateTime dt4add in compendatedParameter.Keys)
                            {
                                newCompensatedParameter.Records.Add(new LoggerRecord(dt4add, compendatedParameter[dt4add][0], compendatedParameter[dt4add][1], serialNumber));
                            }
                           
                            dataSeries.ParameterList.Add(newCompensatedParameter);
                            // The status becomes Compensated only when the parameter is new;
                            // updating an existing one keeps the stored status.
                            dataSeries.Settings.CompensationStatusID = CompensationStatus.Compensated;
                        }
                        else
                        {
                            foreach (DateTime dt4add in compendatedParameter.Keys)
                            {
                                if (!compenParame.Records.Contains(dt4add))
                                {
                                    compenParame.Records.Add(new LoggerRecord(dt4add, compendatedParameter[dt4add][0], compendatedParameter[dt4add][1], serialNumber));

                                }
                                else
                                {
                                    compenParame.Records[dt4add].CurrentValue = compendatedParameter[dt4add][0];
                                    compenParame.Records[dt4add].CorrectionFactor = compendatedParameter[dt4add][1];
                                    // Overwriting also clears Deleted, so a compensated point
                                    // deleted earlier comes back with the new value.
                                    compenParame.Records[dt4add].Deleted=false;
                                }
                            }
                        }
                        dataSeries.Settings.BarometricCompensationMethod = (BarometricCompensationMethod)barometricCompensationMethod;
                        // UpdateCompensatedDataSeries deletes and re-adds every parameter row, so
                        // all parameters get new IDs.
                        UpdateCompensatedDataSeries(dataSeries);
                        dealResult = true;
                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("AddCompensatedParameter", ex.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// Copies records of one parameter type from one location's only series to another's,
            /// or copies manual measurements when parameterType is exactly the text tested below.
            /// Source records are first cut to those that are not deleted and fall within StartTime
            /// to EndTime, and the records kept get QAQCd false. Only the destination Blob is
            /// written. Returns false when either location lacks exactly one series or the source
            /// lacks the parameter.
            /// </summary>
            public bool CopyData(string parameterType, int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime)
            {
                bool dealResult = false;
                try
                {
                    // This is an exact, case-sensitive match after trimming, unlike the
                    // lower-cased compensated pressure test below.
                    if (parameterType.Trim().Equals("manual measurement with respect to TOC"))
                    {
                        return CopyManualmeasurement(MonitoringPointIDFrom, MonitoringPointIDTo, StartTime, EndTime);
                    }
                    DataTable dtFrom = this.GetDataSeriesListOnLocation(MonitoringPointIDFrom);
                    DataTable dtTo = this.GetDataSeriesListOnLocation(MonitoringPointIDTo);
                    ParameterType ptype = ParameterType.DiverPressure;
                    if (parameterType.Trim().ToLower().Equals("compensated pressure"))
                    {
                        ptype = ParameterType.CompensatedPressure;
                    }
                    if (dtFrom.Rows.Count == 1 && dtTo.Rows.Count == 1)
                    {
                        int dataSeriesIDFrom = Convert.ToInt32(dtFrom.Rows[0]["data_series_id"]);
                        int dataSeriesIDTo = Convert.ToInt32(dtTo.Rows[0]["data_series_id"]);
                        DataSeries dataSeriesFrom = this.GetDataSeriesForQAQC(dataSeriesIDFrom);
                        DataSeries dataSeriesTo = this.GetDataSeriesForQAQC(dataSeriesIDTo);
                        LoggerParameterCollection loggerParameterCollectionFrom = dataSeriesFrom.ParameterList;
                        LoggerParameterCollection loggerParameterCollectionTo = dataSeriesTo.ParameterList;
                        {

                            LoggerParameter loggerParaFrom1 = loggerParameterCollectionFrom[ptype];
                            LoggerParameter loggerParaTo1 = loggerParameterCollectionTo[ptype];
                            string appUnit1 = loggerParaFrom1 != null ? loggerParaFrom1.OriginalRange.ExportUnit : string.Empty;
                            // With no destination parameter, the destination unit falls back to
                            // the source unit, so no conversion happens.
                            string appUnit2 = loggerParaTo1 != null ? loggerParaTo1.OriginalRange.ExportUnit : appUnit1;
                            if (loggerParaFrom1 != null)
                            {
                                List<DateTime> deleteDT = new List<DateTime>();
                                try
                                {
                                    foreach (LoggerRecord record in loggerParaFrom1.Records)
                                    {
                                        if (record.Deleted || record.DateTime < StartTime || record.DateTime > EndTime)
                                        {
                                            deleteDT.Add(record.DateTime);
                                        }
                                        else
                                        {
                                            record.QAQCd = false;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                                foreach (DateTime dt in deleteDT)
                                {
                                    loggerParaFrom1.Records.Remove(dt);
                                }
                                if (loggerParaTo1 != null)
                                {
                                    bool isSame = Pressure.IsSameUnit(appUnit1,appUnit2);
                                    foreach (LoggerRecord records in loggerParaFrom1.Records)
                                    {
                                        LoggerRecord newRecord = new LoggerRecord(records);
                                        double v1 = records.CurrentValue;
                                        double v2 = records.CorrectionFactor;
                                        if (!isSame)
                                        {
                                            v1 = UnitConvertWrapper.ConvertPressure(records.CurrentValue, appUnit1, appUnit2);
                                            v2 = UnitConvertWrapper.ConvertPressure(records.CorrectionFactor, appUnit1, appUnit2);
                                        }
                                        // New times are added with values converted to the
                                        // destination unit; existing times are left alone unless
                                        // they are deleted there.
                                        if (!loggerParaTo1.Records.Keys.Contains(records.DateTime))
                                        {
                                            newRecord.CurrentValue = v1;
                                            newRecord.CorrectionFactor = v2;
                                            newRecord.Comments = records.Comments;
                                            newRecord.CommentsForApprove = records.CommentsForApprove;
                                            newRecord.SerialNumber = records.SerialNumber;
                                            loggerParaTo1.Records.Add(newRecord);

                                        }
                                        else
                                        {
                                            //if the point in the destinity time series has been deleted, then change its currentvalue
                                            LoggerRecord toRecord = loggerParaTo1.Records[records.DateTime];
                                            if (toRecord.Deleted)
                                            {
                                                // A deleted destination record keeps its own value
                                                // and takes the correction that makes value plus
                                                // correction equal the source's: a source of 100
                                                // with correction 2 over a destination value of 98
                                                // gives correction 4, since 98 + 4 = 102.
                                                double trueP = v1 + v2;
                                                double currentValue = toRecord.CurrentValue;
                                                double correctionV = trueP - currentValue;
                                                newRecord.CurrentValue = currentValue;
                                                newRecord.CorrectionFactor=correctionV;
                                                newRecord.Comments = records.Comments;
                                                newRecord.CommentsForApprove = records.CommentsForApprove;
                                                newRecord.SerialNumber = records.SerialNumber;
                                                loggerParaTo1.Records.Remove(records.DateTime);
                                                loggerParaTo1.Records.Add(newRecord);

                                                
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Without the parameter at the destination, a clone of the cut
                                    // source parameter is added with left axis, line chart and
                                    // 0-to-0 limits.
                                    loggerParaFrom1.ChartAxisID = ChartAxis.Left;
                                    loggerParaFrom1.ChartMaxValue = new ValueUnit(0,appUnit1);
                                    loggerParaFrom1.ChartMinValue = new ValueUnit(0,appUnit1);
                                    loggerParaFrom1.ChartTypeID = ChartType.Line;

                                    LoggerParameter newLoggerPara1 = new LoggerParameter(loggerParaFrom1);
                                    newLoggerPara1.ParameterType = (loggerParaFrom1.ParameterType);
                                    newLoggerPara1.ParameterID = LoggerParameter.InvalidParameterID;
                                    dataSeriesTo.ParameterList.Add(newLoggerPara1);
                                }
                                Blob blob = this.WriteRecordsToBlob(loggerParameterCollectionTo);
                                this.UpdateDataSeriesBlob(dataSeriesIDTo, blob.BlobBuffer, blob.Length);
                                dealResult = true;
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("CopyData", ex.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// Copies manual measurements within StartTime to EndTime that have no measurement at
            /// exactly the same time at the destination in that range, keeping value and length
            /// unit ID. Each source item is checked against every destination item. Returns true
            /// whenever no exception occurs, even if nothing was copied.
            /// </summary>
            private bool CopyManualmeasurement(int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime)
            {
                bool dealResult = false;
                try
                {
                    //get all manualmeasurements from monitoringpointIDFrom and monitoringpointIDTo, then compare each other,
                    //if the DateTime in fromManualmeasurements does not exist in toManualmeasurements,then add it.
                    DataTable dtFrom = new DataTable();
                    db.GetManualMeasurement(MonitoringPointIDFrom, dtFrom);
                    List<ManualMeasurement> fromManualmeasurements = new List<ManualMeasurement>();
                    foreach (DataRow dr in dtFrom.Rows)
                    {
                        ManualMeasurement mm = new ManualMeasurement(dr);
                        // Both ends of the range are inclusive, here and for the destination list
                        // below.
                        if (mm.Date >= StartTime && mm.Date <= EndTime)
                        {
                            fromManualmeasurements.Add(mm);
                        }
                    }
                    if (fromManualmeasurements.Count > 0)
                    {
                        DataTable dtTo = new DataTable();
                        db.GetManualMeasurement(MonitoringPointIDTo, dtTo);
                        List<ManualMeasurement> toManualmeasurements = new List<ManualMeasurement>();
                        foreach (DataRow dr in dtTo.Rows)
                        {
                            ManualMeasurement mm = new ManualMeasurement(dr);
                            if (mm.Date >= StartTime && mm.Date <= EndTime)
                            {
                                toManualmeasurements.Add(mm);
                            }
                        }
                        foreach (ManualMeasurement item in fromManualmeasurements)
                        {
                            bool bExist = false;
                            foreach (ManualMeasurement item2 in toManualmeasurements)
                            {
                                //if DateTime exists to the destinity point.
                                if (item.Date == item2.Date)
                                {
                                    bExist = true;
                                }

                            }
                            if (!bExist)
                            {
                                // Added with the source's value and its own length unit ID.
                                db.AddManualMeasurement(MonitoringPointIDTo, item.Value, item.Date, item.LengthUnitID);
                            }

                        }
                    }
                    dealResult = true;
                }
                catch (Exception e)
                {
                    throw new DataBLException("CopyManualmeasurement", e.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// Same as the single-record ApplyEdit, applied for each index i. RecordTime, Comments
            /// and isDeleted must be at least as long as CorrectionValue, and the Blob is written
            /// once after all edits.
            /// </summary>
            public bool ApplyEdit(string parameterType, int monitoringPointID, List<double> CorrectionValue, List<DateTime> RecordTime, List<string> Comments, List<bool> isDeleted, bool isEdit)
            {
                bool dealResult = false;
                try
                {
                    DataTable dt = this.GetDataSeriesListOnLocation(monitoringPointID);
                    if (dt.Rows.Count == 1)
                    {
                        int dataSeriesID = Convert.ToInt32(dt.Rows[0]["data_series_id"]);
                        DataSeries dataSeries = this.GetDataSeriesForQAQC(dataSeriesID);
                        LoggerParameterCollection loggerParameterCollection = dataSeries.ParameterList;
                        ParameterType ptype = ParameterType.DiverPressure;
                        if (parameterType.Trim().ToLower().Equals("compensated pressure"))
                        {
                            ptype = ParameterType.CompensatedPressure;
                        }
                        LoggerParameter loggerPara = dataSeries.ParameterList[ptype];
                        if (loggerPara != null)
                        {
                            int nCount = CorrectionValue.Count;
                            for (int i = 0; i < nCount; i++)
                            {
                                double tempValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(CorrectionValue[i], loggerPara.OriginalRange.ExportUnit, ptype);
                                // Each record is looked up by RecordTime[i].
                                loggerPara.Records[RecordTime[i]].CorrectionFactor = tempValue;
                                loggerPara.Records[RecordTime[i]].Comments = Comments[i];
                                loggerPara.Records[RecordTime[i]].Deleted = isDeleted[i];
                                if (!isEdit)
                                {
                                    foreach (LoggerParameter lp in dataSeries.ParameterList)
                                    {
                                        if (lp.ParameterType == ParameterType.DiverPressure || lp.ParameterType == ParameterType.CompensatedPressure || lp.ParameterType == ParameterType.Temperature || lp.ParameterType == ParameterType.Conductivity)
                                        {
                                            lp.Records[RecordTime[i]].Deleted = isDeleted[i];
                                        }
                                    }
                                }
                            }
                            Blob blob = this.WriteRecordsToBlob(loggerParameterCollection);
                            this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length);
                            dealResult = true;
                        }
                        
                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("ApplyEdit", ex.Message);
                }
                return dealResult;
            }

            /// <summary>
            /// The value is stored as a decimal with the current application length unit's ID, so
            /// it is taken to be in that unit already.
            /// </summary>
            public bool EditManualmeasurements(int manualmeasurementId, double value, DateTime dateTime)
            {
                decimal tempValue = Convert.ToDecimal(value);
                return db.UpdateManualMeasurementForDVO(manualmeasurementId, tempValue, dateTime, (int)ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.UnitID);
            }

            /// <summary>
            /// Sets Deleted on compensated-pressure records at the given times; the records stay in
            /// the Blob, and times that are not present are skipped. Returns false when the
            /// location has no single series or no compensated pressure.
            /// </summary>
            public bool DeleteSelectedPointsOnCompensatedParameter(int monitoringpointId, List<DateTime> points)
            {
                bool dealResult = false;
                try
                {

                    DataTable dt = this.GetDataSeriesListOnLocation(monitoringpointId);
                    if (dt.Rows.Count == 1)
                    {
                        int dataSeriesID = Convert.ToInt32(dt.Rows[0]["data_series_id"]);
                        DataSeries dataSeries = this.GetDataSeriesForQAQC(dataSeriesID);
                        LoggerParameterCollection loggerParameterCollection = dataSeries.ParameterList;
                        ParameterType ptype = ParameterType.CompensatedPressure;
                        LoggerParameter loggerPara = dataSeries.ParameterList[ptype];
                        if (loggerPara != null)
                        {
                            int nCount = points.Count;
                            for (int i = 0; i < nCount; i++)
                            {
                                //delete the point
                                if (loggerPara.Records.Keys.Contains(points[i]))
                                {
                                    loggerPara.Records[points[i]].Deleted = true;
                                }
                            }
                            Blob blob = this.WriteRecordsToBlob(loggerParameterCollection);
                            this.UpdateDataSeriesBlob(dataSeriesID, blob.BlobBuffer, blob.Length);
                            dealResult = true;
                        }

                    }

                }
                catch (Exception ex)
                {
                    throw new DataBLException("DeleteSelectedPointsOnCompensatedParameter", ex.Message);
                }
                return dealResult;
            }
            #endregion
        }

        #endregion

    }
}
