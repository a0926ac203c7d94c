/*
 * Keeps a logger's parameters in a SortedList keyed by parameter ID, so enumeration runs in
 * ascending ID order and no two parameters may share an ID. Parameters come from an array, from a
 * DataTable of stored settings or from a copy of another collection, and each path goes through
 * Add. Lookups by ParameterType scan the values in ID order. The Has checks, removal by type and
 * replacement of the compensated-pressure parameter are built on those scans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.IO.Ports;
using System.Data;

namespace DiverOffice.BL
{
    public class LoggerParameterCollection
    {
        SortedList<int, LoggerParameter> m_loggerParameters;

        public LoggerParameterCollection()
        {
            m_loggerParameters = new SortedList<int, LoggerParameter>();
        }

        public LoggerParameterCollection(LoggerParameter[] parameters)
        {
            m_loggerParameters = new SortedList<int, LoggerParameter>();
            for (int i = 0; i < parameters.Length; i++)
            {
                Add(parameters[i]);
            }
        }

        public LoggerParameterCollection(DataTable dtLoggerParameters, BarometricCompensationMethod barometricCompensationMethod)
        {
            m_loggerParameters = new SortedList<int, LoggerParameter>();

            if (dtLoggerParameters != null)
            {
                // Rows are read through a view sorted by parameter_id. The columns are unboxed
                // with exact casts, so each must hold the int, string, decimal, double or bool
                // type used here, or an InvalidCastException follows.
                DataView dv = new DataView(dtLoggerParameters);
                dv.Sort = "parameter_id";
                for (int i = 0; i < dtLoggerParameters.Rows.Count; i++)
                {
                    double chartMin = double.MinValue;
                    double chartMax = double.MaxValue;
                    // A null chart limit keeps the double.MinValue or double.MaxValue marker,
                    // which LoggerParameter reads as no limit.
                    if (dv[i].Row["chart_max_value"] != System.DBNull.Value)
                        chartMax = (double)dv[i].Row["chart_max_value"];
                    if (dv[i].Row["chart_min_value"] != System.DBNull.Value)
                        chartMin = (double)dv[i].Row["chart_min_value"];
                    LoggerParameter tmpParam = new LoggerParameter((int)dv[i].Row["parameter_id"],
                                            dv[i].Row["parameter_name"].ToString(),
                                            (ParameterType)((int)dv[i].Row["parameter_type_id"]),
                                            Convert.ToDouble((decimal)dv[i].Row["reference"]), Convert.ToDouble((decimal)dv[i].Row["range"]), 
                                            (string)dv[i].Row["parameter_unit"],
                                            (ChartAxis)((int)dv[i].Row["axis_id"]), (ChartType)((int)dv[i].Row["chart_type_id"]),
                                            chartMax, chartMin, // decimal is better approximation of double values than double. So convert decimal to double
                                            (bool)dv[i].Row["chart_axis_inverted"], (bool)dv[i].Row["chart_axis_autoscale"],
                                            (int)dv[i].Row["chart_series_color"],
                                            barometricCompensationMethod);
                    Add(tmpParam);
                }
            }
        }
        public LoggerParameterCollection(LoggerParameterCollection loggerParameterCollection)
        {
            // With a null source the list is never created, so any later call on this collection
            // throws NullReferenceException.
            if (loggerParameterCollection == null)
                return;
            m_loggerParameters = new SortedList<int, LoggerParameter>();
            // Each parameter is copied together with its records, so the two collections share no
            // parameter objects.
            foreach (LoggerParameter loggerParameter in loggerParameterCollection)
            {
                Add(new LoggerParameter(loggerParameter));
            }
        }

        public LoggerParameter this[int parameterID]
        {
            get
            {
                // Looks up by ID, not by position; a missing ID throws KeyNotFoundException.
                return m_loggerParameters[parameterID];
            }
        }

        public LoggerParameter this[ParameterType parameterType]
        {
            get
            {
                // Scans all entries and keeps the last match, which is the highest ID of that
                // type, or returns null when there is none. GetParameterByType and
                // GetParameterIdByType return the first match instead.
                LoggerParameter param = null;
                foreach (int key in m_loggerParameters.Keys)
                {
                    if (m_loggerParameters[key].ParameterType == parameterType)
                        param = m_loggerParameters[key];
                }
                return param;
            }
        }

        public int Count
        {
            get { return m_loggerParameters.Count; }
        }

        /// <summary>
        /// A public GetEnumerator is enough for foreach over this class, and the copy constructor
        /// relies on that.
        /// </summary>
        public IEnumerator<LoggerParameter> GetEnumerator()
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                yield return param;
            }
        }

        public int GetParameterIdByType(ParameterType parameterType)
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                if (param.ParameterType == parameterType)
                    return param.ParameterID;
            }
            return LoggerParameter.InvalidParameterID;
        }

        public LoggerParameter GetParameterByType(ParameterType parameterType)
        {
            return m_loggerParameters.Values.FirstOrDefault(loggerParameter => loggerParameter.ParameterType == parameterType);
        }

        public LoggerParameter GetFirstParameter()
        {
            // Returns the parameter with the lowest ID; an empty collection throws
            // ArgumentOutOfRangeException.
            return m_loggerParameters.Values[0];
        }

        public void AddCompensatedParameterIfNotExistOtherwiseReplaceIt(LoggerParameter parameter)
        {
            // Only the first compensated-pressure parameter by ID is removed before the new one is
            // added; Add still throws if the new ID belongs to a remaining parameter.
            var xExistingLoggerParameter = GetParameterIdByType(ParameterType.CompensatedPressure);
            if (xExistingLoggerParameter != LoggerParameter.InvalidParameterID)
            {
                this.Remove(xExistingLoggerParameter);
            }
            this.Add(parameter);
        }

        public bool HasCompensatedPressureParameter()
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                if (param.ParameterType == ParameterType.CompensatedPressure)
                    return true;
            }
            return false;
        }

        public bool HasPressureParameter()
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                if (param.ParameterType == ParameterType.DiverPressure)
                    return true;
            }
            return false;
        }

        public bool HasConductivityParameter()
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                if (param.ParameterType == ParameterType.Conductivity)
                    return true;
            }
            return false;
        }

        public bool HasFlowManParameter()
        {
            foreach (LoggerParameter param in m_loggerParameters.Values)
            {
                if (param.ParameterType == ParameterType.Flowman)
                    return true;
            }
            return false;
        }

        public void Add(LoggerParameter loggerParameter)
        {
            // SortedList.Add throws ArgumentException on a repeated ID, so two parameters built
            // with the default ID -1 cannot both be added.
            m_loggerParameters.Add(loggerParameter.ParameterID, loggerParameter);
        }

        public bool Remove(int parameterID)
        {
            return m_loggerParameters.Remove(parameterID);
        }

        public bool Remove(ParameterType parameterType)
        {
            // Removes only the first parameter of that type, and returns false when there is none.
            int paramID = GetParameterIdByType(parameterType);
            if (paramID == LoggerParameter.InvalidParameterID)
                return false;
            return Remove(paramID);
        }

        public void Clear()
        {
            m_loggerParameters.Clear();
        }

        public int GetInvalidParameterId()
        {
            return LoggerParameter.InvalidParameterID;
        }
    }
}
