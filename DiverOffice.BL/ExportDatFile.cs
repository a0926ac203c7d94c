/*
 * Writes raw bytes to a DAT export file through one FileStream held in fs. A caller opens the
 * stream with ExportFileBegin, which picks a new file name, or with ExportFileAppend, which reuses
 * a given file. It then calls ExportDatWriteData any number of times and closes the stream with
 * ExportFileEnd. Filename records which file is open.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace DiverOffice.BL
{
    public class ExportDatFile
    {
        public ExportDatFile()
        {
        }
        //ExportDatData
        public bool ExportFileEnd()
        {
            // The stream is closed but kept in fs, so writing afterwards fails, and a second call
            // closes it again.
            if (fs != null)
                fs.Close();
            return true;
        }

        public bool ExportDatWriteData(byte[] datData, int nSize)
        {
            // Writes the first nSize bytes of datData; fs must have been opened first, or this
            // throws.
            this.fs.Write( datData, 0, nSize );
            return true;
        }

        public string ExportFileBegin(string strFolderName, string strFileName, ExportFileType eftExportFileTypeID)
        {
            bool bSuccess = false;
            string fileTypeName = "DAT";
            // strFolderName must end with a backslash, as ExportSettings.ExportFolder ensures.
            // Files go into a DAT subfolder and get a .DAT extension.
            string fileFolder = strFolderName + fileTypeName + "\\";
            string fileName = fileFolder + strFileName + "." + fileTypeName;
            try
            {
                if (!Directory.Exists(fileFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(fileFolder);
                    }
                    catch (Exception e)
                    {
                        throw new CustomBLException(String.Format(AppStrings.appNoWriteAccessToFolder, strFolderName), e);
                    }
                }
                int i = 1;
                // Existing files are never overwritten: if report.DAT and report_1.DAT exist,
                // report_2.DAT is created.
                while (File.Exists(fileName))
                {
                    fileName = fileFolder + strFileName + "_" + i + "." + fileTypeName;
                    i++;
                }
                fs = File.Create(fileName);
                Filename = fileName;
                bSuccess = true;
            }
            catch (Exception e)
            {
                // A folder-creation failure is rethrown with the folder path added; other
                // errors are rethrown with the file name added.
                if (e is CustomBLException)
                    throw new CustomBLException(fileFolder + "\n" + e.Message, e);
                throw new CustomBLException(fileName + "\n" + e.Message, e);
            }
            finally
            {
                if (!bSuccess && fs != null)
                    fs.Close();
            }

            return fileName;
        }

        public bool ExportFileAppend(string strFileName)
        {
            bool bSuccess = false;
            try
            {
                // FileMode.Append creates the file if it is missing. Other failures are swallowed
                // and reported by returning false, and Filename stays unchanged.
                fs = File.Open(strFileName, FileMode.Append);
                Filename = strFileName;
                bSuccess = true;
            }
            catch (Exception e)
            {
                if (e is CustomBLException)
                    throw e;
            }
            finally
            {
                if (!bSuccess && fs != null)
                    fs.Close();
            }
            return bSuccess;
        }

        /// <summary>
        /// The file last opened by ExportFileBegin or ExportFileAppend.
        /// </summary>
        public string Filename { get; private set; }

        #region Private Variables and Methods

        #region private memebers

        private FileStream fs;

		private const int BUFFERSIZE = 200000;

        #endregion
        
        #endregion


    }
}
