/*
 * Process-wide cache of the sampling methods in the database, created lazily by GetInstance and
 * released by Dispose or DisposeInstanceIfExists. It loads the method rows into a DataTable keyed
 * by short_name and adds a gui_name column. GetMethodListByCategory serves filtered views for each
 * diver family. Each save or delete writes through IDataDB and then reloads the whole table. The
 * static helpers classify short names by their letters; names are compared with their trailing
 * spaces, such as "T   ".
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    class SamplingMethodCollection : IDisposable
    {
        /// <summary>
        /// The single shared instance; Dispose clears it so the next GetInstance builds a fresh one
        /// from the database.
        /// </summary>
        static SamplingMethodCollection samplingMethodCollection;
        IDataDB db;
        DataTable methodList;
        /// <summary>
        /// NewShortName returns this when LD00 to LD99 are all in use.
        /// </summary>
        const string NOMORESHORTNAME = "";//if all short_name in the table are no more available
        protected SamplingMethodCollection()
        {
            Initialize();
        }

        /// <summary>
        /// The gui_name column must exist before loading, because LoadMethodList clones this
        /// schema. The primary key is set after the load because the table is replaced during it;
        /// later reloads keep the key since Clone copies constraints.
        /// </summary>
        private void Initialize()
        {
            db = DataDBController.GetInstance().IDataDB;
            methodList = new DataTable();
            methodList.Columns.Add("gui_name", typeof(string));
            LoadMethodList();
            DataColumn[] colsToUse = new DataColumn[1] { methodList.Columns["short_name"] };
            this.methodList.PrimaryKey = colsToUse;
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the database handle and the table, then clears the static instance.
        /// </summary>
        public void Dispose()
        {
            if (db != null)
            {
                db.Dispose();
                db = null;
            }

            if (methodList != null)
            {
                methodList.Dispose();
                methodList = null;
            }

            samplingMethodCollection = null;
        }
        #endregion

        public static void DisposeInstanceIfExists()
        {
            if (samplingMethodCollection != null)
            {
                samplingMethodCollection.Dispose();
                samplingMethodCollection = null;
            }
        }

        /// <summary>
        /// Not locked, so concurrent first calls could each build an instance.
        /// </summary>
        public static SamplingMethodCollection GetInstance()
        {
            if (samplingMethodCollection == null)
                samplingMethodCollection = new SamplingMethodCollection();
            return samplingMethodCollection;
        }

        /// <summary>
        /// Loads into a copy of the current schema and only then swaps it in, so a failed load
        /// leaves the previous table in place. Database errors come out as DataBLException carrying
        /// the method name and message.
        /// </summary>
        private bool LoadMethodList()
        {
            try
            {
                DataTable dt = this.methodList.Clone();//clone the defaults, all fields should already be strings
                db.LoadMethodList(dt);
                this.methodList = dt;
                // Names of the form LD plus digits show their stored display name; every other
                // name uses the display name as a resource key for localized text.
                foreach (DataRow row in methodList.Rows)
                {
                    if (IsUserDefinedPumpingTest((string) row["short_name"]))
                        row["gui_name"] = row["display_name"];
                    else
                        row["gui_name"] = AppStrings.ResourceManager.GetString((string) row["display_name"]);
                }
                // Commits the gui_name edits so the rows are not left in a modified state.
                methodList.AcceptChanges();
                return true;
            }
            catch (DataDBException exc)
            {
                throw new DataBLException("SamplingMethodCollection.LoadMethodList()", exc.Message);
            }

        }

        /// <summary>
        /// Each call returns a new view over the shared table, so row changes show through but each
        /// filter is separate. All applies no filter, and None or an unlisted category uses "1=0",
        /// which matches no rows.
        /// </summary>
        public DataView GetMethodListByCategory(MethodListCategory methodCategory)
        {
            DataView dv = new DataView(methodList);//Copy of methodList
            switch (methodCategory)
            {
                case MethodListCategory.CTD17:
                    {
                        // CTD17 needs a filter built from the current rows, so it is computed in
                        // FilterMethodList.
                        dv.RowFilter = FilterMethodList(methodCategory, dv);
                        break;
                    }
                case MethodListCategory.TD19:
                    {
                        dv.RowFilter = "short_name IN ('TR  ', 'T   ')";
                        break;
                    }
                case MethodListCategory.TD21:
                    {
                        dv.RowFilter = "(short_name LIKE 'LD%') OR short_name IN ('LA  ', 'LB  ', 'LC  ', 'LE  ', 'LF  ', 'LG  ', 'LH  ', 'TR  ', 'T   ', 'L000', 'TXYY')";
                        break;
                    }
                case MethodListCategory.Micro15_Cera16:
                    {
                        dv.RowFilter = "short_name NOT IN ('TR  ')";
                        break;
                    }
                case MethodListCategory.TD14_15_16:
                    {
                        dv.RowFilter = "short_name NOT IN ('TR  ') AND" +
                            "((short_name LIKE 'LD%') OR short_name IN ('LA  ', 'LB  ', 'LC  ', 'LE  ', 'LF  ', 'LG  ', 'LH  ', 'T   ', 'L000', 'TXYY'))";
                        break;
                    }
                case MethodListCategory.NewTDEditor:
                    {
                        dv.RowFilter = "short_name LIKE 'LD%' AND short_name NOT IN ('TR  ')";
                        break;
                    }
                case MethodListCategory.OldTD:
                    {
                        dv.RowFilter = "short_name NOT LIKE 'LD%' AND short_name NOT IN ('TR  ', 'LE  ', 'LF  ', 'LG  ', 'LH  ') AND short_name NOT IN ('TXYY')";
                        break;
                    }
                case MethodListCategory.NotTD:
                    {
                        dv.RowFilter = "short_name NOT LIKE 'LD%' AND short_name NOT IN ('TR  ', 'LA  ', 'LB  ', 'LC  ', 'LE  ', 'LF  ', 'LG  ', 'LH  ' ,'TXYY')";
                        break;
                    }
                case MethodListCategory.Fixed:
                    {
                        dv.RowFilter = "short_name = 'T   '";
                        break;
                    }
                case MethodListCategory.None:
                    {
                        dv.RowFilter = "1=0";
                        break;
                    }
                case MethodListCategory.All:
                    {
                        break;
                    }
                default:
                    {//None
                        dv.RowFilter = "1=0";
                        break;
                    }
            }
            return dv;
        }

        /// <summary>
        /// Builds a NOT IN filter that excludes fixed names plus every LD-prefixed name whose base
        /// rate is "T50". It scans all rows of the underlying table, not the view's current filter.
        /// With rows LD01 and LD05 at "T50", the list ends with "'LH  ' , 'LD01', 'LD05')". Any
        /// other category gives an empty filter.
        /// </summary>
        private string FilterMethodList(MethodListCategory methodCategory, DataView dv)
        {
            string rowFilter = string.Empty;
            if (MethodListCategory.CTD17 == methodCategory)
            {
                rowFilter = "short_name NOT IN ('TR  ', 'LA  ', 'LE  ', 'LF  ', 'LG  ', 'LH  ' ";
                if (dv != null)
                {
                    string strTemp = string.Empty; ;
                    foreach (DataRow row in dv.Table.Rows)
                    {
                        if (row["short_name"].ToString().Trim().Length >= 2)
                        {
                            if (row["short_name"].ToString().Trim().Substring(0, 2) == "LD" && row["base_sample_rate"].ToString() == "T50")
                            {
                                // Names are added trimmed, so they only match rows whose stored
                                // name has no trailing spaces.
                                strTemp = strTemp + " '" + row["short_name"].ToString().Trim() + "',";
                            }
                        }
                    }
                    if (!strTemp.Equals(string.Empty))
                    {
                        // Drops the comma left after the last appended name.
                        if (strTemp.Substring(strTemp.Length-1).Trim().Equals(","))
                            strTemp = strTemp.Remove(strTemp.Length - 1);
                        rowFilter = rowFilter + "," + strTemp;
                    }
                }
                rowFilter = rowFilter + ")";
            }
            return rowFilter;
        }

        /// <summary>
        /// Covers the listed letter codes and also LD followed by text that Utility.IsInteger
        /// accepts, such as "LD07". Non-empty input needs at least two characters.
        /// </summary>
        public static bool IsPumpingTest(string strSampleMethod)
        {
            if (strSampleMethod == null || strSampleMethod=="")
            {
                return false;
            }
            if (strSampleMethod == "LA  " ||
                strSampleMethod == "LB  " ||
                strSampleMethod == "LC  " ||
                strSampleMethod == "LE  " ||
                strSampleMethod == "LF  " ||
                strSampleMethod == "LG  " ||
                strSampleMethod == "LH  ")
            {
                return true;
            }
            if (strSampleMethod.Substring(0, 2) == "LD" && Utility.IsInteger(strSampleMethod.Substring(2)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Trailing spaces are ignored, so both "T" and "T   " count as fixed.
        /// </summary>
        public static bool IsFixedSampleMethod(string strSampleMethod)
        {
            if (strSampleMethod == null || strSampleMethod == "")
            {
                return false;
            }
            if (strSampleMethod.Trim() == FixedSampleMethodSymbol)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any name starting with "T" with more than two non-blank characters counts, such as
        /// "TXYY". "TR  " and "T   " do not count because their trimmed length is 2 or less.
        /// </summary>
        public static bool IsAveragingSampleMethod(string strSampleMethod)
        {
            if (strSampleMethod == null || strSampleMethod == "")
            {
                return false;
            }
            if (strSampleMethod.Trim().Length > 2 && strSampleMethod.StartsWith("T"))
                return true;
            return false;

        }

        /// <summary>
        /// Unlike IsPumpingTest, there is no null or empty check; the name needs at least two
        /// characters.
        /// </summary>
        public static bool IsUserDefinedPumpingTest(string strSampleMethod)
        {
            if (strSampleMethod.Substring(0, 2) == "LD" && Utility.IsInteger(strSampleMethod.Substring(2)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for "L" followed by text that Utility.IsInteger accepts, such as "L000".
        /// </summary>
        public static bool IsEventBase(string sampleMethod)
        {
            if (sampleMethod == string.Empty || sampleMethod == null)
            {
                return false;
            }
            if (sampleMethod.Substring(0, 1) == "L" && Utility.IsInteger(sampleMethod.Substring(1)))
            {
                return true;
            }
            return false;
        }

        public static bool IsFixedSampleMethodRing(string strSampleMethod)
        {
            if (strSampleMethod.Substring(0, 2) == "TR")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches the unfiltered view by exact short_name, trailing spaces included.
        /// </summary>
        public bool DoesUserDefinedSamplingMethodExist(string strMethodName)
        {
            DataView dv = GetMethodListByCategory(MethodListCategory.All);
            dv.Sort = "short_name";
            if (dv.Find(strMethodName) >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The row is found by primary key, and the clusters column is stored as a byte block that
        /// the Values setter unpacks into the ten rows.
        /// </summary>
        public SamplingMethod GetSamplingMethod(string strShortName)
        {
            SamplingMethod sm = new SamplingMethod();
            DataRow dr = this.methodList.Rows.Find(new object[] { strShortName });
            sm.ShortName = dr["short_name"].ToString();
            sm.DisplayName = dr["display_name"].ToString();
            sm.BaseSampleRate = dr["base_sample_rate"].ToString();
            sm.MethodClusters.Values = (byte[])dr["clusters"];
            sm.Description = dr["description"].ToString();
            return sm;
        }

        public string GetSamplingMethodDisplayName(string strShortName)
        {
            DataRow dr = this.methodList.Rows.Find(new object[] { strShortName });
            return dr["display_name"].ToString();
        }

        /// <summary>
        /// Every name starting with "L" counts as having a gap; all others do not.
        /// </summary>
        public static bool HasGap(string strSampleMode)
        {
            if (strSampleMode.Substring(0, 1) != "L") // LD, LA, LB, LC, LE, LF, LG 
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the first free name from LD00 to LD99 by checking each against the primary key.
        /// For example, with LD00 and LD01 taken it returns "LD02".
        /// </summary>
        public string NewShortName
        {
            get
            {//Return not used short name
                for (int i = 00; i < 100; i++)
                {
                    string temp = "LD" + i.ToString("D2");
                    if (methodList.Rows.Find(new object[] { temp }) == null)//check if any existing shortname exist in list
                    {
                        return temp;
                    }
                }
                return NOMORESHORTNAME;
            }
        }

        /// <summary>
        /// False only when all 100 LD names are taken.
        /// </summary>
        public bool CanCreateNewMethod()
        {
            if (NewShortName == NOMORESHORTNAME)
                return false;
            else
                return true;
        }
        public static string FixedSampleMethodSymbol
        {
            get { return "T"; }
        }	

        /// <summary>
        /// Packs the clusters with Values and stores the method. A full database is reported with
        /// the database-full message and the original exception; other database errors are wrapped
        /// with the method location.
        /// </summary>
        public bool SaveNewSamplingMethod(SamplingMethod newSamplingMethod)
        {
            // save a new sampling method
            try
            {
                db.SaveNewSamplingMethod(newSamplingMethod.ShortName, newSamplingMethod.DisplayName, newSamplingMethod.BaseSampleRate, newSamplingMethod.MethodClusters.Values, newSamplingMethod.Description);
                // Reloads so the new row, with its gui_name, shows up in later views and lookups.
                LoadMethodList();
                return true;
            }
            catch (DataBaseFullDBException exc)
            {
                throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, exc);
            }
            catch (DataDBException exc)
            {
                throw new DataBLException("SamplingMethodCollection.AddNewSamplingMethod()", exc.Message);
            }
        }

        /// <summary>
        /// Writes the method over the stored row with the same short name, then reloads the cache.
        /// </summary>
        public bool SaveExistingSamplingMethod(SamplingMethod existingSamplingMethod)
        {
            // overwrite an existing method
            try
            {
                db.SaveExistingSamplingMethod(existingSamplingMethod.ShortName, existingSamplingMethod.DisplayName, existingSamplingMethod.BaseSampleRate, existingSamplingMethod.MethodClusters.Values, existingSamplingMethod.Description);
                LoadMethodList();
                return true;
            }
            catch (DataDBException exc)
            {
                throw new DataBLException("SamplingMethodCollection.SaveExistingSamplingMethod()", exc.Message);
            }
        }
               
        /// <summary>
        /// Deletes the row by short name, then reloads so views and NewShortName no longer see it.
        /// </summary>
        public bool DeleteSamplingMethod(string strShortName)
        {
            try
            {
                db.DeleteSamplingMethod(strShortName);
                LoadMethodList();
                return true;
            }
            catch (DataDBException exc)
            {
                throw new DataBLException("SamplingMethodCollection.DeleteSamplingMethod()", exc.Message);
            }
        }
    }
}
