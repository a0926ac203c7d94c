/*
 * Turns a parsed DatFile into a DataSet with two tables. dtHeader holds a single row of file
 * metadata, and dtReads holds one row per measurement, with the first three channel values spread
 * into the pressure, temperature and conductivity columns. The diver type comes from two
 * characters of the serial number together with the range and identification code of channel 0.
 * The logger type is then derived from the diver type, and the monitoring type from the logger
 * type. Each step wraps any failure in a new exception whose message is prefixed with that step's
 * context, so the messages nest.
 */
using log4net;
using ALTALIX.Diver.DataFormats;
using System;
using System.Data;
using System.Reflection;

namespace ALTALIX.Diver
{
    namespace Avocet
    {
        public class DatToDataSetConverter
        {
            #region Private
            private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            #endregion

            #region Public Methods
            /// <summary>
            /// Returns a DataSet with dtHeader and dtReads in that order. Any failure is rethrown
            /// as a plain Exception that carries only the inner message as text.
            /// </summary>
            public static DataSet Convert(DatFile file)
            {
                DataSet ds = null;
                try
                {
                    // The three type lookups run before any table is built, so an unrecognized
                    // serial number, range or identification code aborts the conversion before any
                    // rows are created.
                    DiverType diverType = GetDiverType(file);
                    LoggerType loggerType = GetLoggerType(diverType);
                    MonitoringType monitoringType = GetMonitoringType(loggerType);
                    ds = new DataSet();
                    // Columns added by name alone are of type string, so the header values are
                    // held in string columns rather than typed ones.
                    DataTable headerDataTable = new DataTable("dtHeader");
                    headerDataTable.Columns.Add("StartTime");
                    headerDataTable.Columns.Add("LocationCode");
                    headerDataTable.Columns.Add("SerialNumber");
                    headerDataTable.Columns.Add("DiverType");
                    headerDataTable.Columns.Add("LoggerType");
                    headerDataTable.Columns.Add("MonitoringType");
                    headerDataTable.Columns.Add("InstrumentNumber");
                    headerDataTable.Columns.Add("SampleRate");
                    headerDataTable.Columns.Add("SampleMode");
                    DataRow headerRow = headerDataTable.NewRow();
                    headerRow["StartTime"] = file.StartTime;
                    headerRow["LocationCode"] = file.LocationCode;
                    headerRow["SerialNumber"] = file.RealSerialNumber;
                    headerRow["DiverType"] = diverType.ToString();
                    headerRow["LoggerType"] = loggerType.ToString();
                    // Only the monitoring type is upper-cased, for example Well becomes WELL. The
                    // diver and logger types keep their enum spelling.
                    headerRow["MonitoringType"] = monitoringType.ToString().ToUpper();
                    headerRow["InstrumentNumber"] = file.InstrumentNumber;
                    headerRow["SampleRate"] = file.SampleInterval;
                    headerRow["SampleMode"] = file.SampleMethod;
                    headerDataTable.Rows.Add(headerRow);
                    ds.Tables.Add(headerDataTable);

                    // Unlike the header, the reads table uses typed columns. Time, serial number,
                    // compression flag and logger type are required on every row.
                    DataTable readsDataTable = new DataTable("dtReads");

                    // ADD COLUMNS
                    DataColumn dcReadTime = new DataColumn("ReadTime", typeof(System.DateTime));
                    dcReadTime.AllowDBNull = false;
                    readsDataTable.Columns.Add(dcReadTime);

                    DataColumn dcSerialNumber = new DataColumn("SerialNumber", typeof(System.String));
                    dcSerialNumber.AllowDBNull = false;
                    readsDataTable.Columns.Add(dcSerialNumber);

                    DataColumn dcPressure = new DataColumn("Pressure", typeof(float));
                    dcPressure.AllowDBNull = true;
                    // The DBNull default, repeated for temperature and conductivity, leaves a
                    // column null when a measurement has fewer values. For example, a measurement
                    // with two values leaves Conductivity null.
                    dcPressure.DefaultValue = DBNull.Value;
                    readsDataTable.Columns.Add(dcPressure);

                    DataColumn dcTemperature = new DataColumn("Temperature", typeof(float));
                    dcTemperature.AllowDBNull = true;
                    dcTemperature.DefaultValue = DBNull.Value;
                    readsDataTable.Columns.Add(dcTemperature);

                    DataColumn dcConductivity = new DataColumn("Conductivity", typeof(float));
                    dcConductivity.AllowDBNull = true;
                    dcConductivity.DefaultValue = DBNull.Value;
                    readsDataTable.Columns.Add(dcConductivity);

                    DataColumn dcIsCompressed = new DataColumn("IsCompressed", typeof(Boolean));
                    dcIsCompressed.AllowDBNull = false;
                    readsDataTable.Columns.Add(dcIsCompressed);

                    DataColumn dcLoggerType = new DataColumn("LoggerType", typeof(System.String));
                    dcLoggerType.AllowDBNull = false;
                    readsDataTable.Columns.Add(dcLoggerType);

                    for (int i = 0; i < file.Measurements.Count; i++)
                    {
                        Measurement measurement = file.Measurements[i];
                        DataRow readRow = readsDataTable.NewRow();
                        readRow[dcReadTime] = measurement.DateTime;
                        readRow[dcSerialNumber] = file.RealSerialNumber;
                        readRow[dcLoggerType] = loggerType.ToString();

                        // Starts as true and is cleared as soon as any channel differs from the
                        // previous measurement. A row is flagged compressed only when every value
                        // repeats the one before it.
                        bool compressed = true;

                        Measurement prevousMeasurement = null;

                        // The first row has nothing to compare against, so it is always marked
                        // uncompressed.
                        if (i != 0)
                        {
                            prevousMeasurement = file.Measurements[i - 1];
                        }
                        else
                        {
                            /* do not check the first measurement if it is compressed, because
                             * there is no previous measurement for comparison.
                             */
                            compressed = false;
                        }

                        for (int instrumentNumber = 0; instrumentNumber < measurement.Values.Count; instrumentNumber++)
                        {
                            decimal value = measurement.Values[instrumentNumber];

                            if (prevousMeasurement != null)
                            {
                                // Indexes the previous measurement by the current channel number.
                                // The previous measurement therefore needs at least as many
                                // values, otherwise the indexer throws and the whole conversion
                                // fails.
                                decimal prevousValue = prevousMeasurement.Values[instrumentNumber];

                                // For example, values 10.5 and 12.1 following 10.5 and 12.1 keep
                                // the flag true, while a temperature of 12.2 clears it.
                                if (value != prevousValue)
                                {
                                    compressed = false;
                                }
                            }

                            // Channel index 0 is pressure, 1 is temperature and 2 is conductivity.
                            // Further channels are only logged, yet they still take part in the
                            // compression comparison above.
                            switch (instrumentNumber)
                            {
                                case 0:
                                    // The decimal reading is narrowed to float to match the column
                                    // type.
                                    readRow[dcPressure] = (float)value;
                                    break;
                                case 1:
                                    readRow[dcTemperature] = (float)value;
                                    break;
                                case 2:
                                    readRow[dcConductivity] = (float)value;
                                    break;
                                default:
                                    log.Warn(String.Format("Unkown channel {0}", instrumentNumber));
                                    break;
                            }

                        }

                        readRow[dcIsCompressed] = compressed;
                        readsDataTable.Rows.Add(readRow);
                    }

                    ds.Tables.Add(readsDataTable);
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("unable to populate dataset: {0}", ex.Message));
                }

