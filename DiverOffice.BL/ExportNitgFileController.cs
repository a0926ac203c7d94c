using System;
using System.IO;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// The NITG file controller
	/// </summary>
	public class ExportNitgFileController
	{
		private static ExportNitgFileController m_fileNITGController;

		/// <summary>
		/// gets the active instance of the ExportNitgFileController
		/// </summary>
		/// <returns></returns>
		public static ExportNitgFileController GetInstance() 
		{
			if(m_fileNITGController == null)
				m_fileNITGController = new ExportNitgFileController();

			return m_fileNITGController;
		}

		/// <summary>
		/// This method is called from presentation in order to export the dataseries to a file
		/// </summary>
		/// <param name="dataSeries">dataSeries for exporting</param>
		/// <param name="exportSettings">settings for the export such as date and time filters</param>
		/// <param name="fileName">name of the file without extension</param>
		/// <returns>true if the dataseries was exported</returns>
		public bool CreateNITGFile(DataSeries dataSeries, ExportSettings exportSettings, string fileName)
		{
			bool bRetVal = true;
			try
			{
				string rootFolder = CheckDirectory(exportSettings.ExportFolder);
				
				// An existing file is never overwritten; the suffix _1, _2 and so on is tried
				// until a free name is found.
				string fullFileName = rootFolder + "\\" + fileName + ".NITG";
				int fileCount = 1;
				while (File.Exists(fullFileName))
				{
					fullFileName = rootFolder + "\\" + fileName + "_" + fileCount + ".NITG";
					fileCount++;
				}

				ExportNitgFile nitgFile = new ExportNitgFile();

				string text = nitgFile.CreateNITGContent(dataSeries, exportSettings);

				// The writer is not inside a using block, so a failing Write leaves the file
				// handle open until it is collected.
				StreamWriter streamWriter = new StreamWriter(fullFileName);
				streamWriter.Write(text);
				streamWriter.Close();

				return bRetVal;

			}
			catch(Exception ex)
			{
				bRetVal = false;
				// Using "throw ex" resets the stack trace; bRetVal is never returned on this path.
				throw ex;
			}
		}

		/// <summary>
		/// Used to check existens of a folder with the given name, if the folder cannot be found, it will be created
		/// </summary>
		/// <param name="rootName">folderName</param>
		/// <returns>name of the folder verified to exist</returns>
		public string CheckDirectory(string rootName)
		{
			if (!Directory.Exists(rootName))
			{
				Directory.CreateDirectory(rootName);
			}
			// The rootName is joined to "NITG\" by plain concatenation, so it must already end in
			// a backslash or the folder name runs together.
			string locFile = rootName + "NITG\\";
			if (!Directory.Exists(locFile))
			{
				Directory.CreateDirectory(locFile);
			}

			return locFile;

		}
	}
}
