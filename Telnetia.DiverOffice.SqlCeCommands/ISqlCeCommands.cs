using System.Data;
using System.Runtime.InteropServices;

namespace Telnetia.DiverOffice.SqlCeCommands
{
    /// <summary>
    /// Methods for using DiverOffice SQLCE Dabases
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISqlCeCommands
    {
        /// <summary>
        /// Create Connection to DiverOffice SQLCE-Database
        /// </summary>
        [DispId(1)]
        bool CreateConnection(string fullFileName);

        /// <summary>
        /// Get Selected Table
        /// </summary>
        [DispId(2)]
        IDataReader GetTable(string tableName);

    }
}
