/*
 * Plain data classes with no behaviour, passed through the database, download and save services.
 * Location ties a monitoring point to its logger, its last manual measurement, its logger settings
 * and its last data series. A data series holds parameters with timed points, and DataSeriesGraph
 * repeats that shape for display. AppSettings and ParameterPlotSettings hold unit and chart
 * choices, and Project holds the folder and time type. Nullable members mark values that may be
 * missing; the list properties of AppSettings, DataSeries, Parameter, DataSeriesGraph and
 * ParameterGraph start as empty lists, and the remaining one starts null.
 */
using System;
using System.Collections.Generic;

namespace DiverField.Core.Domain
{
    /// <summary>
    /// A monitoring point of the field project, with its last manual measurement, the settings
    /// last read from its logger and the planned field action.
    /// </summary>
    public class Location
    {
        public int Id { get; set; }
        public int ProjectId { get; set; }
        public string Name { get; set; }
        public int LengthUnitId { get; set; }
        /// <summary>
        /// The unit id and the unit name are separate values, and nothing here keeps them in step.
        /// </summary>
        public string LengthUnit { get; set; }
        public int PressureUnitId { get; set; }
        public string PressureUnit { get; set; }
        public bool IsBaro { get; set; }
        public bool UseCalculatedCableLength { get; set; }
        public double WaterLevelReferenceControlLimit { get; set; }
        public bool IsReference { get; set; }
        public int SequenceNumber { get; set; }
        public string Instructions { get; set; }
        public string Notes { get; set; }
        public string FieldSampleRate { get; set; }
        /// <summary>The planned action, an <c>ActionsEnum</c> name.</summary>
        public string FieldActionDiver { get; set; }
        /// <summary>The resource key of the action's outcome, such as "DiverRestarted".</summary>
        public string FieldActionDiverStatus { get; set; }
        public bool ActionDiverCompleted { get; set; }
        public bool CompareDiverToBarometricPressure { get; set; }
        public double? DiverManualMeasurementDifference { get; set; }
        public decimal? MaxProjectTimeAndDiverTimeDifference { get; set; }
        /// <summary>
        /// These references start null and are filled only by whoever builds the Location.
        /// </summary>
        public LocationLogger Logger { get; set; }
        public ManualMeasurement LastManualMeasurement { get; set; }
        public LocationLoggerSettings LocationLoggerSettings { get; set; }
        public DataSeries LastDataSeries { get; set; }
    }

    public class LocationLogger
    {
        public string SerialNumber { get; set; }
    }

    /// <summary>
    /// One visit's readings: the manual measurement with the cable length, logger pressure and air
    /// pressure taken with it. An Id of 0 is a measurement not stored yet.
    /// </summary>
    public class ManualMeasurement
    {
        public int Id { get; set; }
        public double? MeasurementValue { get; set; }
        public DateTime? DateTime { get; set; }
        public double? CableLength { get; set; }
        /// <summary>
        /// Each reading has its own time, so the cable length, logger pressure and air pressure may
        /// come from different moments.
        /// </summary>
        public DateTime? CableLengthTime { get; set; }
        public double? DiverPressure { get; set; }
        public DateTime? DiverPressureTime { get; set; }
        /// <summary>
        /// Each pressure keeps its unit as text beside it, which is the form GetConvertedUnit
        /// takes.
        /// </summary>
        public string DiverPressureUnit { get; set; }
        public double? BarometricPressure { get; set; }
        public DateTime? BarometricPressureTime { get; set; }
        public string BarometricPressureUnit { get; set; }
        public RealTimeTime RealTimeTime { get; set; }
        /// <summary>
        /// Unlike the lists of the data series types, this one starts null.
        /// </summary>
        public List<RealTimeDataPoint> RealTimeDataPoints { get; set; }
    }

    public class RealTimeTime
    {
        public DateTime? ProjectTime { get; set; }
        /// <summary>
        /// Both times are nullable, so either may be absent while the other is set.
        /// </summary>
        public DateTime? DiverTime { get; set; }
        public string ProcessingError { get; set; }
        public bool IsProcessed { get; set; }
    }

    public class RealTimeDataPoint
    {
        public int ParameterTypeId { get; set; }
        public double? ParameterValue { get; set; }
        public string ParameterUnit { get; set; }
    }

