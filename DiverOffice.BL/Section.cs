/*
 * Parses the text of one MON file section. The caller sets Name, CreatedBy, NumberOfParameters,
 * the Fields list of Field objects and the SectionStream, then calls ParseSection, which reads
 * from the stream's current position. The first line is the bracketed section header. After it, a
 * "Head" section is read as name:value lines and a "Data" section as rows of date, time and one
 * value per parameter. Any other section is read as name=value settings. Head and settings lines
 * fill the prepared Fields by position and also append their values to Values. Data rows append
 * flat to Values and set LoseData when a reading is missing. A failure inside a parser is rethrown
 * as a FileContentErrorException whose PartOfError names the kind of section.
 */
using System;
using System.IO;
using System.Collections;

namespace DiverOffice.BL
{
    /// <summary>
    /// Section of a MON file
    /// </summary>
    internal class Section
    {

        #region Member variables
        /// <summary>
        /// Raw text of this section. It can only be set from outside, through the write-only
        /// SectionStream property.
        /// </summary>
        private MemoryStream m_sectionStream;
        /// <summary>
        /// Field objects in the same order as the lines they describe. The head and settings
        /// parsers fill them by position, so a section with more tag lines than fields throws and
        /// is reported as a parse error.
        /// </summary>
        private ArrayList m_sectionFields;
        /// <summary>
        /// Flat list of parsed values. For data sections each accepted row adds NumberOfParameters
        /// + 2 entries: date, time, then the readings.
        /// </summary>
        private ArrayList m_sectionValues;
        private int m_numberOfParameters;
        /// <summary>
        /// Set by the data parsers when any row has a missing reading. Nothing in this class resets
        /// it.
        /// </summary>
        private bool m_loseData;
        private SectionType m_sectionType;
        private int m_countOfLines;
        /// <summary>
        /// Column widths for the fixed-layout data rows, each column followed by one separator
        /// character. With these widths, the date is at 0-9, the time at 11-21, the first reading
        /// at 23-33 and the next at 35-45.
        /// </summary>
        private const int LENGTHOFDATE = 10;
        private const int LENGTHOFTIME = 11;
        private const int LENGTHOFDATA = 11;
        private const string DELIMIT = " ";


        private string m_sectionName = string.Empty;
        private string m_sectionAttribute = string.Empty;
        private string m_createdBy = string.Empty;

        private string m_sectionNameInFile = string.Empty;

        #endregion

        #region Construction and destruction
        public Section()
        {
            m_sectionFields = new ArrayList();
            m_sectionValues = new ArrayList();
            m_sectionStream = new System.IO.MemoryStream();
        }
        #endregion


        #region Properties
        public string Name
        {
            get { return m_sectionName; }
            set { m_sectionName = value; }
        }

        public string Attribute
        {
            get { return m_sectionAttribute; }
            set { m_sectionAttribute = value; }
        }

        public ArrayList Values
        {
            get { return m_sectionValues; }
        }

        public ArrayList Fields
        {
            get
            {
                return m_sectionFields;
            }

            set
            {
                m_sectionFields = value;
            }
        }

        public MemoryStream SectionStream
        {
            set { m_sectionStream = value; }
        }

        public string CreatedBy
        {
            get
            {
                return m_createdBy;
            }

            set
            {
                m_createdBy = value;
            }
        }

        public int NumberOfParameters
        {
            get { return m_numberOfParameters; }
            set { m_numberOfParameters = value; }
        }

        public bool LoseData
        {
            get { return m_loseData; }
        }

        public SectionType sectionType
        {
            get { return m_sectionType; }
            set { m_sectionType = value; }
        }

        public int CountOfLines
        {
            get { return m_countOfLines; }
            set { m_countOfLines = value; }
        }
        #endregion

