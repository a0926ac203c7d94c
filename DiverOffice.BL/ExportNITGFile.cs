using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using DiverOffice.DB;
using Telnetia.Ms.Units.UnitConverter;

namespace DiverOffice.BL
{
	/// <summary>
	/// "#TNO_NITG_EXCHANGE_FILE" indicates that it is an ASCII file tyat contains data according to the TNO-NITG exchange format for borehole data.
	/// "#VERSION" defines the version of the file format in such a way that the writer knows how to write the file and how the reader knows how to read it.
	/// "#FILE_SOURCE" specifies the originator and source of data for reference purposes.
	/// "#FILE_DATE" specifies the creation date of the file. Use of standardized date format i.e. "DD-MMM-YYYY".
	/// "#DATA_SET_NAME_IN" name[title] of the data set as used by the file creator.
	/// "#DATA_SET_NAME_OUT" name[title] of data set to be used by the receiver of the file.
	/// "#REMARK" remark line(s). Providing remarks as an option so it is possible to add for example comments.
	/// "#OBJECT_MEASUREMENT_TYPE" method or object for which the measurement is performed 
	///		AQFR	Aquifer
	///		DEPS	Euchfield depth
	///		DRIL	Drilling
	///		ELEC	Electric log
	///		GAUG	Groundlevel
	///		GWAT	Groundwater
	///		PERM	Permeability
	///		RADI	Radio log
	///		UNKN	Unknown
	/// "#COLUMN" indicates the number of columns in the file starting at 1 for the first column
	/// "#COLUMN_INFO": The format of this line is ", {*COLUMN ORDEL NUMBER}, {*ATTRIBUTE}[, {UNIT CODE}][, {!SAMPLE INTERVALS APPROACH CODE}]"
	///		OBJECT_ID
	///		OBJECT_SUB_ID
	///		DATE, YYYY/MM/DD
	///		TIME, HH24:MI:SS
	///		VALUE , CM , MP 
	///		REM
	///		QLT
	///		REL
	///		NOTE
	/// "#COLUMN_SEPERATOR" specifies the value components and their separator. Default the separator = semicolon (";")
	/// "#DATA_INSERT_METHOD" specifies how NITG should back up existing data regarding the same object ID on import: 
	///		BAK	The existing data of the object are kept in their current form and are flagged as not valid (history data).
	///		REP	The existing data of the object are deleted and replaced by the data in the file. (Default)
	/// "#DATA_UPDATE_METHOD" specifies how NITG should back up existing data regarding the same object ID and subordinate object ID on import: 
	///		BAK	The existing data about the object/subobject are kept in their current form 
	///			and are flagged as not valid (history data). (Default)
	///		REP	The existing data of the object/subobject are deleted and replaced by the data in the file. 
	/// "#EOH" Indicates the End Off File Header Block
	/// 
	/// </summary>
	public class ExportNitgFile
	{
		/// <summary>
		/// The master value unit of the exported data series.
		/// </summary>
		private ValueUnit pressureValueUnit;


		/// <summary>
		/// This field is used only for approval exports: true selects records marked as QA/QC'd,
		/// false selects those that are not.
		/// </summary>
		private bool m_approved = true;

		//Attribute section in a NITG file
		private string m_attributeSeperator = "=";
		/// <summary>
		/// Each header line reads name, "=", a space and the value, for example "#COLUMN= 9".
		/// </summary>
		private string m_oneSpaceAfterSeperator = " ";