    public class LocationLoggerSettings
    {
        public string FirmwareVersion { get; set; }
        /// <summary>
        /// A non-nullable DateTime that is never set is DateTime.MinValue, not a missing value; the
        /// same holds for the two update times below.
        /// </summary>
        public DateTime StartTime { get; set; }
        public string SampleMode { get; set; }
        public string SampleRate { get; set; }
        public int Altitude { get; set; }
        public string AltitudeUnit { get; set; }
        public double PressureRangeValue { get; set; }
        public string PressureRangeUnit { get; set; }
        public double ConductivityRangeValue { get; set; }
        public string ConductivityRangeUnit { get; set; }
        public string ConductivityType { get; set; }
        /// <summary>
        /// Capacity alone is nullable here; SamplesTaken and BatteryLeft are 0 when unset.
        /// </summary>
        public int? Capacity { get; set; }
        public int SamplesTaken { get; set; }
        public int BatteryLeft { get; set; }
        public string Status { get; set; }
        public DateTime DateTimeLastUpdate { get; set; }
        public DateTime DateTimeLastDataDownload { get; set; }
    }

    public class Project
    {
        public int Id { get; set; }
        /// <summary>A <c>DiverOffice.BL.ProjectTimeType</c> value.</summary>
        public int ProjectTimeType { get; set; }
        public string ProjectFolder { get; set; }
        public bool ExportOnDownload { get; set; }
        public string DiverHubUid { get; set; }
    }

    /// <summary>
    /// The application's units (export names as 005 spells them), serial speed and chart settings.
    /// </summary>
    public class AppSettings
    {
        public int LengthUnitId { get; set; }
        public string LengthUnitExportName { get; set; }
        public int PressureUnitId { get; set; }
        public string PressureUnitExportName { get; set; }
        public string TemperatureUnitExportName { get; set; }
        public string ConductivityUnitExportName { get; set; }
        /// <summary>A <c>DiverOffice.BL.Baudrate</c> value.</summary>
        public int BaudRate { get; set; }
        /// <summary>
        /// Starts as an empty list, so settings can be added without a null check, but the public
        /// setter can still replace it with null.
        /// </summary>
        public List<ParameterPlotSettings> ParametersPlotSettings { get; set; } = new List<ParameterPlotSettings>();
    }

    public class ParameterPlotSettings
    {
        public int ParameterTypeId { get; set; }
        public int AxisId { get; set; }
        public int ChartTypeId { get; set; }
        public double? ChartMax { get; set; }
        public double? ChartMin { get; set; }
        public int ChartSeriesColor { get; set; }
        public bool ChartAxisAutoscale { get; set; }
        public bool ChartAxisInverted { get; set; }
    }

    /// <summary>
    /// A downloaded data series; DataLength counts the values of all parameters together.
    /// </summary>
    public class DataSeries
    {
        public int LocationId { get; set; }
        public int LoggerId { get; set; }
        public bool FieldWorkIsDone { get; set; }
        public DateTime TimeFirstSampleLastDownload { get; set; }
        /// <summary>
        /// Nothing here computes this value; for two parameters of 100 points each it would be 200.
        /// </summary>
        public int DataLength { get; set; }
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();
    }

    public class Parameter
    {
        /// <summary>A <c>DiverOffice.BL.ParameterType</c> value.</summary>
        public int ParameterTypeId { get; set; }
        public string ParameterUnit { get; set; }
        public int AxisId { get; set; }
        public int ChartTypeId { get; set; }
        /// <summary>
        /// These are float? while ParameterPlotSettings uses double?, so copying from there needs
        /// an explicit, narrowing cast.
        /// </summary>
        public float? ChartMaxValue { get; set; }
        public float? ChartMinValue { get; set; }
        public int ChartSeriesColor { get; set; }
        public bool ChartAxisAutoscale { get; set; }
        public bool ChartAxisInverted { get; set; }
        public List<DataPoint> DataPoints { get; set; } = new List<DataPoint>();
    }

    public class DataPoint
    {
        /// <summary>
        /// MonSerializationService leaves a point with no time out of the MON export.
        /// </summary>
        public DateTime? ParameterTime { get; set; }
        public double? ParameterValue { get; set; }
    }

    /// <summary>
    /// A data series as the graph shows it; the sample rate unit is D, H, M, S or T (tenths).
    /// </summary>
    public class DataSeriesGraph
    {
        public double SampleRateValue { get; set; }
        public string SampleRateUnit { get; set; }
        /// <summary>
        /// These are non-nullable, so an unset start or end is DateTime.MinValue.
        /// </summary>
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public List<ParameterGraph> Parameters { get; set; } = new List<ParameterGraph>();
    }

    public class ParameterGraph
    {
        public int ParameterTypeId { get; set; }
        public string ParameterUnit { get; set; }
        public List<DataPointGraph> DataPoints { get; set; } = new List<DataPointGraph>();
    }

    public class DataPointGraph
    {
        /// <summary>
        /// Same shape as DataPoint but a separate type, so moving points between the two means
        /// copying each field.
        /// </summary>
        public DateTime? ParameterTime { get; set; }
        public double? ParameterValue { get; set; }
    }
}
