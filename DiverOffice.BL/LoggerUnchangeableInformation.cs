/*
 * Holds one logger's database ID, type ID, serial number and parameter count. An ID of -1 means
 * the logger has not been stored yet. Only ID and TypeID can change after construction. The serial
 * number and parameter count are set only by a constructor: from separate values, by copying, or
 * by parsing a fixed-layout serial-information string.
 */
using System;

namespace DiverOffice.BL
{
    public class LoggerUnchangeableInformation
    {
        int m_id;
        int m_typeID;
        string m_serialNumber;
        int m_numberOfParameters;

        /// <summary>
        /// -1 marks the numeric fields as unset.
        /// </summary>
        public LoggerUnchangeableInformation()
        {
            m_id = -1;
            m_typeID = -1;
            m_serialNumber = "";
            m_numberOfParameters = -1;
        }

        public LoggerUnchangeableInformation(int typeID, string serialNumber, int numberOfParameters)
        {
            m_id = -1;
            m_typeID = typeID;
            m_serialNumber = serialNumber;
            m_numberOfParameters = numberOfParameters;
        }

        /// <summary>
        /// Expects a string of at least 15 characters; a shorter string makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public LoggerUnchangeableInformation(string loggerSerialInformation)
        {
            // Only the ID is set to -1 here; a number that does not parse leaves its field at the
            // int default of 0.
            m_id = -1;

            int i;
            // Characters 13–14 hold the type. For example, " 7" trims to "7" and gives type 7; two
            // letters would leave m_typeID at 0.
            if (int.TryParse(loggerSerialInformation.Substring(13, 2).Trim(), out i))
            {
                m_typeID = Convert.ToInt32(loggerSerialInformation.Substring(13, 2).Trim(), 10);
            }

            // Five characters starting at index 5, kept untrimmed.
            m_serialNumber = loggerSerialInformation.Substring(5, 5);

            // Characters 11–12 hold the parameter count, parsed the same way as the type.
            if (int.TryParse(loggerSerialInformation.Substring(11, 2).Trim(), out i))
            {
                m_numberOfParameters = Convert.ToInt32(loggerSerialInformation.Substring(11, 2).Trim(), 10);
            }
        }

        public LoggerUnchangeableInformation(int id, int typeID, string serialNumber, int numberOfParameters)
        {
            m_id = id;
            m_typeID = typeID;
            m_serialNumber = serialNumber;
            m_numberOfParameters = numberOfParameters;
        }

        /// <summary>
        /// Copies all four fields; the serial string reference is shared, which is harmless since
        /// strings are immutable.
        /// </summary>
        public LoggerUnchangeableInformation(LoggerUnchangeableInformation loggerUnchangeableInformation)
        {
            m_id = loggerUnchangeableInformation.m_id;
            m_typeID = loggerUnchangeableInformation.m_typeID;
            m_serialNumber = loggerUnchangeableInformation.m_serialNumber;
            m_numberOfParameters = loggerUnchangeableInformation.m_numberOfParameters;
        }

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public int TypeID
        {
            get { return m_typeID; }
            set { m_typeID = value; }
        }

        public string SerialNumber
        {
            get { return m_serialNumber; }
        }

        public int NumberOfParameters
        {
            get { return m_numberOfParameters; }
        }
    }
}
