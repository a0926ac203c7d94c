/*
 * Wraps a table of units from one category and adds a gui_name column filled with localized text
 * looked up by each row's resource_name. It exposes the table plus the column names that a list
 * control binds to for display and value. Lookups by unit ID or export name scan the rows and
 * build a new ApplicationUnit from the first match, or return null.
 */
using System;
using System.Text;
using System.Data;
using Telnetia.Ms.Units.UnitConverter;

namespace DiverOffice.BL
{
    public class ApplicationUnitCollectionInOneCategory:IDisposable
    {
        private DataTable allUnitsInOneCategory;
        private const string DISPLAYNAME = "gui_name";
        private const string EXPORTNAME = "export_name";
        private const string RESOURCENAME = "resource_name";
        private const string UNITID = "unit_id";

        /// <summary>
        /// Disposes the wrapped table, which is the caller's own table, so the caller must not use
        /// it afterwards; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (allUnitsInOneCategory != null)
            {
                allUnitsInOneCategory.Dispose();
                allUnitsInOneCategory = null;
            }
        }

        public ApplicationUnitCollectionInOneCategory(DataTable dtApplicationUnitInOneCategory)
        {
            // The caller's table is used, not copied, and it gains the gui_name column. Passing
            // the same table to a second instance makes Columns.Add throw because the column
            // already exists.
            allUnitsInOneCategory = dtApplicationUnitInOneCategory;
            allUnitsInOneCategory.Columns.Add(DISPLAYNAME, typeof(String));
            foreach (DataRow row in allUnitsInOneCategory.Rows)
            {
                row[DISPLAYNAME] = AppStrings.ResourceManager.GetString((String)row[RESOURCENAME]);
            }
            // Marks the filled display names as unchanged, so the table shows no pending
            // modifications to later change tracking.
            allUnitsInOneCategory.AcceptChanges();
        }

        public DataTable AllUnits
        {
            get
            {
                return allUnitsInOneCategory;
            }
        }

        public String DisplayMemberInDataTable
        {
            get
            {
                return DISPLAYNAME;
            }
        }

        public String ValueMemberInDataTable 
        { 
            get
            {
                return UNITID;
            }
        }

        public ApplicationUnit GetApplicationUnit(int nUnitID)
        {
            foreach (DataRow dr in allUnitsInOneCategory.Rows)
            {
                if (nUnitID == (int)dr[UNITID])
                {
                    // gui_name is read with "as", so a DBNull display name becomes null. The other
                    // three columns are cast and must hold values.
                    return new ApplicationUnit((int)dr[UNITID], (String)dr[RESOURCENAME], (String)dr[EXPORTNAME], dr[DISPLAYNAME] as String);
                }
            }
            return null;
        }

        public ApplicationUnit GetApplicationUnit(String unitName)
        {
            foreach (DataRow dr in allUnitsInOneCategory.Rows)
            {
                // Matches the export name exactly, with case counting; if names repeat, the first
                // matching row wins.
                if (unitName == (String)dr[EXPORTNAME])
                {
                    return new ApplicationUnit((int)dr[UNITID], (String)dr[RESOURCENAME], (String)dr[EXPORTNAME], dr[DISPLAYNAME] as String);
                }
            }
            return null;
        }
    }
}