                return ds;
            }
            #endregion

            #region Private Methods
            /// <summary>
            /// Chooses the diver type from the serial number group and the range unit. For group 14
            /// with range unit 0, the channel identification code decides between DI500 and DXT.
            /// </summary>
            private static DiverType GetDiverType(DatFile file)
            {
                // Every path that does not throw assigns a new value, so this initial value is
                // never returned as it stands.
                DiverType diverType = DiverType.DXT;

                try
                {
                    string serialNumber = file.SerialNumber;
                    decimal range = file.Channels[0].Range;
                    // The range is divided by 1000 and truncated. For example, 5000 gives 5, 10000
                    // gives 10, 1500 gives 1 and 999 gives 0.
                    int rangeUnit = (int)(range / 1000);

                    string barotype = file.Channels[0].IdentificationCode;

                    LoggerType loggerType = LoggerType.Unknown;

                    // The prefix check happens before the serial number is examined, so an
                    // unrecognized identification code fails even for groups where the logger type
                    // is not used.
                    if (barotype.StartsWith("LEVEL"))
                    {
                        loggerType = LoggerType.Baro;
                    }
                    else if (barotype.StartsWith("DXT-BARO") || barotype.StartsWith("PRESSURE"))
                    {
                        loggerType = LoggerType.DXT;
                    }
                    else
                    {
                        throw new Exception("invalid baro type.");
                    }

                    // Reads the two characters at index 13 and 14 of SerialNumber, not
                    // RealSerialNumber, which is the value written to the tables. A serial number
                    // shorter than 15 characters throws here and is wrapped like any other
                    // failure.
                    switch (serialNumber.Substring(13, 2))
                    {
                        case "14":
                            // Group 14 maps range units 1, 2, 5 and 10 to DI501, DI502, DI505 and
                            // DI510. Units 3, 4 and any other unlisted value throw.
                            switch (rangeUnit)
                            {
                                case 0:
                                    // loggerType is either Baro or DXT here, because any other
                                    // identification code threw earlier.
                                    switch (loggerType)
                                    {
                                        case LoggerType.Baro:
                                            diverType = DiverType.DI500;
                                            break;
                                        case LoggerType.DXT:
                                            diverType = DiverType.DXT;
                                            break;
                                    }

                                    break;
                                case 1:
                                    diverType = DiverType.DI501;
                                    break;
                                case 2:
                                    diverType = DiverType.DI502;
                                    break;
                                case 3:
                                case 4:
                                default:
                                    throw new Exception(String.Format("invalid type number '{0}'.", rangeUnit));
                                case 5:
                                    diverType = DiverType.DI505;
                                    break;
                                case 10:
                                    diverType = DiverType.DI510;
                                    break;
                            }
                            break;
                        case "15":
                            // Group 15 follows the same pattern with the DI6xx types, except that
                            // range unit 0 is rejected. For example, a range of 2000 gives DI602.
                            switch (rangeUnit)
                            {
                                case 0:
                                    throw new Exception("invalid diver type.");
                                case 1:
                                    diverType = DiverType.DI601;
                                    break;
                                case 2:
                                    diverType = DiverType.DI602;
                                    break;
                                case 3:
                                case 4:
                                default:
                                    throw new Exception(String.Format("invalid type number '{0}'.", rangeUnit));
                                case 5:
                                    diverType = DiverType.DI605;
                                    break;
                                case 10:
                                    diverType = DiverType.DI610;
                                    break;
                            }
                            break;
                        case "16":
                            // Group 16 maps units 1, 2, 5 and 10 to the DI7xx types and rejects 0.
                            switch (rangeUnit)
                            {
                                case 0:
                                    throw new Exception("invalid diver type.");
                                case 1:
                                    diverType = DiverType.DI701;
                                    break;
                                case 2:
                                    diverType = DiverType.DI702;
                                    break;
                                case 3:
                                case 4:
                                default:
                                    throw new Exception(String.Format("invalid type number '{0}'.", rangeUnit));
                                case 5:
                                    diverType = DiverType.DI705;
                                    break;
                                case 10:
                                    diverType = DiverType.DI710;
                                    break;
                            }
                            break;
                        case "17":
                            // Group 17 also rejects range unit 2. Unit 1 gives DI271, 5 gives
                            // DI272 and 10 gives DI273.
                            switch (rangeUnit)
                            {
                                case 0:
                                    throw new Exception("invalid diver type.");
                                case 1:
                                    diverType = DiverType.DI271;
                                    break;
                                case 2:
                                    throw new Exception("invalid diver type.");
                                case 3:
                                case 4:
                                default:
                                    throw new Exception(String.Format("invalid type number '{0}'.", rangeUnit));
                                case 5:
                                    diverType = DiverType.DI272;
                                    break;
                                case 10:
                                    diverType = DiverType.DI273;
                                    break;
                            }
                            break;
                        default:
                            throw new Exception(String.Format("unable to get diver type group from serial number '{0}'.", serialNumber));
                    }
                }
                catch (Exception ex)
                {
                    // When reached through Convert, the messages nest. For example, an unknown
                    // identification code surfaces as "unable to populate dataset: unable to get
                    // diver type: invalid baro type."
                    throw new Exception(String.Format("unable to get diver type: {0}", ex.Message));
                }

                return diverType;
            }

