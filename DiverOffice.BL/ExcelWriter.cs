using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace DiverOffice.BL
{
    /// <summary>
    /// Owns an EPPlus package for one file; nothing is written to disk until Save, and Dispose
    /// releases the package.
    /// </summary>
    public class ExcelWriter : IDisposable
    {
        #region Properties

        private ExcelPackage _pck;

        #endregion

        #region Constructors

        /// <summary>
        /// Generic ExcelWriter Constructor
        /// </summary>
        /// <param name="fileName">Full path required to save excel file at the end of the process</param>
        public ExcelWriter(String fileName)
        {
            // The file is not created or opened here; the path is only remembered for Save.
            _pck = new ExcelPackage(new FileInfo(fileName));
        }

        /// <summary>
        /// ExcelWriter Constructor that adds a
        /// worksheet and loads data in one go
        /// </summary>
        /// <param name="fileName">Full path required to save excel file at the end of the process</param>
        /// <param name="newWorksheetName"></param>
        /// <param name="dtData"></param>
        public ExcelWriter(String fileName, String newWorksheetName, DataTable dtData) : this(fileName)
        {
            // Adds the sheet and writes the table with a header row in one step; Save must still
            // be called.
            try
            {
                var ws = AddWorksheet(newWorksheetName);
                SetValues(ws, dtData);
            }
            catch
            {
                _pck.Dispose();
                _pck = null;
                throw;
            }
        }

        #endregion

        #region Data Writing

        /// <summary>
        /// Adds a worksheet to the excel file
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ExcelWorksheet AddWorksheet(String name)
        {
            // EPPlus throws if a worksheet with the same name already exists.
            return _pck.Workbook.Worksheets.Add(name);
        }

        /// <summary>
        /// Get worksheet from excel file
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public ExcelWorksheet GetWorksheet(String name)
        {
            // Returns null when no worksheet has this name.
            return _pck.Workbook.Worksheets[name];
        }

        /// <summary>
        /// Update a worksheet cell field with inputted value
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="value"></param>
        public void SetValue(ExcelWorksheet ws, Int32 row, Int32 col, Object value)
        {
            // EPPlus rows and columns are 1-based.
            ws.Cells[row, col].Value = value;
        }

        /// <summary>
        /// Loads an array into a worksheet
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="value"></param>
        public void SetValues(ExcelWorksheet ws, List<Object[]> value)
        {
            // Each array becomes one row starting at cell A1.
            ws.Cells.LoadFromArrays(value);
        }

        /// <summary>
        /// Loads a datatable into a worksheet
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="dt"></param>
        public void SetValues(ExcelWorksheet ws, DataTable dt)
        {
            // True writes the column names as the first row.
            ws.Cells.LoadFromDataTable(dt, true);
        }

        /// <summary>
        /// Resize the row height of a whole worksheet
        /// </summary>
        /// <param name="ws"></param>
        /// <param name="rowHeight"></param>
        public void SetDefaultRowHeight(ExcelWorksheet ws, Int32 rowHeight)
        {
            ws.DefaultRowHeight = rowHeight;
        }

        /// <summary>
        /// Saves the excel file in the fileName specified by the constructor
        /// </summary>
        public void Save()
        {
            _pck.Save();
        }

        /// <summary>
        /// Dispose Resources
        /// </summary>
        public void Dispose()
        {
            // Guarded so a failed constructor or repeated disposal does not throw.
            if (_pck != null)
                _pck.Dispose();
        }

        #endregion
    }
}
