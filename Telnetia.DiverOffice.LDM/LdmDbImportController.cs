/*
 * Imports a level-manager database into the current project in three phases: data series with
 * their measurements, then manual measurements, then user-defined sampling methods. Rows are read
 * through LdmDataDb, converted by LdmDbMapper and saved by PersisteLDMData, each record in its own
 * transaction, so a failed record is logged and skipped without undoing earlier ones. The progress
 * bar's maximum grows as each phase's row count becomes known. Each step, row and error is
 * appended with a timestamp to a log file in the project's export folder. Errors that end the
 * import are logged and rethrown as typed exceptions, and the project is reloaded whatever the
 * outcome.
 */
using DiverOffice.BL;
using DiverOffice.DB;
using System;
using System.Data;
using System.IO;

namespace Telnetia.DiverOffice.LDM {

    public class LdmDbImportController {

        private const string LOG_FILE = "ImportLdmDb.Log";

        /// <summary>
        /// Resolved on every access, so the log follows the export folder of whichever project is
        /// current at that moment.
        /// </summary>
        public string LogFileName {
            get {
                return Path.Combine(ProjectController.GetInstance().GetExportFolderName(), LOG_FILE);
            }
        }

        /// <summary>
        /// Writes one line with every field value followed by a comma and a space; values 12 and A
        /// give "12, A, ".
        /// </summary>
        private void LogFile(DataRow input) {
            string output = "";
            for (int i = 0;i < input.ItemArray.Length;i++) {
                output = output + input.ItemArray[i].ToString() + ", ";
            }
            LogFile(output);
        }

        /// <summary>
        /// Writes the table name, a header line of column names and a 50-dash separator, so the row
        /// lines logged afterwards can be read against the columns.
        /// </summary>
        private void LogFile(DataTable input) {
            LogFile(input.TableName);

            string output = "";
            foreach (DataColumn col in input.Columns) {
                output = output + col.ColumnName + ", ";
            }
            LogFile(output);
            LogFile("".PadRight(50, '-'));
        }

        private void LogFile(string input) {
            LogFile(input, "");
        }

        /// <summary>
        /// Opens the file in append mode for each line and disposes of it at once, so the file is
        /// not held open between writes; each line reads timestamp, " - ", type, " : ", text.
        /// </summary>
        private void LogFile(string input, string inputType) {
            using (StreamWriter outLog = new StreamWriter(LogFileName, true)) {
                outLog.Write(System.DateTime.Now);
                outLog.WriteLine(" - " + inputType + " : " + input);
            }
        }