		//Attribute-Value tuples
		//"#VERSION" & the version number of the DiverOffice Program that created this NITG file
		private string[,] m_attributes ={
										  {"#TNO_NITG_EXCHANGE_FILE", ""},
										  {"#VERSION", "1,1,0"},
										  {"#FILE_SOURCE", "<<for reports only>>"},
										  {"#FILE_DATE", ""},
										  {"#DATA_SET_NAME_IN", "DINO"},
										  {"#DATA_SET_NAME_OUT", ""},
										  {"#REMARK", ""},
										  {"#OBJECT_MEASUREMENT_TYPE", ""},
										  {"#COLUMN", ""},
										  {"#COLUMN_INFO", "1, OBJECT_ID"},
										  {"#COLUMN_INFO", "2, OBJECT_SUB_ID"},
										  {"#COLUMN_INFO", "3, DATE, YYYY/MM/DD"},
										  {"#COLUMN_INFO", "4, TIME, HH24:MI:SS"},
										  {"#COLUMN_INFO", "5, VALUE , CM , MP"},	//VALUE 
										  {"#COLUMN_INFO", "6, REM"},
										  {"#COLUMN_INFO", "7, QLT"},
										  {"#COLUMN_INFO", "8, REL"},
										  {"#COLUMN_INFO", "9, NOTE"},
										  {"#COLUMN_SEPERATOR" , ";"},
										  {"#DATA_INSERT_METHOD", ""},
										  {"#DATA_UPDATE_METHOD", ""},
										  {"#EOH", ""}
									  };
		
		/// <summary>
		/// Must equal the row count of m_attributes; the header loop uses Length/2 instead of this
		/// constant.
		/// </summary>
		private const int NUMBEROFATTRIBUTES = 22;
		private const int NUMBEROFCOLUMNS = 9;

		private ExportSettings m_exportSettings;

		private bool m_isThisExportAboutApprove;

		protected DataSeries m_dataSeries;


		/// <summary>
		/// This method is used from the outside of this class for getting the textconent for the NITG file
		/// </summary>
		/// <param name="dataSeries">all of the measurements from the location.</param>
		/// <param name="exportSettings">all parameters to be exported</param>
		/// <returns>string with the file content</returns>
		public string CreateNITGContent(DataSeries dataSeries, ExportSettings exportSettings)
		{
			m_exportSettings = exportSettings;
			m_dataSeries = dataSeries;

			pressureValueUnit = dataSeries.Settings.Master;

			return CreateNITGFileHead() + CreateNITGFileData(dataSeries, exportSettings.ExportUncompensated);
		}


		/// <summary>
		/// creates all of the elements in the head block in the NITG file containing fileinformation.
		/// </summary>
		/// <returns></returns>
		private string CreateNITGFileHead()
		{
			// The date comes out unpadded as D-M-YYYY, for example "5-3-2012", and not as
			// DD-MMM-YYYY.
			m_attributes[3, 1] = DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year;
			// The fixed indices below point at rows of m_attributes (1 VERSION, 3 FILE_DATE, 5
			// DATA_SET_NAME_OUT, 7 OBJECT_MEASUREMENT_TYPE, 8 COLUMN), so reordering the table
			// breaks them.
			m_attributes[1, 1] = ApplicationController.GetInstance().VersionNumber;
			m_attributes[5, 1] = "DIVER VEI";
			m_attributes[7, 1] = "GWL";
			m_attributes[8, 1] = NUMBEROFCOLUMNS.ToString();

			string fileHead = string.Empty;
			// The array is 22 by 2, so Length/2 gives one pass per attribute row.
			for (int i = 0; i < m_attributes.Length/2; i++)
			{ 
				fileHead += m_attributes[i, 0] + m_attributeSeperator + m_oneSpaceAfterSeperator + m_attributes[i, 1] + Environment.NewLine;
			}

			return fileHead;
		}

