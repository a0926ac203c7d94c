/*
 * Wraps a table of vertical reference datums, adds a display-name column filled from each row's
 * resource key, and looks datums up by id. It takes ownership of the table: the constructor alters
 * it and Dispose disposes it. The display and value member properties name the columns used for
 * binding.
 */
namespace DiverOffice.BL
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class VerticalReferenceDatumCollection : IDisposable
    {
        private DataTable m_AllDatum;
        private const string DISPLAYNAME = "gui_name";
        private const string RESOURCENAME = "resource_name";
        private const string ID = "vertical_reference_datum_id";

        public VerticalReferenceDatumCollection(DataTable allDatum)
        {
            this.m_AllDatum = allDatum;
            // Adding the column throws if the table already has a column of that name, so a table
            // can be wrapped only once.
            this.m_AllDatum.Columns.Add("gui_name", typeof(string));
            foreach (DataRow row in this.m_AllDatum.Rows)
            {
                // Looks up each row's resource key in AppStrings; the key column must hold a
                // string, or the cast throws.
                row["gui_name"] = AppStrings.ResourceManager.GetString((string) row["resource_name"]);
            }
            // Accepting changes marks the filled rows unchanged, so the added names do not show as
            // edits.
            this.m_AllDatum.AcceptChanges();
        }

        public void Dispose()
        {
            if (this.m_AllDatum != null)
            {
                this.m_AllDatum.Dispose();
                this.m_AllDatum = null;
            }
        }

        public DataTable AllDatum
        {
            get
            {
                return this.m_AllDatum;
            }
        }

        public string DisplayMemberInDataTable
        {
            get
            {
                return "gui_name";
            }
        }

        public string ValueMemberInDataTable
        {
            get
            {
                return "vertical_reference_datum_id";
            }
        }

        public VerticalReferenceDatum this[int id]
        {
            get
            {
                // Scans the rows linearly by id; each hit builds a new datum, and a missing id
                // gives null.
                foreach (DataRow row in this.m_AllDatum.Rows)
                {
                    if (id == ((int) row["vertical_reference_datum_id"]))
                    {
                        return new VerticalReferenceDatum((int) row["vertical_reference_datum_id"], (string) row["resource_name"], row["gui_name"] as string);
                    }
                }
                return null;
            }
        }
    }
}