        /// <summary>
        /// Returns true once the series phase has imported at least one series; every failing path
        /// throws instead of returning false.
        /// </summary>
        public bool Import(string LDMDBPath, IProgressBar progressBar) {
            int countSeriesReadTotal = 0;
            int countSeriesImportedTotal = 0;
            try {
                // This call re-points the shared instance at LDMDBPath, so all later queries read
                // this folder.
                LdmDataDb ldmDataDb = LdmDataDb.GetInstance(LDMDBPath);
                LdmDbMapper mapper = new LdmDbMapper();

                progressBar.Increment(1, AppStrings.appMsgProgressBarValidatingDataBase);
                // When the version check fails, the matching else branch throws
                // InvalidLdmDbException and no data is read.
                if (ldmDataDb.IsValidDataBaseVersion()) {
                    PersisteLDMData persist = new PersisteLDMData();

                    progressBar.Increment(1, AppStrings.appMsgProgressBarReadindDb);
                    #region Import Table Logger X Locatie X Meetreeks
                    DataTable dataSeriesInfo = ldmDataDb.GetLdmDataSeriesInformation();
                    countSeriesReadTotal = dataSeriesInfo.Rows.Count;
                    // At this point the bar's maximum covers only the series rows; the later
                    // phases enlarge it.
                    progressBar.SetMaxValue(countSeriesReadTotal);
                    LogFile(dataSeriesInfo);
                    for (int i = 0; i < countSeriesReadTotal; i++) {
                        string keyValue;
                        // Rows missing mandatory fields are skipped, and keyValue, filled in by
                        // the mapper, is logged as an error.
                        if (mapper.CheckMandatoryFieldsAreFilled(dataSeriesInfo.Rows[i], out keyValue)) {
                            try {
                                progressBar.Increment(1, AppStrings.appMsgProgressBarImportingTimeSeries + (i + 1).ToString() + AppStrings.appStringOf + countSeriesReadTotal.ToString());
                                LogFile(dataSeriesInfo.Rows[i]);
                                Int32 loggerType;
                                double dataReadKey;
                                // A failed conversion of TypeNr or ImportDTNum is rethrown as
                                // CorruptedDBException; the catch below logs it and continues with
                                // the next row unless its inner exception is a
                                // DataBaseFullDBException.
                                try {
                                    loggerType = Convert.ToInt32(dataSeriesInfo.Rows[i]["TypeNr"]);
                                    dataReadKey = Convert.ToDouble(dataSeriesInfo.Rows[i]["ImportDTNum"]);
                                } catch (InvalidCastException icEx) {
                                    LogFile(icEx.Message + " -*- " + icEx.StackTrace, "ERROR");
                                    throw new CorruptedDBException(icEx.Message + " -*- " + icEx.StackTrace, icEx.InnerException);
                                }
                                // Only supported logger types whose InstrumentNr is not "*****"
                                // are imported; a series with no measurement rows is passed over
                                // without a log entry and is not counted.
                                if (mapper.LoggerSupported(loggerType) && dataSeriesInfo.Rows[i]["InstrumentNr"].ToString() != "*****") {
                                    DataTable LdmDataSerieMeasurements = ldmDataDb.GetLdmSelectedDataSerieMeasurements(dataReadKey);
                                    if (LdmDataSerieMeasurements.Rows.Count > 0) {
                                        DataSeries myDataSeries = mapper.ParseLdmDataSeriesInformation(dataSeriesInfo.Rows[i], LdmDataSerieMeasurements);
                                        // Each series is committed on its own, so failures on
                                        // later rows do not undo it.
                                        persist.StartTransaction();
                                        persist.SaveDataSeriesToDb(myDataSeries);
                                        persist.Commit();
                                        countSeriesImportedTotal++;
                                    }
                                } else if (dataSeriesInfo.Rows[i]["InstrumentNr"].ToString() == "*****") {
                                    LogFile("it is a merged series. merged series does not have sample rate, sample method information. And these information are mandatory in the DO database.");
                                } else {
                                    LogFile("Logger type not supported: " + loggerType.ToString());
                                }

                            } catch (Exception e) {
                                // Only an inner DataBaseFullDBException stops the whole import;
                                // any other error on a row is logged and the loop moves on.
                                if (e.InnerException is DataBaseFullDBException)
                                    throw e;
                                LogFile(e.Message + " -*- " + e.StackTrace, "ERROR");
                                continue;
                            }
                        } else {
                            LogFile(keyValue, "ERROR");
                        }
                    }
                    LogFile("* Data Series imported: " + countSeriesImportedTotal.ToString() + AppStrings.appStringOf + countSeriesReadTotal.ToString());
                    // With zero imported series the import ends here: the exception is caught
                    // below, logged and rethrown, and the manual measurement and sampling method
                    // phases never run.
                    if (countSeriesImportedTotal == 0) {
                        progressBar.Increment(1, AppStrings.appMsgLdmDbImportNoSeries);
                        throw new NoSerieImportedException();
                    }
                    #endregion

                    #region Import Manual Measurements
                    int countManualImported = 0;
                    int countManualRead = 0;
                    // Manual measurements are optional; when MasterData.DB is absent, the phase is
                    // logged and skipped with both counts left at zero.
                    if (ldmDataDb.HasManualMeasurementTable()) {
                        DataTable manualMeasurementInfo = ldmDataDb.GetLdmManualMeasurements();
                        countManualRead = manualMeasurementInfo.Rows.Count;
                        progressBar.SetMaxValue(countSeriesReadTotal + countManualRead);
                        LogFile(manualMeasurementInfo);
                        for (int i = 0; i < countManualRead; i++) {
                            progressBar.Increment(1, AppStrings.appMsgProgressBarImportingManualMeasurements + (i + 1).ToString() + AppStrings.appStringOf + countManualRead.ToString());
                            LogFile(manualMeasurementInfo.Rows[i]);
                            ManualMeasurement manualMeasurement = mapper.ParseManualMeasurementInformation(manualMeasurementInfo.Rows[i]);
                            // A null result from the mapper skips the row without an error entry.
                            if (manualMeasurement != null) {
                                try {
                                    persist.StartTransaction();
                                    persist.SaveManualMeasurementsToDb(manualMeasurement);
                                    persist.Commit();
                                    countManualImported++;
                                } catch (Exception e) {
                                    LogFile(e.Message + " -*- " + e.StackTrace, "ERROR");
                                }
                            }
                        }
                    } else {
                        LogFile("* table MasterData.DB(Manual Measurements) does not exist!");
                    }
                    LogFile("* Manual Measurements imported: " + countManualImported.ToString() + AppStrings.appStringOf + countManualRead.ToString());
                    #endregion

                        #region Import User Define Sample Method
                        // Runs whether or not manual measurements were read; the bar's maximum
                        // becomes the sum of all three phases' row counts, so 10 series, 4 manual
                        // readings and 2 methods give 16.
                        DataTable dataTableUDSM = ldmDataDb.GetLdmUserDefinedSampleMethods();
                        progressBar.SetMaxValue(countSeriesReadTotal +
                                                countManualRead +
                                                dataTableUDSM.Rows.Count);
                        LogFile(dataTableUDSM);

                        int countUDSM = 0;
                        for (int i = 0; i < dataTableUDSM.Rows.Count; i++)
                        {
                            progressBar.Increment(1, AppStrings.appMsgProgressBarImportingSampleMethods + (i + 1).ToString() + AppStrings.appStringOf + dataTableUDSM.Rows.Count.ToString());
                            LogFile(dataTableUDSM.Rows[i]);
                            SamplingMethod SMRead = mapper.ParseSamplingMethodInformation(dataTableUDSM.Rows[i]);
                            // A method whose short name is already present is logged as an error
                            // and not saved a second time.
                            if (!SamplingMethodController.GetInstance().DoesMethodExist(SMRead.ShortName))
                            {
                                try
                                {
                                    persist.StartTransaction();
                                    persist.SaveUserDefinedSampleMethodsToDb(SMRead);
                                    persist.Commit();
                                    countUDSM++;
                                }
                                catch (Exception e)
                                {
                                    LogFile(e.Message + " -*- " + e.StackTrace, "ERROR");
                                    continue;
                                }
                            }
                            else
                            {
                                LogFile("A sample method named " + SMRead.ShortName + " already exists on database", "ERROR");
                            }
                        }
                        LogFile("* User Defined Sample Methods imported: " + countUDSM.ToString() + AppStrings.appStringOf + dataTableUDSM.Rows.Count.ToString());
                        #endregion ImportSampleMethod
                    }
                    else
                    { // if(ldmDataDb.IsValidDataBaseVersion())
                        progressBar.Increment(1, AppStrings.appMsgLdmDatabaseVersionNotSupported);
                        LogFile(AppStrings.appMsgLdmDatabaseVersionNotSupported);
                        throw new InvalidLdmDbException(AppStrings.appMsgLdmDatabaseVersionNotSupported);
                    }
            } catch (System.Data.OleDb.OleDbException oleDbEx) {
                // Catching OleDb Exception
                string msgForReport;
                // It ocurrs when LDMPath is too long. This happens because of temp files created elsewhere
                // when OleDb is running
                if (LDMDBPath.Length > 65) {
                    msgForReport = '\'' + LDMDBPath + "' " + AppStrings.appMsgErrImportLDMPathTooBig;
                }
                else { // this happens when Microsoft Access is still running
                    msgForReport = AppStrings.appMsgErrLdmDbConnectionFailed;
                }
                progressBar.Increment(1, (msgForReport));
                LogFile(msgForReport + " -> " + oleDbEx.Message + " -*- " + oleDbEx.StackTrace, "ERROR");
                // The report message replaces the provider's message, which is kept only in the
                // log; the inner exception passed on is the OleDbException's own inner exception.
                throw new ConnectOleDbException(msgForReport, oleDbEx.InnerException);
            } catch (EmptyMandatoryFieldException me) {
                // These typed exceptions are logged and rethrown as the same type, so callers can
                // tell them apart from the CorruptedDBException that other failures become.
                progressBar.Increment(1, AppStrings.appMsgErrMandatoryFieldNotFilled);
                LogFile(me.Message + " -*- " + me.StackTrace, "ERROR");
                throw me;
            } catch (NoSerieImportedException nsiEx) {
                progressBar.Increment(1, AppStrings.appMsgLdmDbImportNoSeries);
                LogFile(nsiEx.Message + " -*- " + nsiEx.StackTrace, "ERROR");
                throw nsiEx;
            } catch (InvalidLdmDbException ildmEx) {
                progressBar.Increment(1, AppStrings.appMsgLdmDatabaseVersionNotSupported);
                LogFile(ildmEx.Message + " -*- " + ildmEx.StackTrace, "ERROR");
                throw ildmEx;
            } catch (Exception ex) {
                // An exception whose inner exception is a DataBaseFullDBException passes through
                // unchanged and without a log entry.
                if (ex.InnerException is DataBaseFullDBException)
                    throw ex;
                progressBar.Increment(1, AppStrings.appMsgLdmDbCorrupted);
                LogFile(ex.Message + " -*- " + ex.StackTrace, "ERROR");
                // All other exceptions resulted after executing this application
                throw new CorruptedDBException(ex.Message, ex.InnerException);
            } finally {

                // Runs on success and failure alike, closing the log section and reloading the
                // temporary project by its ID.
                LogFile("  --END-- ");
                LogFile("".PadRight(100, '*'));
                ProjectController.GetInstance().LoadProject(ProjectController.GetInstance().TempProject.ProjectID);
            }

            // Reached only without an exception, so at least one series was imported; when every
            // series read was imported, completion is reported, otherwise a partial count such as
            // 7 of 10 is shown.
            if (countSeriesImportedTotal == countSeriesReadTotal && countSeriesImportedTotal != 0)
                progressBar.Increment(1, AppStrings.appMsgProgressBarImportingCompleted);
            else
                progressBar.Increment(1, AppStrings.appTimeSeriesImported
                    + countSeriesImportedTotal.ToString() + AppStrings.appStringOf
                    + countSeriesReadTotal.ToString()
                    + AppStrings.appTimeSeriesImported2);

            return true;
        }
    }
}
