/*
 * Holds one manual measurement, filled by property setters or from a database row. MeasurementID
 * stays -1 until the measurement comes from storage, and that value makes the controller insert
 * rather than update. Date and Time are stored apart, and saving combines the date part of one
 * with the time part of the other.
 */
using System;


using System.Data;

namespace DiverOffice.BL
{
    public class ManualMeasurement
    {
        #region private fields
        private decimal m_measurementValue;
        private int m_locationID;
        /// <summary>
        /// -1 marks a measurement not yet stored.
        /// </summary>
        private int m_measurementID = -1;
        private DateTime m_measurementDate = DateTime.Now;
        private DateTime m_measurementTime = DateTime.Now;
        private string m_measurementGuiUnit = string.Empty;
        private string m_locationName = string.Empty;
        /// <summary>
        /// Each new instance asks the ApplicationUnitController singleton for the current length
        /// unit, so that controller must be reachable whenever one is constructed.
        /// </summary>
        private int m_lengthUnitId = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.UnitID;
        private bool m_approved;
        /// <summary>
        /// True until a row says otherwise.
        /// </summary>
        private bool m_is_default = true;

        #endregion private fields

        public ManualMeasurement() : base() {  }

        /// <summary>
        /// A null row leaves every default in place. The other columns must be present and
        /// convertible; use_to_reference is cast straight to bool, so a DBNull there throws
        /// InvalidCastException.
        /// </summary>
        public ManualMeasurement(DataRow dataRow) {  
            if (dataRow != null)
            {
                this.MeasurementID = Convert.ToInt32(dataRow["measurement_id"]);
                this.LengthUnitID = Convert.ToInt32(dataRow["length_unit_id"]);
                this.LocationID = Convert.ToInt32(dataRow["location_id"]);
                // The location name is read only when the query supplied that column.
                if (dataRow.Table.Columns.Contains("location"))
                {
                    this.LocationName = dataRow["location"].ToString();
                }
                // date_time fills both Date and Time.
                this.Date = Convert.ToDateTime(dataRow["date_time"]);
                this.Time = Convert.ToDateTime(dataRow["date_time"]);
                this.Value = Convert.ToDecimal(dataRow["measurement_value"]);
                this.IsDefault = (bool)dataRow["use_to_reference"];
                // An empty text, which is what DBNull gives, keeps the approval false.
                if (dataRow["approved"].ToString().Length > 0)
                {
                    this.m_approved = Convert.ToBoolean(dataRow["approved"]);
                }
            }
        }

        #region properties
        public bool IsDefault
        {
            get { return this.m_is_default; }
            set { this.m_is_default = value; }
        }

        public decimal Value
        {
            get { return this.m_measurementValue; }
            set { this.m_measurementValue = value; }
        }

        public DateTime Date
        {
            get { return this.m_measurementDate; }
            set { this.m_measurementDate = value; }
        }

        public DateTime Time
        {
            get { return this.m_measurementTime; }
            set { this.m_measurementTime = value; }
        }


        public string GuiUnit
        {
            get { return m_measurementGuiUnit; }
            set { m_measurementGuiUnit = value; }
        }

        public int LocationID
        {
            get { return m_locationID; }
            set { m_locationID = value; }
        }

        public string LocationName
        {
            get { return m_locationName; }
            set { m_locationName = value; }
        }

        public int MeasurementID
        {
            get { return m_measurementID; }
            set { m_measurementID = value; }
        }

        public int LengthUnitID
        {
            get
            {
                return this.m_lengthUnitId;
            }
            set
            {
                this.m_lengthUnitId = value;
            }
        }

        public bool Approved
        {
            get
            {
                return m_approved;
            }
            set
            {
                this.m_approved = value;
            }
        }
        #endregion properties
    }
}