        #region Public methods
        public void ParseSection()
        {
            try
            {
                // Created up front so that each branch can set PartOfError and throw the same
                // exception type. The caller then sees which kind of section failed rather than
                // the underlying error.
                FileContentErrorException ex = new FileContentErrorException();

                StreamReader streamReader = new StreamReader(m_sectionStream);
                // The first line is always consumed. Only non-Head sections use it, to get the
                // bracketed name.
                string data = streamReader.ReadLine();
                // "Head" matches in any letter case, but only the exact spelling "Data" selects
                // data parsing. Any other name, or "data" in other casing, goes to the settings
                // parser.
                if (string.Compare(m_sectionName, "Head", true) == 0)
                {
                    try
                    {
                        ParseSectionHead(streamReader, ":");
                    }
                    catch
                    {
                        ex.PartOfError = AppStrings.appMsgMONFileHeadError;
                        throw ex;
                    }
                }
                else
                {
                    // Takes the text between the first '[' and the first ']'. For example "[Logger
                    // settings]" gives "Logger settings".
                    int start = data.IndexOf("[");
                    int end = data.IndexOf("]");

                    m_sectionNameInFile = data.Substring(start + 1, end - start - 1);
                    if (m_sectionName.Equals("Data"))//Data format
                    {
                        try
                        {
                            // A CreatedBy containing "LDM" selects the fixed-width layout; any
                            // other creator is parsed as space-separated tokens.
                            if (m_createdBy.IndexOf("LDM") >= 0)
                            {
                                ParseSectionData(streamReader, m_numberOfParameters);
                            }
                            else
                            {
                                ParseSectionData(streamReader, " ", m_numberOfParameters);
                            }
                        }
                        catch
                        {
                            ex.PartOfError = AppStrings.appMsgMONFileDataError;
                            throw ex;
                        }
                    }
                    else
                    {
                        try
                        {
                            ParseSectionSettings(streamReader, "=");
                        }
                        catch
                        {
                            ex.PartOfError = AppStrings.appMsgMONFileSettingsError;
                            throw ex;
                        }
                    }
                }
            }
            catch (FileContentErrorException fileContentErrorException)
            {
                throw fileContentErrorException;
            }
        }


