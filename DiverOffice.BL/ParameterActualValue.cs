/*
 * Holds one current reading: a parameter label, a value with its unit, the measurement time and
 * the parameter type. The first two constructors leave the type Unknown. The third first passes
 * the unit through LoggerController to get the valid unit for that parameter type, then stores it.
 */
using System;

namespace DiverOffice.BL
{
    public class ParameterActualValue
    {
        private String parameter;
        private ValueUnit valueUnit;
        private DateTime measurementDateTime;
        private ParameterType parameterType;
        
        /// <summary>
        /// Defaults are an empty label, value 0 with an empty unit, the current local time and the
        /// Unknown type.
        /// </summary>
        public ParameterActualValue()
        {
            parameter = "";
            valueUnit = new ValueUnit(0, "");
            measurementDateTime = System.DateTime.Now;
            parameterType = ParameterType.Unknown;
        }

        public ParameterActualValue(String strParameter, double nValue, String strUnit, DateTime dtmeasurementDateTime)
        {
            parameter = strParameter;
            // Surrounding spaces are trimmed from the unit, and a null unit throws a
            // NullReferenceException here.
            valueUnit = new ValueUnit(nValue, strUnit.Trim());
            measurementDateTime = dtmeasurementDateTime;
            parameterType = ParameterType.Unknown;
        }
  
        public ParameterActualValue(String strParameter, double nValue, String strUnit, 
            DateTime dtmeasurementDateTime, ParameterType paramType)
        {
            // The unit is replaced before trimming, so the trim applies to the unit
            // LoggerController returns, not the one passed in.
            strUnit = LoggerController.GetInstance().GetValidRangeUnitForActualData(strUnit,paramType);
            parameter = strParameter;
            valueUnit = new ValueUnit(nValue, strUnit.Trim());
            measurementDateTime = dtmeasurementDateTime;
            parameterType = paramType;
        }

        public String Parameter
        {
            get
            {
                return parameter;
            }
            set
            {
                parameter = value;
            }
        }

        /// <summary>
        /// ActualValueCollection.DTActualData picks its digit format from this type, so a reading
        /// with type Unknown gets the default format.
        /// </summary>
        public ParameterType ParameterType
        {
            get
            {
                return parameterType;
            }
            set
            {
                parameterType = value;
            }
        }
         
        public ValueUnit ParameterValueUnit
        {
            get { return valueUnit; }
            set { valueUnit = value; }
        }

        public DateTime MeasurementDateTime
        {
            get { return measurementDateTime; }
            set { measurementDateTime = value; }
        }
    }
}
