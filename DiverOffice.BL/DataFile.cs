/*
 * Checks a logger data file of type MON or DAT and imports it into the database as a data series.
 * ValidateDataFile must run first. It parses a MON file into an ordered list of sections through a
 * fixed section sequence, or checks a DAT file's diver type. It then runs MatchRule, which sets
 * the creator, version and e-Sense flags that later steps read. SaveDataFile builds a DataSeries
 * from the parsed sections and saves it inside a BLTransaction for MON, or hands a DAT file to
 * DataController. Most failures become state, FileContentError and PartOfError, plus a false
 * result, instead of escaping to the caller.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// One instance holds the parse state, flags and messages of one file. The section counters and
	/// section list are fields, not locals, so they carry across calls on the same instance.
	/// </summary>
	internal class DataFile
	{
		private string m_fileName = string.Empty;
		private string m_fileType = string.Empty;
		private bool m_normalFormat = true;
		private bool m_isMatchRule = true;
		private bool m_isImported = false;
		/// <summary>
		/// Parsed Section objects in file order: Head, Logger settings, Channel n, Series settings,
		/// Channel n from data header, Data. GetSection searches this list by name.
		/// </summary>
		private ArrayList m_fileSections;
        const string MON = "MON";
        const string DAT = "DAT";
		/// <summary>
		/// Channel count read from the Logger settings section during ParseMonFile. It stays 0
		/// until that section is parsed, and then sets how many channel sections the section
		/// sequence expects.
		/// </summary>
		private int m_numberOfParameters;
		private bool m_isFlowman = false;
		/// <summary>
		/// Set for LDM creators. Together with m_isEsense it keeps WriteDataSettings from reading
		/// COMP.STATUS.
		/// </summary>
		private bool m_isLDMMON = false;
		private bool m_isDiverMateMON = false;				//dataseries is e-Sense from DiverMATE
		private bool m_isEsense = false;
		private bool m_isLoseData = false;
		/// <summary>
		/// Integer part of the LDM or EnviroMon version, for example 4 from "4.23".
		/// WriteLoggerRecordCollection compares it with 5.
		/// </summary>
		private double m_version;
		/// <summary>
		/// Position in the MON section sequence and the current channel number. ParseMonFile resets
		/// both only when it meets a block past Data.
		/// </summary>
		private int currentSectionNumber = 0;
		private int currentChannelNumber = 0;
		/// <summary>
		/// Only the first word of "Created by" is compared, ignoring case. So "ALTALIX Diver-Pocket"
		/// can never match, because its first word is only "ALTALIX".
		/// </summary>
		private string[] m_supportedCreatorOfMON = { 
													   "LDM", 
													   "PocketDiver", 
													   "ALTALIX", 
													   "ALTALIX Diver-Pocket", 
													   "EnviroMon",
													   "DiverMate",
													   "e-SENSE", 
													   "Diver-Office"
												   };
		/// <summary>
		/// Created by value of the Head section, copied into every later section before that
		/// section parses.
		/// </summary>
		private string m_createdBy = string.Empty;
		/// <summary>
		/// Uncompensated unless LDMCompensationStatus or the COMP.STATUS field read in
		/// WriteDataSettings changes it. It decides the pressure parameter type and whether
		/// pressure is converted to absolute.
		/// </summary>
		private CompensationStatus m_compensationStatus = CompensationStatus.Uncompensated;

		/// <summary>
		/// Cleared by IsRightMONCreator when no listed creator matches, or when an LDM or EnviroMon
		/// version is outside its accepted range.
		/// </summary>
		private bool m_isRightCreator =true;
		private bool m_isRightVersion =true;
		/// <summary>
		/// Cleared when ParseMonFile or ParseDatFile finds a logger type that LoggerController does
		/// not support.
		/// </summary>
		private bool m_isSupportedDiverType = true;
		private bool m_fileContentError = false;
		private string m_partOfError = string.Empty;
		private string m_corruptedMessage = string.Empty;	//Header of data file is corrupted.
		private string m_badValuesMessage = string.Empty;	//Format of dataseries in data file is corrupted
		/// <summary>
		/// DataSeriesID of the saved series. It stays -1 until SaveDataFile stores a series.
		/// </summary>
		private int m_dataSeriesNumber = -1;
		private bool m_isBaroMetricData = false;
		/// <summary>
		/// Set by IsRightMONCreator for an e-Sense file whose first channel is identified as rain.
		/// It chooses the parameter-type lookup in WriteLoggerParameterCollection.
		/// </summary>
		private bool m_isEsenseRain = false;

		#region constructor
		public DataFile()
		{
			m_fileSections = new ArrayList();
		}
		#endregion constructor

		#region internal properties

		/// <summary>
		/// value of complete filename(full path file name + filename + filetype)
		/// </summary>
		public string FileName
		{
			get
			{
				return m_fileName;
			}
			// Setting the name also recomputes FileType, so FileType is empty unless the name has
			// a directory part and an extension.
			set
			{
				m_fileName = value;
				m_fileType = SetFileType(m_fileName);
			}
		}
		
		public string FileType
		{
			get
			{
				return m_fileType;
			}
		}

		/// <summary>
		/// value to determine whether the content of data file is right
		/// </summary>
		public bool NormalFormat
		{
			get
			{
				return m_normalFormat;
			}
			set
			{
				m_normalFormat = value;
			}
		}

		/// <summary>
		/// value to determin whether it accord with requirement
		/// </summary>
		public bool IsMatchRule
		{
			get
			{
				return m_isMatchRule;
			}
			set
			{
				m_isMatchRule = value;
			}
		}

		/// <summary>
		/// True only after SaveDataFile finishes without an exception, and set back to false when
		/// it fails.
		/// </summary>
		public bool IsImported
		{
			get 
			{
				return m_isImported;
			}
		}

		#endregion internal properties

		/// <summary>
		/// Returns the live list, so callers also see sections added by later parses.
		/// </summary>
		public ArrayList Sections
		{
			get
			{
				return m_fileSections;
			}
		}

		private static string[] m_supportedFileTypes = {MON, DAT};

		public static string[] SupportedFileTypes
		{
			get
			{
				return m_supportedFileTypes;
			}
		}
		public bool IsLDMMON
		{
			get
			{
				return m_isLDMMON;
			}
		}

		public bool IsEsense
		{
			get
			{
				return m_isEsense;
			}
		}

		/// <summary>
		/// Integer part only, so an EnviroMon 1.6 file reports 1.
		/// </summary>
		public double Verion
		{
			get
			{
				return m_version;
			}
		}

		/// <summary>
		/// Write-only. WriteDataSettings keeps this value for LDM and e-Sense files; for other
		/// files a present COMP.STATUS field replaces it.
		/// </summary>
		public CompensationStatus LDMCompensationStatus
		{
			set
			{
				m_compensationStatus = value;
			}
		}

		public bool isRightCreator
		{
			get
			{
				return m_isRightCreator;
			}
		}

		public bool isRightVersion
		{
			get
			{
				return m_isRightVersion;
			}
		}

		/// <summary>
		/// Set from the Data section's LoseData during ParseMonFile.
		/// </summary>
		public bool IsLoseData
		{
			get
			{
				return m_isLoseData;
			}
			set
			{
				m_isLoseData = value;
			}
		}

		public bool IsFlowman
		{
			get 
			{
				return m_isFlowman;
			}
		}

		public bool IsSupportedDiverType
		{
			get
			{
				return m_isSupportedDiverType;
			}
		}

		public bool FileContentError
		{
			get
			{
				return m_fileContentError;
			}
		}

		public string PartOfError
		{
			get
			{
				return m_partOfError;
			}
		}

		public string BadValuesError
		{
			get
			{
				return m_badValuesMessage;
			}
		}

		public string CorruptedError
		{
			get
			{
				return m_corruptedMessage;
			}
		}

		public bool IsBaroMetricData
		{
			get	{ return m_isBaroMetricData; }
		}

		public int DataSeriesNumber
		{
			get	{ return m_dataSeriesNumber; }
		}
		#region set private properties
		/// <summary>
		/// get filetpye from file name and path 
		/// </summary>
		/// <param name="longFileName">full filename(path + filename + filetype)</param>
		private string SetFileType(string longFileName)
		{
			try
			{
				// For example "dir\well.mon" gives "mon" in its original case, which callers
				// compare case-insensitively. A name with no path separator, or a last segment
				// with no dot, gives an empty type.
				int index = longFileName.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });
				if(index >= 0)
				{
					int length = longFileName.Length;
					string shortFileName = longFileName.Substring(index + 1, length - index - 1);
					index = shortFileName.LastIndexOf(".");
					if(index >= 0)
					{
						int len = shortFileName.Length;
						return shortFileName.Substring(index + 1, len - index - 1);
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return string.Empty;
				}
			}
			catch(Exception)
			{
				throw;
			}
		}
		#endregion set private properties

		#region public methods
		/// <summary>
		/// Only the four caught exception types become an error state. Any other exception escapes,
		/// and MatchRule is then not run. After a handled error, MatchRule still runs and may set
		/// further flags.
		/// </summary>
		public void ValidateDataFile()
		{
			try
			{
				ParseDataFile();
				this.m_normalFormat = true;
			}
			catch(IOException ioE)
			{
				this.m_fileContentError = true;
				this.m_partOfError = ioE.Message;
				this.m_normalFormat = false;
			}
			catch(FileContentErrorException e)
			{
				this.m_fileContentError = true;
				this.m_partOfError = e.PartOfError;
				this.m_normalFormat = false;
			}
			catch(FormatException fE)
			{
				this.m_fileContentError = true;
				this.m_partOfError = fE.Message;
				this.m_normalFormat = false;
			}
			catch(ArgumentOutOfRangeException aE)
			{
				this.m_fileContentError = true;
				this.m_partOfError = aE.Message;
				this.m_normalFormat = false;
			}
			// MatchRule also sets m_isEsense, m_isLDMMON, m_isDiverMateMON and the version, which
			// SaveDataFile reads later, so validation must come before saving.
			this.m_isMatchRule = MatchRule();
		}

		/// <summary>
		/// Returns true after a commit and false when anything fails. Only an exception whose
		/// InnerException is a DataBaseFullDBException is rethrown. With a type that is neither MON
		/// nor DAT, neither branch runs and the file is still marked imported.
		/// </summary>
		public bool SaveDataFile()
		{
			BLTransaction transaction = BLTransaction.GetInstance();
			bool isInTransaction = false;
			try 
			{
				// Save MON file to database
				if( string.Compare( m_fileType, MON, true) == 0 )
				{
					try
					{
						// The series is built before the transaction starts, so content errors
						// such as an unsupported diver or a range that needs the user throw before
						// any database work.
						DataSeries dataSeries = WriteToDataSeries();
						DataController dataController = DataController.GetInstance();
					
						transaction.StartTransaction();
						isInTransaction = true;

						dataController.SaveNewDataSeriesToDB(dataSeries, /* bRequestOWName */ false );

						transaction.Commit();
						isInTransaction = false;

						m_dataSeriesNumber = (int)dataSeries.DataSeriesID;
					}
					catch(FileContentErrorException e)
					{
						m_fileContentError = true;
						m_partOfError = e.PartOfError;
						// Rethrown to the outer catch, which rolls back if a transaction is open
						// and returns false.
						throw e;
					}
				}
				// Save DAT file to database
				if(String.Compare(m_fileType, DAT, true) == 0)
				{
					DataController dataController = DataController.GetInstance();
					// Unlike MON, the transaction opens before the DAT read-and-save call, so a
					// failure inside that call is rolled back.
					transaction.StartTransaction();
					isInTransaction = true;
					try
					{
						DATFile datFile = new DATFile();
						// The importing flag stays set during the call and is cleared on both the
						// success path and the failure path below.
						ImportingController.Instance.IsImportingDATFile = true;
						DataSeries dataSeries = dataController.ReadDataSeriesInDatFileAndSave(FileName, out m_corruptedMessage, out m_badValuesMessage, datFile, false);
						// Only a corrupted header fails the import; a message in
						// m_badValuesMessage alone does not stop it.
						if(m_corruptedMessage != string.Empty) 
						{
							throw new FileContentErrorException(m_corruptedMessage);
						}
						m_dataSeriesNumber = (int)dataSeries.DataSeriesID;
					}
					catch(FileContentErrorException e)
					{	
						if(isInTransaction) transaction.RollBack();
						m_fileContentError = true;
						m_partOfError = e.PartOfError;
						throw e;
					}
					catch(Exception)
					{
						if(isInTransaction) transaction.RollBack();
						m_fileContentError = true;
						throw;
					}

					transaction.Commit();
					isInTransaction = false;
				}
				m_isImported = true;
				ImportingController.Instance.IsImportingDATFile = false;
				return true;
			}
			catch(Exception e)
			{
				try
				{
					if(isInTransaction) transaction.RollBack();
				}
				catch{}

				m_isImported = false;
				ImportingController.Instance.IsImportingDATFile = false;
				// Only a database-full inner exception reaches the caller. Every other failure is
				// reported as false plus the error fields.
				if (e.InnerException is DiverOffice.DB.DataBaseFullDBException)
				{
					throw e;
				}
				return false;
			}
		}
		#endregion public methods

		#region parse data file
		private void ParseDataFile()
		{
			try
			{
				// Any type other than MON goes to ParseDatFile, which rejects everything except
				// DAT.
				if(string.Compare(m_fileType, MON, true) == 0)
				{
					ParseMonFile();
				}
				else
				{
					ParseDatFile();
				}
			}
			catch(FileContentErrorException fe)
			{
				throw fe;
			}
			catch(IOException ioe)
			{
				throw ioe;
			}
		}

		private void ParseDatFile()
		{
			// A DAT file is only checked for a supported diver type here. An error while reading
			// the type id also counts as unsupported, and the format still counts as normal.
			if( string.Compare( m_fileType, DAT, true) == 0 )
			{
				LoggerDataFile loggerDataFile = new LoggerDataFile(m_fileName);
				try
				{
					int typeID = loggerDataFile.GetDiverTypeId();
					if(!LoggerController.GetInstance().IsLoggerTypeSupported(typeID))
					{
						m_isSupportedDiverType = false;
					}
				}
				catch
				{
					m_isSupportedDiverType = false;
				}
			}
			else
			{
				// The type is neither MON nor DAT, so it is reported as a content error with the
				// MON/DAT message.
				FileContentErrorException fe = new FileContentErrorException();
				fe.PartOfError = AppStrings.appMsgMONDATFile;
				throw fe;
			}
		}

		//this function supports test case.
		public ArrayList ParseMonFile(string fileName)
		{
			// Sets the field directly, so FileType is not recomputed. The result is the value list
			// of the first section in m_fileSections, which is the Head of the first parse on this
			// instance.
			m_fileName = fileName;
			this.ParseMonFile();
			return ((Section)(this.m_fileSections[0])).Values;
		}

		/// <summary>
		/// Reads the file as code page 1252 and cuts it into blocks. Lines are trimmed, empty ones
		/// are dropped, and a block ends before the next line that starts with '['. Each block
		/// becomes the next section in a fixed sequence, is parsed from a UTF-8 copy and is added
		/// to m_fileSections. Reading stops at the end of the stream or at the END OF DATA FILE
		/// line.
		/// </summary>
		private void ParseMonFile()
		{
			StreamReader sr = new StreamReader(m_fileName, Encoding.GetEncoding(1252));
			sr.BaseStream.Position = 0;
			StringBuilder sb = new StringBuilder();
			bool hasEndOfDataFile = false;
			while(!sr.EndOfStream && !hasEndOfDataFile)
			{
				char headChar = '[';
				int len = sb.Length;
				sb.Remove(0, len);
				do
				{
					if(sr.EndOfStream)
					{
						hasEndOfDataFile = true;
						break;
					}
					string str = sr.ReadLine();
					str = str.Trim();
					if(str.Equals("END OF DATA FILE OF DATALOGGER FOR WINDOWS"))
					{
						hasEndOfDataFile = true;
						break;
					}
					else
					{
						if(!str.Equals(string.Empty))
						{
							sb.AppendLine(str);
						}
					}
				}
				while((byte)(sr.Peek()) != headChar);
				Section section;
				byte[] ba = Encoding.UTF8.GetBytes(sb.ToString());
				// Section sequence for n channels: 0 Head, 1 Logger settings, 2 to n+1 Channel
				// 1..n, n+2 Series settings, n+3 to 2n+2 Channel k from data header, 2n+3 Data.
				// With n = 2 that is Head, Logger settings, Channel 1, Channel 2, Series settings,
				// two data header channels, and Data at 7; a block at position 8 resets the
				// counters and ends parsing.
				if(this.currentSectionNumber == 0)
				{
					section = this.ConstructSection(SectionType.Head, this.currentChannelNumber);
					currentSectionNumber ++;
				}
				else if((currentSectionNumber > 0) && (currentSectionNumber <= 1) && (currentChannelNumber == 0))
				{
					section = this.ConstructSection(SectionType.Loggersettings, this.currentChannelNumber);
					currentSectionNumber ++;
				}
				else if((currentSectionNumber > 1) && (currentSectionNumber < (2 + 1 * m_numberOfParameters)))
				{
					currentChannelNumber ++;
					section = this.ConstructSection(SectionType.Channel, this.currentChannelNumber);
					currentSectionNumber ++;
				}
				else if(currentSectionNumber == (2 + 1 * m_numberOfParameters))
				{
					section = this.ConstructSection(SectionType.Seriessettings, this.currentChannelNumber);
					currentSectionNumber ++;
					// Channel numbering restarts here, so the data header channels count again
					// from 1.
					currentChannelNumber = 0;
				} 
				else if((currentSectionNumber > (2 + 1 * m_numberOfParameters)) && (currentSectionNumber < (3 + 2 * m_numberOfParameters)))
				{
					currentChannelNumber ++;
					section = this.ConstructSection(SectionType.ChannelFromDataHead, this.currentChannelNumber);
					currentSectionNumber ++;
				}
				else if(currentSectionNumber == (3 + 2 * m_numberOfParameters))
				{
					section = this.ConstructSection(SectionType.Data, this.currentChannelNumber);
					currentSectionNumber ++;
				}
				else
				{
					// Any block after Data ends parsing, and that block is not added.
					currentSectionNumber = 0;
					currentChannelNumber = 0;
					return ;
				}
				// Head itself receives an empty m_createdBy, since the value is only read after
				// the Head section parses.
				section.CreatedBy = m_createdBy;
				section.NumberOfParameters = this.m_numberOfParameters;
				section.SectionStream = new MemoryStream(ba);
				
				// parse section content
				section.ParseSection();
				if(string.Compare(section.Name, "Head", true) == 0) 
				{
					m_createdBy = section.GetField("Created by").Value;
				}
				if(string.Compare(section.Name, "Logger settings", true) == 0)
				{
					// The count must be known before the next block is classified, because the
					// channel ranges above depend on it. A value that is not a number throws
					// FormatException, which ValidateDataFile records.
					m_numberOfParameters = int.Parse( section.GetField("Number of channels").Value );
				}
				if(String.Compare(section.Name, "Data", true) == 0) 
				{
					m_isLoseData = section.LoseData;
				}
				if(String.Compare(section.Name, "Series settings", true) == 0)
				{
					try
					{
						string sn = section.GetField("Serial number").Value;
						// A serial number whose type id is not positive is sent to
						// IncompleteDataController together with the logger location. The returned
						// serial number replaces the field only if it yields a positive type id.
						LoggerUnchangeableInformation basic = new LoggerUnchangeableInformation(section.GetField("Serial number").Value);
						if (basic.TypeID <= 0)
						{
							string newSN;
							IncompleteDataController.GetInstance().Location = this.GetSection("Logger settings").GetField("Location").Value;
							IncompleteDataController.GetInstance().CheckTypeID(sn, out newSN);
							basic = new LoggerUnchangeableInformation(newSN);
							IncompleteDataController.GetInstance().Clear();
							if (basic.TypeID > 0)
							{
								section.SetField("Serial number", newSN);
							}
						}

						if(!LoggerController.GetInstance().IsLoggerTypeSupported(basic.TypeID))
						{
							m_isSupportedDiverType = false;
						}
						// Flowman is judged from the serial number field after any replacement
						// above.
						m_isFlowman = Logger.IsFlowMan(new LoggerUnchangeableInformation(section.GetField("Serial number").Value).TypeID);
						// A serial number starting with BB or .B, in any case, marks the series as
						// barometric. A serial number shorter than two characters throws
						// ArgumentOutOfRangeException, which ValidateDataFile records.
						string loggerSerialNumber = section.GetField("Serial number").Value.Substring(0,2);
						if(String.Compare(loggerSerialNumber, "BB", true) == 0 ||
							String.Compare(loggerSerialNumber, ".B", true) == 0)
						{
							m_isBaroMetricData = true;
						}
					}
					catch(FileContentErrorException e)
					{
						throw e;
					}
				}
				m_fileSections.Add(section);
			}
		}

		private bool SupportedDiverType(int typeID)
		{
			return LoggerController.GetInstance().IsLoggerTypeSupported(typeID);
		}

		/// <summary>
		/// Any exception, such as a missing Head section, gives false, and so does a type that is
		/// neither MON nor DAT.
		/// </summary>
		private bool MatchRule()
		{
			try
			{
				if(string.Compare(m_fileType, MON, true) == 0)
				{
					string createdBy = this.GetSection("Head").GetField("Created by").Value;
					return IsRightMONCreator(createdBy);
				}

				if(string.Compare(m_fileType, DAT, true) == 0)
				{
					LoggerDataFile loggerDataFile = new LoggerDataFile(m_fileName);
					string message = string.Empty;
					// The result of IsHeaderCorrupted (true when the header passed) is returned as
					// the match result, and its message also fills m_corruptedMessage.
					return loggerDataFile.IsHeaderCorrupted(out m_corruptedMessage);
				}

				return false;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The first word of the trimmed value picks the matching entry. LDM and EnviroMon also
		/// need an accepted version, and any other listed creator passes. A call can set the
		/// e-Sense, rain, LDM, DiverMate and version flags even when it returns false.
		/// </summary>
		private bool IsRightMONCreator(string createdBy)
		{
			string rawCreatedBy = createdBy;
			createdBy = createdBy.Trim();
			if(createdBy.Trim().Equals(string.Empty)) return false;
			if(createdBy.Length <= 0)
			{
				return false;
			}
			int index = createdBy.IndexOf(" ");
			if(index > 0)
			{
				createdBy = createdBy.Substring(0, index);
			}
			for(int i = 0, len = m_supportedCreatorOfMON.Length; i < len; i ++) 
			{
				if(string.Compare(createdBy, m_supportedCreatorOfMON[i], true) == 0)
				{
					if(string.Compare(createdBy, "e-SENSE", true) == 0)
					{
						m_isEsense = true;
					}
					string subSw = string.Empty;
					if(string.Compare(createdBy, "altalix", true) == 0)
					{
						// For ALTALIX, the second word decides e-Sense. For example "ALTALIX e-SENSE x"
						// gives "e-SENSE". Without a third word, subSw stays empty.
						string rest = rawCreatedBy.Substring(index, rawCreatedBy.Length - index).Trim();
						int spaceIndex = rest.IndexOf(" ");
						if(spaceIndex > 0)
						{
							subSw = rest.Substring(0, spaceIndex);
						}
						if(string.Compare(subSw, "e-SENSE", true) == 0)
						{
							m_isEsense = true;
						}
					}
					// GetSection ignores spaces, so "Channel1" finds the "Channel 1" section.
					if(m_isEsense && string.Compare(GetSection("Channel1").GetField("Identification").Value, "rain", true) == 0)
					{
						m_isEsenseRain = true;
					}
					if(string.Compare(createdBy, "LDM", true) == 0 || string.Compare(createdBy, "EnviroMon", true) == 0)
					{
						// "LDM version 4.23" gives strVersion "4.23" and vNumber 4, which is
						// accepted because LDM needs 4 or more. "EnviroMon version 1.6" is parsed
						// whole as 1.6 and accepted in the range 1.5 to 1.9. A value without
						// "version" or without a dot throws, and MatchRule turns that into false.
						int htr = rawCreatedBy.IndexOf("version");
						rawCreatedBy = rawCreatedBy.Substring(htr, rawCreatedBy.Length - htr).Trim();
						int numberIndex = rawCreatedBy.IndexOf(" ");
						string strVersion = rawCreatedBy.Substring(numberIndex + 1, rawCreatedBy.Length - numberIndex - 1).Trim();
						double doubleVersion = 0.0;
						if(string.Compare(createdBy, "EnviroMon", true) == 0)
						{
							doubleVersion = Convert.ToDouble(strVersion, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
						}
						int firstIndex = strVersion.IndexOf(".");
						int vNumber = int.Parse(strVersion.Substring(0, firstIndex));
						this.m_version = vNumber;
						if(string.Compare(createdBy, "LDM", true) == 0)
						{
							m_isLDMMON = true;
							if(vNumber >= 4)
							{
								return true;
							}
							else 
							{
								m_isRightVersion = false;
								return false;
							}
						}
						else if(string.Compare(createdBy, "EnviroMon", true) == 0)
						{
							m_isDiverMateMON = true;
							if(doubleVersion >= 1.5 && doubleVersion <= 1.9)
							{
								return true;
							}
							else 
							{
								m_isRightVersion = false;
								return false;
							}
						}
					}
					else 
					{
						return true;
					}
				}
			}
			// Reached when no listed creator matches the first word.
			this.m_isRightCreator = false;
			return false;
		}

		/// <summary>
		/// Builds the series from the parsed MON sections. WriteDataSettings must run before the
		/// parameter and record steps, because it fixes m_compensationStatus, which turns
		/// DiverPressure into CompensatedPressure and decides absolute conversion.
		/// </summary>
		private DataSeries WriteToDataSeries()
		{
			try
			{
				DataSeries dataSeries = new DataSeries();
				dataSeries.LocationInformation = WriteLocation();
				dataSeries.LoggerBasic = new LoggerUnchangeableInformation(GetSection("Series settings").GetField("Serial number").Value);
				if( Logger.IsFlowMan(dataSeries.LoggerBasic.TypeID) )
				{
					m_isFlowman = true;
				}
				dataSeries.Settings = WriteDataSettings();
				LoggerParameter[] loggerParameterCollection = WriteLoggerParameterCollection();
				if(!LoggerController.GetInstance().IsLoggerTypeSupported(dataSeries.LoggerBasic.TypeID))
				{
					throw new DiverNotSupportedException(dataSeries.LoggerBasic.TypeID.ToString());
				}
				string fixReferenceReport = string.Empty;
				DATFile datFile = new DATFile();
				if(String.Compare( m_fileType, DAT, true) == 0)
				{
					IncompleteDataController.GetInstance().Location = dataSeries.LocationInformation.Name;
					IncompleteDataController.GetInstance().CheckRangeReference(loggerParameterCollection, dataSeries.LoggerBasic.TypeID, out fixReferenceReport, datFile, dataSeries.LoggerBasic.SerialNumber, false);
				}

				// MM e-Sense dont need to tell user to fix range
				if (String.Compare(m_fileType, MON, true) == 0 && IncompleteDataController.GetInstance().NeedAskUser(loggerParameterCollection, dataSeries.LoggerBasic.TypeID, out fixReferenceReport) && !Logger.IsESENSEDiver(dataSeries.LoggerBasic.TypeID))
				{
					// When NeedAskUser is true for a diver that is not e-Sense, the file fails.
					// The error text names pressure, conductivity or both, depending on the
					// request types IncompleteDataController reports.
					string rangeReport = string.Empty;
					if (IncompleteDataController.GetInstance().IsRequestTypeGiven(RequestType.PressureRange))
					{
						rangeReport = rangeReport + AppStrings.appParameterPressureName + " " + AppStrings.appMsgInvalidRange;
					}
					if (IncompleteDataController.GetInstance().IsRequestTypeGiven(RequestType.ConductivityRange))
					{
						rangeReport = rangeReport + AppStrings.appParameterConductivityName + " " + AppStrings.appMsgInvalidRange;
					}
					FileContentErrorException fe = new FileContentErrorException();
					fe.PartOfError = rangeReport;	
					throw fe;
				}

				// Records are added to the parameters only after every check above has passed.
				WriteLoggerRecordCollection(loggerParameterCollection);
				dataSeries.ParameterList = new LoggerParameterCollection(loggerParameterCollection);
				return dataSeries;
			}
			catch(FileContentErrorException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Each field read has its own PartOfError message, and all of them are thrown through the
		/// same exception instance. Flowman files skip the master level and altitude block. A bad
		/// download date or time does not fail here, since ParseHeadDateTime falls back to
		/// DateTime.Now.
		/// </summary>
		private DataSeriesSettings WriteDataSettings()
		{
			FileContentErrorException fe = new FileContentErrorException();
			
			DataSeriesSettings dsSetting = new DataSeriesSettings();
			CultureInfo ci = new CultureInfo("en-US", false);		
			
			Section headSection = GetSection("Head");
			Field DateField = headSection.GetField("DATE");
			Field TimeField = headSection.GetField("TIME");

			try
			{
				dsSetting.DownloadTime = ParseHeadDateTime();
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorDownloadDateTime;
				throw fe;
			}

			Section seriesSection = GetSection("Series settings");

			try
			{
				dsSetting.StartTime = DateTime.Parse( seriesSection.GetField("Start date / time").Value);
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorStartDateTime;
				throw fe;
			}
			try
			{
				dsSetting.EndTime = DateTime.Parse( seriesSection.GetField("End   date / time").Value);
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorEndDateTime;
				throw fe;
			}
			try
			{
				dsSetting.SampleMode = seriesSection.GetField("Sample method").Value;
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorSampleMethod;
				throw fe;
			}
			try
			{
				dsSetting.SampleRate = seriesSection.GetField("Sample period").Value;
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorSampleRate;
				throw fe;
			}
			try
			{
				dsSetting.InstrumentNumber = seriesSection.GetField("Instrument number").Value;
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorInstrumentNumber;
				throw fe;
			}
			try
			{
				dsSetting.SerialInformation = seriesSection.GetField("Serial number").Value;
			}
			catch
			{
				fe.PartOfError = AppStrings.fileContentErrorSerialInformation;
				throw fe;
			}
			if(!m_isFlowman)
			{
				Section headFromDataSection = GetSection("Channel 1 from data header");
				Field masterF = headFromDataSection.GetField("Master level");
				Field altitudeF = headFromDataSection.GetField("Altitude");
				try
				{
					dsSetting.Master = new ValueUnit(double.Parse(masterF.Value, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), masterF.Unit);
				}
				catch
				{
					fe.PartOfError = AppStrings.fileContentErrorMasterUnit;
					throw fe;
				}
				try
				{
					// An altitude unit that is not a valid length unit is cut to its first letter,
					// and f becomes ft. For example, if "feet" is invalid it becomes "ft". Any
					// other first letter is kept as it is.
					if(altitudeF.Unit.Trim().Length > 0)
					{
						if(!Telnetia.Ms.Units.UnitConverter.Length.IsValidUnit(altitudeF.Unit))
						{
							string errorUnit = altitudeF.Unit.Substring(0,1);
							switch(errorUnit.ToLower())
							{
								case "f":
									errorUnit = "ft";
									break;
								case "m":
									errorUnit = "m";
									break;
							}
							altitudeF.Unit = errorUnit;
						}
					}

					LoggerUnchangeableInformation loggerInfo = new LoggerUnchangeableInformation(dsSetting.SerialInformation);
					// A unit that is still invalid fails the file, except for absolute-pressure
					// and e-Sense divers. e-Sense series get no altitude at all.
					if(!Telnetia.Ms.Units.UnitConverter.Length.IsValidUnit(altitudeF.Unit) &&
						!Logger.IsDiverWithAbsPressure(loggerInfo.TypeID) &&
						!Logger.IsESENSEDiver(loggerInfo.TypeID))
					{
						throw new Exception();
					}
					if (!Logger.IsESENSEDiver(loggerInfo.TypeID))
					{
						dsSetting.Altitude = new ValueUnit(double.Parse(altitudeF.Value, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter), altitudeF.Unit);
					}
				}
				catch
				{
					fe.PartOfError = AppStrings.fileContentErrorAltitudeUnit;
					throw fe;
				}
			}	
			// For LDM and e-Sense files the status set before, Uncompensated by default, is kept
			// instead of COMP.STATUS.
			Field compensationStatus = this.GetSection("Head").GetField("COMP.STATUS");
			if(compensationStatus != null)
			{
				if(!m_isLDMMON && !m_isEsense)
				{
					m_compensationStatus = GetCompesationStatus(compensationStatus.Value);
				}
			}
			dsSetting.CompensationStatusID = m_compensationStatus;

			//Identification Value of first channel has been changed to title because of LDM(Format exception)
			//section name: channel1 from data header
			//field name: "Identification"
			string split = "Channel 1 from data header";
			string title = GetSection(split).GetField("Identification").Value;
			dsSetting.BarometricCompensationMethod = BarometricCompensationHelper.GetCompensationMethod(title);

			return dsSetting;
		}

		/// <summary>
		/// DATE, with dashes turned into slashes, plus TIME is tried against the patterns in order,
		/// and the first success wins. The order is month-first, day-first and year-first with a
		/// 24-hour clock, then the same with AM/PM, then DateTime.Parse with the current culture.
		/// When day and month are both 12 or less, the month-first reading wins. If all fail, the
		/// current time is returned.
		/// </summary>
		private DateTime ParseHeadDateTime()
		{
			try
			{
				Section HeadSection = GetSection("Head");
				Field DateField = HeadSection.GetField("DATE");
				Field TimeField = HeadSection.GetField("TIME");
				string dateTime = DateField.Value.Replace("-", "/") + " " + TimeField.Value;
				string[,] patterns = { 
										 {"en-US", "%M/%d/yyyy %H:mm:ss"},//en-US sys set
										 {"en-US", "%d/%M/yyyy %H:mm:ss"},//en-GB sys set                      
										 {"en-US", "yyyy/%M/%d %H:mm:ss"},//OTHERS
										 {"en-US", "%M/%d/yyyy %h:mm:ss tt"},  
										 {"en-US", "%d/%M/yyyy %h:mm:ss tt"},                        
										 {"en-US", "yyyy/%M/%d %h:mm:ss tt"},                                 
										 {"",""},
									 };

				// patterns.Length counts all 14 cells of the 7 by 2 array, so halving it gives the
				// 7 rows.
				int patternCount = patterns.Length / 2;
				for(int i = 0; i < patternCount; i ++)
				{
					try
					{
						if(patterns[i,0].Equals(string.Empty))
						{
							return DateTime.Parse(dateTime);
						}
						else
						{
							IFormatProvider format = new CultureInfo(
								patterns[i,0], true);
							return DateTime.ParseExact(dateTime, patterns[i,1], format, DateTimeStyles.AllowWhiteSpaces);
						}
					}
					catch{}				
				}
				throw new Exception(AppStrings.appMsgImportMONDateTimeFormatError); 
			}
			catch(Exception)
			{
			}
			return DateTime.Now;
		}

		/// <summary>
		/// Builds one parameter for each channel in Number of channels, with a zero-based
		/// ParameterID. Title, reference level and range come from "Channel i from data header". A
		/// missing section raises NullReferenceException, which this catch does not handle, so
		/// SaveDataFile receives it and returns false.
		/// </summary>
		private LoggerParameter[] WriteLoggerParameterCollection()
		{
			try
			{
				int numberOfChannels = Int32.Parse( GetSection("Logger settings").GetField("Number of channels").Value);	
				LoggerUnchangeableInformation baseInformation = new LoggerUnchangeableInformation(GetSection("Series settings").GetField("Serial number").Value);
				int typeID = baseInformation.TypeID;
				LoggerParameter[] loggerParameter = new LoggerParameter[numberOfChannels];
				for (int i = 0 ; i < numberOfChannels ; i ++)
				{
					//section name: channel1 from data header
					string section	= "Channel " + (i+1).ToString() + " from data header";
					//field name:"Identification"
					string title	= GetSection(section).GetField("Identification").Value;
					ParameterType type	= Logger.GetParameterType(typeID, i);
					// The type table gives no type for this e-Sense channel, so a second lookup
					// passes 1 for a rain series and 0 otherwise.
					if(type == ParameterType.Unknown && Logger.IsESENSEDiver(baseInformation.TypeID))
					{
						if(m_isEsenseRain)
						{
							type = Logger.GetParameterType(typeID, i, 1);
						}
						else
						{
							type = Logger.GetParameterType(typeID, i, 0);
						}
					}
					// Pressure from a partially or fully compensated file is typed as compensated
					// pressure.
					if(type == ParameterType.DiverPressure)
					{
						if(m_compensationStatus == CompensationStatus.PartiallyCompensated ||
							m_compensationStatus == CompensationStatus.Compensated)
						{
							type = ParameterType.CompensatedPressure;
						}
					}
					//field name:"Reference level"
					string reference = GetSection(section).GetField("Reference level").Value;
					//field name "Range" and "Range".Unit
					string range		= GetSection(section).GetField("Range").Value;
					string rangeUnit	= GetSection(section).GetField("Range").Unit;
					loggerParameter[i]= new LoggerParameter(title, type, reference, range, rangeUnit);
					loggerParameter[i].ParameterID = i;
				}
				return loggerParameter;
			}
			catch(FileContentErrorException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Data values are flat rows of date, time and one value per channel. Example with 2
		/// channels: the row length is 4, so 20 values give 5 records. An incomplete last row is
		/// dropped. Empty values are skipped, and any error, such as a date or value that does not
		/// parse, fails the file with a data section error.
		/// </summary>
		private void WriteLoggerRecordCollection(LoggerParameter[] loggerParameters)
		{
			try
			{
				int paraCount = loggerParameters.GetLength(0);
				ArrayList values = GetSection("Data").Values;
				int dataCount = values.Count;

				int lineLength = paraCount + 2;
				int numberOfRecord = dataCount / lineLength;
				bool convertToAbsolute = false;
				// Relative pressure is turned into absolute only for non-Flowman files that are
				// from LDM below version 5 and uncompensated, or from EnviroMon. Only the first
				// channel (j == 0) is converted.
				if(!m_isFlowman)
				{
					if((IsLDMMON && m_version < 5 && m_compensationStatus == CompensationStatus.Uncompensated) || m_isDiverMateMON)
					{
						convertToAbsolute = true;
					}
				}
				string pressureUnit = string.Empty;
				double altitude = 0;
				string altitudeUnit = string.Empty;
				LoggerUnchangeableInformation loggerInfo = new LoggerUnchangeableInformation(GetSection("Series settings").GetField("Serial number").Value);
				string serialNumber = loggerInfo.SerialNumber;
				if(convertToAbsolute)
				{
					Section channelSection = GetSection("Channel 1");
					// The export unit of the last pressure parameter wins. Whenever the current
					// unit is not a valid pressure unit, the unit of the Channel 1 reference level
					// is used instead.
					for(int k = 0; k < paraCount; k++)
					{
						if(loggerParameters[k].ParameterType == ParameterType.DiverPressure ||
							loggerParameters[k].ParameterType == ParameterType.CompensatedPressure)
						{
							pressureUnit = loggerParameters[k].OriginalRange.ExportUnit;
						}
						if(!Telnetia.Ms.Units.UnitConverter.Pressure.IsValidUnit(pressureUnit))
						{
							pressureUnit = channelSection.GetField("Reference level").Unit;
						}
					}
					try
					{
						// An altitude that does not parse counts as 0, and an empty unit with
						// altitude 0 defaults to m.
						altitude = double.Parse(channelSection.GetField("Altitude").Value, CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
					}
					catch
					{
						altitude = 0;
					}
					altitudeUnit = channelSection.GetField("Altitude").Unit;
					if(altitudeUnit.Equals(string.Empty) && altitude == 0)
					{
						altitudeUnit = "m";
					}
				}
				for(int i=0; i<numberOfRecord; i++)
				{
					// With 2 channels, record 1 starts at index 4: the date is values[4], the time
					// is values[5], and the channel values are values[6] and values[7].
					int temInt = i * lineLength;
					string date = values[temInt++] as string;
					string time = values[temInt++] as string;
					// Dashes become slashes only when the first dash is past position 0. The
					// result then goes to DateTime.Parse with the current culture.
					if(date.IndexOf('-') > 0)
					{
						date = date.Replace('-', '/');
					}
					DateTime recordTime = DateTime.Parse(date + " " + time);
					for(int j=0; j<paraCount; j++)
					{
						string value = values[temInt + j] as string;
						if(!value.Trim().Equals(string.Empty))
						{
							double dValue = Convert.ToDouble(value, 
								CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter);
							if(convertToAbsolute && j == 0)
							{
								// Converted with the pressure unit and altitude found above.
								dValue = Utility.ConvertPressureFromRelativeToAbsolute(dValue, pressureUnit, altitude, altitudeUnit);
							}
							loggerParameters[j].Records.Add(new LoggerRecord(recordTime, dValue, serialNumber));
						}
					}
				}
			}
			catch
			{
				FileContentErrorException fe = new FileContentErrorException();
				fe.PartOfError = AppStrings.appMsgMONFileDataError;
				throw fe;
			}
		}

		/// <summary>
		/// Any failure, such as a missing Series settings section, gives a null location instead of
		/// an error.
		/// </summary>
		private Location WriteLocation()
		{
			try
			{
				Location location = new Location();
				location.Name = GetSection("Series settings").GetField("Location").Value;
				return location;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Names are compared case-insensitively with all spaces removed, so "Channel1" and
		/// "channel 1" find the same section. The first match is returned, or null when none
		/// matches.
		/// </summary>
		private Section GetSection(string sectionName)
		{
			try
			{
				for(int i = 0; i < m_fileSections.Count; i ++)
				{
					Section sec = m_fileSections[i] as Section;
					if(String.Compare(sec.Name.Replace(" ",""), sectionName.Replace(" ", "") , true) == 0)
					{
						return sec;
					}
				}
				return null;
			}
			catch(Exception) 
			{
				throw;
			}
		}
		#endregion parse data file

		/// <summary>
		/// Only "Incompl." and "Done" change the result, compared case-insensitively. Every other
		/// value, including "Not appl." and "Do", gives Uncompensated.
		/// </summary>
		private CompensationStatus GetCompesationStatus(string compensationStatus)
		{
			if(String.Compare(compensationStatus, "Incompl.", true) == 0)
			{
				return CompensationStatus.PartiallyCompensated;
			}
			else if(String.Compare(compensationStatus, "Done", true) == 0)
			{
				return CompensationStatus.Compensated;
			}
			else if(String.Compare(compensationStatus, "Not appl.", true) == 0)
			{
			}
			else if(String.Compare(compensationStatus, "Do", true) == 0)
			{
			}
			return CompensationStatus.Uncompensated;
		}

		#region section template
		/// <summary>
		/// Every listed case only breaks, so the section is left as it is.
		/// </summary>
		private void TemplateSection(Section section)
		{
			switch(section.sectionType)
			{
				case SectionType.Head:
				{
					break;
				}
				case SectionType.Loggersettings:
				{
					break;
				}

				//channel n from header file
				case SectionType.Channel:
				{
					break;
				}

				case SectionType.ChannelFromDataHead:
				{
					break;
				}
				case SectionType.Seriessettings:
				{
					break;
				}
				case SectionType.Data:
				{
					break;
				}
			}
		}
		#endregion section template

		/// <summary>
		/// Creates an empty section whose Fields follow the template names in order and whose
		/// CountOfLines is the template length. The Data template has no names, so a Data section
		/// starts with no fields and zero lines.
		/// </summary>
		private Section ConstructSection(SectionType sectionType, int channelNumber) 
		{
			Section section = new Section();
			section.Name = this.GetSectionNameOfTemplate(sectionType, channelNumber);
			string[] fieldNames = GetFieldNameOfTemplate(sectionType);
			int fieldLength = fieldNames.Length;
			section.CountOfLines = fieldLength;
			section.sectionType = sectionType;
			for(int i = 0; i < fieldLength; i ++)
			{
				Field field = new Field();
				field.Name = fieldNames[i];
				section.Fields.Add(field);
			}
			return section;
		}

		private string[] GetFieldNameOfTemplate(SectionType sectionType)
		{
			//the file section record count = 6
			string[] head = new string[]{
											"COMPANY",
											"COMP.STATUS",				/*Loggers with 4.x firmware version: Uncompensated, Incompl., Done, Not appl.,Do..*/
											"DATE",
											"TIME",
											"FILENAME",
											"CREATED BY"
										};
			//the file section record count = 12
			string[] loggerSetting = new string[]{
													 "Instrument type",		/*Loggers with 4.x firmware version*/
													 "Status",				/*Loggers with 5.x firmware version*/
													 "Serial number",
														"Instrument number",	/*Additional fields used by 4.x and 5.x firmware*/
														"",
														"Location",
														"Sample period",
														"Sample method",
														"Number of channels",	/*Additional field used by mini, detach, BM with 5.x firmware*/
														"Outputcoefficient",	/*Additional fields used by LT-ECO (4.x?) firmware*/
														"Threshold width",		
														"Threshold height"	
													};

			//the file section record count = 9
			string[] channelSetting = new string[]{
						"Identification",
						"Reference level",	 //Special master-level of parameter. User can input special reference level when LDM is MON to import.
						"Range",                
                        "Master level",        
                        "Altitude",
                        "Alarm Low",
                        "Hysteresis Low",
                        "Hysteresis High",
                        "Alarm High"
			};
			//the file section record count = 7
			string[] seriesSetting = new string[]{
						"Serial number",
						"Instrument number",
						"Location",
						"Sample period",                
                        "Sample method",
						"Start date / time",
                        "End date / time"
			};
			//no records
			string[] data = new string[]{};
			//the file section record count = 9
			string[] channelOfESense = new string[]{
														"Identification",
														"Reference level",
														"Range",                
														"Master level",        
														"Altitude",
														"Alarm Low",
														"Hysteresis Low",
														"Hysteresis High",
														"Alarm High"
													};
			// ChannelFromDataHead uses the same names as Channel, and the Logger settings template
			// holds an empty name in fifth place. Unknown types get the empty Data template.
			switch(sectionType)
			{
				case SectionType.Head:
				{
					return head;
				}
				case SectionType.Loggersettings:
				{
					return loggerSetting;
				}

				//channel n from header file
				case SectionType.Channel:
				{
					return channelSetting;
				}

				case SectionType.Seriessettings:
				{
					return seriesSetting;
				}
				case SectionType.ChannelFromDataHead:
				{
					return channelSetting;
				}
				case SectionType.Data:
				{
					return data;
				}
				case SectionType.ChannelOfESense:
				{
					return channelOfESense;
				}
				default:
				{
					return data;
				}
			}
		}

		/// <summary>
		/// Channel names carry the channel number, for example "Channel 2" and "Channel 2 from data
		/// header". ChannelOfESense has no name here and falls to the empty string.
		/// </summary>
		private string GetSectionNameOfTemplate(SectionType sectionType, int channelNumber)
		{
			switch(sectionType)
			{
				case SectionType.Head:
				{
					return "Head";
				}
				case SectionType.Loggersettings:
				{
					return "Logger settings";
				}

				//channel n from header file
				case SectionType.Channel:
				{
					return "Channel " + channelNumber;
				}


				case SectionType.Seriessettings:
				{
					return "Series settings";
				}
				case SectionType.ChannelFromDataHead:
				{
					return "Channel " + channelNumber + " from data header";
				}
				case SectionType.Data:
				{
					return "Data";
				}
				default:
				{
					return string.Empty;
				}
			}
		}
	}
}