            /// <summary>
            /// Maps the DI5xx (apart from DI500), DI6xx, DI7xx and DI27x types to Diver, DI500 to
            /// Baro, and DXT to DXT. GetDiverType produces only these values, so the throw branch
            /// is reached only for other enum members.
            /// </summary>
            private static LoggerType GetLoggerType(DiverType diverType)
            {
                LoggerType loggerType = LoggerType.Unknown;

                try
                {
                    if (diverType == DiverType.DI501 ||
                        diverType == DiverType.DI502 ||
                        diverType == DiverType.DI505 ||
                        diverType == DiverType.DI510 ||
                        diverType == DiverType.DI601 ||
                        diverType == DiverType.DI602 ||
                        diverType == DiverType.DI605 ||
                        diverType == DiverType.DI610 ||
                        diverType == DiverType.DI701 ||
                        diverType == DiverType.DI702 ||
                        diverType == DiverType.DI705 ||
                        diverType == DiverType.DI710 ||
                        diverType == DiverType.DI271 ||
                        diverType == DiverType.DI272 ||
                        diverType == DiverType.DI273)
                    {
                        loggerType = LoggerType.Diver;
                    }
                    else if (diverType == DiverType.DI500)
                    {
                        loggerType = LoggerType.Baro;
                    }
                    else if (diverType == DiverType.DXT)
                    {
                        loggerType = LoggerType.DXT;
                    }
                    else
                    {
                        throw new Exception("invalid logger type.");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("unable to get logger type: {0}", ex.Message));
                }

                return loggerType;
            }

            private static MonitoringType GetMonitoringType(LoggerType loggerType)
            {
                MonitoringType monitoringType = MonitoringType.Unknown;

                try
                {
                    // Both Baro and DXT loggers are reported as Baro monitoring, and Diver loggers
                    // as Well. Unknown or any other logger type throws.
                    if (loggerType == LoggerType.Baro || loggerType == LoggerType.DXT)
                    {
                        monitoringType = MonitoringType.Baro;
                    }
                    else if (loggerType == LoggerType.Diver)
                    {
                        monitoringType = MonitoringType.Well;
                    }
                    else
                    {
                        throw new Exception("invalid monitoring type.");
                    }
                }
                catch (Exception ex)
                {
                    throw new Exception(String.Format("unable to get monitoring type: {0}", ex.Message));
                }

                return monitoringType;
            }
            #endregion
        }
    }
}
