// Stand-in for the Excel COM interop assembly (Microsoft.Office.Interop.Excel), used by "open in Excel".
// There is no Excel here: the workbook is kept in memory with its cell values and number formats,
// and showing the application (Visible) displays nothing.
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class _Application
    {
        public Application Application
        {
            get { return (Application)this; }
        }
    }

    public class Application : _Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        public bool Visible { get; set; }
    }

    public class Workbooks
    {
        private readonly List<Workbook> m_workbooks = new List<Workbook>();

        /// <summary>Adds a workbook with one empty worksheet.</summary>
        public Workbook Add(object template)
        {
            Workbook workbook = new Workbook();
            m_workbooks.Add(workbook);
            return workbook;
        }
    }

    public interface _Workbook
    {
        object ActiveSheet { get; }
    }

    public class Workbook : _Workbook
    {
        private readonly Worksheet m_sheet = new Worksheet { Name = "Sheet1" };

        public object ActiveSheet
        {
            get { return m_sheet; }
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public Worksheet()
        {
            Cells = new Range(this, null);
        }

        public string Name { get; set; }

        public Range Cells { get; private set; }

        public Range get_Range(object cell1, object cell2 = null)
        {
            return new Range(this, cell1 as string);
        }
    }

    public class Range
    {
        private readonly Worksheet m_sheet;
        private readonly string m_address;

        internal Range(Worksheet sheet, string address)
        {
            m_sheet = sheet;
            m_address = address;
        }

        /// <summary>The cell at a 1-based row and column of the worksheet.</summary>
        public object this[object rowIndex, object columnIndex]
        {
            get
            {
                object value;
                m_sheet.Values.TryGetValue(rowIndex + "," + columnIndex, out value);
                return value;
            }
            set { m_sheet.Values[rowIndex + "," + columnIndex] = value; }
        }

        public object NumberFormat { get; set; }

        public Range Columns
        {
            get { return this; }
        }

        /// <summary>Nothing is displayed, so there is no width to fit.</summary>
        public object AutoFit()
        {
            return true;
        }
    }
}
