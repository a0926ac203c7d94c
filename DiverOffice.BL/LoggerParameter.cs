/*
 * Holds one measured quantity of a logger and how it is charted: its identifier, type, names,
 * reference and range with units, chart axis and limits, colour, and the list of recorded values.
 * Every constructor funnels into one private initializer. That initializer derives the display
 * name and the name used in MON files from the parameter type, and fills in a default colour when
 * none is given. Reference and range are stored in their original unit. The GUI properties convert
 * them on each read through UnitConvertWrapper, and chart limits left unset fall back to those
 * converted values.
 */
using System;
using System.IO.Ports;

namespace DiverOffice.BL
{
    public class LoggerParameter
    {
        private int m_parameterID;
        private string m_parameterName;
        private string m_parameterGuiName;
        private string m_parameterNameForMONfiles;
        private ParameterType m_parameterType;
        private ValueUnit m_reference;
        private ValueUnit m_GUIreference;
        private ValueUnit m_range;
        private ValueUnit m_GUIRange;
        private ValueUnit m_chartMinValue;
        private ValueUnit m_chartMaxValue;
        private ChartAxis m_chartAxisID;
        private ChartType m_chartTypeID;
        private bool m_axisInverted;
        private bool m_axisAutoscale;
        private int m_chart_series_color;
        private LoggerRecordCollection m_records;

        /// <summary>
        /// -1 marks a parameter without a real identifier; HasValidParameterID also treats 0 and
        /// any negative value as invalid.
        /// </summary>
        const int INVALIDPARAMETERID = -1;

        private ValueUnit m_alarmLow;
        private ValueUnit m_HysteresisLow;
        private ValueUnit m_HysteresisHigh;
        private ValueUnit m_alarmHigh;

        public static int InvalidParameterID
        {
            get { return INVALIDPARAMETERID; }
        }

        private void CreateLoggerParameter(int parameterID, string parameterName, ParameterType parameterType,
              double reference, double range, string unit, ChartAxis chartAxisID, ChartType chartTypeID, double maxValue, double minValue, bool inverted, bool autoscale, int color,
            BarometricCompensationMethod barometricCompensationMethod = BarometricCompensationMethod.Unknown)
        {
            // Field order matters because later steps read earlier ones: GetParameterNameToMONFile
            // starts from ParameterName, and the default colour depends on ParameterType, so both
            // are set before those calls.
            m_parameterID = parameterID; 
            m_parameterType = parameterType;
            m_parameterName = parameterName.Trim();
            m_parameterGuiName = GetParameterGuiName(parameterName, parameterType);
            m_parameterNameForMONfiles = GetParameterNameToMONFile(parameterType, barometricCompensationMethod); 
            m_reference = new ValueUnit(reference, unit.Trim());
            m_range = new ValueUnit(range, unit.Trim());
            m_chartAxisID = chartAxisID;
            m_chartTypeID = chartTypeID;
            m_axisAutoscale = autoscale;
            m_axisInverted = inverted;
            // A colour of 0 means none was chosen and is replaced by the default for the type.
            if (color == 0)
            {
                m_chart_series_color = GetParameterDefaultColor();
            }
            else
            {
                m_chart_series_color = color;
            }
            m_records = new LoggerRecordCollection();

            // double.MaxValue and double.MinValue act as no-limit markers. With them the chart
            // limit stays null, and the ChartMinValue and ChartMaxValue getters then fall back to
            // reference and range.
            if (maxValue != double.MaxValue)
                m_chartMaxValue = new ValueUnit(maxValue, unit.Trim());
            if (minValue != double.MinValue)
                m_chartMinValue = new ValueUnit(minValue, unit.Trim());
        }

