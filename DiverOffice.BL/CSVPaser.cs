/*
 * Reads a delimited text file into a DataTable by querying it as a table through the Jet OLE DB
 * text driver, and writes DataTables out as comma-separated text. Object sequences are first
 * turned into a DataTable: one column per public property of the first item's type, minus skipped
 * names, then one column per modifier, then one row per item. The string overloads write into a
 * StringWriter and return its text. Every export path ends in the DataTable overload of
 * WriteToStream, which calls WriteItem once per cell.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.IO;

namespace DiverOffice.BL
{
    /// <summary>
    /// Reads a delimited text file through the Jet OLE DB text driver and writes DataTables or
    /// object lists as comma-separated text.
    /// </summary>
    public class CSVPaser
    {
      #region CSV Import

        public static DataTable GetDataTable(string strFileName)
        {
            try
            {
                // The driver opens the folder as the data source and the file name as the table;
                // HDR=YES takes the first line as column names.
                OleDbConnection cn = new OleDbConnection("Provider=Microsoft.Jet.OleDb.4.0; " + "Data Source = "+ Path.GetDirectoryName(strFileName) + "; " + "Extended Properties = \"Text;HDR=YES;FMT=Delimited\"");
                cn.Open();

                // The file name is bracketed so that a dot in it, as in "data.csv", stays part of
                // the table name.
                string strQuery = "SELECT * FROM [" + Path.GetFileName(strFileName) + "]";
                OleDbDataAdapter ad = new OleDbDataAdapter(strQuery, cn);

                // Fill the DataTable.

                DataSet ds = new DataSet("CSV File");
                // Fill creates the DataSet's first table, which is the one returned below.
                ad.Fill(ds);
               cn.Close();
                
                // Return the appropriate DataTable.
                return (ds.Tables[0]);

            }

            catch (Exception ex)
            {
                // Bubble exception.
                throw ex;
            }

        }


      #endregion  // CSV Import

        #region CSV export

        /// <summary>
        /// Header and quoteall pass straight through to WriteToStream; the whole output is built in
        /// memory and returned as one string.
        /// </summary>
        public static string WriteToString(DataTable table, bool header, bool quoteall)
        {
            StringWriter stream = new StringWriter();
            WriteToStream(stream, table, header, quoteall);
            return stream.ToString();
        }

        /// <summary>
        /// A null or empty sequence gives a table with no columns, so the returned string is empty.
        /// </summary>
        public static string WriteToString(System.Collections.IEnumerable enumerable, string[] propertiesToSkip, bool header, bool quoteall, IList modifiers)
        {
            DataTable table = GetDataTableFromIEnumerable(enumerable, propertiesToSkip, modifiers);
            StringWriter stream = new StringWriter();
            WriteToStream(stream, table, header, quoteall);
            return stream.ToString();
        }

        /// <summary>
        /// The caller's writer is neither flushed nor closed here, so the caller keeps ownership of
        /// it.
        /// </summary>
        public static void WriteToStream(TextWriter stream, System.Collections.IEnumerable enumerable, string[] propertiesToSkip, bool header, bool quoteall, IList modifiers)
        {
            DataTable table = GetDataTableFromIEnumerable(enumerable, propertiesToSkip, modifiers);
            WriteToStream(stream, table, header, quoteall);

        }

        /// <summary>
        /// Rows end with "\n" only, not "\r\n"; with no columns nothing is written for any row.
        /// </summary>
        public static void WriteToStream(TextWriter stream, DataTable table, bool header,
            bool quoteall)
        {
            int x;
            // Each header field is the column's Caption, which equals ColumnName unless a caption
            // was set separately.
            if (header)
            {
                for (x = 0; x < table.Columns.Count; x++)
                {
                    WriteItem(stream, table.Columns[x].Caption, quoteall);
                    // A comma goes between fields and a newline after the last one, e.g. three
                    // columns give "a,b,c\n".
                    if (x < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }
            foreach (DataRow row in table.Rows)
            {
                for (x = 0; x < table.Columns.Count; x++)
                {
                    WriteItem(stream, row[x], quoteall);
                    if (x < table.Columns.Count - 1)
                    {
                        stream.Write(',');
                    }
                    else
                    {
                        stream.Write('\n');
                    }
                }
            }
        }

        /// <summary>
        /// A null item writes nothing, leaving an empty field between commas. A DBNull is written
        /// through ToString.
        /// </summary>
        private static void WriteItem(TextWriter stream, object item, bool quoteall)
        {
            if (item == null)
            {
                return;
            }
            // Quoting is decided on the ToString text, so numbers and dates follow the current
            // culture's formatting.
            string s = item.ToString();
            // Fields holding a quote, comma, CR or LF are quoted with inner quotes doubled, e.g.
            // a"b becomes "a""b".
            if (quoteall || s.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                stream.Write("\"" + s.Replace("\"", "\"\"") + "\"");
            }
            else
            {
                stream.Write(s);
            }
        }

        #endregion // CSV export

        #region IEnumberable time.

        // Generate DataTable from IEnumerable.
        public static DataTable GetDataTableFromIEnumerable(System.Collections.IEnumerable aIEnumerable, string[] propertiesToSkip, IList modifiers )
        {
            DataTable dc = new DataTable();
            // IEnumberableCount walks the whole sequence once just to test that it has an item,
            // and the rows are built in a second pass.
            if (IEnumberableCount(aIEnumerable) > 0)
            {
                Object item = IEnumberableFirst(aIEnumerable);
                // Columns come only from the first item's runtime type, and every later item is
                // read through these same PropertyInfo objects.
                Type itemType = item.GetType();
                System.Reflection.PropertyInfo[] props = itemType.GetProperties();
                DataColumn dcol;
                foreach (System.Reflection.PropertyInfo prop in props)
                {
                    if (!ArrayIncludesString(propertiesToSkip, prop.Name))
                    {
                        dcol = new DataColumn();
                        dcol.ColumnName = prop.Name;
                        // A DataColumn cannot be typed as Nullable, so nullable DateTime and int
                        // map to their plain types; the general branch below does the same for any
                        // other nullable type.
                        if (prop.PropertyType == typeof(Nullable<DateTime>))
                        {
                            dcol.DataType = typeof(DateTime);
                        }
                        else if (prop.PropertyType == typeof(Nullable<int>))
                        {
                            dcol.DataType = typeof(int);
                        }
                        else
                        {
                            dcol.DataType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        }
                        dc.Columns.Add(dcol);
                    }
                }
                // Modifier columns come after all property columns, each named and typed by its
                // modifier.
                foreach (CsvModifier modifier in modifiers)
                {
                    dcol = new DataColumn();
                    dcol.ColumnName = modifier.columnName();
                    dcol.DataType = modifier.getDataType();
                    dc.Columns.Add(dcol);
                }

                object value;
                foreach (Object obj in aIEnumerable)
                {
                    DataRow newRow = dc.NewRow();

                    foreach (System.Reflection.PropertyInfo prop in props)
                    {
                        // Skipped properties are still read here, but their values are not stored.
                        value = prop.GetValue(obj, null);
                        // A null property value leaves the cell as DBNull, which WriteItem writes
                        // as an empty field because DBNull.ToString returns an empty string.
                        if (value != null && !ArrayIncludesString(propertiesToSkip, prop.Name))
                        {
                            newRow[prop.Name] = value;
                        }
                    }
                    foreach (CsvModifier modifier in modifiers)
                    {
                        // The modifier computes its cell from the whole item, not from a single
                        // property.
                        newRow[modifier.columnName()] = modifier.getData(obj);
                    }
                    dc.Rows.Add(newRow);
                }

            }

            return (dc);
        }

        #endregion  // IEnumberable time.

        #region Helper

        /// <summary>
        /// Matching uses string.Equals, so it is ordinal and case-sensitive; a null array matches
        /// nothing, so then no property is skipped.
        /// </summary>
        private static bool ArrayIncludesString(string[] stringArray, string str)
        {
            bool result = false;
            if (stringArray != null)
            {
                foreach (string item in stringArray)
                {
                    if (item.Equals(str))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Counts by enumerating every item, and a null sequence counts as zero.
        /// </summary>
        private static int IEnumberableCount(System.Collections.IEnumerable aIEnumerable)
        {
            int result = 0;
            if (aIEnumerable != null)
            {
                foreach (Object item in aIEnumerable)
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null for a null or empty sequence; otherwise it returns the first item the
        /// enumerator yields.
        /// </summary>
        private static object IEnumberableFirst(System.Collections.IEnumerable aIEnumerable)
        {
            Object result = null;
            if (aIEnumerable != null)
            {
                System.Collections.IEnumerator enumerator = aIEnumerable.GetEnumerator();
                if (enumerator.MoveNext())
                {
                    result = enumerator.Current;
                }
            }
            return result;
        }

        #endregion  // Helper
    }
}
