/*
 * Writes binary export data to a new .DAT file in a "DAT" subfolder of a given folder.
 * ExportFileBegin must run first: it creates the subfolder if needed, picks a file name that is
 * not yet taken and opens the stream held in fs. ExportDatWriteData then writes bytes to that
 * stream, and ExportFileEnd closes it.
 */
using System;
using System.IO;

namespace DiverOffice.BL
{
    public class DatFileExport
    {
        const int BUFFERSIZE = 200000;
        private FileStream fs;
        public DatFileExport()
        {
        }

        /// <summary>
        /// Closes the file
        /// </summary>
        /// <returns></returns>
        public bool ExportFileEnd()
        {
            // fs is null only while no file has been opened, so ending without beginning does
            // nothing.
            if(fs != null)
            {
                this.fs.Close();
            }

            return true;
        }

        /// <summary>
        /// Writes data into the file
        /// </summary>
        /// <param name="datData"></param>
        /// <param name="nSize"></param>
        /// <returns></returns>
        public bool ExportDatWriteData(byte[] datData, int nSize)
        {
            // Writes the first nSize bytes of datData; ExportFileBegin must have opened fs first,
            // otherwise fs is null here.
            fs.Write(datData, 0, nSize);

            return true;
        }

        /// <summary>
        /// Opens a .dat File at the specified Path.
        /// </summary>
        /// <param name="strFolderName">Path to file</param>
        /// <param name="strFileName">Filename</param>
        /// <param name="eftExportFileTypeID">Filetype</param>
        /// <returns>Full qualified filename</returns>
        public string ExportFileBegin(string strFolderName, string strFileName, ExportFileType eftExportFileTypeID)
        {
            bool exceptionThrown = false;
            string fileEnding = "DAT";
            // strFolderName is joined without adding a separator, so it must already end with one;
            // "C:\Exports\" gives the folder "C:\Exports\DAT\" and the first candidate
            // "C:\Exports\DAT\well.DAT".
            string relativPath = strFolderName + fileEnding + "\\"; 
            string fullPath = relativPath + strFileName + "." + fileEnding;
            try
            {
                if (!Directory.Exists(relativPath))
                {
                    try
                    {
                        Directory.CreateDirectory(relativPath);
                    }
                    catch (Exception ex)
                    {
                        throw new CustomBLException
                          (String.Format(AppStrings.ErrMsgCanNotAccessFolder, strFolderName), ex);
                    }
                }

                // Appends _1, _2, ... until a name is free, so no existing file is overwritten; if
                // well.DAT and well_1.DAT exist, well_2.DAT is created.
                int counter = 1;
                while (File.Exists(fullPath))
                {
                    fullPath = relativPath + strFileName + "_" + counter + "." + fileEnding;
                    counter++;
                }
                fs = File.Create(fullPath);
                // Despite its name, the flag marks success, so the finally block closes fs only
                // when this point was not reached.
                exceptionThrown = true;
            }
            catch (Exception ex)
            {
                string error = ex.Message;
                // Folder-creation failures already carry a user message and are rethrown as they
                // are; any other exception propagates as well.
                if( ex is CustomBLException )
                    throw ex;
                throw;
                
            }
            finally
            {
                if (!exceptionThrown && fs != null)
                    fs.Close();
            }
            
            return fullPath;
        }
    }
}
