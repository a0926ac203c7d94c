/*
 * Parses a diver logger data file kept in one byte buffer. Fixed offsets hold the header text
 * fields, 84-byte channel blocks, the timing fields after those blocks, and a data body of
 * two-byte readings that ends at an end marker. The file constructor reads the file once into the
 * buffer and closes it, so all later file content comes from m_buffer and m_fileSize.
 * ReadDataSeriesSettingInDatFile and ReadLoggerParameterSettingsInDatFile build the settings
 * objects that ReadRecords needs to turn the body into timed LoggerRecord lists. QAQCFilter and
 * IsHeaderCorrupted scan the same bytes for out-of-range readings and stray marker bytes, and
 * build user messages from AppStrings texts.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;

namespace DiverOffice.BL
{
    /// <summary>
    /// Each instance wraps the bytes of one file. No method keeps a read position in a field, so
    /// readers such as ReadRecords walk the buffer with their own local pointer.
    /// </summary>
    public class LoggerDataFile
    {
        /// <summary>
        /// Holds the whole file image. Header fields are read at fixed offsets, and each byte is
        /// cast to one char, so those text fields are single-byte.
        /// </summary>
        byte[] m_buffer;
        /// <summary>
        /// Upper bound on the bytes the file constructor reads. GetSpecialLocationName also checks
        /// its 64-byte read against this size.
        /// </summary>
        const int BUFFERSIZE = 721000;

        FileStream m_fs;
        /// <summary>
        /// Length of the file on disk, used as the limit of the data in the buffer. It stays 0 when
        /// the instance is built from a byte array.
        /// </summary>
        long m_fileSize;


        /// <summary>
        /// Raised by ReadRecords each time the whole-number percentage of the buffer walked
        /// changes.
        /// </summary>
        public event ProcessingEventHandler Processing;

 

        //######################################
        //
        //	CONSTRACTOR
        //
        //######################################

        public LoggerDataFile(string fileName)
        {
            // The buffer is allocated at full size before the open, so a file shorter than
            // BUFFERSIZE leaves zeros after its last byte.
            m_buffer = new byte[BUFFERSIZE];
            try
            {
                // A failure to open propagates to the caller, and the finally block still runs
                // with m_fs null.
                m_fs = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                // The length is taken before reading because the stream is closed right after, and
                // later methods only have this number.
                m_fileSize = m_fs.Length;


                // A single Read of up to BUFFERSIZE bytes. Its return count is not kept, so
                // m_fileSize, not the count of bytes read, marks the data limit.
                m_fs.Read(m_buffer, 0, BUFFERSIZE);
            }
            finally
            {
                // Closing in finally releases the file whether the read succeeded or threw, and
                // nulling m_fs leaves the instance holding only the buffer.
                if (m_fs != null)
                {
                    m_fs.Close();
                    m_fs.Dispose();
                }
                m_fs = null;
            }
        }

        public void Close()
        {
            // Disposes and clears m_fs if it is set. A second call finds it null and does nothing.
            if (m_fs != null)
            {
                m_fs.Close();
                m_fs.Dispose();
            }
            m_fs = null;
        }
 

        /// <summary>
        /// Wraps bytes already in memory. m_fileSize is not set and stays 0, so IsDataEnd reports
        /// the end at once, GetDataEndPoint returns 0 and IsLoggerDataFileEmpty returns false.
        /// </summary>
        public LoggerDataFile(byte[] buffer)
        {
            m_buffer=buffer;
        }

        //######################################
        //
        //	FUNCTION
        //
        //######################################

		// To check if file header was corrupted.
        public bool IsHeaderCorrupted(out string message)
        {
            message = string.Empty;
            // The flag starts true and is cleared by either check below. A cleared flag builds the
            // message and returns false. So true comes back only when the first three bytes are
            // all 0xFF and no marker byte sits in the header past index 22, or when the buffer is
            // null or has at most 3 bytes.
            bool isHeaderCorrupted = true;
            try
            {
                if (m_buffer != null && m_buffer.Length > 3)
                {
                    // Any of the first three bytes other than 0xFF clears the flag; for example
                    // 0xFF 0xFF 0x00 does.
                    for (int i = 0; i < 3; i++)
                    {
                        if (m_buffer[i] != 0xFF)
                        {
                            isHeaderCorrupted = false;
                        }
                    }

                    // The header length depends on the channel digit at offset 35. A non-digit
                    // there throws, and the catch returns false with an empty message.
                    int iDataHeaderSize = GetBufferSizeForDataHeader();

                    byte[] DataHeader = new byte[iDataHeaderSize];
                    Array.Copy(m_buffer, DataHeader, iDataHeaderSize);

                    // isHeadArrayCorrupted ignores indices 0 to 22, which cover the three leading
                    // bytes and the 20-byte location field at offset 3.
                    if (isHeadArrayCorrupted(DataHeader))
                    {
                        isHeaderCorrupted = false;
                    }
                }

                if (isHeaderCorrupted == false)
                {
                    // These reads come from the same buffer. An exception here also lands in the
                    // catch, which returns false while message is still empty.
                    String serialNo = GetSerialNumber();
                    String loggerType = GetDiverType();
                    String location = GetLocationName().Trim();

                    message = loggerType + AppStrings.appQAQCWithSerialNo + serialNo + AppStrings.appQAQCAtLocation + '\'' + location + '\'' + AppStrings.appQAQCContainsCorruptedData;

                }

                return isHeaderCorrupted;
            }
            catch
            {
                return false;
            }
        }

        public  string GetSerialNumber()
        {
            // serial number: 5 bytes starting at offset 28
            System.Char[] serialNumber = new char[5];		
            // Bytes 28 to 32 are widened one by one to chars. They are characters 5 to 9 of the
            // 16-byte serial block that ReadDataSeriesSettingInDatFile reads from offset 23.
            Array.Copy(m_buffer, 28, serialNumber, 0, 5);
            return new string(serialNumber);
        }

        public string GetDiverType()
        {
            // The numeric id, which may be remapped for DCP files, is looked up through
            // LoggerController. Any failure of that lookup gives the unknown-type text, and an id
            // of -1 from a bad type field is still passed to the lookup.
            int DiverTypeNumber  = GetDiverTypeId();
            try
            {
                return LoggerController.GetInstance().GetLoggerNameByType(DiverTypeNumber);
            }
            catch
            {
                return AppStrings.appMsgQAQCUnknown;
            }
        }

        public int GetDiverTypeId()
        {
            // Two ASCII digits at offsets 36 and 37 give the base type id; for example '1','4'
            // parse to 14.
            System.Char[] sDiverType = new char[2];
            Array.Copy(m_buffer, 36, sDiverType, 0, 2);

            string diverType = new string(sDiverType);

            System.Char[] sDcpPart1 = new char[20]; 
            // These 20 bytes at offset 143 are the span that ReadLoggerParameterSettingsInDatFile
            // reads as the name of channel index 1. Position 12 within them chooses the XT variant
            // below.
            Array.Copy(m_buffer, 143, sDcpPart1, 0, 20);

            string dcp = new string(sDcpPart1);

            int DiverTypeId;
            // The location is read before the try block. So an exception from GetLocationName or
            // its special-location fallback reaches the caller instead of producing -1.
            string LocatioName = GetLocationName().Trim();

            try
            {

                // A type field that is not a number throws here, and the catch returns -1.
                DiverTypeId = int.Parse(diverType);

                if (DiverTypeId == 14)   // the id for DCP
                {

                    // Names shorter than four characters keep id 14, because Substring(0,4) would
                    // throw on them.
                    if(LocatioName.Length>=4)
                    {
                        // Either the "DXT-" location prefix or a "[" at position 12 of the DCP
                        // field selects the XT ids.
                        if (LocatioName.Substring(0,4) == "DXT-" || dcp.Substring(12,1) == "[")
                        {
                            // A '[' at position 12 cannot also start "-----", so id 20 is only
                            // reached through the "DXT-" prefix. For example, location "DXT-Well"
                            // with dashes at DCP positions 12 to 16 gives 20, and a '[' at
                            // position 12 gives 18.
                            if (dcp.Substring(12,5)=="-----")
                            {
                                //change it to DXT-20  ///"-"+"SERIALNO"+"-TEMP/PRESS/COND"
                                DiverTypeId = 20;  // id for DcpXT-20;
                            }
                            else
                            {
                                DiverTypeId = 18; // id for DcpXT-18; 
                            }
                        }

                    }

                }
                return DiverTypeId;
            }
            catch
            {
                return -1; // error!
            }

        }




        /// <summary>
        /// Check if the buffer is corrupted(interrupted during transaction by a physically remove)
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private bool isHeadArrayCorrupted(byte[] array)
        {
            bool finding = false;
            // Returns true at the first byte from 0xFB to 0xFF found after index 22. The same
            // values at indices 0 to 22 do not count, so the three 0xFF lead bytes and a location
            // field of 0xFE bytes do not trigger it.
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == 0xFB || array[i] == 0xFC || array[i] == 0xFD || array[i] == 0xFE || array[i] == 0xFF)
                {
                    if (i > 22)
                    {
                        finding = true;
                        break;
                    }
                }
            }
            return finding;
        }


        /// <summary>
        /// Check if the buffer is corrupted(interrupted during transaction by a physically remove)
        /// </summary>
        /// <param name="array"></param>
        /// <returns></returns>
        private bool isDataArrayCorrupted(byte[] array)
        {
            bool finding = false;
            // Scans only up to the first 0xFD. A 0xFB, 0xFC or 0xFE before it gives true; 0xFF is
            // not tested here, and bytes after the first 0xFD are never seen.
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == 0xFB || array[i] == 0xFC || array[i] == 0xFE)
                {
                    finding = true;
                    break;
                }

                if (array[i] == 0xFD)
                {
                    break;
                }
            }
            return finding;
        }

        private string isDataCorrupted(string serialInformation)
        {
            string retMessage = string.Empty;

            try
            {
                // The span runs from the header end to m_fileSize, so it can include the end
                // marker and anything after it. If m_fileSize is smaller than the header or larger
                // than the buffer, the allocation or copy throws and the catch returns an empty
                // string.
                int headerSize = GetBufferSizeForDataHeader();

                byte[] DataArray = new byte[m_fileSize - headerSize];
                Array.Copy(m_buffer, headerSize, DataArray, 0, DataArray.Length);

                if (isDataArrayCorrupted(DataArray))
                {
                    string serialNo = GetSerialNumber();
                    string location = GetLocationName().Trim();
                    string loggerType = GetDiverType();

                    // This is the same sentence IsHeaderCorrupted builds, so header and body
                    // corruption give identical text for a file.
                    retMessage = loggerType + AppStrings.appQAQCWithSerialNo + serialNo + AppStrings.appQAQCAtLocation + '\'' + location + '\'' + AppStrings.appQAQCContainsCorruptedData;
                }

                return retMessage;

            }
            catch
            {
                return string.Empty;
            }

        }


        public string QAQCFilter(string serialInformation)
        {

            // The header length follows the channel digit at offset 35; for one channel it is 95 +
            // 84 + 17 = 196.
            int headerSize = GetBufferSizeForDataHeader();

            // The data body is taken from the end of the header up to the end marker, so the bytes
            // after the end marker are not scanned as readings.
            byte[] DataArray = new byte[GetDataEndPoint() - headerSize];
            Array.Copy(m_buffer, headerSize, DataArray, 0, DataArray.Length);
 
            int nValue=0;
            string qaqcMessage = string.Empty;
          	/**** QAQC : 
           * A value of 30,000 or more, or of 0, in the pressure, temperature or conductivity
           * channel is reported; corrupted data is reported as well.
            */

            bool[] TestArray = new bool[6]; // 6  {MaxP,MinP,MaxT,MinT,MaxC,MinC}

            // calculate all data sets and create the data test array    
            int numberOfParameters = GetNumberOfLoggerParameters();

            switch (numberOfParameters)
            {
                case (int)LoggerParameters.OneParam: // one parameter
                    //offset of data = 2,  Data[2]+Data[3]*250
                    
                    for (int  i= 0; i < DataArray.Length-1; i+=2 )
                    {
                        // Readings are two bytes, low byte first, in base 250. Bytes 16 and 2 give
                        // 16 + 500 = 516, and bytes 0 and 120 give the raw full scale 30000. The
                        // bound Length - 1 keeps i + 1 in range and skips a lone trailing byte.
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxP] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinP] = true;
                        }
                    }
                    break;

                case (int)LoggerParameters.TwoParams: // two parameters
                    //offset of data = 4

                    for (int i = 0; i < DataArray.Length - 1; i += 4)
                    {
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxP] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinP] = true;
                        }
                    }

                    // Two-channel records are 4 bytes long: channel 0 at record offset 0 and
                    // channel 1 at offset 2. So this loop starts at 2 with the same stride.
                    for (int i = 2; i < DataArray.Length - 1; i += 4)
                    {
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxT] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinT] = true;
                        }
                    }
                    break;

                // The literal 3 handles 6-byte records: pressure flags come from offset 0,
                // temperature from offset 2 and conductivity from offset 4 of each record.
                case 3: // three parameters    
                    // offset of data = 6

                    for (int i = 0; i < DataArray.Length - 1; i += 6)
                    {
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxP] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinP] = true;
                        }
                    }

                    for (int i = 2; i < DataArray.Length - 1; i += 6)
                    {
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxT] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinT] = true;
                        }
                    }

                    for (int i = 4; i < DataArray.Length - 1; i += 6)
                    {
                        nValue = DataArray[i] + 250 * DataArray[i + 1];

                        if (nValue >= 30000)
                        {
                            TestArray[(int)TEST_INDEX.MaxC] = true;
                        }
                        else if (nValue == 0)
                        {
                            TestArray[(int)TEST_INDEX.MinC] = true;
                        }
                    }
                    break;
            }

            // Lines are appended for the minima of pressure, temperature and conductivity, then
            // for the maxima, each after a line break. So the text begins with a break that the
            // prefix below is placed in front of.
            if ( TestArray[(int)TEST_INDEX.MinP]) 
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinPress;
            }

            if (TestArray[(int)TEST_INDEX.MinT])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinTemp;
            }

            if (TestArray[(int)TEST_INDEX.MinC])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinCond;
            }

            if (TestArray[(int)TEST_INDEX.MaxP])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxPress;
            }

            if (TestArray[(int)TEST_INDEX.MaxT])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxTemp;
            }

            if (TestArray[(int)TEST_INDEX.MaxC])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxCond;
            }

            if (qaqcMessage != string.Empty)
            {
                String loggerType = GetDiverType();
                string location = GetLocationName().Trim();
                // Characters 5 to 9 of serialInformation are taken, so it needs at least 10
                // characters or Substring throws. With the 16-byte block from offset 23, these are
                // serial bytes 28 to 32.
                qaqcMessage = loggerType + AppStrings.appQAQCWithSerialNo + serialInformation.Substring(5, 5) + AppStrings.appQAQCAtLocation + '\'' + location + '\'' + ':' + qaqcMessage;
            }

            // Corruption text is computed separately and joined with one line break only when both
            // parts are non-empty, so either can appear alone.
            string CorruptedMessage = isDataCorrupted(serialInformation);
            if (qaqcMessage != string.Empty && CorruptedMessage != string.Empty)
            {
                qaqcMessage = qaqcMessage + Environment.NewLine;
            }
            qaqcMessage = qaqcMessage + CorruptedMessage;
            return qaqcMessage;
        }

        /// <summary>
        /// Builds the same report from flags computed elsewhere, such as the array ReadRecords
        /// returns. par is read at the same TEST_INDEX positions that the other overload uses for
        /// its own array.
        /// </summary>
        public string QAQCFilter(string serialInformation, bool[] par)
        {
            string qaqcMessage = string.Empty;
            if (par[(int)TEST_INDEX.MinP])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinPress;
            }

            if (par[(int)TEST_INDEX.MinT])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinTemp;
            }

            if (par[(int)TEST_INDEX.MinC])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMinCond;
            }

            if (par[(int)TEST_INDEX.MaxP])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxPress;
            }

            if (par[(int)TEST_INDEX.MaxT])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxTemp;
            }

            if (par[(int)TEST_INDEX.MaxC])
            {
                qaqcMessage = qaqcMessage + Environment.NewLine + AppStrings.appQAQCMaxCond;
            }

            if (qaqcMessage != string.Empty)
            {
                String loggerType = GetDiverType();
                string location = GetLocationName().Trim();

                // Unlike the other overload, the serial number and location are set off with extra
                // spaces, and the colon follows the quoted location directly.
                qaqcMessage = loggerType + AppStrings.appQAQCWithSerialNo + "  " + serialInformation.Substring(5, 5) + "  " + AppStrings.appQAQCAtLocation + " '" + location + "':" + qaqcMessage;
            }

            string CorruptedMessage = isDataCorrupted(serialInformation);
            if (qaqcMessage != string.Empty && CorruptedMessage != string.Empty)
            {
                qaqcMessage = qaqcMessage + Environment.NewLine;
            }
            qaqcMessage = qaqcMessage + CorruptedMessage;
            return qaqcMessage;
        }


       private int GetNumberOfLoggerParameters()
       {
            string LoggerParameterString = "";
            
            // Offset 35 holds the channel count as one ASCII digit, so '2' gives 2. A non-digit
            // makes Convert.ToInt32 throw a FormatException, which this method passes on.
            LoggerParameterString=LoggerParameterString+((char)m_buffer[35]).ToString();
            
            return Convert.ToInt32(LoggerParameterString, 10);
       }

       public int GetBufferSizeForDataHeader()
       {
           // The offset where readings start is also the header length in bytes.
           return GetStartOffsetOfDataBody(GetNumberOfLoggerParameters());
       }

       /// <summary>
       /// Returns true only when the last 0xFD in the file sits exactly at the header end, so no
       /// reading lies between header and marker. A zero-length file returns false.
       /// </summary>
       public bool IsLoggerDataFileEmpty()
       {

           if (m_fileSize == 0)
           {
               return false;
           }
           else
           {

               // The scan starts at the last byte of the file and walks back to the last 0xFD or
               // to offset 0. For example, with one channel, a marker at 196 and none after it
               // gives true.
               long nDataEnd = m_fileSize;

               do
               {
                   nDataEnd--;
               } while (m_buffer[nDataEnd] != 0xFD && nDataEnd > 0);

               if (nDataEnd == GetBufferSizeForDataHeader())
               {
                   return true;
               }
               else
               {
                   return false;
               }
           }

       }

       public int GetStartOffsetOfDataBody(int nNumberOfLoggerParameters)
       {
          // A 95-byte lead, 84 bytes per channel block, and 17 more: for one, two and three
          // channels the body starts at 196, 280 and 364. ReadDataSeriesSettingInDatFile reads the
          // 17-character end date and time at 95 + 84n, so the body begins right after it.
          return 95+nNumberOfLoggerParameters*84+17;
       }

       public double CalculateRecordValues(byte byteFirstByte, byte byteSecondByte, LoggerParameter loggerParameter)
       {
           // The raw value is the first byte plus 250 times the second. It is scaled linearly so
           // that 0 maps to the reference and 30000 to reference plus range. For example, bytes
           // 100 and 60 give 15100, and with range 10 and reference 0 the result is 10 * 15100 /
           // 30000 ≈ 5.033.
           double dResult = byteFirstByte;
           int iSecondByte = byteSecondByte;
           dResult += iSecondByte * 250;

           dResult = (loggerParameter.OriginalRange.Value * dResult / 30000.0) + loggerParameter.OriginalReference.Value;

           return dResult;
       }


       public string GetLocationName()
       {
           

            string location = "";
  
            // The location is the 20 bytes from offset 3, each cast to a char, and is returned
            // untrimmed.
            for (int i = 0; i < 20; i++)
            {
                location = location + ((char)(m_buffer[3 + i])).ToString();
            }           
            // A field of 0xFE bytes casts to the 'þ' characters of this literal, and such a
            // location is replaced by the name stored after the data end marker.
            if (location.Trim().Equals("þþþþþþþþþþþþþþþþþþþþ")) // Location doesn't exist.
            {
               
                location = GetSpecialLocationName();
            }
            return location;



       }


       public string GetSpecialLocationName()
       {
           string locationName = string.Empty;

           // The fallback name sits in the 64 bytes after the end marker. It is read only when a
           // marker was found before the file end and those bytes fit within BUFFERSIZE.
           long fileEndPoint = GetDataEndPoint();
           if (fileEndPoint < m_fileSize && (fileEndPoint + 1 + 64) <= BUFFERSIZE)
           {
               byte[] specialLocation = new byte[64];
               Array.Copy(m_buffer, (int)(fileEndPoint + 1), specialLocation, 0, 64);

               int arrayLength = Math.Min(20, specialLocation.Length); // length of location name in file is 20.

               // Decoding as UTF-8 lets multi-byte characters in the stored name come through,
               // unlike the byte-to-char cast used for other fields.
               locationName = Encoding.UTF8.GetString(specialLocation).Substring(0, arrayLength);
   
               locationName = locationName.Replace("\0", "");
            
               byte[] fillValue = new byte[1];
               fillValue[0] = 0xFF;
               // A lone 0xFF is not valid UTF-8, so decoding it yields the replacement character.
               // Removing that strips 0xFF fill bytes, and also any other invalid bytes that
               // decoded to the same character.
               locationName = locationName.Replace(Encoding.UTF8.GetString(fillValue), "");
               
           }
           
           // With no marker, no room, or a name made only of fill, the five-character serial
           // number is used as the location.
           if (locationName == string.Empty)
           {
               locationName = GetSerialNumber();
           }

           return locationName;
       }

        public String GetAltitudeUnit()
        {
            string location = "";
            try
            {
                // Reads six characters at offset 137, the same field
                // ReadDataSeriesSettingInDatFile reads as the altitude unit. An exception gives an
                // empty string.
                for (int i = 0; i < 6; i++)
                {
                    location = location + ((char)(m_buffer[137 + i])).ToString();
                }
            }
            catch
            {
                location = "";
            }

            return location.Trim();
        }

        public string GetConductivityRange()
        {
            string location = "";
            // The index is fixed at 2, so this reads the range field of the third channel block
            // whatever the logger's channel count; the result is not trimmed.
            int nthLoggerParameter=2;


            try
            {
                for (int i = 0; i < 10; i++)
                {
                    // Channel index 2 is the third channel block. Ten characters are read at 79 +
                    // 168 = 247, or "-1" is returned if the buffer ends first.
                    location = location + ((char)(m_buffer[79 + 84 * nthLoggerParameter + i])).ToString();
                }
            }
            catch
            {
                location = "-1";
            }

            return location;
        }




       public DataSeriesSettings ReadDataSeriesSettingInDatFile()
       {
           // This location is the trimmed raw field at offset 3, without the 0xFE fallback that
           // GetLocationName applies.
           string location = "";
           for (int i = 0; i < 20; i++)
           {
               location = location + ((char)m_buffer[3 + i]).ToString();
           }
           location = location.Trim();

           // One exception object serves all the checks below. Each failing read sets PartOfError
           // to name its field and throws, so the caller learns which field broke first.
           FileContentErrorException ex = new FileContentErrorException();
          
           string SerialInformation = "";
           // These try blocks catch only when the buffer is null or ends before the field. With
           // the full-size file buffer, that can happen only for a short array given to the byte[]
           // constructor.
           try
           {
               for (int i = 0; i < 16; i++)
               {
                  SerialInformation = SerialInformation + ((char)(m_buffer[23 + i])).ToString();
               }
           }
           catch
           {
               ex.PartOfError = AppStrings.fileContentErrorSerialInformation;
               throw ex;
           }

           string InstrumentNumber = "";
           try
           {
               for (int i = 0; i < 20; i++)
               {
                   InstrumentNumber = InstrumentNumber + ((char)(m_buffer[39 + i])).ToString();
               }
           }
           catch
           {
               ex.PartOfError = AppStrings.fileContentErrorInstrumentNumber;
               throw ex;
           }




          
           int nNumberOfLoggerParameter=0;
           try
           {
               string LoggerParameterString = "";

               LoggerParameterString = LoggerParameterString + ((char)(m_buffer[35])).ToString();

               // Reading the digit inside this try turns a non-digit at offset 35 into a
               // channel-count content error instead of a bare FormatException.
               nNumberOfLoggerParameter = Convert.ToInt32(LoggerParameterString, 10);
           }
           catch
           {
               ex.PartOfError = AppStrings.fileContentErrorNumberOfChannels;
               throw ex;
           }
     

            string pressUnit = "";
            // The fields after the channel blocks move with the channel count n: sample rate at 59
            // + 84n (13 chars), pressure unit at 72 + 84n (4), start time at 76 + 84n (17) and end
            // time at 95 + 84n (17). For n = 2 these are 227, 240, 244 and 263.
            int pressUnitOffset = 72 + (nNumberOfLoggerParameter * 84);  /////// Pressure unit is the last information of pressure information;
            try
            {

           
                for (int i = 0; i < 4; i++)
                {
                    pressUnit = pressUnit + ((char)(m_buffer[pressUnitOffset + i])).ToString();
                }
            }
            catch
            {
               ex.PartOfError = AppStrings.fileContentErrorSampleMethod;
               throw ex;
            }


            string SampleRate = "";
            try
            {
                for (int i = 0; i < 13; i++)
                {
                    SampleRate = SampleRate + ((char)(m_buffer[59 + nNumberOfLoggerParameter * 84 + i])).ToString();
                }
            }
            catch
            {
                ex.PartOfError = AppStrings.fileContentErrorSampleRate;
                throw ex;
            }

            string StartDateTime = "";
            try
            {
                for (int i = 0; i < 17; i++)
                {
                    StartDateTime = StartDateTime + ((char)(m_buffer[76 + nNumberOfLoggerParameter * 84 + i])).ToString();
                }

                // The parse here only checks the text. A failure reports the raw start text, and
                // the value is parsed again when the settings are built.
                Utility.GetDateTimeFromStringReverse(StartDateTime);
            }
            catch
            {
                ex.PartOfError = "Start Date/Time=" + StartDateTime;
                throw ex;
            }

            string EndDateTime = "";
            try
            {
                for (int i = 0; i < 17; i++)
                {
                    EndDateTime = EndDateTime + ((char)(m_buffer[95 + (nNumberOfLoggerParameter * 84) + i])).ToString();
                }
                Utility.GetDateTimeFromStringReverse(EndDateTime);
            }
            catch
            {
                ex.PartOfError = AppStrings.fileContentErrorEndDateTime;
                throw ex;
            }

            string masterLevel = "";
            string masterLevelUnit = "";
            string altitude = "";
            string altitudeUnit = "";
            try
            {
                for (int i = 0; i < 10; i++)
                {
                    // Master level (offset 111, 10 chars) and its unit (offset 121, 6 chars) are
                    // at fixed offsets that do not move with the channel count.
                    masterLevel = masterLevel + ((char)(m_buffer[111 + i])).ToString();
                }
            }
            catch
            {
                ex.PartOfError = AppStrings.fileContentErrorMasterLevel;
                throw ex;
            }

            try
            {
                for (int i = 0; i < 6; i++)
                {
                    masterLevelUnit = masterLevelUnit + ((char)(m_buffer[121 + i])).ToString();
                }
            }
            catch
            {
                ex.PartOfError = AppStrings.fileContentErrorMasterUnit;
                throw ex;
            }

            // Altitude is read only for types that Logger reports as supporting it, with the type
            // taken from the serial block. Other types get a zero altitude padded to the 10- and
            // 6-character widths of the real fields.
            if (Logger.DoesLoggerSupportAltitude(new LoggerUnchangeableInformation(SerialInformation).TypeID))
            {
                
                try
                {
                    for (int i = 0; i < 10; i++)
                    {
                        altitude = altitude + ((char)(m_buffer[127 + i])).ToString();
                    }
                }
                catch
                {
                    ex.PartOfError = AppStrings.fileContentErrorAltitude;
                    throw ex;
                }
            
                try
                {
                    for (int i = 0; i < 6; i++)
                    {
                        altitudeUnit = altitudeUnit + ((char)(m_buffer[137 + i])).ToString();
                    }
                }
                catch
                {
                    ex.PartOfError = AppStrings.fileContentErrorAltitudeUnit;
                    throw ex;
                }
            }
            else
            {
                altitude = "0         ";
                altitudeUnit = "      ";
            }

            try
            {

                // The dates are parsed a second time for the constructor. A
                // FileContentErrorException is passed on as is, and any other failure is reported
                // with the database-save error text.
                return new DataSeriesSettings(Utility.GetDateTimeFromStringReverse(StartDateTime),
                                              Utility.GetDateTimeFromStringReverse(EndDateTime),
                                              SampleRate,
                                              pressUnit,
                                              SerialInformation,
                                              InstrumentNumber,
                                              location,
                                              masterLevel,
                                              masterLevelUnit,
                                              altitude,
                                              altitudeUnit);


            }
            catch (FileContentErrorException e0)
            {
                throw e0;
            }
            catch
            {
                ex.PartOfError = AppStrings.appMsgDataFileSaveToDatabaseError;
                throw ex;
            }



       }


       public LoggerParameter ReadLoggerParameterSettingsInDatFile(int loggerTypeID, int nNthLoggerParameter)
       {
 
           // Channel k's fields sit at 59 + 84k: name (20 chars), range at 79 + 84k (10), export
           // unit at 89 + 84k (6) and reference at 95 + 84k (10); for k = 1 the name starts at
           // 143. No range checks are made here, so a short buffer throws to the caller.
           string parameterName = "";
           for (int i = 0; i < 20; i++)
           {
               parameterName = parameterName + ((char)(m_buffer[59 + 84 * nNthLoggerParameter + i])).ToString();
           }

           string parameterRange = "";
           for (int i = 0; i < 10; i++)
           {
               parameterRange = parameterRange + ((char)(m_buffer[79 + 84 * nNthLoggerParameter + i])).ToString();
           }

           string parameterRangeExportUnit = "";
           for (int i = 0; i < 6; i++)
           {
               parameterRangeExportUnit = parameterRangeExportUnit + ((char)(m_buffer[89 + 84 * nNthLoggerParameter + i])).ToString();
           }

           string parameterRef = "";
           for (int i = 0; i < 10; i++)
           {
               parameterRef = parameterRef + ((char)(m_buffer[95 + 84 * nNthLoggerParameter + i])).ToString();
           }

           return new LoggerParameter(parameterName,Logger.GetParameterType(loggerTypeID,nNthLoggerParameter), parameterRange, parameterRef, parameterRangeExportUnit);

       }

       public bool[] ReadRecords(DataSeriesSettings settings, LoggerUnchangeableInformation loggerBasic, LoggerParameter[] loggerParameters)
       {
          // The start offset comes from loggerBasic's channel count, not from the digit in the
          // buffer. Both must agree for the records to line up.
          int startOffsetOfCurved = GetStartOffsetOfDataBody(loggerBasic.NumberOfParameters);
          // Channel i sets index i*2 for a reading of 30000 or more and index i*2+1 for a reading
          // of 0, so the array fits at most three channels.
          bool[] abITRGFlagArray = new bool[6]; // for DCP parameter test    up to 3 parameter  one is max and another is min value for each.

          double dTemperture;
          int nPoint = startOffsetOfCurved;

          bool bPressureParameter = ContainsPressureParameterAndInRelative(loggerBasic.TypeID);

          ProcessEventArgs pEventArgs = new ProcessEventArgs();
          while (true)
          {
              // Progress is the integer percentage of m_fileSize reached; pointer 280 in a
              // 1400-byte file gives 20. It is computed before the end check, so the final
              // position is reported too, and it is 0 when m_fileSize is 0.
              int per = m_fileSize > 0 ? nPoint * 100 / (int)m_fileSize : 0;
              if (per != pEventArgs.Percent)
              {
                  pEventArgs.Percent = per;
                  if (Processing != null)
                      Processing(this, pEventArgs);
              }

              // The end is either a DataEndByte at the pointer or the pointer reaching m_fileSize.
              if (IsDataEnd(nPoint))
              {
                  break;
              }

              int nMissedReadTime;
              // With gaps, each record opens with one byte counting the intervals since the last
              // record. A 0 is read as 1, and the pointer moves past this byte before the
              // readings.
              if (settings.HasGap())
              {
                  nMissedReadTime = m_buffer[nPoint];

                  if (nMissedReadTime == 0)
                  {
                      nMissedReadTime = 1;
                  }

                  nPoint = nPoint + 1;
              }
              else
              {
                  nMissedReadTime = 1;
              }

              // Every channel of this record gets this same timestamp, taken from settings with
              // the interval count.
              DateTime nCurrentTime = settings.GetNextTime(nMissedReadTime);

              //Parameter (number)	Output stream Len (bytes)
              //Pressure parameter (1)	1 to 255 :Values of 1-199 are OK, 200-255 are plausibility flags
              //temp. param. (2)	    2
              //CondParam (3)	            2
              //Electrode param. (4)	    2
              //pH param (5)	            2


              for (int i = 0; i < loggerBasic.NumberOfParameters; i++)
              {
                  // Each channel takes two bytes, low byte first in base 250, the same raw form
                  // QAQCFilter checks.
                  int nValue = m_buffer[nPoint] + 250 * m_buffer[nPoint + 1];

                  if (nValue >= 30000) // for DCP parameter test set search flag
                  {
                      abITRGFlagArray[i * 2] = true;      // example : abITRGFlagArray[MAX_PRESS] = true;   for pressure
                  }
                  if (nValue == 0) // for DCP parameter test set search flag
                  {
                      abITRGFlagArray[i * 2 + 1] = true;  // example : abITRGFlagArray[MIN_PRESS] = true;   for pressure
                  }

                  // The stored value is scaled through CalculateRecordValues with the channel's
                  // range and reference; the flags above use the raw value.
                  dTemperture = CalculateRecordValues(m_buffer[nPoint], m_buffer[nPoint + 1], loggerParameters[i]);

                  // Only channel 0 is converted, and only for types that
                  // ContainsPressureParameterAndInRelative accepts, using the altitude from the
                  // settings.
                  if (i == 0 && bPressureParameter)
                  {
                      dTemperture = ConvertPressureFromRelativeToAbsolute(dTemperture, loggerParameters[i], settings.Altitude);
                  }
  
                  nPoint = nPoint + 1;
                  nPoint = nPoint + 1; // add two times


                  LoggerRecord nLoggerRecord= new LoggerRecord(nCurrentTime, dTemperture, loggerBasic.SerialNumber);

                  loggerParameters[i].Records.Add(nLoggerRecord);


                  // This is checked after every channel, so a marker inside a record stops reading
                  // at once. The remaining channels of that record get no entry, and the outer
                  // loop then ends at its own check.
                  if (IsDataEnd(nPoint))
                  {
                      break;
                  }
              }
          }

           return abITRGFlagArray;
       }

       public long GetDataEndPoint()
       {
           // Searches backward from index m_fileSize itself down to 0 for the last DataEndByte and
           // returns its index, or m_fileSize when none is found. The first byte checked lies just
           // past the file data, which is zero fill for a file shorter than the buffer.
           long dataEndPoint =  m_fileSize;
           for (long i = m_fileSize; i >= 0; i--)
           {
               if (m_buffer[i] == LoggerCommand.DataEndByte)
               {
                   dataEndPoint = i;
                   break;
               }

           }
           return dataEndPoint;
       }

        /// <summary>
        /// True at a DataEndByte or once pointer reaches m_fileSize. The byte is read before the
        /// size test, so pointer must still lie inside the buffer.
        /// </summary>
        private bool IsDataEnd(int pointer)
       {
            if (m_buffer[pointer] == LoggerCommand.DataEndByte || !(m_fileSize > pointer))
            {
               return true;
           }
           else
               return false;

       }

       private double ConvertPressureFromRelativeToAbsolute(double nRelativePressure, LoggerParameter loggerParameter, ValueUnit altitude)
       {
          // Passes the value to Utility with the reference's export unit as the pressure unit,
          // together with the altitude's value and unit.
          return Utility.ConvertPressureFromRelativeToAbsolute(nRelativePressure, loggerParameter.OriginalReference.ExportUnit, altitude.Value, altitude.ExportUnit); 
       }



       private bool ContainsPressureParameterAndInRelative(int loggerTypeID)
       {
           // Returns false for any type matched by the five Logger checks and true for every other
           // type. A true result sends channel 0 through the relative-to-absolute conversion in
           // ReadRecords.
           if (Logger.IsNewTDDiver(loggerTypeID) || Logger.Is17CTD(loggerTypeID) || Logger.IsFlowManOrRainMan(loggerTypeID) || Logger.Is18DXT(loggerTypeID) || Logger.Is20DXT(loggerTypeID))
           {
               return false;
           }
           else
           {
               return true;
           }
       }
    }
}
