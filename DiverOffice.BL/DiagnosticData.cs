/*
 * Holds a start time for diagnostic data and declares two private helper types, a row and a row
 * collection. The collection keeps its items in an ArrayList, and its add and get methods work
 * with CalibrationHistoryRow objects.
 */
using System;

namespace DiverOffice.BL
{
    class DiagnosticData
    {
        public DateTime startTimeOfDiagnosticData;
        
        #region DiagnosticDataRow
        /// <summary>
        /// A pair of time stamp and value that is set only by the constructor and read through the
        /// properties.
        /// </summary>
        private class DiagnosticDataRow
        {
            private DateTime timeStamp;
            private double value;

            public DateTime TimeStamp
            {
                get { return this.timeStamp; }
            }

            public Double Value
            {                
                get { return this.value; }
            }

            public DiagnosticDataRow(DateTime dtTimeStamp, double dValue)
            {
                this.timeStamp = dtTimeStamp;
                this.value = dValue;
            }

        }
        #endregion
        #region DiagnosticDataRowCollection
        private class DiagnosticDataRowCollection
        {
            private System.Collections.ArrayList diagnosticDataRows;

            public DiagnosticDataRowCollection()
            {
                this.diagnosticDataRows = new System.Collections.ArrayList();
            }

            public void Reset()
            {
                this.diagnosticDataRows.Clear();
            }

            public int Count
            {
                get { return this.diagnosticDataRows.Count; }
            }
            /// <summary>
            /// Returns null for an index below 0 or at or past Count. Otherwise it casts the stored
            /// item to CalibrationHistoryRow.
            /// </summary>
            public CalibrationHistoryRow GetRowByID(int nRowID)
            {
                if (nRowID >= this.Count || nRowID < 0)
                    return null;
                else
                {
                    return (CalibrationHistoryRow)this.diagnosticDataRows[nRowID];
                }
            }

            public void AddRow(CalibrationHistoryRow calibrationRow)
            {
                this.diagnosticDataRows.Add(calibrationRow);
            }

        }
        #endregion

    }
}
