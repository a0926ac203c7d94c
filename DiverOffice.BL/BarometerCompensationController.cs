/*
 * Subtracts barometric pressure from diver pressure series and stores the result as a new
 * "Compensated Pressure" parameter in cmH2O, either against the merged records of a barometric
 * monitoring point or against one constant barometric pressure. A run loads the series by ID,
 * merges the baro records once per baro location (monitoring-point source only), then sorts the
 * series into valid and invalid. Each valid series gets a time window, which is the overlap with
 * its baro records, and a status; these are stored in lists that share indexes with the
 * valid-series list. Each valid series is then compensated record by record inside its own
 * transaction, using the chosen method's formula and a gravity-density factor. Finally a text log
 * is built and every state field is set to null, so each instance supports only one successful
 * run. ValidateAndCompensateDataSeries runs a fresh instance per series and copies that instance's
 * results into its own lists.
 */
using System;
using DiverOffice.DB;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace DiverOffice.BL
{
	/// <summary>
	/// Summary description for BarometerCompensationController.
	/// </summary>
	public class BarometerCompensationController :IDisposable
    {
        /// <summary>
        /// value expressed in meter per second squared
        /// </summary>
        const double STANDARD_GRATIVY = 9.80665;
        /// <summary>
        /// Starts with a backslash so LogFileName can append it directly to the export folder name
        /// without adding a separator.
        /// </summary>
        const string COMPENSATION_LOG_FILE_NAME = "\\CompesationLogFile.txt";
        /// <summary>
        /// Together with STANDARD_GRATIVY this forms the numerator of the factor in
        /// CalculateRelativeGravityDensity, so standard water gives a factor of exactly 1.
        /// </summary>
        const int STANDARD_WATER_DENSITY = 1000;

        /// <summary>
        /// Display name given to every compensated parameter this class creates; the parameter type
        /// CompensatedPressure is what the parameter list uses to find and replace it.
        /// </summary>
        const string COMPENSATED_PRESSURE_PARAMETER_NAME = "Compensated Pressure";

        /// <summary>
        /// Rebuilt on every read from the current project's export folder, so it follows a change
        /// of project.
        /// </summary>
        public string LogFileName
        {
            get
            {
                return ProjectController.Instance.GetExportFolderName() + COMPENSATION_LOG_FILE_NAME;
            }
        }

		#region Constructor

		/// <summary>
		/// Nothing happens here; every list and dictionary is created by its field initializer, and
		/// db is taken from the DataDBController instance when the object is built.
		/// </summary>
		public BarometerCompensationController()
		{
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// IDisposable Member, clean the ocject up
        /// </summary>
        public void Dispose()
        {
            // After a DoCompensation run has returned true the fields are null, so the first Clear
            // throws and the empty catch ends Dispose without clearing the rest.
            try
            {
                m_invalidBaroLocationsAssingnedToDataSeries.Clear();
                m_invalidDataSeriesList.Clear();
                m_validDataSeriesList.Clear();
                m_intersectionBegins.Clear();
                m_intersectionEnds.Clear();
                m_statusAfterCompensation.Clear();
                m_mergedDataSeriesInCMH2OByLocation.Clear();
            }
            catch (Exception )
            {}
        }

        #endregion

        #region Private Fileds

        /// <summary>
        /// holds a list of baro locations ids and theis causes of the inclusion as key value pairs
        /// </summary>
        IDictionary<int, string> m_invalidBaroLocationsAssingnedToDataSeries = new Dictionary<int, string>();

        /// <summary>
        /// holds a list of dataseries and theis causes of the inclusion as key value pairs
        /// </summary>
        IDictionary<DataSeries, string> m_invalidDataSeriesList = new Dictionary<DataSeries, string>();

        /// <summary>
        /// Index i in this list, m_intersectionBegins, m_intersectionEnds and
        /// m_statusAfterCompensation all describe the same series;
        /// GetListOfValidAndInvalidDataSeries appends to all four together so the indexes stay
        /// aligned.
        /// </summary>
        IList<DataSeries> m_validDataSeriesList = new List<DataSeries>();

        /// <summary>
        /// Inclusive start and end of the window in which each valid series is compensated; records
        /// outside it get no compensated value.
        /// </summary>
        IList<DateTime> m_intersectionBegins = new List<DateTime>();
        IList<DateTime> m_intersectionEnds = new List<DateTime>();
        /// <summary>
        /// Compensated or PartiallyCompensated, as decided by the overlap check; written to the
        /// series settings once the series is saved.
        /// </summary>
        IList<CompensationStatus> m_statusAfterCompensation = new List<CompensationStatus>();
        
        /// <summary>
        /// stores records for valid locations only
        /// </summary>
        Dictionary<int, LoggerRecordCollection> m_mergedDataSeriesInCMH2OByLocation = new Dictionary<int, LoggerRecordCollection>();

        /// <summary>
        /// Read only to fetch the default chart settings for the compensated pressure parameter at
        /// the start of each run.
        /// </summary>
        private IDataDB db = DataDBController.GetInstance().IDataDB;
        #endregion

        #region Private Methods
        /// <summary>
        /// Tests each series against the rules in a fixed order; the first rule that fails gives
        /// the reason, so each series lands either in m_invalidDataSeriesList with one message or
        /// in m_validDataSeriesList with its window and status. For the monitoring-point source it
        /// reads m_invalidBaroLocationsAssingnedToDataSeries and, through the overlap check,
        /// m_mergedDataSeriesInCMH2OByLocation, so GetMergedDataSeriesInCmH2O must run first.
        /// </summary>
        private void GetListOfValidAndInvalidDataSeries(IList<DataSeries> dataSeriesList, 
                                                        BarometricCompensationMethod compensationMethod,
                                                        BarometerSource baroSource
                                                        )
        {
            // Fetched once and reused for every series in the loop.
            ManualMeasurementController manualMeasurement = ManualMeasurementController.GetInstance();

            foreach (DataSeries ds in dataSeriesList)
            {
                // A barometric series cannot be compensated against itself, so it is rejected
                // before any other check.
                if (ds.LocationInformation.IsBaro)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgItsABaroSerie);
                }
                else if (!ds.ParameterList.HasPressureParameter())
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoPressureParameter);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength &&
                         ds.LocationInformation.TopOfCasing == null)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoTopOfCasingDefined);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength &&
                         ds.LocationInformation.TheCableLength == null)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoCableLength);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement &&
                         ds.LocationInformation.TopOfCasing == null)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoTopOfCasingDefined);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement &&
                         !manualMeasurement.HasManualMeasurement(ds.LocationInformation.ID))
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoManualMeasurement);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength &&
                         ds.LocationInformation.TheCableLength == null)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoCableLength);
                }
                else if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement &&
                         !manualMeasurement.HasManualMeasurement(ds.LocationInformation.ID))
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoManualMeasurement);
                }
                else if (!ds.LocationInformation.BaroLocationID.HasValue &&
                         baroSource == BarometerSource.BarometricMonitoringPoint)
                {
                    m_invalidDataSeriesList.Add(ds, AppStrings.appMsgSerieHasNoBaroLocationAssociated);
                }
                else
                {
                    // A baro location whose merge failed earlier passes its merge error message on
                    // to every series that uses it, and continue skips the overlap check for that
                    // series.
                    if (baroSource == BarometerSource.BarometricMonitoringPoint)
                    {
                        if ((m_invalidBaroLocationsAssingnedToDataSeries
                            .ContainsKey(ds.LocationInformation.BaroLocationID.Value)))
                        {
                            m_invalidDataSeriesList.Add(ds,
                                m_invalidBaroLocationsAssingnedToDataSeries[ds.LocationInformation.BaroLocationID.Value]);
                            continue;
                        }
                    }

                    DateTime intersectionBeginsAt;
                    DateTime intersectionEndsAt;
                    string reason;

                    CompensationStatus statusAfterCompensation;

                    // Besides the yes or no answer, this returns the reason, the window bounds and
                    // the status that the valid branch stores.
                    bool seriesOverlapWithBaroAndManulaMeasurement = this.SeriesOverlapWithBaroAndManualMeasurement
                                                                       (
                                                                        ds, 
                                                                        compensationMethod,
                                                                        baroSource,
                                                                        out reason,
                                                                        out intersectionBeginsAt,
                                                                        out intersectionEndsAt,
                                                                        out statusAfterCompensation
                                                                       );
                    
                    // On failure only the reason is kept; the window and status outputs are
                    // ignored.
                    if (!seriesOverlapWithBaroAndManulaMeasurement)
                    {
                        m_invalidDataSeriesList.Add(ds, reason);
                    }else
                    {
                        // These four appends must stay together; the compensation loops read all
                        // four lists by the same index.
                        m_validDataSeriesList.Add(ds);
                        m_intersectionBegins.Add(intersectionBeginsAt);
                        m_intersectionEnds.Add(intersectionEndsAt);
                        m_statusAfterCompensation.Add(statusAfterCompensation);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the window in which a series can be compensated. It starts from status Compensated
        /// and uses DateTime.MinValue as the "not found" marker, and returns false with a reason
        /// when the series has no records, its baro location has no merged records, the series and
        /// baro records do not overlap, or the default manual measurement falls outside the window.
        /// </summary>
        private bool SeriesOverlapWithBaroAndManualMeasurement(DataSeries regularDiverDataSerie,
                                                               BarometricCompensationMethod compensationMethod,
                                                               BarometerSource baroSource,
                                                               out string errorMessage,
                                                               out DateTime intersectionBeginsAt, 
                                                               out DateTime intersectionEndsAt,
                                                               out CompensationStatus newStatus 
                                                               )
        {
            errorMessage = "";
            
            newStatus = CompensationStatus.Compensated;

            intersectionBeginsAt = DateTime.MinValue;
            intersectionEndsAt = DateTime.MinValue;
            
            #region searching for overlapping
            DateTime baroBeginDateTime = DateTime.MinValue;
            DateTime baroEndDateTime = DateTime.MinValue;
            LoggerRecordCollection irBaroRecords = null;

            // GetParameterByType(DiverPressure) is used here after the caller has checked
            // HasPressureParameter.
            LoggerParameter regularDiverPressureParameter = regularDiverDataSerie.ParameterList.GetParameterByType(ParameterType.DiverPressure);
            LoggerRecordCollection irDiverPressureRecords = regularDiverPressureParameter.Records;
            // An empty series has no first or last record to compare, so it is rejected before any
            // index is read.
            if (irDiverPressureRecords.Count == 0)
            {
                errorMessage = AppStrings.appMsgErrTimeSeriesWithoutRecords;
                return false;
            }
            if (baroSource == BarometerSource.BarometricMonitoringPoint)
            {
                // This has a value here because, for this source, the caller has already rejected
                // every series without a baro location.
                int baroLocationID = regularDiverDataSerie.LocationInformation.BaroLocationID.Value;
                #region Error seeking baro common dates
                // Throwing ArgumentException jumps to the catch below, so a baro location with no
                // merged records is reported as not overlapping, with status Uncompensated.
                try
                {
                    if (this.m_mergedDataSeriesInCMH2OByLocation.ContainsKey(baroLocationID))
                    {
                        irBaroRecords = m_mergedDataSeriesInCMH2OByLocation[baroLocationID];
                    }
                    else
                    {
                        throw new ArgumentException();
                    }
                }
                catch (ArgumentException)
                {
                    errorMessage = AppStrings.appMsgSeriesDoesNotOverlap;
                    newStatus = CompensationStatus.Uncompensated;
                    return false;
                }
                #endregion
                // The first and last merged records are taken as the start and end of the baro
                // span, so the merged collection is read as time-ordered.
                baroBeginDateTime = irBaroRecords[0].DateTime;
                baroEndDateTime = irBaroRecords[irBaroRecords.Count - 1].DateTime;
            }

            // The same first and last rule gives the span of the diver series.
            DateTime irDateTimeSeriesBegin = irDiverPressureRecords[0].DateTime;
            DateTime irDateTimeSeriesEnd = irDiverPressureRecords[irDiverPressureRecords.Count - 1].DateTime;

            
            if (baroSource == BarometerSource.BarometricMonitoringPoint)
            {
                #region cheaks if this series overlaps with baro amd manual measurement
                // The window start is whichever start lies inside the other span, and the window
                // end is whichever end lies inside the other span. Example: series 1–10 Jan and
                // baro 5–20 Jan give start 5 Jan, because the series start is outside the baro
                // span, and end 10 Jan. Disjoint spans leave both bounds at MinValue.
                if ((irDateTimeSeriesBegin >= baroBeginDateTime && irDateTimeSeriesBegin <= baroEndDateTime))
                {
                    intersectionBeginsAt = irDateTimeSeriesBegin;
                }
                else if ((baroBeginDateTime >= irDateTimeSeriesBegin && baroBeginDateTime <= irDateTimeSeriesEnd))
                {
                    intersectionBeginsAt = baroBeginDateTime;
                }
                //end dateTime
                if ((irDateTimeSeriesEnd >= baroBeginDateTime && irDateTimeSeriesEnd <= baroEndDateTime))
                {
                    intersectionEndsAt = irDateTimeSeriesEnd;
                }
                else if ((baroEndDateTime >= irDateTimeSeriesBegin && baroEndDateTime <= irDateTimeSeriesEnd))
                {
                    intersectionEndsAt = baroEndDateTime;
                }
                #endregion
            }
            else
            {
                // With a constant baro pressure the whole series is the window, and the status
                // stays Compensated.
                intersectionBeginsAt = irDateTimeSeriesBegin;
                intersectionEndsAt = irDateTimeSeriesEnd;
            }

            #region defining if this series is uncompensated
            // One bound still at the MinValue marker means no overlap was found.
            if (intersectionBeginsAt == DateTime.MinValue || intersectionEndsAt == DateTime.MinValue)
            {
                errorMessage = AppStrings.appMsgSeriesDoesNotOverlap;
                newStatus = CompensationStatus.Uncompensated;
                return false;
            }
            #endregion
            #region defining if this series is partially compensated
            if (baroSource == BarometerSource.BarometricMonitoringPoint)
            {
                // If the window cuts off the start or end of the series, only part of it gets
                // compensated values. In the 1–10 Jan example the series begins before 5 Jan, so
                // the status is PartiallyCompensated.
                if (irDateTimeSeriesBegin < intersectionBeginsAt ||
                    irDateTimeSeriesEnd > intersectionEndsAt)
                {
                    newStatus = CompensationStatus.PartiallyCompensated;
                }
            }
            #endregion
            #endregion
            #region if the compensation method belongs to manual measurement, this function will check if this series overlaps with it
            // The manual-measurement methods need the diver and baro pressure at the time of the
            // measurement, so that time must fall inside the window, bounds included.
            if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement ||
                compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement)
            {
                ManualMeasurement manualMeasurement = 
                      ManualMeasurementController.GetInstance()
                                                  .GetDefaultManualMeasurement(regularDiverDataSerie.LocationInformation.ID);

                // The date part comes from Date and the clock part from Time. Fractions of a
                // second are dropped, and the compensation loops build the same value in the same
                // way.
                DateTime manualMeasurementDateTime = 
                         new DateTime(
                                      manualMeasurement.Date.Year,
                                      manualMeasurement.Date.Month,
                                      manualMeasurement.Date.Day,
                                      manualMeasurement.Time.Hour,
                                      manualMeasurement.Time.Minute,
                                      manualMeasurement.Time.Second
                                      );

                if (!(manualMeasurementDateTime >= intersectionBeginsAt &&
                    manualMeasurementDateTime <= intersectionEndsAt))
                {
                    errorMessage = AppStrings.appMsgManualMeasurementDoesNotOverlap;
                    newStatus = CompensationStatus.Uncompensated;
                    return false;
                }    
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Builds new records, one per diver pressure record, with the value converted to cmH2O
        /// from the ExportUnit of the parameter's OriginalReference. The source records are left
        /// unchanged.
        /// </summary>
        private LoggerRecordCollection ConvertDataSerieToCmH2O(DataSeries dataSeries)
        {
            LoggerRecordCollection records = new LoggerRecordCollection();
            LoggerParameter loggerParameter = dataSeries.ParameterList.GetParameterByType(ParameterType.DiverPressure);
            int baseParameterId = loggerParameter.ParameterID;
            string exportUnit = loggerParameter.OriginalReference.ExportUnit;

            for (int i = 0; i < loggerParameter.Records.Count; i++)
            {
                DateTime dateTime = loggerParameter.Records[i].DateTime;
                double value = UnitConvertWrapper.ConvertPressureToCMH2O(loggerParameter.Records[i].CurrentValue, exportUnit);
                string serialNumber = loggerParameter.Records[i].SerialNumber;

                // A record whose serial number is blank or only whitespace takes the logger's
                // serial number, so every returned record has one.
                if (serialNumber.Trim().Equals(""))
                {
                    serialNumber = dataSeries.LoggerBasic.SerialNumber;
                }

                LoggerRecord record = new LoggerRecord(dateTime, value, serialNumber);

                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Returns one record per temperature record, in degrees Celsius. The unit check is done
        /// once, and the value is converted only when the export unit is not already Celsius. The
        /// records carry no serial number.
        /// </summary>
        private LoggerRecordCollection GetTemperatureFromDataSerie(DataSeries dataSeries)
        {
            LoggerRecordCollection records = new LoggerRecordCollection();
            LoggerParameter loggerParameter = dataSeries.ParameterList.GetParameterByType(ParameterType.Temperature);
            int baseParameterId = loggerParameter.ParameterID;
            string exportUnit = loggerParameter.OriginalReference.ExportUnit;
            bool unitIsCelsius = UnitConvertWrapper.UnitIsCelsius(exportUnit);


            for (int i = 0; i < loggerParameter.Records.Count; i++)
            {
                DateTime dateTime = loggerParameter.Records[i].DateTime;
                double value;
                if (unitIsCelsius)
                {
                    value = loggerParameter.Records[i].CurrentValue;
                }
                else
                {
                    value = UnitConvertWrapper.ConvertTemperatureToCelsius(loggerParameter.Records[i].CurrentValue, exportUnit);
                }

                LoggerRecord record = new LoggerRecord(dateTime, value);

                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Scans from the start for the first record strictly later than specificDateTime; that
        /// record is next and the one before it is previous. Example: records at 10:00, 10:10 and
        /// 10:20 with 10:05 give previous 10:00 and next 10:10. An empty collection raises
        /// ArgumentNullException, and a time at or after the last record raises Exception.
        /// </summary>
        private void GetPreviousAndNextDateTimeFromAList(DateTime specificDateTime, 
                                                         LoggerRecordCollection records,
                                                         out DateTime previousDateTime,
                                                         out DateTime nextDateTime
                                                      )
        {
            if (records.Count <= 0) { throw new ArgumentNullException("# records <= 0; private void GetPreviousAndNextDateTimeFromAList(DateTime dateTime, LoggerRecordCollection records,  out DateTime previousDateTime, out DateTime nextDateTime)"); }

            //start counting, looking for next
            int index = 0;
            int indexOfNextDatetime = 0; //this way if no value higher than the condition is met, the proper value is returned
            bool indexFound = false;

            // The scan stops at the first match, so the records are read as time-ordered.
            while (!indexFound && index < records.Count)
            {
                if (specificDateTime < records[index].DateTime)
                {
                    indexOfNextDatetime = index;
                    indexFound = true;
                }
                index++;
            }

            if (!indexFound)
            {
                throw new Exception("there is no next date on the list; private void GetPreviousAndNextDateTimeFromAList(DateTime dateTime, LoggerRecordCollection records,  out DateTime previousDateTime, out DateTime nextDateTime)");
            }

            //assign values
            previousDateTime = records[indexOfNextDatetime - 1].DateTime;
            nextDateTime = records[indexOfNextDatetime].DateTime;
        }

        /// <summary>
        /// Returns the stored value when a record exists at exactly that time. Otherwise it finds
        /// the neighbouring records and passes their times and values to
        /// Utility.LinearInterpolation. Both compensation loops use it for baro pressure at a diver
        /// time and for pressures at the manual-measurement time.
        /// </summary>
        public double CalculateValueAtSpecificDateTime(DateTime specificDateTime,
                                                     LoggerRecordCollection records)
        {
            double calculatedValue = default(double);

            // The collection is looked up by DateTime, both in Contains and in the indexer, so an
            // exact time match skips interpolation.
            if(records.Contains(specificDateTime))
            {
                calculatedValue = records[specificDateTime].CurrentValue;
            }
            else{
                DateTime previousDateTime;
                DateTime nextDateTime;
            
                GetPreviousAndNextDateTimeFromAList(specificDateTime, records, out previousDateTime,out nextDateTime);
            
                // ToOADate gives fractional days as a double, so the times can be passed to the
                // interpolation as plain numbers.
                double specificOADate = specificDateTime.ToOADate();
                double previousValueOADate = previousDateTime.ToOADate();
                double nextValueOADate = nextDateTime.ToOADate();

                // Both neighbours come from the collection, so their times are exact keys in the
                // lookup by DateTime.
                double previousPressureValue = records[previousDateTime].CurrentValue;
                double nextPressureValue = records[nextDateTime].CurrentValue;

                calculatedValue = Utility.LinearInterpolation(specificOADate, nextValueOADate, previousValueOADate, nextPressureValue, previousPressureValue);
            }

            return calculatedValue;
        }

        /// <summary>
        /// Acts only when a compensated parameter exists. It removes that parameter, marks the
        /// series Uncompensated and saves it. The compensation loops call it inside the transaction
        /// they have just started.
        /// </summary>
        private void RemoveCompesatedParameterFromDataSerie(DataSeries series)
        {
            if (series.ParameterList.HasCompensatedPressureParameter())
            {
                series.ParameterList.Remove(ParameterType.CompensatedPressure);
                series.Settings.CompensationStatusID = CompensationStatus.Uncompensated;
                DataController.GetInstance().UpdateCompensatedDataSeries(series);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// The method ValidateAndCompensateDataSeries applies.
        /// </summary>
        public BarometricCompensationMethod BaroCompensationMethod { get; set; }

        /// <summary>
        /// Runs while the series are compensated one by one.
        /// </summary>
        public Stopwatch StopwatchBaroComp { get; } = new Stopwatch();

        /// <summary>
        /// The series that were not compensated, with the reason.
        /// </summary>
        public IDictionary<DataSeries, string> InvalidDataSeriesList
        {
            // Returns the dictionary itself, not a copy. Once DoCompensationUsingBaroMonPoint or
            // DoCompensationUsingConstant has returned true on this instance, it is null.
            get { return m_invalidDataSeriesList; }
        }

        /// <summary>
        /// The series ValidateAndCompensateDataSeries compensated, fully or in part.
        /// </summary>
        public IList<DataSeries> BaroCompDoneDataSeriesList
        {
            // Same live reference as InvalidDataSeriesList, and it is also null after a run on
            // this instance has returned true.
            get { return m_validDataSeriesList; }
        }

        /// <summary>
        /// The log of the series handled by ValidateAndCompensateDataSeries.
        /// </summary>
        public StringBuilder BuildBaroCompLog()
        {
            // Reads the lists this instance has built through ValidateAndCompensateDataSeries and
            // stamps the log with the current time.
            return BuildLog(BaroCompensationMethod);
        }

        /// <summary>
        /// Compensates one series with BaroCompensationMethod and the baro location of its
        /// location, as DoCompensationUsingBaroMonPoint does for a list. A series that breaks a
        /// rule, or whose compensation fails, goes to InvalidDataSeriesList with the reason; a
        /// compensated one, read again, to BaroCompDoneDataSeriesList and is returned.
        /// </summary>
        public DataSeries ValidateAndCompensateDataSeries(DataSeries dataSeries, LocationController locationController, DataController dataController)
        {
            // A new instance is used for each call because a successful run sets the inner
            // instance's fields to null. This instance's lists therefore keep growing across
            // calls.
            BarometerCompensationController seriesCompensation = new BarometerCompensationController();
            try
            {
                StringBuilder seriesLog;
                // The series is sent alone, always with the monitoring-point source and the
                // current BaroCompensationMethod; the log the inner run builds is discarded.
                if (!seriesCompensation.DoCompensationUsingBaroMonPoint(new List<int> { dataSeries.DataSeriesID }, BaroCompensationMethod,
                    BarometerSource.BarometricMonitoringPoint, out seriesLog))
                {
                    // A false result means the series was rejected, so the inner invalid entry
                    // (with its reason) is copied over and the unchanged input object is returned.
                    foreach (KeyValuePair<DataSeries, string> invalid in seriesCompensation.m_invalidDataSeriesList)
                    {
                        m_invalidDataSeriesList.Add(invalid.Key, invalid.Value);
                    }
                    return dataSeries;
                }
            }
            catch (Exception ex)
            {
                // The inner run rolls back and rethrows when a save fails, and merge errors arrive
                // as CustomBLException; either way the message becomes the reason.
                m_invalidDataSeriesList.Add(dataSeries, ex.Message);
                return dataSeries;
            }
            // The series is read again so the returned object and the stored one carry the saved
            // compensated parameter, status and method.
            DataSeries compensated = dataController.GetDataSeries(dataSeries.DataSeriesID);
            m_validDataSeriesList.Add(compensated);
            return compensated;
        }

        /// <summary>
        /// Returns true at the first series whose stored status is Compensated or
        /// PartiallyCompensated, loading each series from DataController until then; an empty ID
        /// list gives false.
        /// </summary>
        public bool AskUserConfirmationIfDeleteCompensatedParameter(IList<int> dataSeriesIds)
        {

            foreach (int dataSeriesId in dataSeriesIds)
            {
            
                DataSeries series = DataController.GetInstance().GetDataSeries(dataSeriesId);
                if (series.Settings.CompensationStatusID == CompensationStatus.PartiallyCompensated ||
                    series.Settings.CompensationStatusID == CompensationStatus.Compensated)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the path by source. baroPressure is used only by the constant path and is ignored
        /// for a monitoring point.
        /// </summary>
        public bool DoCompensation(IList<int> dataSeriesIds,
                                   double baroPressure, 
                                   BarometricCompensationMethod compensationMethod,
                                   BarometerSource baroSource,
                                   out StringBuilder logReport)
        {
            if (baroSource == BarometerSource.BarometricMonitoringPoint)
            {
                return DoCompensationUsingBaroMonPoint(dataSeriesIds, compensationMethod, baroSource, out logReport);                
            }
            else
            {
                return DoCompensationUsingConstant(dataSeriesIds, baroPressure, compensationMethod, baroSource, out logReport);
            }
        }

        #region DoCompensation using Baro Mon. Point

        /// <summary>
        /// Runs in this order: chart defaults, loading the series, merging baro records per
        /// location, validation, then one transaction per valid series. It returns false, with the
        /// log and the state left in place, when no series is valid. A failing series is rolled
        /// back and recorded, and the exception is rethrown; this stops the loop, while series
        /// already committed stay saved. On success the log is built and all state fields are set
        /// to null.
        /// </summary>
        public bool DoCompensationUsingBaroMonPoint(IList<int> dataSeriesIds, 
                                                    BarometricCompensationMethod compensationMethod,
                                                    BarometerSource baroSource,
                                                    out StringBuilder logReport)
        {
            #region Save Compensation Options
            /////////////////////////////////////////////////////////////////
            //Get Default Settings from db
            int axisID;
            int indexMeasuredBy;
            int indexChartType = -1;
            double maxValue;
            double minValue;
            int colorSeries;
            bool autoScale;
            bool axisInveted;
            // These defaults for the compensated pressure type are used only for a series with no
            // previous compensated parameter, or for one whose compensation method has changed.
            db.GetChartDefatultSettingsByParameterType((int)ParameterType.CompensatedPressure, out axisID, out indexMeasuredBy, out indexChartType, out maxValue, out minValue, out colorSeries, out autoScale, out axisInveted);
            #endregion

            bool isCompensatedParameterPresent = false;
            LoggerParameter pastCompensatedParameter;
            BarometricCompensationMethod oldCompensationMethod;
            

            // Placeholder; every normal return below replaces it with BuildLog output.
            logReport = new StringBuilder("Empty!!");

            IList<DataSeries> dataSeriesList = this.GetDataSeriesList(dataSeriesIds);

            // Must come before validation, which reads both the merged records and the failed baro
            // locations that this call fills in.
            this.GetMergedDataSeriesInCmH2O(dataSeriesList);
            //identifing valid and invalid series
            this.GetListOfValidAndInvalidDataSeries(dataSeriesList, compensationMethod, baroSource);


            // Nothing to compensate: the log lists only the rejected series and the fields are not
            // set to null.
            if (m_validDataSeriesList.Count <= 0)
            {
                logReport = this.BuildLog(compensationMethod);
                return false;
            }

            // The index, not the series, is what links each series to its window and status in the
            // parallel lists.
            for (int dataSerieIndex = 0; dataSerieIndex < m_validDataSeriesList.Count; dataSerieIndex++)
            {
                DataSeries dataSerie = m_validDataSeriesList[dataSerieIndex];
                #region Load Past Compensation Options
                /////////////////////////////////////////////////////////////////
                //Get Past CompensatedParameter from db
                if (dataSerie.ParameterList.HasCompensatedPressureParameter())
                {
                    isCompensatedParameterPresent = true;
                    pastCompensatedParameter = dataSerie.ParameterList.GetParameterByType(ParameterType.CompensatedPressure);
                    oldCompensationMethod = dataSerie.Settings.BarometricCompensationMethod;
                }
                else
                {
                    isCompensatedParameterPresent = false;
                    pastCompensatedParameter = null;
                    oldCompensationMethod = compensationMethod;
                }
                #endregion

                // May be null, in which case CalculateRelativeGravityDensity uses standard gravity
                // and density.
                BaroCompenstionOption baroCompensationOption = null;
                baroCompensationOption = LocationController.GetInstance().GetBaroCompensationOptions(dataSerie.LocationInformation.ID);
                double? calculatedCableLenth = null;
                try
                {
                    // Everything written for this series, including the removal, the new parameter
                    // and the cable length on the location, happens between StartTransaction and
                    // Commit or RollBack.
                    BLTransaction.GetInstance().StartTransaction();
                    this.RemoveCompesatedParameterFromDataSerie(dataSerie);
                    // Despite its name, this holds the baro location ID used as the key into the
                    // merged records. Validation has already rejected series without one for this
                    // source.
                    int barometricSerieId = -1;
                    if (dataSerie.LocationInformation.BaroLocationID.HasValue)
                    {
                        barometricSerieId = dataSerie.LocationInformation.BaroLocationID.Value;
                    }
                    // Present because the overlap check passed only for locations found in this
                    // dictionary.
                    LoggerRecordCollection barometricDataSeriesCmH2O = m_mergedDataSeriesInCMH2OByLocation[barometricSerieId];
                    LoggerRecordCollection dataSerieRecordsCmH2O = this.ConvertDataSerieToCmH2O(dataSerie);
                    LoggerRecordCollection dataSerieRecordsTemperature = null;
                    //third version does not need temperature
                    if (dataSerie.LoggerBasic.TypeID != 7 && dataSerie.LoggerBasic.TypeID != 1)
                    {
                        dataSerieRecordsTemperature = this.GetTemperatureFromDataSerie(dataSerie);
                    }


                    // The new parameter's minimum comes from the diver pressure's
                    // OriginalReference and its maximum from its OriginalRange. Both are converted
                    // to cmH2O and written as text with a dot as the decimal separator, whatever
                    // the culture.
                    ValueUnit versionRangeRAW = dataSerie.ParameterList.GetParameterByType(ParameterType.DiverPressure).OriginalRange;
                    Double versionRangeCMH2O = UnitConvertWrapper.ConvertPressureToCMH2O(versionRangeRAW.Value, versionRangeRAW.ExportUnit);

                    ValueUnit referenceRangeRAW = dataSerie.ParameterList.GetParameterByType(ParameterType.DiverPressure).OriginalReference;
                    string originalMinValueCMH2O = Convert.ToString(UnitConvertWrapper.ConvertPressureToCMH2O(referenceRangeRAW.Value, referenceRangeRAW.ExportUnit), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
                    string originalMaxValueCMH2O = Convert.ToString(versionRangeCMH2O, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);

                    LoggerParameter compensatedParameter
                    = new LoggerParameter
                        (
                          COMPENSATED_PRESSURE_PARAMETER_NAME,
                          ParameterType.CompensatedPressure,
                          originalMinValueCMH2O,
                          originalMaxValueCMH2O,
                          UnitConvertWrapper.CMH2O
                       );

                    // Three cases: with the same method as before, every chart setting of the old
                    // parameter is kept. With a changed method, the axis and scale come from the
                    // database defaults while colour and chart type are kept. With no old
                    // parameter, everything comes from the defaults, and the chart type is Line
                    // when indexMeasuredBy is 0, otherwise Bar.
                    if (isCompensatedParameterPresent)
                    {
                        //if the user doesn't want to change the settings
                        if (oldCompensationMethod == compensationMethod)
                        {
                            compensatedParameter.AxisAutoscale = pastCompensatedParameter.AxisAutoscale;
                            compensatedParameter.AxisInverted = pastCompensatedParameter.AxisInverted;
                            // Here the whole raw value objects are assigned to ChartMaxValue and
                            // ChartMinValue, while the other branches set only the Value of
                            // ChartMaxValueRaw and ChartMinValueRaw.
                            compensatedParameter.ChartMaxValue = pastCompensatedParameter.ChartMaxValueRaw;
                            compensatedParameter.ChartMinValue = pastCompensatedParameter.ChartMinValueRaw;
                            compensatedParameter.ChartSeriesColor = pastCompensatedParameter.ChartSeriesColor;
                            compensatedParameter.ChartTypeID = pastCompensatedParameter.ChartTypeID;
                        }
                        else // if the user wants to chage the settings
                        {
                            compensatedParameter.AxisAutoscale = autoScale;
                            compensatedParameter.AxisInverted = axisInveted;
                            compensatedParameter.ChartMaxValueRaw.Value = maxValue;
                            compensatedParameter.ChartMinValueRaw.Value = minValue;
                            compensatedParameter.ChartSeriesColor = pastCompensatedParameter.ChartSeriesColor;
                            compensatedParameter.ChartTypeID = pastCompensatedParameter.ChartTypeID;
                        }
                    }
                    else
                    {
                        compensatedParameter.AxisAutoscale = autoScale;
                        compensatedParameter.AxisInverted = axisInveted;
                        compensatedParameter.ChartMaxValueRaw.Value = maxValue;
                        compensatedParameter.ChartMinValueRaw.Value = minValue;
                        compensatedParameter.ChartSeriesColor = colorSeries;
                        if (indexMeasuredBy == 0)
                        {
                            compensatedParameter.ChartTypeID = ChartType.Line;
                        }
                        else
                        {
                            compensatedParameter.ChartTypeID = ChartType.Bar;
                        }
                    }

                    // Both stay 0 when the location lacks them. Validation guarantees they are set
                    // for the methods whose formulas use them: both for the VRD cable method,
                    // cable length for the ToC cable method, and top of casing for the VRD manual
                    // method.
                    double topOfCasing = 0;
                    //if cable lenth exists; in cm
                    double cableLength = 0;

                    if (dataSerie.LocationInformation.TheCableLength != null)
                    {
                        ValueUnit cableLenthValueUnit = dataSerie.LocationInformation.TheCableLength;
                        cableLength = UnitConvertWrapper.ConvertLengthToCM(cableLenthValueUnit.Value, cableLenthValueUnit.ExportUnit);
                    }
                    if (dataSerie.LocationInformation.TopOfCasing != null)
                    {
                        ValueUnit topOfCasingValueUnit = dataSerie.LocationInformation.TopOfCasing;
                        topOfCasing = UnitConvertWrapper.ConvertLengthToCM(topOfCasingValueUnit.Value, topOfCasingValueUnit.ExportUnit);
                    }

                    ManualMeasurementController manualMeasurement = ManualMeasurementController.GetInstance();
                    // These stay NaN unless a manual-measurement method is chosen; the other
                    // formulas never read them.
                    double dataSeriesPressureAtTimeTm = double.NaN;
                    double barometricPressureAtTimeTm = double.NaN;
                    double manualMeasurementInCMH2O = double.NaN;

                    if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement ||
                        compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement)
                    {
                        ManualMeasurement defaultManualMeasurement = 
                                manualMeasurement.GetDefaultManualMeasurement(dataSerie.LocationInformation.ID);
                        
                        // Built exactly as in the overlap check, so this time is known to lie
                        // inside the series window.
                        DateTime manualMeasurementDateTimeTm =
                                new DateTime(defaultManualMeasurement.Date.Year,
                                             defaultManualMeasurement.Date.Month,
                                             defaultManualMeasurement.Date.Day,
                                             defaultManualMeasurement.Time.Hour,
                                             defaultManualMeasurement.Time.Minute,
                                             defaultManualMeasurement.Time.Second
                                            );

                        // The manual measurement value is turned into cmH2O through
                        // ConvertPressureToCMH2O, using the export name of the measurement's
                        // length unit.
                        ApplicationUnit applicationUnit = ApplicationUnitController.GetInstance().LengthUnits.GetApplicationUnit(defaultManualMeasurement.LengthUnitID);
                        manualMeasurementInCMH2O = UnitConvertWrapper.ConvertPressureToCMH2O(Convert.ToDouble(defaultManualMeasurement.Value), applicationUnit.ExportName);
                        //calcualte pressure of manual measurement datetime
                        dataSeriesPressureAtTimeTm = this.CalculateValueAtSpecificDateTime(manualMeasurementDateTimeTm,
                                                                                             dataSerieRecordsCmH2O);

                        barometricPressureAtTimeTm = this.CalculateValueAtSpecificDateTime(manualMeasurementDateTimeTm,
                                                                                                barometricDataSeriesCmH2O);
                    }

                    // Only records inside the window, bounds included, get a compensated value, so
                    // a partially compensated series has fewer compensated records than raw ones.
                    foreach (LoggerRecord dataSerieRecord in dataSerieRecordsCmH2O)
                    {
                        if (dataSerieRecord.DateTime >= m_intersectionBegins[dataSerieIndex] &&
                            dataSerieRecord.DateTime <= m_intersectionEnds[dataSerieIndex])
                        {
                            double baroPressure; 
                            double dataSeriesPressure = dataSerieRecord.CurrentValue;
                            // Start value only; every case of the switch below assigns a real
                            // result.
                            double compensatedValue = int.MinValue;

                            //if the barometric data serie doesn't contain a record with the equal DateTime.
                            if (!barometricDataSeriesCmH2O.Contains(dataSerieRecord.DateTime))
                            {
                                baroPressure = this.CalculateValueAtSpecificDateTime(dataSerieRecord.DateTime,
                                                                                     barometricDataSeriesCmH2O);
                            }
                            else
                            {
                                baroPressure = barometricDataSeriesCmH2O[dataSerieRecord.DateTime].CurrentValue;
                            }

                            // Despite its name, this is the ratio (9.80665 × 1000) / (g × density)
                            // for this record, which is 1 with standard values; it scales each
                            // pressure difference into water height.
                            double gravity = CalculateRelativeGravityDensity(dataSerie,
                                                                                  baroCompensationOption,
                                                                                  dataSerieRecordsTemperature,
                                                                                  dataSerieRecord);

                            // Worked example with factor 1, diver 1500 and baro 1030 cmH2O: water
                            // column 470 cm; ToC cable with cable 2000 gives 1530; VRD cable with
                            // top of casing 500 gives 470 + 500 − 2000 = −1030. An unknown method
                            // falls back to the water column.
                            switch (compensationMethod)
                            {
                                case BarometricCompensationMethod.WaterColumnAboveDiver:
                                    //p = p3 - p4
                                    compensatedValue = this.CompensateWaterLevel(gravity, dataSeriesPressure, baroPressure);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength:
                                    compensatedValue = this.CompensateToCCableLength(gravity, dataSeriesPressure, baroPressure, cableLength);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement:
                                    compensatedValue = this.CompensateToCManualMeasurement(gravity, dataSeriesPressure, baroPressure, topOfCasing, dataSeriesPressureAtTimeTm, barometricPressureAtTimeTm, manualMeasurementInCMH2O);
                                    // Depends only on values at the manual-measurement time, so
                                    // every record gives the same number. Example: manual 300,
                                    // diver 1500 and baro 1030 at that time, factor 1 give 300 +
                                    // 470 = 770.
                                    calculatedCableLenth = CalculateCableLength(gravity,
                                        barometricPressureAtTimeTm, dataSeriesPressureAtTimeTm, manualMeasurementInCMH2O);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength:
                                    //DTW = gravity * (p3 - p4) + TOC - cable
                                    compensatedValue = this.CompensateVRDCableLength(gravity, dataSeriesPressure, baroPressure, topOfCasing, cableLength);
                                    break;
                                //here in this case Baro Pressure is Vented Diver Pressure while Diver Pressure is the immersed Diver
                                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement:
                                    compensatedValue = this.CompensateVRDManualMeasurement(gravity, dataSeriesPressure, baroPressure, topOfCasing, dataSeriesPressureAtTimeTm, barometricPressureAtTimeTm, manualMeasurementInCMH2O);
                                    calculatedCableLenth = CalculateCableLength(gravity,
                                        barometricPressureAtTimeTm, dataSeriesPressureAtTimeTm, manualMeasurementInCMH2O);
                                    break;
                                default:
                                    compensatedValue = this.CompensateWaterLevel(gravity, dataSeriesPressure, baroPressure);
                                    break;
                            }


                            // The compensated record carries only time and value, with no serial
                            // number.
                            LoggerRecord compensatedValueRecord = new LoggerRecord(dataSerieRecord.DateTime, compensatedValue);
                            compensatedParameter.Records.Add(compensatedValueRecord);

                        }
                    }

                    // The stored method is what the next run compares against to decide whether to
                    // keep the old chart settings; the status comes from the list at the same
                    // index.
                    dataSerie.ParameterList.AddCompensatedParameterIfNotExistOtherwiseReplaceIt(compensatedParameter);
                    dataSerie.Settings.CompensationStatusID = m_statusAfterCompensation[dataSerieIndex];
                    dataSerie.Settings.BarometricCompensationMethod = compensationMethod;
                    DataController.GetInstance().UpdateCompensatedDataSeries(dataSerie);
                    // Set only by the manual-measurement methods. The length is rounded to 4
                    // decimals in cm, then converted to the location's length unit or, if it has
                    // none, the application's current length unit, and saved on the location in
                    // the same transaction.
                    if (calculatedCableLenth.HasValue)
                    {
                        String unitCable;

                        if (dataSerie.LocationInformation.LengthUnitID.HasValue)
                        {
                            unitCable = ApplicationUnitController.GetInstance().LengthUnits.GetApplicationUnit(dataSerie.LocationInformation.LengthUnitID.Value).ExportName;
                        }
                        else
                        {
                            unitCable = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName;
                        }

                        calculatedCableLenth = Math.Round(calculatedCableLenth.Value, 4); // we round up it because export unit may change the size and unit of the length
                        calculatedCableLenth = UnitConvertWrapper.ConvertLengthFromCM(calculatedCableLenth.Value, unitCable);
                        dataSerie.LocationInformation.CalculatedCableLength = new ValueUnit(calculatedCableLenth.Value, unitCable);
                        LocationController.GetInstance().ModifyLocation(dataSerie.LocationInformation);
                    }
                    BLTransaction.GetInstance().Commit();
                }
                catch (Exception ex)
                {
                    // After rollback the error is recorded and rethrown, so later series are not
                    // processed, no log is built and the fields keep their values.
                    BLTransaction.GetInstance().RollBack();
                    m_invalidDataSeriesList.Add(dataSerie, ex.Message);
                    throw ex;
                }
            } //end foreach dataserie

            // The finally block sets the fields to null even if BuildLog throws. Any later run or
            // property read on this instance then finds null collections.
            try {
                logReport = this.BuildLog(compensationMethod);
            }
            finally
            {
                dataSeriesList = null;
                m_validDataSeriesList = null;
                m_statusAfterCompensation = null;
                m_mergedDataSeriesInCMH2OByLocation = null;
                m_invalidDataSeriesList = null;
                m_invalidBaroLocationsAssingnedToDataSeries = null;
                m_intersectionEnds = null;
                m_intersectionBegins = null;
            }
            
            return true;
        }
	    #endregion

        #region DoCompensation Using Const. Baro Pressure

        /// <summary>
        /// Follows the same steps as DoCompensationUsingBaroMonPoint except that no baro records
        /// are merged. Validation gives each series its whole span as window and status
        /// Compensated. One constant pressure, given in the application's current diver pressure
        /// unit, replaces both the baro reading at each record and the baro reading at the
        /// manual-measurement time.
        /// </summary>
        public bool DoCompensationUsingConstant(IList<int> dataSeriesIds,
                                            double baroPressure,
                                            BarometricCompensationMethod compensationMethod,
                                            BarometerSource baroSource,
                                            out StringBuilder logReport)
        {
            #region Save Compensation Options
            /////////////////////////////////////////////////////////////////
            //Get Default Settings from db
            int axisID;
            int indexMeasuredBy;
            int indexChartType = -1;
            double maxValue;
            double minValue;
            int colorSeries;
            bool autoScale;
            bool axisInveted;
            db.GetChartDefatultSettingsByParameterType((int)ParameterType.CompensatedPressure, out axisID, out indexMeasuredBy, out indexChartType, out maxValue, out minValue, out colorSeries, out autoScale, out axisInveted);
            #endregion

            bool isCompensatedParameterPresent = false;
            LoggerParameter pastCompensatedParameter;
            BarometricCompensationMethod oldCompensationMethod;

            logReport = new StringBuilder("Empty!!");

            //identifing valid and invalid series
            IList<DataSeries> dataSeriesList = this.GetDataSeriesList(dataSeriesIds);
            // Without a merge call, the baro-location checks in validation are skipped because the
            // source is not a monitoring point.
            this.GetListOfValidAndInvalidDataSeries(dataSeriesList, compensationMethod, baroSource);

            if (m_validDataSeriesList.Count <= 0)
            {
                logReport = this.BuildLog(compensationMethod);
                return false;
            }

            for (int dataSerieIndex = 0; dataSerieIndex < m_validDataSeriesList.Count; dataSerieIndex++)
            {
                DataSeries dataSerie = m_validDataSeriesList[dataSerieIndex];
                #region Load Past Compensation Options
                /////////////////////////////////////////////////////////////////
                //Get Past CompensatedParameter from db
                if (dataSerie.ParameterList.HasCompensatedPressureParameter())
                {
                    isCompensatedParameterPresent = true;
                    pastCompensatedParameter = dataSerie.ParameterList.GetParameterByType(ParameterType.CompensatedPressure);
                    oldCompensationMethod = dataSerie.Settings.BarometricCompensationMethod;
                }
                else
                {
                    isCompensatedParameterPresent = false;
                    pastCompensatedParameter = null;
                    oldCompensationMethod = compensationMethod;
                }
                #endregion

                BaroCompenstionOption baroCompensationOption = null;
                baroCompensationOption = LocationController.GetInstance().GetBaroCompensationOptions(dataSerie.LocationInformation.ID);
                double? calculatedCableLenth = null;
                try
                {
                    BLTransaction.GetInstance().StartTransaction();
                    this.RemoveCompesatedParameterFromDataSerie(dataSerie);
                    LoggerRecordCollection dataSerieRecordsCmH2O = this.ConvertDataSerieToCmH2O(dataSerie);
                    LoggerRecordCollection dataSerieRecordsTemperature = null;
                    //third version does not need temperature
                    if (dataSerie.LoggerBasic.TypeID != 7 && dataSerie.LoggerBasic.TypeID != 1)
                    {
                        dataSerieRecordsTemperature = this.GetTemperatureFromDataSerie(dataSerie);
                    }


                    ValueUnit versionRangeRAW = dataSerie.ParameterList.GetParameterByType(ParameterType.DiverPressure).OriginalRange;
                    Double versionRangeCMH2O = UnitConvertWrapper.ConvertPressureToCMH2O(versionRangeRAW.Value, versionRangeRAW.ExportUnit);

                    ValueUnit referenceRangeRAW = dataSerie.ParameterList.GetParameterByType(ParameterType.DiverPressure).OriginalReference;
                    string originalMinValueCMH2O = Convert.ToString(UnitConvertWrapper.ConvertPressureToCMH2O(referenceRangeRAW.Value, referenceRangeRAW.ExportUnit), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
                    string originalMaxValueCMH2O = Convert.ToString(versionRangeCMH2O, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);

                    LoggerParameter compensatedParameter
                    = new LoggerParameter
                        (
                          COMPENSATED_PRESSURE_PARAMETER_NAME,
                          ParameterType.CompensatedPressure,
                          originalMinValueCMH2O,
                          originalMaxValueCMH2O,
                          UnitConvertWrapper.CMH2O
                       );

                    if (isCompensatedParameterPresent)
                    {
                        //if the user doesn't want to change the settings
                        if (oldCompensationMethod == compensationMethod)
                        {
                            compensatedParameter.AxisAutoscale = pastCompensatedParameter.AxisAutoscale;
                            compensatedParameter.AxisInverted = pastCompensatedParameter.AxisInverted;
                            compensatedParameter.ChartMaxValue = pastCompensatedParameter.ChartMaxValueRaw;
                            compensatedParameter.ChartMinValue = pastCompensatedParameter.ChartMinValueRaw;
                            compensatedParameter.ChartSeriesColor = pastCompensatedParameter.ChartSeriesColor;
                            compensatedParameter.ChartTypeID = pastCompensatedParameter.ChartTypeID;
                        }
                        else // if the user wants to chage the settings
                        {
                            compensatedParameter.AxisAutoscale = autoScale;
                            compensatedParameter.AxisInverted = axisInveted;
                            compensatedParameter.ChartMaxValueRaw.Value = maxValue;
                            compensatedParameter.ChartMinValueRaw.Value = minValue;
                            compensatedParameter.ChartSeriesColor = pastCompensatedParameter.ChartSeriesColor;
                            compensatedParameter.ChartTypeID = pastCompensatedParameter.ChartTypeID;
                        }
                    }
                    else
                    {
                        compensatedParameter.AxisAutoscale = autoScale;
                        compensatedParameter.AxisInverted = axisInveted;
                        compensatedParameter.ChartMaxValueRaw.Value = maxValue;
                        compensatedParameter.ChartMinValueRaw.Value = minValue;
                        compensatedParameter.ChartSeriesColor = colorSeries;
                        if (indexMeasuredBy == 0)
                        {
                            compensatedParameter.ChartTypeID = ChartType.Line;
                        }
                        else
                        {
                            compensatedParameter.ChartTypeID = ChartType.Bar;
                        }
                    }

                    //take in mind the bar_diver_pressure_units & conversions

                    #region Diver pressure, export unit

                    ApplicationUnit unitOfApplication
                            = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DiverPressureUnit;
                    // Converted from the application's diver pressure unit, not from the series'
                    // own unit. The value is the same for every series but is recomputed inside
                    // the loop.
                    double baroPressureInCmH2O = UnitConvertWrapper.ConvertPressureToCMH2O(
                            baroPressure, unitOfApplication.ExportName);
                    #endregion

                    double topOfCasing = 0;
                    //if cable lenth exists; in cm
                    double cableLength = 0;

                    if (dataSerie.LocationInformation.TheCableLength != null)
                    {
                        ValueUnit cableLenthValueUnit = dataSerie.LocationInformation.TheCableLength;
                        cableLength = UnitConvertWrapper.ConvertLengthToCM(cableLenthValueUnit.Value, cableLenthValueUnit.ExportUnit);
                    }

                    if (dataSerie.LocationInformation.TopOfCasing != null)
                    {
                        ValueUnit topOfCasingValueUnit = dataSerie.LocationInformation.TopOfCasing;
                        topOfCasing = UnitConvertWrapper.ConvertLengthToCM(topOfCasingValueUnit.Value, topOfCasingValueUnit.ExportUnit);
                    }

                    ManualMeasurementController manualMeasurement = ManualMeasurementController.GetInstance();
                    // There is no baro value at the manual-measurement time here; the constant
                    // pressure is passed in its place below.
                    double dataSeriesPressureAtTimeTm = double.NaN;

                    double manualMeasurementInCMH2O = double.NaN;

                    if (compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement ||
                        compensationMethod == BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement)
                    {
                        ManualMeasurement defaultManualMeasurement =
                                manualMeasurement.GetDefaultManualMeasurement(dataSerie.LocationInformation.ID);

                        DateTime manualMeasurementDateTimeTm =
                                new DateTime(defaultManualMeasurement.Date.Year,
                                             defaultManualMeasurement.Date.Month,
                                             defaultManualMeasurement.Date.Day,
                                             defaultManualMeasurement.Time.Hour,
                                             defaultManualMeasurement.Time.Minute,
                                             defaultManualMeasurement.Time.Second
                                            );

                        ApplicationUnit applicationUnit = ApplicationUnitController.GetInstance().LengthUnits.GetApplicationUnit(defaultManualMeasurement.LengthUnitID);
                        manualMeasurementInCMH2O = UnitConvertWrapper.ConvertPressureToCMH2O(Convert.ToDouble(defaultManualMeasurement.Value), applicationUnit.ExportName);
                        //calcualte pressure of manual measurement datetime
                        dataSeriesPressureAtTimeTm = this.CalculateValueAtSpecificDateTime(manualMeasurementDateTimeTm,
                                                                                             dataSerieRecordsCmH2O);
                    }

                    // With the whole series as window, every record passes this test.
                    foreach (LoggerRecord dataSerieRecord in dataSerieRecordsCmH2O)
                    {
                        if (dataSerieRecord.DateTime >= m_intersectionBegins[dataSerieIndex] &&
                            dataSerieRecord.DateTime <= m_intersectionEnds[dataSerieIndex])
                        {
                            double dataSeriesPressure = dataSerieRecord.CurrentValue;
                            double compensatedValue = int.MinValue;

                            // Same factor as in the monitoring-point path; the temperature lookup
                            // still needs a temperature record at the exact same time.
                            double gravity = CalculateRelativeGravityDensity(dataSerie,
                                                                                  baroCompensationOption,
                                                                                  dataSerieRecordsTemperature,
                                                                                  dataSerieRecord);

                            switch (compensationMethod)
                            {
                                case BarometricCompensationMethod.WaterColumnAboveDiver:
                                    //p = p3 - p4
                                    compensatedValue = this.CompensateWaterLevel(gravity, dataSeriesPressure, baroPressureInCmH2O);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength:
                                    compensatedValue = this.CompensateToCCableLength(gravity, dataSeriesPressure, baroPressureInCmH2O, cableLength);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement:
                                    // Because pbaro and pbarotm are the same constant, they
                                    // cancel: the result is factor × (pressure at the measurement
                                    // time − pressure now) + manual measurement.
                                    compensatedValue = this.CompensateToCManualMeasurement(gravity, dataSeriesPressure, baroPressureInCmH2O, topOfCasing, dataSeriesPressureAtTimeTm, baroPressureInCmH2O, manualMeasurementInCMH2O);
                                    // Example with factor 1, manual 300, constant 1030 and diver
                                    // 1500 at the measurement time: 300 + 470 = 770.
                                    calculatedCableLenth = CalculateCableLength(gravity,
                                        baroPressureInCmH2O, dataSeriesPressureAtTimeTm, manualMeasurementInCMH2O);
                                    break;
                                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength:
                                    //DTW = gravity * (p3 - p4) + TOC - cable
                                    compensatedValue = this.CompensateVRDCableLength(gravity, dataSeriesPressure, baroPressureInCmH2O, topOfCasing, cableLength);
                                    break;
                                //here in this case Baro Pressure is Vented Diver Pressure while Diver Pressure is the immersed Diver
                                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement:
                                    // Here too the constant cancels, leaving factor × (pressure
                                    // now − pressure at the measurement time) + top of casing −
                                    // manual measurement.
                                    compensatedValue = this.CompensateVRDManualMeasurement(gravity, dataSeriesPressure, baroPressureInCmH2O, topOfCasing, dataSeriesPressureAtTimeTm, baroPressureInCmH2O, manualMeasurementInCMH2O);
                                    calculatedCableLenth = CalculateCableLength(gravity,
                                        baroPressureInCmH2O, dataSeriesPressureAtTimeTm, manualMeasurementInCMH2O);
                                    break;
                                default:
                                    compensatedValue = this.CompensateWaterLevel(gravity, dataSeriesPressure, baroPressureInCmH2O);
                                    break;
                            }


                            LoggerRecord compensatedValueRecord = new LoggerRecord(dataSerieRecord.DateTime, compensatedValue);
                            compensatedParameter.Records.Add(compensatedValueRecord);

                        }
                    }

                    dataSerie.ParameterList.AddCompensatedParameterIfNotExistOtherwiseReplaceIt(compensatedParameter);
                    dataSerie.Settings.CompensationStatusID = m_statusAfterCompensation[dataSerieIndex];
                    dataSerie.Settings.BarometricCompensationMethod = compensationMethod;
                    DataController.GetInstance().UpdateCompensatedDataSeries(dataSerie);
                    if (calculatedCableLenth.HasValue)
                    {
                        String unitCable;

                        if (dataSerie.LocationInformation.LengthUnitID.HasValue)
                        {
                            unitCable = ApplicationUnitController.GetInstance().LengthUnits.GetApplicationUnit(dataSerie.LocationInformation.LengthUnitID.Value).ExportName;
                        }
                        else
                        {
                            unitCable = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.ExportName;
                        }

                        calculatedCableLenth = Math.Round(calculatedCableLenth.Value, 4); // we round up it because export unit may change the size and unit of the length
                        calculatedCableLenth = UnitConvertWrapper.ConvertLengthFromCM(calculatedCableLenth.Value, unitCable);
                        dataSerie.LocationInformation.CalculatedCableLength = new ValueUnit(calculatedCableLenth.Value, unitCable);
                        LocationController.GetInstance().ModifyLocation(dataSerie.LocationInformation);
                    }
                    BLTransaction.GetInstance().Commit();
                }
                catch (Exception ex)
                {
                    BLTransaction.GetInstance().RollBack();
                    m_invalidDataSeriesList.Add(dataSerie, ex.Message);
                    throw ex;
                }
            } //end foreach dataserie
            try
            {
                logReport = this.BuildLog(compensationMethod);
            }
            finally
            {
                dataSeriesList = null;
                m_validDataSeriesList = null;
                m_statusAfterCompensation = null;
                m_mergedDataSeriesInCMH2OByLocation = null;
                m_invalidDataSeriesList = null;
                m_invalidBaroLocationsAssingnedToDataSeries = null;
                m_intersectionEnds = null;
                m_intersectionBegins = null;
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Standard gravity and density are kept when there are no options or the program version
        /// is First. Otherwise gravity comes from the options. Density comes either from the TDS
        /// value (constant type) or from temperature and salinity = TDS / 1000. Example: g 9.81 and
        /// density 1025 give 9806.65 / 10055.25 ≈ 0.9753, so 470 cmH2O becomes about 458.4 cm.
        /// </summary>
        private static double CalculateRelativeGravityDensity(
            DataSeries series,
            BaroCompenstionOption baroCompensationOption,
            LoggerRecordCollection dataSeriesRecordsTemperature,
            LoggerRecord record)
        {
            double gravity = BarometerCompensationController.STANDARD_GRATIVY;
            double density = BarometerCompensationController.STANDARD_WATER_DENSITY;

            if (baroCompensationOption != null && ApplicationController.ProgramVersion != ProgramVersion.First)
            {
                  gravity = baroCompensationOption.GravityValue;

                  if (baroCompensationOption.DensityType == DensityType.CONSTANT)
                  {
                      density = BaroCompenstionOption.CaculateDensityWithTDS(baroCompensationOption.TDSValue);
                  }
                  else
                  {
                      double temperature;

                      // These logger types have no temperature records loaded, so a fixed 4.0
                      // degrees is used.
                      if (series.LoggerBasic.TypeID == 7 ||
                          series.LoggerBasic.TypeID == 1)
                      {
                          temperature = 4.0d;
                      }
                      else
                      {
                          // Looked up by the diver record's exact time, so the temperature series
                          // must have a record at every time being compensated.
                          temperature = dataSeriesRecordsTemperature[record.DateTime].CurrentValue;
                      }
                      double salinity = baroCompensationOption.TDSValue / 1000.0d;

                      density = BaroCompenstionOption.WaterDensity(temperature, salinity);
                  }

            }

            // The numerator always uses the constants, not the local variables, so only the
            // options change the denominator.
            return (BarometerCompensationController.STANDARD_GRATIVY * BarometerCompensationController.STANDARD_WATER_DENSITY) / (gravity * density);
        }

        /// <summary>
        /// Cable length = manual measurement + factor × (diver − baro) at the measurement time;
        /// both loops call it for the manual-measurement methods and store the result on the
        /// location.
        /// </summary>
        public double CalculateCableLength(double gravity, double baroPressureAtTimeT, double waterLevelAtTimeT, double manualMeasurmentAtTimeT)
        {
            return manualMeasurmentAtTimeT + gravity * (waterLevelAtTimeT - baroPressureAtTimeT);
        }

        /// <summary>
        /// Gives the text shown in the log; an unknown method falls back to the water-column text,
        /// matching the default case in the compensation switches.
        /// </summary>
        private string GetMethodName(BarometricCompensationMethod method)
        {
            switch (method)
            {
                case BarometricCompensationMethod.WaterColumnAboveDiver:
                    return AppStrings.appWaterColumnAboveDiver;
                    
                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength:
                    return AppStrings.appWaterLevelWithRespectToTopOfCasingBasedOnCableLength;
                    
                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement:
                    return AppStrings.appWaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement;
                    
                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength:
                    return AppStrings.appWaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength;
                    
                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement:
                    return AppStrings.appWaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement;
                    
                default:
                    return AppStrings.appWaterColumnAboveDiver;
                    
            }
        }

        /// <summary>
        /// Splits the valid series by the status written to their settings during the run. Any
        /// status other than Compensated is counted as partly compensated. Invalid series are
        /// listed from m_invalidDataSeriesList along with their reasons. It must run before the
        /// fields are set to null.
        /// </summary>
        private StringBuilder BuildLog(BarometricCompensationMethod method)
        {
            StringBuilder strBLog = new StringBuilder();

            IList<DataSeries> compensatedDataSeriesIrLog = new List<DataSeries>();
            IList<DataSeries> partiallyDataSeriesIrLog = new List<DataSeries>();

            foreach (DataSeries ds in this.m_validDataSeriesList)
            {
                if (ds.Settings.CompensationStatusID == CompensationStatus.Compensated)
                {
                    compensatedDataSeriesIrLog.Add(ds);
                }
                else
                {
                    partiallyDataSeriesIrLog.Add(ds);
                }
            }

            #region Sumary
            // The summary block has a 100-dash separator, a title, the current local time, the
            // method name after an asterisk, and the three counts.
            strBLog.AppendLine("".PadRight(100, '-'));
            strBLog.AppendLine(AppStrings.appBuildLogSumary);
            strBLog.AppendLine("".PadRight(100, '-'));
            strBLog.Append(AppStrings.appBuildLogSumaryDateTime);
            strBLog.AppendLine(System.DateTime.Now.ToString());
            strBLog.AppendLine("*" + this.GetMethodName(method));
            strBLog.Append(AppStrings.appBuildLogCompensated);
            strBLog.Append(compensatedDataSeriesIrLog.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            strBLog.Append(AppStrings.appBuildLogPartlyCompensated);
            strBLog.Append(partiallyDataSeriesIrLog.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            strBLog.Append(AppStrings.appBuildLogUncompensated);
            strBLog.Append(this.m_invalidDataSeriesList.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            strBLog.AppendLine();
            #endregion

            #region Details

            strBLog.AppendLine("".PadRight(100, '-'));
            strBLog.AppendLine(AppStrings.appBuildLogDetails);
            strBLog.AppendLine("".PadRight(100, '-'));
            strBLog.Append(AppStrings.appBuildLogCompensated);
            strBLog.Append(compensatedDataSeriesIrLog.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            // Each detail line is indented two spaces, with the location name left-aligned in 20
            // characters and the start and end times right-aligned in 24 characters each.
            foreach (DataSeries series in compensatedDataSeriesIrLog)
            {
                strBLog.Append("  ");
                strBLog.Append(series.LocationInformation.Name.PadRight(20));
                strBLog.Append(series.Settings.StartTime.ToString().PadLeft(24));
                strBLog.Append(series.Settings.EndTime.ToString().PadLeft(24));
                strBLog.AppendLine();
            }
            strBLog.AppendLine();
            strBLog.Append(AppStrings.appBuildLogPartlyCompensated);
            strBLog.Append(partiallyDataSeriesIrLog.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            foreach (DataSeries series in partiallyDataSeriesIrLog)
            {
                strBLog.Append("  ");
                strBLog.Append(series.LocationInformation.Name.PadRight(20));
                strBLog.Append(series.Settings.StartTime.ToString().PadLeft(24));
                strBLog.Append(series.Settings.EndTime.ToString().PadLeft(24));
                strBLog.AppendLine();
            }
            strBLog.AppendLine();
            strBLog.Append(AppStrings.appBuildLogUncompensated);
            strBLog.Append(this.m_invalidDataSeriesList.Count);
            strBLog.AppendLine(AppStrings.appBuildLogTimeSeries);
            // Listed in the dictionary's enumeration order, each line followed by its reason.
            foreach (DataSeries series in this.m_invalidDataSeriesList.Keys)
            {

                strBLog.Append("  ");
                strBLog.Append(series.LocationInformation.Name.PadRight(20));
                strBLog.Append(series.Settings.StartTime.ToString().PadLeft(24));
                strBLog.Append(series.Settings.EndTime.ToString().PadLeft(24));
                strBLog.Append("  ");
                strBLog.Append(this.m_invalidDataSeriesList[series]);
                strBLog.AppendLine();
            }
            
            #endregion
            
            return strBLog;
        }

        public double CompensateWaterLevel(double gravity, double pdiver, double pbaro)
        {
            // Example: factor 1, diver 1500 and baro 1030 give 470.
            return gravity * (pdiver - pbaro);
        }

        public double CompensateVRDCableLength(double gravity, double pdiver, double pbaro, double topOfCasing, double cableLenth)
        {
            //DTW = gravity * (p3 - p4) + TOC - cable
            return gravity * (pdiver - pbaro) + topOfCasing - cableLenth;
        }

        public double CompensateVRDManualMeasurement(double gravity, double pdiver, double pbaro, double topOfCasing, double pdivertm, double pbarotm, double manualMeasurement)
        {
            //DTW = gravity * (p3 - p4 - p3tm + p4tm) + TOC - dtwtm
            return gravity * (pdiver - pbaro - pdivertm + pbarotm) + topOfCasing - manualMeasurement;
        }

        public double CompensateToCCableLength(double gravity, double pdiver, double pbaro, double cableLenth)
        {
            // Example: cable 2000 with a 470 cm water column gives 1530, the distance from the top
            // of casing down to the water.
            return cableLenth - gravity * (pdiver - pbaro);
        }

        public double CompensateToCManualMeasurement(double gravity, double pdiver, double pbaro, double topOfCasing, double pdivertm, double pbarotm, double manualMeasurement)
        {
            // Example: factor 1, 1500 and 1030 at the measurement time, 1480 and 1030 now, manual
            // 300 give 20 + 300 = 320. The water dropped 20 cm, so the depth below the top of
            // casing grew.
            return gravity * (pdivertm - pbarotm - pdiver + pbaro) + manualMeasurement;
        }

        /// <summary>
        /// Merges baro records once per distinct baro location. An ArgumentException marks that
        /// location as invalid with its message; the ContainsKey guard keeps only the first message
        /// when later series retry the same failing location. Any other error aborts the run as
        /// CustomBLException.
        /// </summary>
        private void GetMergedDataSeriesInCmH2O(IList<DataSeries> dataSeriesList)
        {
            DataController  dataController = DataController.GetInstance();
            foreach (DataSeries dataSeries in dataSeriesList)
            {

                if (dataSeries.LocationInformation.BaroLocationID.HasValue &&
                    !m_mergedDataSeriesInCMH2OByLocation.ContainsKey(dataSeries.LocationInformation.BaroLocationID.Value))
                {

                    try
                    {
                        LoggerRecordCollection barometricDataSeriesCmH2O =
                             dataController.MergeDataSeriesByLocationInCmH2O(
                                    dataSeries.LocationInformation.BaroLocationID.Value
                                    );
                        m_mergedDataSeriesInCMH2OByLocation.Add(dataSeries.LocationInformation.BaroLocationID.Value, barometricDataSeriesCmH2O);
                    }
                    catch (ArgumentException argEx)
                    {
                        if (!m_invalidBaroLocationsAssingnedToDataSeries
                                .ContainsKey(dataSeries.LocationInformation.BaroLocationID.Value))
                        {
                            m_invalidBaroLocationsAssingnedToDataSeries.Add(
                                dataSeries.LocationInformation.BaroLocationID.Value,
                                argEx.Message);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new CustomBLException(AppStrings.appErrMergingDataSeries, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Loads each ID separately and in the given order; a repeated ID yields a separate load
        /// and a separate entry.
        /// </summary>
        private IList<DataSeries> GetDataSeriesList(IList<int> dataSeriesIds)
        {
            IList<DataSeries> dataSeriesList = new List<DataSeries>();
            DataController dataController = DataController.GetInstance();
            foreach (int dataSeriesId in dataSeriesIds)
            {
                DataSeries ds = dataController.GetDataSeries(dataSeriesId);
                dataSeriesList.Add(ds);
            }
            return dataSeriesList;
        }
        #endregion

        
    }
}
