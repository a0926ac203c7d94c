/*
 * Writes a data series as a ".NITG" text file. FileNITG builds the content string, and this
 * controller derives the folder from the export folder plus "NITG", creates the folder if needed
 * and writes the text.
 */
using System;
using System.IO;
using System.Data.SqlClient;

namespace DiverOffice.BL
{
    public class FileNITGController
  {
    /// <summary>
    /// Created lazily by the first GetInstance call and shared afterwards.
    /// </summary>
    private static FileNITGController m_fileNITGController;

    public static FileNITGController GetInstance()
    {
      if (m_fileNITGController == null)
        m_fileNITGController = new FileNITGController();

      return m_fileNITGController;
    }

    /// <summary>
    /// Returns true when the file was written; any exception is rethrown to the caller rather than
    /// reported through the return value.
    /// </summary>
    public bool CreateNITGFile(DataSeries dataSeries, ExportSettings exportSettings)
    {
      bool bRetValue = true;

      try
      {
        //1. Get file name.
        //get Legal Name
        string strNITGFileName = ProjectController.GetInstance().GetExportFileName(dataSeries.LocationInformation.Name, dataSeries.Settings.SerialInformation, !exportSettings.ExportUncompensated) + "NITG";

        //2. get directory name
        string strNITGFileDirectoryName = exportSettings.ExportFolder + "NITG";

        //3. Create folder if does not exist.
        ProjectController.GetInstance().CheckAndCreateFolderByFolderName(strNITGFileDirectoryName);

        //4. Create NITG file
        string strLegalName = dataSeries.LocationInformation.Name;

        FileNITG fileNITG = new FileNITG();
        string bw = fileNITG.CreateNITGContent(dataSeries, exportSettings);

        // The file name comes from the legal form of the location name, and StreamWriter replaces
        // any existing file with that name.
        StreamWriter sw = new StreamWriter(
          strNITGFileDirectoryName + "\\" + DataController.GetInstance().GetLegalFileName(strLegalName) + ".NITG" );
        sw.Write(bw);
        sw.Close();
      }
      catch (Exception ex)
      {
        bRetValue = false;
        throw ex;
      }


      return bRetValue;
    }
  }
}