        public LoggerParameter(string parameterName, ParameterType parameterType, string reference, string range, string theUnit)
        {
            FileContentErrorException invalidFileContentException = new FileContentErrorException();
            double dblReference;
            try
            {
                // Text that is not a number, or a null argument, lands in the catch. An unreadable
                // reference becomes -1 and an unreadable range becomes 0, so construction still
                // completes.
                dblReference = Convert.ToDouble(reference.Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            }
            catch
            {
                dblReference = -1;
            }
            double dblRange;
            try
            {
                dblRange = Convert.ToDouble(range.Trim(), CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
            }
            catch
            {
                dblRange = 0;
            }

            // These constructors pass 0 for both chart limits, which are not the no-limit markers,
            // so both limits are stored as 0 in the given unit.
            CreateLoggerParameter(-1, parameterName, parameterType, dblReference, dblRange, theUnit, ChartAxis.Left, ChartType.Line, 0, 0, false, true, GetParameterDefaultColor(), BarometricCompensationMethod.Unknown);
        }

        public LoggerParameter(string parameterName, ParameterType parameterType, double reference, double range, string theUnit)
        {
            CreateLoggerParameter(-1, parameterName, parameterType, reference, range, theUnit, ChartAxis.Left, ChartType.Line, 0, 0, false, true, GetParameterDefaultColor());
        }

        /// <summary>
        /// The colour depends only on the current ParameterType; types not listed get 0.
        /// </summary>
        private int GetParameterDefaultColor()
        {
            switch (this.ParameterType)
            {
                case ParameterType.DiverPressure:
                    return -16776961;
                case ParameterType.Temperature:
                    return -16744448;
                case ParameterType.Conductivity:
                    return -65536;
                case ParameterType.CompensatedPressure:
                    return -23296;
                case ParameterType.Flowman:
                    return -256;
                default:
                    return 0;
            }
        }

        public LoggerParameter(int parameterID, string parameterName, ParameterType parameterType,
              double reference, double range, string theUnit, ChartAxis chartAxisID, ChartType chartTypeID, double maxValue, double minValue, bool inverted, bool autoscale, int color,
            BarometricCompensationMethod barometricCompensationMethod)
        {
            CreateLoggerParameter(parameterID, parameterName, parameterType, reference, range, theUnit, chartAxisID, chartTypeID, maxValue, minValue, inverted, autoscale, color,
                barometricCompensationMethod);
        }

        public LoggerParameter(LoggerParameter loggerParameter)
        {
            // A null source leaves every field at its default, including a null record list.
            if (loggerParameter == null)
                return;
            // Reference, range and chart limits all take the source's reference GuiUnit, and the
            // markers turn unset source limits back into null limits here.
            CreateLoggerParameter(loggerParameter.m_parameterID, loggerParameter.m_parameterName, loggerParameter.m_parameterType,
                                 loggerParameter.m_reference.Value, loggerParameter.m_range.Value, loggerParameter.m_reference.GuiUnit, loggerParameter.m_chartAxisID, loggerParameter.m_chartTypeID,
                                loggerParameter.m_chartMaxValue != null ? loggerParameter.m_chartMaxValue.Value : double.MaxValue,
                                loggerParameter.m_chartMinValue != null ? loggerParameter.m_chartMinValue.Value : double.MinValue,
                                loggerParameter.m_axisInverted, loggerParameter.m_axisAutoscale, loggerParameter.m_chart_series_color, BarometricCompensationMethod.Unknown);
            // The initializer recomputed the MON name with an Unknown compensation method, so the
            // source's name is copied back over it.
            m_parameterNameForMONfiles = loggerParameter.m_parameterNameForMONfiles;
            // Each record is rebuilt with new LoggerRecord(...), so the copy and the source hold
            // different record objects.
            foreach (LoggerRecord loggerRecord in loggerParameter.Records)
            {
                m_records.Add(new LoggerRecord(loggerRecord));
            }
        }

        public static string GetParameterGuiName(string defaultParameterName, ParameterType parameterType)
        {
            // Known types get a fixed localized label. For conductivity, a name starting with "1"
            // gives "1:" plus the conductivity label, and one starting with "2" gives "2:" plus
            // the specific-conductivity label. Other conductivity names come back untrimmed, while
            // unlisted types return the trimmed name.
            string parameterGuiName = defaultParameterName.Trim();
            switch (parameterType)
            {
                case ParameterType.DiverPressure:
                    parameterGuiName = AppStrings.appParameterPressureName;
                    break;
                case ParameterType.CompensatedPressure:
                    parameterGuiName = AppStrings.appParameterWaterHeadName;
                    break;
                case ParameterType.Temperature:
                    parameterGuiName = AppStrings.appParameterTemperatureName;
                    break;
                case ParameterType.Conductivity:
                    if (defaultParameterName.StartsWith("1"))
                    {//appParameterConductivityName= Conductivity
                        parameterGuiName = "1:" + AppStrings.appParameterConductivityName;
                    }
                    else if (defaultParameterName.StartsWith("2"))
                    {//appParameterSpecificConductivityName = Specific Conductivity
                        parameterGuiName = "2:" + AppStrings.appParameterSpecificConductivityName;
                    }
                    else
                    {
                        parameterGuiName = defaultParameterName;
                    }
                    break;
                case ParameterType.Flowman:
                    parameterGuiName = AppStrings.appParameterFlowName;
                    break;
            }
            return parameterGuiName;
        }

        string GetParameterNameToMONFile(ParameterType parameterType, BarometricCompensationMethod barometricCompensationMethod = BarometricCompensationMethod.Unknown)
        {
            // Starts from the stored parameter name, so m_parameterName must already be set;
            // conductivity names without a "1" or "2" prefix and unlisted types keep that name.
            string parameterNameForMONfile = this.ParameterName;
            switch (parameterType)
            {
                case ParameterType.DiverPressure:
                    parameterNameForMONfile = "PRESSURE";
                    break;
                case ParameterType.CompensatedPressure:
                    // Compensated pressure takes its name from the compensation method, which is
                    // Unknown unless the full constructor supplied one.
                    parameterNameForMONfile = BarometricCompensationHelper.GetParameterGuiName(barometricCompensationMethod);
                    break;
                case ParameterType.Temperature:
                    parameterNameForMONfile = "TEMPERATURE";
                    break;
                case ParameterType.Conductivity:
                    if (parameterNameForMONfile.StartsWith("1"))
                    {
                        parameterNameForMONfile = "1: CONDUCTIVITY";
                    }
                    else if (parameterNameForMONfile.StartsWith("2"))
                    {
                        parameterNameForMONfile = "2: SPEC.COND.";
                    }
                    break;
                case ParameterType.Flowman:
                    parameterNameForMONfile = "FLOW";
                    break;
            }
            return parameterNameForMONfile;
        }

        public bool HasValidParameterID
        {
            get { return m_parameterID > 0; }
        }

        public LoggerRecordCollection Records
        {
            get { return m_records; }
        }

        public int ParameterID
        {
            set { m_parameterID = value; }
            get { return m_parameterID; }
        }

        public string ParameterName
        {
            get { return m_parameterName; }
        }

        public string ParameterGUIName
        {
            get { return m_parameterGuiName; }
        }

        public string ParameterNameForMONFiles
        {
            get { return m_parameterNameForMONfiles; }
        }

        public ParameterType ParameterType
        {
            set { m_parameterType = value; }
            get { return m_parameterType; }
        }

        public ValueUnit ChartMinValue
        {
            get
            {
                // When no minimum is stored, the reference in the application unit is cached in
                // the field and returned as is. A stored value is instead passed through the unit
                // conversion on each read.
                if (m_chartMinValue == null)
                    m_chartMinValue = ReferenceOnGUIUnit;
                else
                    return UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_chartMinValue, ParameterType);
                return m_chartMinValue;
            }
            set { m_chartMinValue = value; }
        }

        public ValueUnit ChartMaxValue
        {
            get
            {
                // The default maximum is the converted range span from RangeOnGUIUnit, not
                // reference plus range.
                if (m_chartMaxValue == null)
                    m_chartMaxValue = RangeOnGUIUnit;
                else
                    return UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_chartMaxValue, ParameterType);
                return m_chartMaxValue;
            }
            set { m_chartMaxValue = value; }
        }

