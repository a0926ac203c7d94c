/*
 * Holds a fixed number of ParameterActualValue readings and turns them into a four-column
 * DataTable of parameter name, value, unit and time for display. The constructor sizes the array
 * and builds the table's columns once. Callers fill the slots through the indexer, and each read
 * of DTActualData rebuilds the rows from the current slots, so every slot below Count must be set
 * before that read. Enumeration yields the same slots in index order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class ActualValueCollection : System.Collections.IEnumerable
    {
        private DataTable dtActualData;
        /// <summary>
        /// Slots are filled through the indexer, and the array length equals count.
        /// </summary>
        private ParameterActualValue[] actualValues;
        private int count = -1;

        public ActualValueCollection(int nSize)
        {
            if (nSize <= 0)
            {
                count = 0;
            }
            count = nSize;
            actualValues = new ParameterActualValue[nSize];
                dtActualData = new DataTable();
                dtActualData.Columns.Add("parameter", typeof(String));
                dtActualData.Columns.Add("value", typeof(Decimal));
                dtActualData.Columns.Add("unit", typeof(String));
                dtActualData.Columns.Add("dateandtime", typeof(DateTime));
        }

        public DataTable DTActualData
        {
            get
            {
                // Clearing first gives one row per reading on every read instead of piling up
                // rows; the same DataTable instance is returned each time.
                dtActualData.Clear();
                for (int i = 0; i < count; i++)
                {
                    DataRow dr;
                    // Parameter types not matched below keep the unknown-parameter format. Raw and
                    // compensated pressure take their digit format from the export unit and the
                    // value, conductivity from the value, and temperature uses a fixed format.
                    string formatOfDigits = Utility.NumberOfDigitsForUnknownParameter;
                    dr = dtActualData.NewRow();
                    dr[0] = LoggerParameter.GetParameterGuiName(actualValues[i].Parameter, actualValues[i].ParameterType);
                    if (actualValues[i].ParameterType == ParameterType.DiverPressure || actualValues[i].ParameterType == ParameterType.CompensatedPressure)
                    {
                        formatOfDigits = Utility.GetNumberOfDigitsForPressure(actualValues[i].ParameterValueUnit.ExportUnit, actualValues[i].ParameterValueUnit.Value);
                    }
                    else if (actualValues[i].ParameterType == ParameterType.Temperature)
                    {
                        formatOfDigits = Utility.NumberOfDigitsForTemperature;
                    }
                    else if (actualValues[i].ParameterType == ParameterType.Conductivity)
                    {
                        formatOfDigits = Utility.GetNumberOfDigitsForConductivity(actualValues[i].ParameterValueUnit.Value);
                    }
                    // Rounding goes through a string: the value is printed with the chosen format
                    // and parsed back, so the stored decimal keeps only those digits. Both steps
                    // use the current culture.
                    dr[1] = Convert.ToDecimal(actualValues[i].ParameterValueUnit.Value.ToString(formatOfDigits));
                    dr[2] = actualValues[i].ParameterValueUnit.GuiUnit;
                    dr[3] = actualValues[i].MeasurementDateTime;
                    dtActualData.Rows.Add(dr);
                }
                return dtActualData;
            }
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        #region IEnumerable.GetEnumerator 
        public System.Collections.IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
                yield return actualValues[i];
        }
        #endregion

        public ParameterActualValue this[int nIndex]
        {
            get
            {
                // An index at or past count reads as null, and a write there is ignored.
                if (nIndex < count)
                {
                    return actualValues[nIndex];
                }
                return null;
            }
            set
            {
                if (nIndex < count)
                {
                    actualValues[nIndex] = value;
                }
            }
        }

        public ValueUnit ActualValueAbsolutePressureInApplicationUnit
        {
            get
            {
                // Only slot 0 is read, whatever its parameter type; the property's name treats
                // that slot as the absolute pressure.
                return actualValues[0].ParameterValueUnit;
            }
        }
    }
}
