/*
 * Runs conductivity calibration of a CTD logger through LoggerController, using one shared
 * instance handed out by GetInstance. InitCalibration checks the logger type and loads the four
 * solutions' reference values from the logger's reference table. Calibrate measures one solution
 * per call, reporting progress through Processing and failures through Calibrating. WriteResult
 * then derives the unmeasured solutions and writes all four values back. Calibrate saves and
 * restores the logger's sample method and rate around each run, because the run switches to
 * one-second sampling.
 */
using System;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class CalibrationController : IDisposable
    {
        /// <summary>
        /// Obtained from LoggerController.GetInstance and disposed together with this controller.
        /// </summary>
        LoggerController loggerController;
        static CalibrationController calibrationController;
        /// <summary>
        /// The four solutions' values, shared by InitCalibration, Calibrate and WriteResult; their
        /// Selected and Calculated flags carry state between those calls.
        /// </summary>
        CalibrationElementCollection calibrationElements;

        /// <summary>
        /// Readings are accepted only between 5 and 30 degrees Celsius, both bounds included.
        /// </summary>
        const double LOWESTTEMPERATUREINCELCIUS = 5.0;
        const double HIGHESTTEMPERATUREINCELCIUS = 30.0;
        /// <summary>
        /// Window size for the stability test. InitCalibration also passes it as the radix, so
        /// reference cells are parsed as base-10 integers.
        /// </summary>
        const int NUMBEROFELEMENTS4STANDARDDEVIATION = 10;
        /// <summary>
        /// At most 60 readings are taken per run before it fails as not stable.
        /// </summary>
        const int TIMESOFCALIBRATIONALLOWED = 60;
        const double MAXIMUMSTADARDDEVIATIONALLOWED = 1.0;
        /// <summary>
        /// Largest allowed deviation of a reading from the reference value, as a fraction of the
        /// reference.
        /// </summary>
        public const double MAXIMUMDIFFERENCEALLOWED = 0.15;

        /// <summary>
        /// Raised only when a run fails, with the reason given in CalibrationEventArgs.
        /// </summary>
        public event CalibrationEventHandler Calibrating;
        /// <summary>
        /// Raised after each reading with the share of the 60 readings taken so far, and with 100
        /// on success.
        /// </summary>
        public event CalibrationProcessEventHandler Processing;

        protected CalibrationController()
        {
            calibrationElements = new CalibrationElementCollection();
            loggerController = LoggerController.GetInstance();
        }

        public static void DisposeInstanceIfExists()
        {
            if (calibrationController != null)
            {
                calibrationController.Dispose();
                calibrationController = null;
            }
        }

        /// <summary>
        /// Clearing the static field makes the next GetInstance build a new controller with fresh
        /// elements.
        /// </summary>
        public void Dispose()
        {
            if (loggerController != null)
            {
                loggerController.Dispose();
                loggerController = null;
            }
            if (calibrationElements != null)
            {
                calibrationElements.Dispose();
                calibrationElements = null;
            }
            calibrationController = null;
        }

        public static CalibrationController GetInstance()
        {
            if (calibrationController == null)
            {
                calibrationController = new CalibrationController();
            }
            return calibrationController;
        }

        /// <summary>
        /// Type ID of the CTD the calibration window was opened for.
        /// </summary>
        int ctdTypeId;

        /// <summary>
        /// Set once a failed calibration step has been reported, so that the later Calibrating
        /// events of the same run show no second message.
        /// </summary>
        public static bool CalibrationFailedMessageShown { get; set; }

        /// <summary>
        /// Stores the type ID on the shared instance, creating the instance if needed;
        /// IsCeramicCtdDiver reads it later.
        /// </summary>
        public static CalibrationController GetInstance(int typeId)
        {
            GetInstance().ctdTypeId = typeId;
            return calibrationController;
        }

        /// <summary>
        /// Which user calibrations the CTD allows: conductivity calibration for the 12 and 17 CTD,
        /// the types InitCalibration and the calibration tables here serve. Pressure-compensated
        /// and two-step calibration have no calibration code in this BL, so they stay false.
        /// </summary>
        public (bool conductivity, bool conductivityPressureCompensated, bool twoStepCalibration) IsCeramicCtdDiver()
        {
            return (Logger.Is12CTDDiver(ctdTypeId) || Logger.Is17CTD(ctdTypeId), false, false);
        }

        /// <summary>
        /// Returns false without touching the elements when the connected logger is neither a 12
        /// nor a 17 CTD. Otherwise it clears every element's Selected and Calculated flags, so an
        /// earlier run does not feed the next WriteResult. It then reads each reference value from
        /// row 1 of the reference table.
        /// </summary>
        public bool InitCalibration()
        {
            loggerController.GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection();
            if (!loggerController.Is12CTDDiver() && !loggerController.Is17CTDDiver())
            {
                return false;
            }
            string strValue;
            for (int i = 0; i < calibrationElements.Count; i++)
            {
                calibrationElements[i].Selected = false;
                calibrationElements[i].Calculated = false;
                loggerController.ReadCellInCalibrationReferenceTable(out strValue, Calibration.GetRowID4Reading(),
                    Calibration.GetColumnID(calibrationElements[i].Solution));
                calibrationElements[i].ReferenceTableValue = System.Convert.ToInt32(strValue, NUMBEROFELEMENTS4STANDARDDEVIATION);
            }

            return true;
        }

        /// <summary>
        /// CalculateAllResult fills in the solutions not measured this session from the measured
        /// ones. All four results are then written to row 2 of the reference table, each in its
        /// solution's column, and the logger is started and stopped after the writes. Always
        /// returns true.
        /// </summary>
        public bool WriteResult()
        {
            calibrationElements.CalculateAllResult();

            for (int i = 0; i < calibrationElements.Count; i++)
            {
                loggerController.WriteCellInCalibrationReferenceTable(
                    calibrationElements[i].CalibrationResultValue.ToString(),
                    Calibration.GetRowID4Writting(), Calibration.GetColumnID(calibrationElements[i].Solution));
            }

            loggerController.StartLogger();
            loggerController.StopLogger();

            return true;
        }

        /// <summary>
        /// Marks the solution selected before measuring; its result is stored only when the run
        /// succeeds.
        /// </summary>
        public bool Calibrate(CalibrationSolution calibrationSolution)
        {
            calibrationElements.Select(calibrationSolution);

            bool result;
            int nCalibrationResultValue = 0;

            CalibrationElement element = calibrationElements.GetElementBySolution(calibrationSolution);

            string sampleMethodValue;
            string intervalValue;
            // The current sample method and rate are read first and written back after the run,
            // whatever its outcome, because the run sets a one-second rate.
            loggerController.ReadSampleMethodAndRate(out sampleMethodValue, out intervalValue);
            if (this.Calibrate(calibrationSolution, element.ReferenceTableValue, ref nCalibrationResultValue))
            {
                element.CalibrationResultValue = nCalibrationResultValue;
                result = true;
            }
            else
            {
                result = false;
            }
            loggerController.WriteSampleMethod(sampleMethodValue);
            loggerController.WriteSampleRate(intervalValue);
            return result;
        }

        // input: calibrationSolution, nReferenceTableValue
        // output: nCalibrationResultValue, boolean
        private bool Calibrate(CalibrationSolution calibrationSolution, int nReferenceTableValue, 
            ref int nCalibrationResultValue)
        {
            // Holds every reading of the run, 60 at most, which also bounds nCounter.
            int[] arrayOfExecutedCalibrationValue = new int[TIMESOFCALIBRATIONALLOWED];
            int[] lastTenCalibrationValue = new int[NUMBEROFELEMENTS4STANDARDDEVIATION];

            // step1: set sampling rate as 1 second
            loggerController.WriteSampleRate("01", LoggerSampleRateUnit.Second);

            // step2: (from InitLogger to SleepLogger).
            string strStartString = Calibration.GetStartString(calibrationSolution);
            loggerController.StartCalibration(strStartString);

            // step3: check for 60 times whether outputs is between the tolerance boundary
            // start set counter to 0
            int nCounter = 0;
            do
            {
                string tempUnit;
                double temperatureValue;
                loggerController.ReadTemperature(out temperatureValue, out tempUnit);
                // The reading goes to the application unit and from there to Celsius, so the range
                // check holds whatever unit the logger reports.
                double tempCelsius = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(UnitConvertWrapper.ConvertValueUnitToApplicationUnit(temperatureValue,
                    tempUnit, ParameterType.Temperature).Value, UnitConvertWrapper.CELSIUS, ParameterType.Temperature);
                // if out off range of temperature, stop calibration and present users the warning message
                if (tempCelsius < LOWESTTEMPERATUREINCELCIUS || tempCelsius > HIGHESTTEMPERATUREINCELCIUS)
                {
                    // Every exit from the loop stops the logger before returning.
                    loggerController.StopLogger();
                    // catch  error and handle error
                    if (Calibrating != null)
                    {
                        CalibrationEventArgs args = new CalibrationEventArgs();
                        args.Reason = CalibrationEventArgs.CalibrationError.TemperatureOutOfRange;
                        args.CalibrationValue = tempCelsius;
                        this.Calibrating(this, args);
                    }
                    return false;
                }

                // if measurement is out of range between reference solution and real value, 
                // stop calibration and tell users use wrong solution--
                string strValue;
                loggerController.ReadCalibrationValue(out strValue);
                int nValue = Convert.ToInt32(strValue, 10);
                // Relative deviation from the reference. Example: reference 1413 and reading 1650
                // give 237 / 1413 ≈ 0.168, above 0.15, so the run stops as a wrong solution. With
                // a reference of 0, a nonzero reading gives infinity and fails, while a zero
                // reading gives NaN and passes.
                if ((double)Math.Abs(nValue - nReferenceTableValue) / (double)nReferenceTableValue > MAXIMUMDIFFERENCEALLOWED)
                {
                    loggerController.StopLogger();
                    // catch error and handle error
                    if (Calibrating != null)
                    {
                        CalibrationEventArgs args = new CalibrationEventArgs();
                        args.Reason = CalibrationEventArgs.CalibrationError.WrongSolution;
                        args.CalibrationValue = nValue;
                        args.CalibrationRefValue = nReferenceTableValue;
                        this.Calibrating(this, args);
                    }
                    return false;
                }


                // nCounter counts the readings stored so far; after this line, reading k sits at
                // index k - 1.
                arrayOfExecutedCalibrationValue[nCounter++] = nValue;


                //check if current number of element exceeds the Number of Elements used to calculate standard deviation
                if (nCounter > NUMBEROFELEMENTS4STANDARDDEVIATION)
                {
                    // Two overlapping windows of 10 are tested: indexes nCounter - 11 to nCounter
                    // - 2, and nCounter - 10 to nCounter - 1. At the 11th reading these are
                    // indexes 0 to 9 and 1 to 10, so success needs at least 11 readings. Both
                    // windows must have a standard deviation below 1.0.
                    for (int i = 0; i < NUMBEROFELEMENTS4STANDARDDEVIATION; i++)
                    {
                        lastTenCalibrationValue[i] = arrayOfExecutedCalibrationValue[nCounter - NUMBEROFELEMENTS4STANDARDDEVIATION - 1 + i];
                    }
                    double previousDeviation = Utility.CalculateStandardDeviation(lastTenCalibrationValue);

                    for (int i = 0; i < NUMBEROFELEMENTS4STANDARDDEVIATION; i++)
                    {
                        lastTenCalibrationValue[i] = arrayOfExecutedCalibrationValue[nCounter - NUMBEROFELEMENTS4STANDARDDEVIATION + i];
                    }
                    double currentDeviation = Utility.CalculateStandardDeviation(lastTenCalibrationValue);

                    if (previousDeviation < MAXIMUMSTADARDDEVIATIONALLOWED && currentDeviation < MAXIMUMSTADARDDEVIATIONALLOWED)
                    {
                        loggerController.StopLogger();

                        // return the average calibration values
                        nCalibrationResultValue = (int)Utility.CalculateAverage(lastTenCalibrationValue);
                        // informs the percentage that has been processed
                        if (this.Processing != null)
                        {
                            ProcessEventArgs processEventsArgs = new ProcessEventArgs();
                            processEventsArgs.Percent = 100;
                            this.Processing(this, processEventsArgs);
                        }
                        return true;
                    }
                }
                // informs the percentage that has been processed
                if (this.Processing != null)
                {
                    ProcessEventArgs processEventsArgs = new ProcessEventArgs();
                    // Example: after 30 readings the share is 30 / 60 × 100 = 50.
                    processEventsArgs.Percent = (int)(nCounter / 60.0 * 100);
                    this.Processing(this, processEventsArgs);
                }
            }while (nCounter < TIMESOFCALIBRATIONALLOWED);
            // Reached only after 60 readings without two stable windows.
            loggerController.StopLogger();

            // catch error and handle error
            if (Calibrating != null)
            {
                CalibrationEventArgs args = new CalibrationEventArgs();
                args.Reason = CalibrationEventArgs.CalibrationError.MeasurementNotStable;
                this.Calibrating(this, args);
            }
            return false;
        }

        /// <summary>
        /// Refreshes the logger's type information before checking, unlike IsCeramicCtdDiver, which
        /// uses the stored type ID.
        /// </summary>
        public bool Is12CTDDiverOr17CTD()
        {
            loggerController.GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection();
            return loggerController.Is12CTDDiver() || loggerController.Is17CTDDiver();
        }

        public bool RestoreFactorySettings()
        {
            return loggerController.RestoreFactorySettings();
        }
    }

    /// <summary>
    /// Describes why a run failed. For TemperatureOutOfRange, CalibrationValue holds the Celsius
    /// temperature. For WrongSolution, it holds the reading and CalibrationRefValue holds the
    /// reference. For MeasurementNotStable, neither is set.
    /// </summary>
    public class CalibrationEventArgs : EventArgs
    {
        public enum CalibrationError
        {
            TemperatureOutOfRange,
            WrongSolution,
            MeasurementNotStable
        }

        CalibrationError reason;
        double calibrationValue;
        double calibrationRefValue;

        /// <summary>
        /// Reason stays MeasurementNotStable until it is set.
        /// </summary>
        public CalibrationEventArgs()
        {
            reason = CalibrationError.MeasurementNotStable;
        }

        public CalibrationError Reason
        {
            get
            {
                return reason;
            }
            set { reason = value; }
        }

        public double CalibrationValue
        {
            get
            {
                return calibrationValue;
            }
            set { calibrationValue = value; }
        }

        public double CalibrationRefValue
        {
            get
            {
                return calibrationRefValue;
            }
            set { calibrationRefValue = value; }
        }

        /// <summary>
        /// Nested progress argument whose unsigned percentage starts at 0.
        /// </summary>
        public class ProcessingEventArgs : EventArgs
        {
            uint percentage;

            public ProcessingEventArgs()
            {
                percentage = 0;
            }

            public uint Percentage
            {
                get { return percentage; }
                set { percentage = value; }
            }
        }

    }
}