        /// <summary>
        /// The raw accessors return the stored limits without conversion or defaulting, so they may
        /// be null.
        /// </summary>
        public ValueUnit ChartMaxValueRaw
        {
            get
            {
                return m_chartMaxValue;
            }
        }

        public ValueUnit ChartMinValueRaw
        {
            get
            {
                return m_chartMinValue;
            }
        }

        public ValueUnit OriginalReference
        {
            set { m_reference = value; }
            get { return m_reference; }
        }

        public ValueUnit ReferenceOnGUIUnit
        {
            get
            {
                // Reconverted on every read, so a changed OriginalReference or ParameterType is
                // picked up; the field only keeps the last result.
                m_GUIreference = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(OriginalReference, ParameterType);
                return m_GUIreference;
            }
        }

        public ValueUnit OriginalRange
        {
            set { m_range = value; }
            get { return m_range; }
        }

        public ValueUnit OriginalRangeMaxValue
        {
            get
            {
                // The upper end of the measuring span in the original unit: reference 10 and range
                // 100 give 110 in the range's units. Returns null if either part is missing.
                if (OriginalRange == null || OriginalReference == null)
                {
                    return null;
                }
                return new ValueUnit(OriginalRange.Value + OriginalReference.Value, OriginalRange.ExportUnit, OriginalRange.GuiUnit);
            }
        }

        public ValueUnit RangeMaxValueOnGUIUnit
        {
            get
            {
                return UnitConvertWrapper.ConvertValueUnitToApplicationUnit(OriginalRangeMaxValue, ParameterType);
            }
        }

        public ValueUnit RangeOnGUIUnit
        {
            get
            {
                // Both end points are converted and then subtracted, instead of converting the
                // range itself, so a conversion with an offset does not shift the span. A
                // conversion of x to 2x+5 turns 110 and 10 into 225 and 25, a span of 200, whereas
                // converting 100 directly would give 205.
                double rngValue = RangeMaxValueOnGUIUnit.Value - ReferenceOnGUIUnit.Value;
                m_GUIRange = new ValueUnit(rngValue, RangeMaxValueOnGUIUnit.ExportUnit, RangeMaxValueOnGUIUnit.GuiUnit);
                return m_GUIRange;
            }
        }

        public ChartAxis ChartAxisID
        {
            set { m_chartAxisID = value; }
            get { return m_chartAxisID; }
        }

        public ChartType ChartTypeID
        {
            set { m_chartTypeID = value; }
            get { return m_chartTypeID; }
        }

        public bool AxisInverted
        {
            set { m_axisInverted = value; }
            get { return m_axisInverted; }
        }

        public bool AxisAutoscale
        {
            set { m_axisAutoscale = value; }
            get { return m_axisAutoscale; }
        }

        public int ChartSeriesColor
        {
            set { m_chart_series_color = value; }
            get { return m_chart_series_color; }
        }
    }
}
