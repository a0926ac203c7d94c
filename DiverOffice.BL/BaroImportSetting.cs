/*
 * Resolves the pressure and temperature unit names chosen for a barometric import to the unit
 * value held in the application's unit tables. Both tables are read once, on first use of the
 * class, and shared by every instance; each getter scans its table and throws when no row matches.
 */
using System;
using System.Data;

namespace DiverOffice.BL
{
    public class BaroImportSetting
    {
        private static ApplicationUnitController m_applicationUnitController = ApplicationUnitController.GetInstance();
        static DataTable pressureTable = m_applicationUnitController.BarometricPressureUnits.AllUnits;
        static DataTable tempTable = m_applicationUnitController.TemperatureUnits.AllUnits;

        public string PressureType
        {
            get;
            set;
        }
        public string TemperatureType
        {
            get;
            set;
        }
        public string PressureValue
        {
            get
            {
                // A match on column 0 or column 2 is accepted, and either way column 2 is
                // returned.
                foreach (DataRow row in pressureTable.Rows)
                {
                    if (row[0].ToString() == this.PressureType || row[2].ToString() == this.PressureType)
                    {
                        return row[2].ToString();
                    }
                }

                throw new Exception(String.Format("Invalid pressure type '{0}' found.", this.PressureType));
            }
        }
        public string TemperatureValue
        {
            get
            {
                foreach (DataRow row in tempTable.Rows)
                {
                    // Unlike pressure, column 2 only has to contain the type as a substring, so
                    // the first row whose text includes it wins.
                    if (row[0].ToString() == this.TemperatureType || row[2].ToString().Contains(TemperatureType))
                    {
                        return row[2].ToString();
                    }
                }
                throw new Exception(String.Format("Invalid temperature type '{0}' found.", this.TemperatureType));
            }
        }
    }
}