		/// <summary>
		/// creates all of the data lines in the data block in the NITG file.
		/// </summary>
		/// <param name="dataSeries">dataseries</param>
		/// <param name="exportUncompensated">Should the exported data be uncompensated</param>
		/// <returns>the dataportion of the NITG file</returns>
		private string CreateNITGFileData(DataSeries dataSeries, bool exportUncompensated)
		{
			ParameterType pType;
			if (exportUncompensated)
			{
				pType = ParameterType.DiverPressure;
			}
			else
			{
				pType = ParameterType.CompensatedPressure;
			}

			int pressureParameterID = dataSeries.ParameterList.GetParameterIdByType(pType);
			// When the requested compensated pressure is not in the series, raw diver pressure is
			// exported instead.
			if (pressureParameterID == LoggerParameter.InvalidParameterID)
			{
				pType = ParameterType.DiverPressure;
				pressureParameterID = dataSeries.ParameterList.GetParameterIdByType(pType);
			}
			// Dates are gathered from every parameter, so a time with no pressure reading still
			// gets a line with an empty value.
			SortedList<DateTime, object> allDataPoint = GetAllDateTimeForExportedDataPoint();

			LoggerParameter presParameter = dataSeries.ParameterList[pressureParameterID];

			string objectID, subObjectID;
			GetObjectIDAndSubObjectID(dataSeries, out objectID, out subObjectID);

			StringBuilder data = new StringBuilder();

			foreach (DateTime dateTime in allDataPoint.Keys)
			{
				if (presParameter.Records.Contains(dateTime))
				{
					data.Append(CreateDataLine(presParameter.Records[dateTime], objectID, subObjectID));
				}
				else
				{
					data.Append(CreateDataLine(dateTime, objectID, subObjectID));
				}
			}

			return data.ToString();
		}


		private SortedList<DateTime, object> GetAllDateTimeForExportedDataPoint()
		{
			SortedList<DateTime, object> allDateTimes = new SortedList<DateTime, object>();
			// Outside the DHO build, or in it when exporting uncompensated or both approved and
			// unapproved data, every record date is taken; otherwise only compensated-pressure
			// records that match the approval state and are not deleted are used.
			if (ApplicationController.ProgramVersion != ApplicationController.DOVersion.DHO
				|| (ApplicationController.ProgramVersion == ApplicationController.DOVersion.DHO
				&& (m_exportSettings.ExportUncompensated || !m_exportSettings.ExportUncompensated && m_exportSettings.EnumExportApprove == EnumExportApprovedData.ALL)))
			{
				m_isThisExportAboutApprove = false;
				foreach (LoggerParameter loggerParameter in m_dataSeries.ParameterList)
				{
					foreach (LoggerRecord record in loggerParameter.Records)
					{
						if (!allDateTimes.ContainsKey(record.DateTime))
						{
							// When Advance is set, the range is inclusive at both ends.
							if (!m_exportSettings.Advance
									|| record.DateTime <= m_exportSettings.DateTimeTo
									&& record.DateTime >= m_exportSettings.DateTimeFrom)
								allDateTimes.Add(record.DateTime, null);
						}
					}
				}
			}
			else
			{
				m_isThisExportAboutApprove = true;
				m_approved = true;
				if (m_exportSettings.EnumExportApprove == EnumExportApprovedData.Unapproved)
				{
					m_approved = false;
				}

				// This can be null when there is no compensated pressure, and then no data lines
				// are written.
				LoggerParameter pressureParameter = m_dataSeries.ParameterList[ParameterType.CompensatedPressure];
				if (pressureParameter != null)
				{
					foreach (LoggerRecord Record in pressureParameter.Records)
					{
						if (!allDateTimes.ContainsKey(Record.DateTime))
						{
							if (Record.QAQCd == m_approved && Record.Deleted == false)
							{
								if (!m_exportSettings.Advance || Record.DateTime <= m_exportSettings.DateTimeTo && Record.DateTime >= m_exportSettings.DateTimeFrom)
									allDateTimes.Add(Record.DateTime, null);
							}
						}
					}
				}
			}
			return allDateTimes;
		}



