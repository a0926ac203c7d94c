/*
 * Declares a dual COM interface with two calls, dispatch IDs 1 and 2: opening a database file and
 * reading one table.
 */
using System.Runtime.InteropServices;
using System.Data;

namespace Telnetia.DiverOffice.MigrateSSCE
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMigrateSSCE
    {
        [DispId(1)]
        bool CreateConnection(string fullFileName);

        [DispId(2)]
        IDataReader GetTable(string tableName);
    }
}