        /// <summary>
        /// Each line is split at its first delimiter, so "TIME: 12:30:00" gives the name "TIME" and
        /// the value "12:30:00". Lines with no delimiter, or with the delimiter as the first
        /// character, are skipped. A line whose trimmed name is empty does not use up a field.
        /// </summary>
        private void ParseSectionHead(StreamReader streamReader, string delimit)
        {
            try
            {
                int index = 0;
                while (!streamReader.EndOfStream)
                {
                    string line = streamReader.ReadLine();

                    int pos = line.IndexOf(delimit);
                    if (pos > 0)
                    {
                        string tagName = string.Empty;
                        string tagValue = string.Empty;

                        tagName = line.Substring(0, pos).Trim();
                        tagValue = line.Substring(pos + 1, line.Length - pos - 1).Trim();
                        if (!tagName.Equals(string.Empty))
                        {
                            Field field = m_sectionFields[index++] as Field;
                            if (string.Compare(tagName, "TIME", true) == 0)
                            {
                                // Dashes in a TIME value become colons, so "12-30-00" is stored as
                                // "12:30:00".
                                tagValue = tagValue.Replace("-", ":");
                            }
                            field.NameInFile = tagName;
                            field.Value = tagValue;
                            m_sectionValues.Add(tagValue);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ParseSectionSettings(StreamReader streamReader, string delimit)
        {
            try
            {
                int index = 0;
                while (!streamReader.EndOfStream)
                {
                    string line = streamReader.ReadLine();

                    int pos = line.IndexOf(delimit);
                    // Unlike the head parser, a line that starts with '=' is accepted here.
                    if (pos >= 0)
                    {
                        string tagName = string.Empty;
                        string tagValue = string.Empty;

                        tagName = line.Substring(0, pos).Trim();
                        tagValue = line.Substring(pos + 1, line.Length - pos - 1).Trim();

                        // The field index advances before the empty-name check. A line such as
                        // "=x" therefore uses up a field without filling it or adding a value.
                        Field field = m_sectionFields[index++] as Field;
                        if (!tagName.Equals(string.Empty))
                        {
                            field.NameInFile = tagName;
                            // For these four fields the value is split at its first space into a
                            // number and a unit. "12.5 m" stores the value "12.5" and sets
                            // field.Unit to "m".
                            if ((string.Compare(field.Name, "Reference level", true) == 0) ||
                                (string.Compare(field.Name, "Range", true) == 0) ||
                                (string.Compare(field.Name, "Master level", true) == 0) ||
                                (string.Compare(field.Name, "Altitude", true) == 0))
                            {
                                int pos1 = tagValue.IndexOf(" ");
                                // An empty value leaves field.Unit as it was.
                                if (tagValue.Length > 0)
                                {
                                    string value = string.Empty;
                                    string unit = string.Empty;
                                    if (pos1 >= 0)
                                    {
                                        value = tagValue.Substring(0, pos1).Trim();
                                        unit = tagValue.Substring(pos1 + 1, tagValue.Length - pos1 - 1).Trim();
                                    }
                                    else
                                    {
                                        value = tagValue;
                                    }

                                    // A value without number holds only the unit
                                    if (!Utility.IsNumeric(value)
                                        && Telnetia.Ms.Units.UnitConverter.Unit.IsConvertible(value, value)
                                        && !Telnetia.Ms.Units.UnitConverter.Unit.IsConvertible(unit, unit))
                                    {
                                        // Applies when the lone or first token is not numeric, the
                                        // unit converter accepts it as a unit, and it does not
                                        // accept the second part. For example a value of only "cm"
                                        // then becomes unit "cm" with an empty value, provided the
                                        // converter does not accept the empty text left for the
                                        // unit.
                                        unit = value;
                                        value = string.Empty;
                                    }

                                    field.Unit = unit;
                                    tagValue = value;
                                }
                            }
                            // Dates are stored seconds first, as "ss:mm:hh dd/mm/yy" (dashes
                            // allowed), and ReverseString turns both parts round into
                            // "20yy/mm/dd hh:mm:ss". A value with no space throws.
                            if ((string.Compare(field.Name.Replace(" ", ""), "Startdate/time", true) == 0) ||
                                (string.Compare(field.Name.Replace(" ", ""), "Enddate/time", true) == 0))
                            {
                                // convert mon date string to real date
                                int position = tagValue.IndexOf(" ");
                                string strTime = tagValue.Substring(0, position).Trim();
                                string strDate = tagValue.Substring(position + 1, tagValue.Length - position - 1).Trim();

                                // Check for two different notations
                                if (strDate.IndexOf('-') > 0)
                                {
                                    strDate = strDate.Replace('-', '/');
                                }

                                ReverseString(ref strTime, ':');
                                ReverseString(ref strDate, '/');
                                // For example "05:30:14 28-02-09" gives strTime "14:30:05" and
                                // strDate "09/02/28", so the stored value is "2009/02/28
                                // 14:30:05".
                                strDate = "20" + strDate;
                                tagValue = strDate + " " + strTime;
                            }
                            // Values are appended only for lines with a non-empty name.
                            field.Value = tagValue;
                            m_sectionValues.Add(tagValue);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads whitespace-separated rows. The line right after the section header is read and
        /// then overwritten, so it is never parsed as data. Tabs become spaces, and the terminator
        /// line "END OF DATA FILE OF DATALOGGER FOR WINDOWS" is skipped.
        /// </summary>
        private void ParseSectionData(StreamReader streamReader, string delimit, int numberOfParameters)
        {
            try
            {
                string data = streamReader.ReadLine();
                while (!streamReader.EndOfStream)
                {
                    // Room for the date, the time and one token per parameter.
                    string[] fields = new string[numberOfParameters + 2];
                    int index = 0;
                    data = streamReader.ReadLine();
                    data = data.Replace("\t", " ");
                    if (!data.Equals("END OF DATA FILE OF DATALOGGER FOR WINDOWS"))
                    {
                        int pos = -1;
                        // The loop stops when no delimiter remains or a delimiter is the first
                        // character. The leftover part is trimmed after each token, so runs of
                        // spaces count as one separator.
                        while ((pos = data.IndexOf(delimit)) > 0)
                        {
                            string field = string.Empty;
                            string strLeftData = string.Empty;

                            field = data.Substring(0, pos).Trim();
                            strLeftData = data.Substring(pos + 1, data.Length - pos - 1).Trim();
                            if (!field.Equals(string.Empty))
                            {
                                // Tokens beyond the array are still counted but not stored, so an
                                // overlong row reaches neither row-count case below.
                                if (index < fields.Length)
                                {
                                    fields[index] = field;
                                }
                                index++;
                                data = strLeftData;
                            }
                        }
                        // Whatever text is left after the last separator is the final token.
                        if (index < fields.Length)
                        {
                            fields[index] = data;
                        }
                        index++;
                        // A row with exactly date, time and all readings is copied as it is.
                        if (index == numberOfParameters + 2)//last data
                        {
                            for (int i = 0; i < numberOfParameters + 2; i++)
                            {
                                m_sectionValues.Add(fields[i]);
                            }
                        }
                        else if (index == numberOfParameters + 1)//Data lose
                        {
                            // A row one token short is taken to be missing its first reading. With
                            // two parameters, "2009/02/28 14:30:05 1.5" adds "2009/02/28",
                            // "14:30:05", "" and "1.5", and sets LoseData. Rows with any other
                            // token count are dropped.
                            m_sectionValues.Add(fields[0]);
                            m_sectionValues.Add(fields[1]);
                            m_sectionValues.Add(string.Empty);
                            for (int i = 2; i < numberOfParameters + 1; i++)
                            {
                                m_sectionValues.Add(fields[i]);
                            }
                            m_loseData = true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fixed-width variant, used for files whose CreatedBy contains "LDM". It also skips the
        /// line after the header. Each row must be long enough for every column. With two
        /// parameters that means at least 46 characters, since Substring throws on a shorter row
        /// and the error is reported as a data error.
        /// </summary>
        private void ParseSectionData(StreamReader streamReader, int numberOfParameters)
        {
            try
            {
                string data = streamReader.ReadLine();
                while (!streamReader.EndOfStream)
                {
                    data = streamReader.ReadLine();
                    if (!data.Equals("END OF DATA FILE OF DATALOGGER FOR WINDOWS"))
                    {
                        int pos = 0;
                        string strDate = data.Substring(pos, LENGTHOFDATE).Trim();
                        pos = pos + LENGTHOFDATE + 1;
                        m_sectionValues.Add(strDate);
                        string strTime = data.Substring(pos, LENGTHOFTIME).Trim();
                        pos = pos + LENGTHOFTIME + 1;
                        m_sectionValues.Add(strTime);
                        for (int i = 0; i < m_numberOfParameters; i++)
                        {
                            string strParamData = data.Substring(pos, LENGTHOFDATA).Trim();
                            pos = pos + LENGTHOFDATA + 1;
                            m_sectionValues.Add(strParamData);
                            // A blank column is kept as an empty value, so the row keeps its width
                            // in Values, and LoseData is set.
                            if (strParamData.Equals(string.Empty))
                            {
                                m_loseData = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Names are compared without spaces and in any letter case, so "startdate/time" finds
        /// "Start date/time". The first match is returned, or null when there is none.
        /// </summary>
        public Field GetField(string fieldName)
        {
            try
            {
                for (int index = 0; index < m_sectionFields.Count; index++)
                {
                    Field field = m_sectionFields[index] as Field;
                    if (string.Compare(field.Name.Replace(" ", ""), fieldName.Replace(" ", ""), true) == 0)
                    {
                        return field;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets the value on every field whose name matches by the same rule as GetField. No error
        /// is raised when none matches.
        /// </summary>
        public void SetField(string fieldName, string value)
        {
            try
            {
                for (int index = 0; index < m_sectionFields.Count; index++)
                {
                    if (string.Compare((m_sectionFields[index] as Field).Name.Replace(" ", ""), fieldName.Replace(" ", ""), true) == 0)
                    {
                        (m_sectionFields[index] as Field).Value = value;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion

        #region Private methods
        //reverses the order of the delimited items
        //for example:"13:45:58" will be exchanged to "58:45:13"

        private void ReverseString(ref string data, char delimit)
        {
            // Rebuilds the text by putting each item in front of what has been built so far. Every
            // item except the last gets a leading delimiter, so the result has no trailing
            // delimiter.
            string[] items = data.Split(delimit);

            int count = items.Length;

            if (count <= 0)
                return;

            data = string.Empty;
            for (int index = 0; index < count; index++)
            {
                if (index + 1 < count)
                {
                    data = delimit.ToString() + items[index] + data;
                }
                else
                {
                    data = items[index] + data;
                }
            }
        }

        private void ParseDateString(ref string data, char delimit)
        {
            // Each item is parsed as an integer, which removes leading zeros: "09/02/05" gives
            // "9/2/5". A non-numeric item throws FormatException.
            string[] items = data.Split(delimit);

            int count = items.Length;

            if (count <= 0)
                return;

            data = string.Empty;
            for (int index = 0; index < count; index++)
            {
                if (index + 1 < count)
                {
                    data = data + int.Parse(items[index]) + delimit;
                }
                else
                {
                    data = data + int.Parse(items[index]);
                }
            }
        }
        #endregion
    }

}
