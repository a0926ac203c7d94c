/*
 * Builds the text of a NITG exchange file for one data series: a header of "key= value" lines
 * followed by one semicolon-separated line per timestamp. The constructor fills the 22-row
 * m_attributes table with header keys and defaults. CreateNITGContent has CreateNITGFileHead fill
 * in the date, version and a few fixed rows and print every row. CreateNITGFileData then gathers
 * the timestamps of all parameters and writes a line for each, taking the value from one pressure
 * parameter where it has a record. Row 18 of the table also supplies the data-line separator.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiverOffice.BL;

namespace DiverOffice.BL
{
    public class FileNITG
    {
        private const int NUMBEROFATTRIBUTES = 22;
        /// <summary>
        /// Written into the #COLUMN header row; it matches the nine #COLUMN_INFO rows and the nine
        /// separators each data line carries.
        /// </summary>
        private const int NUMBEROFCOLUMNS = 9;

        private String m_attributeSeperator;
        private String m_oneSpaceAfterSeperator;
        private ValueUnit pressureValueUnit;

        public string CreateNITGContent(DataSeries dataSeries, ExportSettings exportSettings)
        {
            string fileContent = String.Empty;

            pressureValueUnit = dataSeries.Settings.Master;

            fileContent = CreateNITGFileHead();
            fileContent+=CreateNITGFileData(dataSeries, exportSettings.ExportUncompensated);

            return fileContent;
        }

        private string CreateNITGFileHead()
        {
            // Day, month and year are joined by hyphens without zero padding. These writes change
            // the instance's table in place, so every call overwrites the same slots.
            m_attributes[3, 1] = DateTime.Now.Day + "-" + DateTime.Now.Month + "-" + DateTime.Now.Year;
            m_attributes[1, 1] = ApplicationController.GetInstance().VersionNumber;

            m_attributes[5, 1] = "DIVER ALTALIX";
            m_attributes[7, 1] = "GWL";
            m_attributes[8, 1] = NUMBEROFCOLUMNS.ToString();

            String headerValue = String.Empty;

            // Length counts all 44 cells, so half of it is the 22 rows; each row prints as, for
            // example, "#COLUMN= 9", or "#EOH= " when the value is empty.
            for (int i = 0; i < (m_attributes.Length / 2); i++)
            {
                headerValue += m_attributes[i, 0] + m_attributeSeperator + m_oneSpaceAfterSeperator
                    + m_attributes[i, 1] + Environment.NewLine;
            }

            return headerValue;
        }

        private string CreateNITGFileData(DataSeries dataSeries, bool exportUncompensated)
        {
            ParameterType parameterType;

            // Compensated pressure is the default; if the series has no such parameter, the check
            // below falls back to the raw Diver pressure.
            if( exportUncompensated )
                parameterType = ParameterType.DiverPressure;
            else
            parameterType = ParameterType.CompensatedPressure;
            int parameterID = dataSeries.ParameterList.GetParameterIdByType(parameterType);
            LoggerParameter loggerParameter;

            if (parameterID == LoggerParameter.InvalidParameterID)
            {
                parameterType = ParameterType.DiverPressure;
                parameterID = dataSeries.ParameterList.GetParameterIdByType(parameterType);
            }

            // Used as an ordered set: every timestamp from every parameter, ascending, with
            // duplicates skipped by the ContainsKey check; the values stay null.
            SortedList<DateTime, object> dateTimeList = new SortedList<DateTime,object>();
            foreach (LoggerParameter parameter in dataSeries.ParameterList)
            { 
                foreach (LoggerRecord record in parameter.Records)
                {
                    if (!dateTimeList.ContainsKey(record.DateTime))
                        dateTimeList.Add(record.DateTime, null);
                }
            }

            loggerParameter = dataSeries.ParameterList[parameterID];
            int countDataLines = loggerParameter.Records.Count;

            string objectID = String.Empty;
            string subObjectID = String.Empty;

            GetObjectIDAndSubObjectID(dataSeries, out objectID, out subObjectID);

            String dataLines = String.Empty;
            StringBuilder sb = new StringBuilder();
            // Every collected timestamp gets a line, so a time recorded only by another parameter
            // still appears, with an empty value column.
            foreach (DateTime t in dateTimeList.Keys)
            {
                if (loggerParameter.Records.Contains(t))
                    sb.Append(CreateDataLine(loggerParameter.Records[t], objectID, subObjectID));
                else
                    sb.Append(CreateDataLine(t, objectID, subObjectID));
            }
            dataLines = sb.ToString(); //now its a line ready to print

            return dataLines;
        }

        private void GetObjectIDAndSubObjectID(DataSeries dataSeries,out string objectID, out string subObjectID)
        {

            string locationName = dataSeries.LocationInformation.Name;

            // Splits at the last underscore, or at the last hyphen when there is no underscore or
            // it is the first character. "WELL_7" gives "WELL" and "007"; "WELL_1234" keeps "001"
            // because the number is longer than three digits; "WELL_" and "WELL" both give "WELL"
            // and "001".
            int position = locationName.LastIndexOf("_");
            if (position <= 0)
                position = locationName.LastIndexOf("-");

            objectID = String.Empty;
            subObjectID = "001";

            if (position <= 0)
                objectID = locationName;
            else
            {
                objectID = locationName.Substring(0, position);
                if (locationName.Length > position+1)
                {
                    string subObjectIDFromLocation = locationName.Substring(position + 1, locationName.Length - position - 1);
                    int iValue;
                    // A non-numeric suffix keeps "001"; parsing drops leading zeros, so "WELL_007"
                    // yields 7 before padding.
                    if (int.TryParse(subObjectIDFromLocation, out iValue))
                        if (iValue.ToString().Length <= 3)
                            subObjectID = iValue.ToString();
                }
            }

            int countDigits = subObjectID.Length;

            // Left-pads with zeros to three characters; a value already three characters long is
            // unchanged.
            for (int i = 0; i < 3 - countDigits; i++)
                subObjectID = "0" + subObjectID;
        }

        private string CreateDataLine(LoggerRecord loggerRecord, string objectID, string subObjectID)
        {
            string dataLine = String.Empty;
            // Taken from the #COLUMN_SEPERATOR header row, so the header and the data use the same
            // separator.
            string attributeSeperator = m_attributes[18, 1];

            // The escaped slashes and quoted colons are literal, so the output uses / and :
            // whatever the current culture's separators are, matching the YYYY/MM/DD and
            // HH24:MI:SS column info.
            string dateTime = loggerRecord.DateTime.ToString("yyyy\\/MM\\/dd");
            string time = loggerRecord.DateTime.ToString("HH':'mm':'ss");
            double value = (double)loggerRecord.CurrentValue;
            // Converts to centimetres as DiverPressure; the int cast below truncates toward zero,
            // so 123.9 becomes 123.
            value = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(loggerRecord.CurrentValue, "CM", ParameterType.DiverPressure);

            // Five filled columns, then four empty ones (REM, QLT, REL, NOTE), with a separator
            // after each column, ending like "...;14:30:00;123;;;;;".
            dataLine = (dataLine + objectID + attributeSeperator + subObjectID + attributeSeperator
                + dateTime + attributeSeperator + time + attributeSeperator +((int) value).ToString() + attributeSeperator
                + attributeSeperator + attributeSeperator + attributeSeperator + attributeSeperator + Environment.NewLine);

            return dataLine;
        }

        /// <summary>
        /// For timestamps the chosen parameter lacks: the same layout as the other overload, but
        /// the value column stays empty.
        /// </summary>
        private string CreateDataLine(DateTime dateTime, string objectID, string subObjectID)
        {
            string dataLine = String.Empty;
            string attributeSeperator = m_attributes[18, 1];

            string date = dateTime.ToString("yyyy\\/MM\\/dd");
            string time = dateTime.ToString("HH':'mm':'ss");

            dataLine = (dataLine + objectID + attributeSeperator + subObjectID + attributeSeperator
                + date + attributeSeperator + time + attributeSeperator + attributeSeperator
                + attributeSeperator + attributeSeperator + attributeSeperator + attributeSeperator + Environment.NewLine);

            return dataLine;
        }


        /// <summary>
        /// Constructor computes the file content sequences
        /// </summary>
        public FileNITG()
        {
            m_attributeSeperator = "=";
            m_oneSpaceAfterSeperator = " ";
            // Column 0 holds the header key and column 1 its value; rows 1, 3, 5, 7 and 8 are
            // overwritten when the header is built.
            String[,] attributes = new String[NUMBEROFATTRIBUTES, 2];
            attributes[0, 0] = "#TNO_NITG_EXCHANGE_FILE";
            attributes[0, 1] = "";
            attributes[1, 0] = "#VERSION";
            attributes[1, 1] = "1,1,0";
            attributes[2, 0] = "#FILE_SOURCE";
            attributes[2, 1] = "<<for reports only>>";
            attributes[3, 0] = "#FILE_DATE";
            attributes[3, 1] = "";
            attributes[4, 0] = "#DATA_SET_NAME_IN";
            attributes[4, 1] = "DINO";
            attributes[5, 0] = "#DATA_SET_NAME_OUT";
            attributes[5, 1] = "";
            attributes[6, 0] = "#REMARK";
            attributes[6, 1] = "";
            attributes[7, 0] = "#OBJECT_MEASUREMENT_TYPE";
            attributes[7, 1] = "";
            attributes[8, 0] = "#COLUMN";
            attributes[8, 1] = "";
            attributes[9, 0] = "#COLUMN_INFO";
            attributes[9, 1] = "1, OBJECT_ID";
            attributes[10, 0] = "#COLUMN_INFO";
            attributes[10, 1] = "2, OBJECT_SUB_ID";
            attributes[11, 0] = "#COLUMN_INFO";
            attributes[11, 1] = "3, DATE, YYYY/MM/DD";
            attributes[12, 0] = "#COLUMN_INFO";
            attributes[12, 1] = "4, TIME, HH24:MI:SS";
            attributes[13, 0] = "#COLUMN_INFO";
            attributes[13, 1] = "5, VALUE , CM , MP";
            attributes[14, 0] = "#COLUMN_INFO";
            attributes[14, 1] = "6, REM";
            attributes[15, 0] = "#COLUMN_INFO";
            attributes[15, 1] = "7, QLT";
            attributes[16, 0] = "#COLUMN_INFO";
            attributes[16, 1] = "8, REL";
            attributes[17, 0] = "#COLUMN_INFO";
            attributes[17, 1] = "9, NOTE";
            attributes[18, 0] = "#COLUMN_SEPERATOR";
            attributes[18, 1] = ";";
            attributes[19, 0] = "#DATA_INSERT_METHOD";
            attributes[19, 1] = "";
            attributes[20, 0] = "#DATA_UPDATE_METHOD";
            attributes[20, 1] = "";
            attributes[21, 0] = "#EOH";
            attributes[21, 1] = "";
            m_attributes = attributes;
        }

        /// <summary>
        /// Set by the constructor and changed in place by CreateNITGFileHead; read by the header
        /// loop and by both CreateDataLine overloads.
        /// </summary>
        private String[,] m_attributes;
    }
}
