/*
 * COM-visible dual interface that exposes project creation from a connection string as DispId 1.
 */
namespace DiverOffice.BL
{
    using System.Runtime.InteropServices;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IProjectController
    {
        [DispId(1)]
        bool CreateProjectDHO(string dbConnectionStr, string strProjectName);
    }
}