		private void GetObjectIDAndSubObjectID(DataSeries dataSeries, out string objectID, out string subObjectID)
		{
			// create strings for STANDPLAATS and VOLGNUMMER
			//Should be taken straight from the Well name from NIC
			string wellName = dataSeries.LocationInformation.Name;
			// The well name is split at its last "_", or at its last "-" when there is none; a
			// separator at index 0 counts as absent.
			int localWellSeperatorIndex = wellName.LastIndexOf("_");
			if (localWellSeperatorIndex <= 0)		//if "_" is not found in the well name, use "-" as seperator.
				localWellSeperatorIndex = wellName.LastIndexOf("-");

			objectID = string.Empty;
			subObjectID = "001";
			if (localWellSeperatorIndex <= 0)
			{
				objectID = wellName;
			}
			else
			{
				objectID = wellName.Substring(0, localWellSeperatorIndex);

                int number;
                // The suffix becomes the sub id only when it parses as an integer of three digits
                // or fewer; "W12_7" gives "W12" and "007", while "W12_ABCD" gives "W12" and "001".
                if (wellName.Length > localWellSeperatorIndex + 1
                    && Int32.TryParse(wellName.Substring(localWellSeperatorIndex + 1, (wellName.Length - localWellSeperatorIndex - 1)), out number)
                    && number.ToString().Length <= 3)
                   {
                       subObjectID = number.ToString();
                   }
			}
			int subObjectIDLength = subObjectID.Length;
			// Left-pads to three digits; a parsed negative such as "-5" gives "0-5".
			for (int i = 0; i < 3 - subObjectIDLength; i++)
			{
				subObjectID = "0" + subObjectID;
			}
		}

		/// <summary>
		/// creates a data element in the NITG file containing OBJECT_ID; OBJECT_SUB_ID; DATE; TIME; VALUE; REM; QLT; REL
		/// </summary>
		/// <param name="loggerRecord"></param>
		/// <returns>a string which can be appended in the NITG format</returns>
		private string CreateDataLine(LoggerRecord loggerRecord, string objectID, string subObjectID)
		{
			string dataLine = string.Empty;
			// Index 18 is the #COLUMN_SEPERATOR row.
			string attributeSeparator = m_attributes[18, 1];//ColumnSeperator

			//Date in the format "YYYY/MM/DD";
			string pDate = loggerRecord.DateTime.ToString("yyyy\\/MM\\/dd");

			//Time in the format "HH24:MI:SS"
			string pTime = loggerRecord.DateTime.ToString("HH':'mm':'ss");

			double pValue;
			if (m_isThisExportAboutApprove && m_approved)
			{
				pValue = (double)(loggerRecord.CurrentValue + loggerRecord.CorrectionFactor);
			}
			else
			{
				pValue = (double)loggerRecord.CurrentValue;
			}

			// This converts the value chosen above to centimetres; the result is cut to an
			// integer.
			pValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(pValue, "CM", ParameterType.DiverPressure);

			// Four trailing separators leave the REM, QLT, REL and NOTE columns empty.
			dataLine += objectID + attributeSeparator + subObjectID + attributeSeparator
						+ pDate + attributeSeparator + pTime + attributeSeparator + ((int)(pValue)).ToString()
						+ attributeSeparator + attributeSeparator + attributeSeparator + attributeSeparator + Environment.NewLine;

			return dataLine;
		}

		private string CreateDataLine(DateTime dateTime, string objectID, string subObjectID)
		{
			string dataLine = string.Empty;
			string attributeSeparator = m_attributes[18, 1];//ColumnSeperator

			//Date in the format "YYYY/MM/DD";
			string pDate = dateTime.ToString("yyyy\\/MM\\/dd");

			//Time in the format "HH24:MI:SS"
			string pTime = dateTime.ToString("HH':'mm':'ss");

			// With the value also empty, this line ends in five separators after the time.
			dataLine += objectID + attributeSeparator + subObjectID + attributeSeparator
						+ pDate + attributeSeparator + pTime + attributeSeparator
						+ attributeSeparator + attributeSeparator + attributeSeparator + attributeSeparator + Environment.NewLine;

			return dataLine;
		}
	}
}
