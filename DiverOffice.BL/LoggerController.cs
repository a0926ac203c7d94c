/*
 * Wraps one Logger device object behind a lazily created, process-wide instance, and turns its
 * commands into calls that connect, run one command and disconnect again. Most device calls
 * disconnect in a finally block, so the port is released even when the command throws.
 * ReadSettings reads the device's settings, checks the pressure and conductivity ranges through
 * IncompleteDataController, and stores them through LocationController. DownloadData,
 * DownloadDataSimple and ReadDiagnosticLifetimeData read a header in block-sized chunks, then
 * stream logger memory block by block into an ExportDatFile and raise Downloading with progress.
 * Several members share state between calls: the Logger's cached values, m_dataSeriesID,
 * m_cancelReadData, m_firstDataByteFD and m_lastDataHeader. Some calls therefore rely on
 * ReadSettings or GetStartTime having run first; for example, DownloadNewDataDXT reads the
 * StartDateTime that ReadSettings sets.
 */
using System;
using System.Threading;
using System.Collections;
using Telnetia.Ms.Units.UnitConverter;
using Microsoft.VisualBasic;
namespace DiverOffice.BL
{
	#region LoggerController

	public partial class LoggerController: IDisposable
	{
		#region Class Members

		/// <summary>
		/// The single instance. GetInstance creates it on first use, and Dispose and
		/// DisposeInstanceIfExists set it back to null, so the next GetInstance builds a new
		/// controller with a new Logger and LoggerCollection.
		/// </summary>
		private static LoggerController m_loggerController;
		/// <summary>
		/// The device wrapper that every device command in this class goes through. It also caches
		/// the values of the last read, such as Status, MemoryLeft, SampleRate and Capacity, which
		/// many members here read without contacting the device.
		/// </summary>
		private Logger m_logger;
		private LoggerCollection m_loggerCollection;
		/// <summary>
		/// Holds INVALIDID (-1) until SaveFileToDB gets a data series back from DataController.
		/// HasDataSeries compares against INVALIDID, so a failed save leaves HasDataSeries false.
		/// </summary>
		private int m_dataSeriesID;
		private const int INVALIDID = -1;
		private ApplicationUnitController m_applicationUnitController;
		/// <summary>
		/// Used by HasSmartFutureStart: a sample rate given in minutes below this value (for
		/// example 10 minutes) turns smart future start off, while 15 minutes or more keeps it on.
		/// </summary>
		private const int MINIMUMSAMPLERATE4SMARTFUTURESTART = 15;
		private const string NORMALCONDUCTIVITYTYPEWITHOUTPAD = "1:CONDUCTIVITY";
		private const string SPECIALCONDUCTIVITYTYPEWITHOUTPAD = "2: Spec. Cond.";
		/// <summary>
		/// The conductivity ranges as text with a dot as the decimal separator.
		/// GetConductivityRange parses them with a dot-based NumberFormatInfo, so the comparison
		/// does not depend on the user's culture. GetConductivityRangeList returns the text as it
		/// is, and GetConductivityRangeListWithCultureSeperator converts it for display.
		/// </summary>
		private const string CONDUCTIVITYWITHDOTASDELIMITERTHIRTY  = "30.000";
		private const string CONDUCTIVITYWITHDOTASDELIMITEREIGHTY = "80.00";
		private const string CONDUCTIVITYWITHDOTASDELIMITERHUNDREDTWENTY = "120.00";
		private const string CONDUCTIVITYWITHDOTASDELIMITERTHREEHUNDRED = "300.00";
		private const string MINUS_SYMBOL = "-";
		/// <summary>
		/// The timeout that GetDxtLocationCapacitySamplesLeft sets before it connects. KeepDxtAlive
		/// restores this value after a call, whatever the timeout was before that call.
		/// </summary>
		private const int COMPORT_TIMEOUT_DIVER_GATE = 1200;
		/// <summary>
		/// The ordinary timeout of a reading unit, the value StartLogger returns to.
		/// </summary>
		private const int COMPORT_TIMEOUT_READING_UNIT = 1000;
		/// <summary>
		/// These two properties expose the timeout constants so that callers can restore a known
		/// value after changing ComportTimeout.
		/// </summary>
		public int DiverGateTimeOut { get { return COMPORT_TIMEOUT_DIVER_GATE; } }
		public int DefaultReadingUnitTimeOut { get { return COMPORT_TIMEOUT_READING_UNIT; } }

		// zolang status = 2; niet kunnen status veranderen naar lopend
		private bool m_isSmallSampleMethodInterval;
		/// <summary>
		/// Set together with m_isSmallSampleMethodInterval by ReadSettings: the number of days
		/// until memory is full, for example 3,888,000 s / 86,400 = 45 days. It is 0 whenever the
		/// interval is not small.
		/// </summary>
		private double m_daysForSampleMethodTimeRange;
		/// <summary>
		/// 7,776,000 is 90 × 86,400. The second-based constants also weight the fields of a
		/// sample-rate string (days, hours, minutes, seconds), as in AllowPartialDataDownload and
		/// the Backup branch of DownloadData.
		/// </summary>
		private const int SECONDSFOR90DAYS = 7776000;
		private const int SECONDSFOR1DAY = 86400;
		private const long SECONDSFOR1HOUR = 3600;
		private const long SECONDSFOR1MINUTE = 60;

		/// <summary>
		/// 8,192 bytes, the same size as the local constant that ReadDiagnosticLifetimeData uses to
		/// divide the diagnostic memory into regions.
		/// </summary>
		private const int BYTESPERDIAGNOSTICDATAPARAMETER = 4096 * 2;
		#endregion

		#region Events
		/// <summary>
		/// Raised with a ProcessEventArgs carrying a percentage and a SamplesTaken count.
		/// DownloadDataSimple uses a null-conditional call. DownloadData and
		/// ReadDiagnosticLifetimeData call Invoke directly, so callers of those two attach a
		/// handler first.
		/// </summary>
		public event ProcessingEventHandler Downloading;
		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// Only GetInstance creates instances. The data series ID starts at INVALIDID, and the
		/// ApplicationUnitController is taken from its own GetInstance.
		/// </summary>
		protected LoggerController()
		{
			m_loggerCollection = new LoggerCollection();
			m_logger = new Logger();
			m_dataSeriesID = INVALIDID;
			m_applicationUnitController = ApplicationUnitController.GetInstance();
		}
		/// <summary>
		/// Disposes the ApplicationUnitController it got from GetInstance, disposes the logger
		/// collection and drops the Logger. Setting the static field to null makes the next
		/// GetInstance build a fresh controller. Repeated calls skip the members that are already
		/// null.
		/// </summary>
		public void Dispose()
		{
			if(m_applicationUnitController != null)
			{
				m_applicationUnitController.Dispose();
				m_applicationUnitController = null;
			}
			if(m_loggerCollection != null)
			{
				m_loggerCollection.Dispose();
				m_loggerCollection = null;
			}

			m_logger = null;

			// Clearing the static field here means that a direct Dispose on the instance has the
			// same effect as DisposeInstanceIfExists.
			m_loggerController = null;

		}

		#region DisposeInstanceIfExists
		/*
		 * Needed for Unit Tests so each new instance (presenter), will get a clean LoggerController
		 * which has no info of a SQL connection made by a previous instance
		 */
		public static void DisposeInstanceIfExists()
		{
			// Does nothing when no instance exists; otherwise Dispose clears the field as well.
			if(m_loggerController != null)
			{
				m_loggerController.Dispose();
				m_loggerController = null;
			}
		}
		#endregion

		#region GetInstance
		/// <summary>
		/// Creates the controller on first use and returns the same object afterwards, until
		/// Dispose clears it.
		/// </summary>
		public static LoggerController GetInstance()
		{
			if(m_loggerController == null)
			{
				m_loggerController = new LoggerController();
			}
			return m_loggerController;
		}
		#endregion

		#endregion

		#region Properties
		/// <summary>
		/// The properties from here to CommunicateToDiver forward straight to the current Logger
		/// and keep no copy here. After Dispose and a new GetInstance, a new Logger holds these
		/// values.
		/// </summary>
		public DxtController.DiverType DxtDiverType
		{
			get
			{
				return m_logger.DxtDiverType;
			}
			set
			{
				m_logger.DxtDiverType = value;
			}
		}
		public byte[] DxtAddress
		{
			get
			{
				return m_logger.DxtAddress;
			}
			set
			{
				m_logger.DxtAddress = value;
			}
		}

		public TypeOfConnectedDevice ConnectedDevice
		{
			get
			{
				return m_logger.ConnectedDevice;
			}
			set
			{
				m_logger.ConnectedDevice = value;
			}
		}
		
		/// <summary>
		/// StartLogger, KeepDxtAlive and GetDxtLocationCapacitySamplesLeft change this timeout
		/// around their own device calls.
		/// </summary>
		public int ComportTimeout
		{
			get
			{
				return m_logger.ComportTimeout;
			}
			set
			{
				m_logger.ComportTimeout = value;
			}
		}

		public bool CommunicateToDiver
		{
			get
			{
				return m_logger.CommunicateToDiver;
			}
			set
			{
				m_logger.CommunicateToDiver = value;
			}
		}

		#region LoggerID & TypeID
		public int LoggerID
		{
			get
			{
				return m_logger.LoggerID;
			}
		}
		
		public int TypeID
		{
			get
			{
				return m_logger.TypeID;
			}
		}
		#endregion

		#region DataSeriesID
		/// <summary>
		/// Read-only. Only SaveFileToDB changes the stored ID.
		/// </summary>
		public int DataSeriesID
		{
			get
			{
				return m_dataSeriesID;
			}
		}

		public bool HasDataSeries()
		{
			if(m_dataSeriesID == INVALIDID)
				return false;
			else
				return true;
				
		}
		#endregion

		#region CancelReadData
		/// <summary>
		/// Checked by the DownloadData and DownloadDataSimple loops before each block. While it is
		/// true, DownloadData writes no further blocks, does not end the export file and returns
		/// false.
		/// </summary>
		private bool m_cancelReadData = false;
		public bool CancelReadData
		{
			get
			{
				return m_cancelReadData;
			}
			set
			{
				m_cancelReadData = value;
			}
		}
		#endregion

		#region IsSmallSampleMethodInterval
		/// <summary>
		/// Computed by ReadSettings: true when a stopped logger with a fixed or averaging method
		/// would fill its memory in 90 days or less.
		/// </summary>
		public bool IsSmallSampleMethodInterval
		{
			get
			{
				return m_isSmallSampleMethodInterval;
			}
		}
		public double DaysForSampleMethodTimeRange
		{
			get
			{
				return m_daysForSampleMethodTimeRange;
			}
		}
		#endregion

		/// <summary>
		/// Set by ReadDataFileHeaderOnly to whether the first byte after the header is 253 (0xFD),
		/// the same byte DownloadData writes as the end marker for an empty logger. ReadSettings
		/// uses it with Is18DxtBaro and a Stopped status to report FutureStart.
		/// </summary>
		bool m_firstDataByteFD;
		#endregion

		#region Delegate For Sidebar

		#region DelegateProcessing 
		/// <summary>
		/// Reads a DAT file from disk and saves it through DataController; the last argument is
		/// true only for the New download method. When a data series comes back, its ID is stored
		/// for HasDataSeries. The result is the validation error when there is one, and otherwise
		/// the file-format error, which can be empty.
		/// </summary>
		public string SaveFileToDB(string strFileName, DataDownloadMethod dataDownloadMethod)
		{
			string validationError;
			string fileFormatError = string.Empty;
			// The ID is reset first, so a failed save never leaves the ID of an earlier file in
			// place.
			m_dataSeriesID = INVALIDID;

			DataController data = DataController.GetInstance();
			DATFile temporaryDatFile = new DATFile();
			DataSeries dataSeries = data.ReadDataSeriesInDatFileAndSave(strFileName, out validationError, out fileFormatError,
				temporaryDatFile, dataDownloadMethod == DataDownloadMethod.New);
			if(dataSeries != null)
				m_dataSeriesID = dataSeries.DataSeriesID;
			// The validation error takes priority: the format error is returned only when
			// validation reported nothing.
			if(validationError == string.Empty)
				return fileFormatError;

			return validationError;
			
		}

		#endregion

		/// <summary>
		/// Forwards a Downloading event from another source to this controller's own subscribers,
		/// with this controller as the sender.
		/// </summary>
		private void saveToDB_Downloading(object sender, ProcessEventArgs e)
		{
			Downloading.Invoke(this, e);
		}

		#endregion
		#region Receive Information From Logger

		#region GetLoggerStatus
		/// <summary>
		/// Returns the status cached by the last read, such as ReadSettings or ReadStatusAndMemory;
		/// it does not contact the device.
		/// </summary>
		public LoggerStatus GetLoggerStatus()
		{
			return m_logger.Status;
		}
		#endregion

		#region StartLogger
		/// <summary>
		/// Starts logging and returns true, or lets the device exception through after
		/// disconnecting. For a type 18 DXT Baro, the timeout is raised to 5,000 ms for the start
		/// command and set to 1,000 ms after the disconnect. The check goes through the static
		/// instance, which is this object when it was created by GetInstance.
		/// </summary>
		public bool StartLogger()
		{
			try
			{
				// The longer timeout has to be set before Connect, so that the connection and the
				// start command both use it.
				if (m_loggerController.Is18DxtBaro())
				{
					m_logger.ComportTimeout = 1000 * 5;
				}
				m_logger.Connect();
				m_logger.Start();
			}
			finally
			{
				// The disconnect and the timeout reset happen in finally, so a failed start still
				// releases the port and leaves the timeout at 1,000 ms.
				m_logger.Disconnect();
				if(m_loggerController.Is18DxtBaro())
					m_logger.ComportTimeout = 1000 * 1;
			}
			return true;
		}
		#endregion

		#region StartLoggerInFuture
		/// <summary>
		/// Same connect, command, disconnect pattern as StartLogger, passing the future start time
		/// through unchanged; there is no special timeout handling.
		/// </summary>
		public bool StartLoggerInFuture(DateTime dtFutureDateTime)
		{
			try
			{
				m_logger.Connect();
				m_logger.StartInFuture(dtFutureDateTime);
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region StopLogger
		/// <summary>
		/// Stops logging and returns true; a device exception propagates after the disconnect.
		/// </summary>
		public bool StopLogger()
		{
			try
			{
				m_logger.Connect();
				m_logger.Stop();
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#endregion

		#region Functions for Logger Info

		#region SyncClock
		/// <summary>Sync Clock Diver with given date and time.
		/// </summary>		
		public bool SyncClock(DateTime dateTime, double utcOffset)
		{
			// Writes the given time and UTC offset to the device clock; it returns true or throws
			// after disconnecting.
			try
			{
				m_logger.Connect();
				m_logger.SyncClock(dateTime, utcOffset);
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion
		
		#region m_logger.GetDate
		/// <summary>Returns the date/time of the connected Diver
		/// </summary>		
		public DateTime GetClock()
		{
			// The clock string is parsed inside the try, so the disconnect runs after the parse,
			// and a parse failure also disconnects before the exception leaves.
			try
			{
				m_logger.Connect();
				return Utility.GetDateTimeFromString(m_logger.GetClock());
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region GetLoggerName
		/// <summary>
		/// Looks the name up in the local logger collection, with the localized "unknown" text as
		/// the fallback for a type it does not know; no device access.
		/// </summary>
		public string GetLoggerNameByType(int loggerTypeId)
		{
			return m_loggerCollection.GetLoggerNameByType(loggerTypeId, AppStrings.appMsgQAQCUnknown);
		}
		#endregion

		#region GetLoggerProductIdByTypeAndRange
		public string GetLoggerProductIdByTypeAndRange(int loggerTypeId, double pressureRange)
		{
			return m_loggerCollection.GetLoggerProductIdByTypeAndRange(loggerTypeId, pressureRange);
		}
		#endregion


		#region SetTypeIDLoggerUnchangableInfo

		public bool GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection()
		{
			// Runs CheckLogger on the open connection, then registers the serial number in the
			// collection when it is not there yet. DoesLoggerExist also sets the Logger's
			// ProjectID and LoggerID. Failures propagate; otherwise the result is true.
			try
			{
				m_logger.Connect();

				m_logger.CheckLogger();

				if(!DoesLoggerExist())
				{
					AddLogger();
				}
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}

		#endregion

		#region m_logger.DownloadActualData
		public ActualValueCollection DownloadActualData()
		{
			try
			{
				m_logger.Connect();
				return m_logger.DownloadActualData();
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region ReadRowInCalibrationHistoryTable
		public bool ReadRowInCalibrationHistoryTable(out byte[] byteCalibrationRow, int nOffset)
		{
			// Each reader in this group returns false with an empty result (a zero-length array or
			// "") on any exception, instead of throwing. The disconnect in finally runs in both
			// cases.
			try
			{
				m_logger.Connect();
				m_logger.ReadRowInCalibrationHistoryTable(out byteCalibrationRow, nOffset);
			}
			catch
			{
				byteCalibrationRow = new byte[0];
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion
		#region ReadCellInCalibrationReferenceTable
		public bool ReadCellInCalibrationReferenceTable(out string strCalibrationCell, int nRow, int nColumn)
		{
			try
			{
				m_logger.Connect();
				m_logger.ReadCellInCalibrationReferenceTable(out strCalibrationCell, nRow, nColumn);
			}
			catch
			{
				strCalibrationCell = "";
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion
		#region WriteCellInCalibrationReferenceTable
		public bool WriteCellInCalibrationReferenceTable(string strCalibrationCell, int nRow, int nColumn)
		{
			// Returns false on any failure while writing the calibration cell; the caller cannot
			// tell a connect failure from a write failure.
			try
			{
				m_logger.Connect();
				m_logger.WriteCellInCalibrationReferenceTable(strCalibrationCell, nRow, nColumn);
			}
			catch
			{
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion
		#region StartCalibration
		public bool StartCalibration(string strCalibrationStart)
		{
			try
			{
				m_logger.Connect();
				m_logger.StartCalibration(strCalibrationStart);
			}
			catch
			{
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region RestoreFactorySettings
		public bool RestoreFactorySettings()
		{
			// Any failure, including a failed Connect, becomes a new CommunicationException, so
			// callers see one exception type; the original exception is not kept.
			try
			{
				m_logger.Connect();
				m_logger.RestoreFactorySettings();
			}
			catch
			{
				throw new CommunicationException();
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region ReadTemperature
		public bool ReadTemperature(out double temperatureValue, out string temperatureUnit)
		{
			// On failure both outputs are reset to 0 and "" so that they are always assigned
			// before the false return.
			try
			{
				m_logger.Connect();
				m_logger.ReadTemperature(out temperatureValue, out temperatureUnit);
			}
			catch
			{
				temperatureValue = 0;
				temperatureUnit = "";
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;

		}
		#endregion

		#region ReadTypeId
		public bool ReadTypeId(out string typeId)
		{
			// Unlike the other readers, this one rethrows: typeId is set to "" and the caught
			// exception is thrown again after the disconnect.
			try
			{
				m_logger.Connect();
				typeId = m_logger.ReadTypeId();
			}
			catch(Exception e)
			{
				typeId = "";
				throw e;
			}	
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region ReadCalibrationValue
		public bool ReadCalibrationValue(out string strCalibrationValue)
		{
			// Returns false with an empty value on any failure.
			try
			{
				m_logger.Connect();
				m_logger.ReadCalibrationValue(out strCalibrationValue);
			}
			catch
			{
				strCalibrationValue = "";
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region ReadDiagnosticLifetimeData

		public bool ReadDiagnosticLifetimeData(int memoryBlockSize, out byte[] byteDiagnosticData, string serialNumber, int numRetries)
		{
			// Reads 12 × 4,096 = 49,152 bytes of diagnostic memory in memoryBlockSize chunks into
			// byteDiagnosticData and into a DAT export file, then appends a 17-byte timestamp from
			// the device clock. The memory is handled in 8,192-byte regions: a chunk that starts
			// with 0xFF makes the rest of its region count as filled with 0xFF without reading it.
			// Any exception gives an empty array and false. The baud rate is reset and the port
			// closed in finally.
			try
			{
				ProcessEventArgs ProcessEvent = new ProcessEventArgs();
				int totalBytesRead;

				int percent;
				int shouldBe = 0;

				// 17 bytes is the length of a clock text in the "ss:mm:HH dd/MM/yy" form written
				// at the end: six two-digit fields and five separators.
				byte[] timestampBytes = new byte[17];

				byte[] fillByte = { 0xFF };
				int totalMemoryBlockSize = 4096 * 12;
				// The buffer holds the 49,152 memory bytes followed by room for the 17-byte
				// timestamp, 49,169 bytes in all.
				byteDiagnosticData = new byte[totalMemoryBlockSize + timestampBytes.Length]; 
				byte[] byteDiagnosticChunkData;

				int totalBytesUsed = 0;
				bool readLastBlockOfData = false;
				const int bytesPerDiagnosticDataParameter = 8192;

				#region Intialize External File Export

				string fileName = string.Empty;
				
				string sPath = ProjectController.Instance.GetExportFolderName();
				ExportDatFile edf = new ExportDatFile();

				#endregion

				// Opens the connection at the highest rate the device accepts, within the retry
				// rule of ConnectToDiverForDataDownload. The finally block resets the baud rate
				// and disconnects.
				ConnectToDiverForDataDownload(numRetries, m_loggerController.ConnectedDevice);
				
				// fileName starts empty here, so the name is built from the serial number and the
				// local time in yyyyMMddHHmmss form.
				if(string.IsNullOrEmpty(fileName))
					fileName = "diagnostics_" + serialNumber + "_" + System.DateTime.Now.ToString("yyyyMMddHHmmss");

				// ExportFileBegin returns the name it actually used, which replaces the one built
				// above.
				fileName = edf.ExportFileBegin(sPath, fileName, ExportFileType.DAT);

				while (totalBytesUsed < totalMemoryBlockSize)
				{
					m_logger.GetDiagnosticLifetimeData(memoryBlockSize, out byteDiagnosticChunkData, totalBytesUsed, out totalBytesRead, out readLastBlockOfData);
					// block is the 1-based number of the 8,192-byte region that contains the
					// current position. For example, at position 8,320 block = 8,320 / 8,192 + 1 =
					// 2, so the region ends at 16,384.
					int block = totalBytesUsed/bytesPerDiagnosticDataParameter + 1;
					if(byteDiagnosticChunkData[0] == 0xFF && totalBytesUsed < block * bytesPerDiagnosticDataParameter)
					{
						// A chunk that starts with 0xFF fills every byte up to the end of its
						// region with 0xFF, in both the buffer and the file, and jumps the
						// position to that end. In the example above, bytes 8,320 to 16,383 are
						// filled, and reading resumes at 16,384.
						for(;totalBytesUsed < block * bytesPerDiagnosticDataParameter; totalBytesUsed++)
						{
							Array.Copy(fillByte, 0, byteDiagnosticData, totalBytesUsed , 1);
							edf.ExportDatWriteData(fillByte, 1);
						}

					}
						
					else
					{
						edf.ExportDatWriteData(byteDiagnosticChunkData, byteDiagnosticChunkData.Length);
						//Scenario: Wat belangrijk is om te weten dat de ballen van de DXT (versie 05.005), hard geprogrammeerd zijn
						//Dit houdt in dat er 4 bankjes zijn die diagnose data kunnen opslaan. 
						//Elk blok heeft een INFO blok, opgesplitst in 2*4096
						//Maar er kan maar 3 keer 2*4096 geheugen opgeslagen worden.
						//Het eerste blok kan totaal niet gebruikt worden, elk ander blok wel. Ie blok 2 t/m 4.
						Array.Copy(byteDiagnosticChunkData, 0, byteDiagnosticData, totalBytesUsed, totalBytesRead);
						// The position always moves by a full memoryBlockSize, even when the
						// device returned fewer bytes, so the offsets stay on block boundaries.
						totalBytesUsed += memoryBlockSize;
					}

					// Progress over the 49,152 bytes, capped at 100. The event is raised when the
					// percentage changes or when more than 66 bytes have passed since the last
					// report.
					percent = (totalBytesUsed * 100) / totalMemoryBlockSize;
					shouldBe = totalBytesUsed;

					if(percent > 100)
						percent = 100;

					if (ProcessEvent.Percent != percent || shouldBe > ProcessEvent.SamplesTaken + 66)
					{
						ProcessEvent.Percent = percent;
						ProcessEvent.SamplesTaken = shouldBe;
						Downloading.Invoke(this, ProcessEvent);
					}

				}
				
				// If memoryBlockSize divides 49,152, the loop ends at exactly 49,152, and the 17
				// timestamp bytes fill the tail reserved by the allocation. The export file gets
				// the same bytes.
				DateTime time = Utility.GetDateTimeFromString(m_logger.GetClock());
				timestampBytes = System.Text.Encoding.ASCII.GetBytes( time.ToString("ss:mm:HH dd/MM/yy", System.Globalization.CultureInfo.InvariantCulture));
				Array.Copy(timestampBytes, 0, byteDiagnosticData, totalBytesUsed , timestampBytes.Length);
				edf.ExportDatWriteData(timestampBytes, timestampBytes.Length);

				edf.ExportFileEnd();
			}
			catch
			{
				byteDiagnosticData = new byte[0];
				return false;
			}	
			finally
			{
				DisconnectFromDiverForDataDownload();
			}
			return true;
		}

		#endregion

		#region ReadNewSamplingMethodClusters
		public bool ReadNewSamplingMethodClusters(out byte[] byteClusters)
		{
			try
			{
				// Returns false with an empty array when reading the sampling-method clusters
				// fails.
				m_logger.Connect();
				m_logger.ReadNewSamplingMethodClusters(out byteClusters);
			}
			catch
			{
				byteClusters = new byte[0];
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#region ReadNewSamplingMethodDisplayName
		public bool ReadNewSamplingMethodDisplayName(out string strDisplayName)
		{
			try
			{
				// Returns false with an empty name when reading the display name fails.
				m_logger.Connect();
				m_logger.ReadNewSamplingMethodDisplayName(out strDisplayName);
			}
			catch
			{
				strDisplayName = "";
				return false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		#endregion

		#region Check Logger For New Method

		#region ReadPressureRange
		/// <summary>Reads the pressure range from diver.
		/// </summary>	
		public bool ReadPressureRange(out double pressureRange, out string pressureRangeUnit)
		{
			// The outputs are set before the try, so the false path returns 0 and an empty unit;
			// otherwise they are copied from the values the Logger cached during
			// ReadPressureRange.
			bool ret = true;
			pressureRange = 0;
			pressureRangeUnit = String.Empty;

			try
			{
				m_logger.Connect();
				m_logger.ReadPressureRange();

				pressureRange = m_logger.PressureRangeValue;
				pressureRangeUnit = m_logger.PressureRangeUnit;
			}
			catch
			{
				ret = false;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return ret;
		}
		#endregion

		#region ReadStatusAndMemory
		/// <summary>Reads the Status and Memory from Diver.
		/// </summary>	
		public LoggerStatus ReadStatusAndMemory()
		{
			// Reads status and memory with 24,000 passed as the capacity argument, the value
			// GetDxtLocationCapacitySamplesLeft uses when Init fails. It then returns the Status
			// that this read cached.
			m_logger.Connect();
			m_logger.ReadStatusAndMemory(24000);
			m_logger.Disconnect();

			return m_logger.Status;
		}
		#endregion

		#region GetSmartFutureStartTime
		public DateTime GetSmartFutureStartTime()
		{
			// For a logger that holds no data, the header read returns false, and the current
			// local time is the answer.
			byte[] dataHeader;
			if (!ReadDataFileHeaderOnly(out dataHeader, GetMemoryBlockSize()))
			{
				return DateTime.Now;
			}
			LoggerDataFile loggerDataFile = new LoggerDataFile(dataHeader);
			DataSeriesSettings dataSeriesSetting = loggerDataFile.ReadDataSeriesSettingInDatFile();
			// Used memory is the capacity minus the trimmed decimal MemoryLeft cached by the last
			// status read. For example, 24,000 - 23,000 = 1,000 samples, which the data-series
			// settings turn into a start time.
			int memoryLeft = Convert.ToInt32(m_logger.MemoryLeft.Trim(), 10);
			int usedMemory = m_logger.Capacity - memoryLeft;
			return dataSeriesSetting.GetSmartFutureStartTime(usedMemory);
		}
		#endregion

		#region GetStartTime
		public void GetStartTime(int memoryBlockSize, out bool DxtBaroHasFutureStart, out DateTime startTime, out DateTime stopTime)
		{
			// Reads the DAT header and returns the start and end time of its data series. Both
			// times are the current time when the logger holds no data.
			DxtBaroHasFutureStart = false;

			byte[] dataHeader;
			bool headerRead = ReadDataFileHeaderOnly(out dataHeader, memoryBlockSize);
			// The header, or an empty array when there is no data, is kept for the ReadSettings
			// overload that returns the DAT header.
			m_lastDataHeader = dataHeader;
			if (!headerRead)
			{
				startTime = DateTime.Now;
				stopTime = startTime;
				return;
			}

			// For a type 18 DXT Baro, the byte at NumberOfChannels × 84 + 112 is checked for 0xFD,
			// which sets DxtBaroHasFutureStart. With 3 channels that is byte 364, and the length
			// test keeps the index inside the header.
			if (dataHeader.Length > (m_logger.NumberOfChannels * 84 + 112) &&
				Is18DxtBaro() &&
				dataHeader[m_logger.NumberOfChannels * 84 + 112] == 0xFD)
				DxtBaroHasFutureStart = true;

			LoggerDataFile loggerDataFile = new LoggerDataFile(dataHeader);
			DataSeriesSettings dataSeriesSetting = loggerDataFile.ReadDataSeriesSettingInDatFile();
			startTime = dataSeriesSetting.StartTime;
			stopTime = dataSeriesSetting.EndTime;
		}
		#endregion
		#endregion

		#region Data Download
		private bool SetDataDownloadMethod(DataDownloadMethod dataDownloadMethod)
		{
			// Selects the memory the following reads come from. The Logger keeps the selection
			// after the disconnect, so DownloadData and DownloadDataSimple call this before
			// reading the header.
			try
			{
				m_logger.Connect();
				m_logger.SetDataDownloadMethod(dataDownloadMethod);
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}

		#region GetSpecialLocationName
		private string GetSpecialLocationName(out bool hasSpecialLocationName, string location, DataDownloadMethod dataDownloadMethod)
		{
			// When the header's location, trimmed, equals the fixed placeholder text, the real
			// location is read from the device for the chosen download method and the flag is set.
			// DownloadData then appends that location to the end of the export file. Any other
			// location is returned unchanged.
			hasSpecialLocationName = false;
			if (location.Trim().Equals("þþþþþþþþþþþþþþþþþþþþ"))
			{
				hasSpecialLocationName = true;
				try
				{
					m_logger.Connect();
					location = m_logger.ReadSpecialLocationForDATHead(dataDownloadMethod);
				}
				finally
				{
					m_logger.Disconnect();
				}
			}
			return location;
		}
		#endregion

		#region ReadDataFileHeaderOnly
		private bool ReadDataFileHeaderOnly(out byte[] bytesHeader, int memoryBlockSize)
		{
			// Reads the DAT header from the start of logger memory in memoryBlockSize blocks and
			// returns it trimmed to its exact size. It returns false with an empty header only
			// when the logger data file is empty; read errors propagate after the disconnect.
			byte[] bytesData = new byte[0];
			byte[] bytesData2;

			int totalBytesRead = 0;
			bytesHeader = new byte[0];

			totalBytesRead = 0;
			try
			{
				m_logger.Connect();
				m_logger.GetLoggerData(memoryBlockSize, out bytesData2, totalBytesRead, out int bytesRead, out bool eof);

				LoggerDataFile loggerDataFile = new LoggerDataFile(bytesData2);

				if (loggerDataFile.IsLoggerDataFileEmpty())
				{
					// On this path m_firstDataByteFD keeps the value of an earlier call.
					return false;
				}

				int bufferSizeForDataHeader = loggerDataFile.GetBufferSizeForDataHeader();

				// Rounds the header size up to whole blocks. For example, a 300-byte header with
				// 128-byte blocks gives 256, which is less than 300, so it becomes 384: the blocks
				// at 0, 128 and 256 are read.
				int lenghtOfArray = (bufferSizeForDataHeader / memoryBlockSize) * memoryBlockSize;
				if (lenghtOfArray != bufferSizeForDataHeader)
				{
					lenghtOfArray += memoryBlockSize;
				}

				bytesData = new byte[lenghtOfArray];
				// The first block is copied in full from the read already made above, which also
				// gave the header size.
				Array.Copy(bytesData2, 0, bytesData, totalBytesRead, memoryBlockSize);

				totalBytesRead += memoryBlockSize;

				// When the header fits in a single block this loop does not run, and no second
				// block is read.
				while (totalBytesRead < lenghtOfArray)
				{
					m_logger.GetLoggerData(memoryBlockSize, out bytesData2, totalBytesRead, out int bytesReadData, out bool eofData);
					// Later blocks copy only the bytes the device returned, but the position still
					// advances by a full block.
					Array.Copy(bytesData2, 0, bytesData, totalBytesRead, bytesReadData);
					totalBytesRead += memoryBlockSize;
				}

				// The flag can only be set when the header does not end on a block boundary. In
				// the example, byte 300 is the first data byte; a 384-byte header leaves no data
				// byte in the buffer, and the flag stays false.
				m_firstDataByteFD = false;
				if (bytesData.Length > bufferSizeForDataHeader)
					m_firstDataByteFD = bytesData[bufferSizeForDataHeader] == 253;

				bytesHeader = new byte[bufferSizeForDataHeader];
				// Buffer.BlockCopy here takes only the exact header bytes, so the returned array
				// length equals the header size, 300 in the example.
				Buffer.BlockCopy(bytesData, 0, bytesHeader, 0, bufferSizeForDataHeader);
			}
			finally
			{
				m_logger.Disconnect();
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Block sizes in bytes for a device read: 128 through a reading unit, 64 otherwise, and
		/// 256 for the newer types chosen in GetMemoryBlockSize.
		/// </summary>
		private const int MEMORYBLOCKSIZE13 = 128;
		private const int MEMORYBLOCKSIZE = 64;

		#region GetMemoryBlockSize
		public int GetMemoryBlockSize()
		{
			// A DiverGate always gets 64. A reading unit gets 128, and any other connection 64,
			// but in both cases TypeID 19 or higher raises it to 256. For example, TypeID 21 on a
			// reading unit reads 256-byte blocks.
			int memoryBlockSize = MEMORYBLOCKSIZE;

			switch(m_logger.ConnectedDevice)
			{
				case TypeOfConnectedDevice.ReadingUnit:
					memoryBlockSize = MEMORYBLOCKSIZE13;
					break;
				case TypeOfConnectedDevice.DiverGate:
					memoryBlockSize = MEMORYBLOCKSIZE;
					return memoryBlockSize;
			}
			if (m_logger.TypeID >= 19)
				memoryBlockSize = 256;
			return memoryBlockSize;
		}
		#endregion

		#region DownloadData

		public bool DownloadData(DataDownloadMethod downloadDataMethod,
			TypeOfConnectedDevice typeOfConnectedDevice, DateTime maxEndTimeDataSeries, ref int lastSuccesfullBlock,
			ref string paramFileName, bool paramDxtworkaroundNeeded, ref bool paramEOF, int numberOfretries)
		{

			// Downloads a data series into a DAT export file, writing a new file or appending to
			// an earlier one when lastSuccesfullBlock and paramFileName come from a previous
			// attempt. It reads the header, works out the record length and total size, then reads
			// blocks until the device reports the end, the download is cancelled or the memory
			// bound is passed. It returns false for a header shorter than 22 bytes or a cancelled
			// download; other failures propagate after the finally block.
			ProjectController projectController = ProjectController.Instance;

			string sPath = projectController.GetExportFolderName();
			ExportDatFile edf = new ExportDatFile();

			paramEOF = false;
			bool ret = true;

			byte[] bytesData;
			byte[] bytesDataHeader;
			
			int totalBytesRead = 0;
			int bytesDataOffset = 0;
			int bytesRead = 0;
			int bytesToRead = 0;
			bool eof = false;

			byte[] bytesEOF = { 0xFD };

			const int BytesPerParameter = 2;
			bool hasSpecialLocationName = false;

			int GUIProgressBarFirst75Percent = 0;

			try
			{

				// The download method must be set before the header is read, so that the header
				// comes from the selected memory.
				SetDataDownloadMethod(downloadDataMethod);

				ReadDataFileHeaderOnly(out bytesDataHeader, GetMemoryBlockSize());

				// A header under 22 bytes, including the empty header of a logger without data,
				// ends the call. The finally block still ends the export file and disconnects.
				if (bytesDataHeader.Length < 22)
				{
					return false;
				}
				
				LoggerDataFile loggerDataFile = new LoggerDataFile(bytesDataHeader);
				DataSeriesSettings dataSeriesSetting = loggerDataFile.ReadDataSeriesSettingInDatFile();


				//hasSpecialLocationName wil zeggen dat de das2 weet waar de locatie partner van .loggerdata in de diver schuilt...
				//dit is voor .dat format, hier toegevoegd voor diverGate #want anders locatie was altijd CarryOn#
				dataSeriesSetting.Location = GetSpecialLocationName(out hasSpecialLocationName, dataSeriesSetting.Location, downloadDataMethod);
				if (string.IsNullOrEmpty(paramFileName))
				{
					paramFileName = projectController.GetExportFileName(dataSeriesSetting.Location, m_logger.SerialNumber, false);
				}
				// The data-series settings check their serial information against the TypeID of
				// the connected logger.
				dataSeriesSetting.CheckTypeIdInSerialInformation(m_logger.TypeID);

				LoggerUnchangeableInformation loggerUnchangeableInformation = new LoggerUnchangeableInformation(dataSeriesSetting.SerialInformation);

				
				// Both start at the header length. totalBytesRead may move forward in
				// DownloadNewData, but GUIProgressBarFirst75Percent stays at the header length,
				// which is the base for counting samples.
				totalBytesRead = GUIProgressBarFirst75Percent = bytesDataHeader.Length;

				//------------------------------------------------------------------
				int loggerDataLength;

				int dataBlockLength;

				// One record is 2 bytes per parameter, plus 1 byte when the series has gaps; with
				// 3 parameters that is 6 or 7 bytes. Only a New download without gaps looks for
				// the point where the new data starts.
				if (!dataSeriesSetting.HasGap())
				{
					loggerDataLength = loggerUnchangeableInformation.NumberOfParameters * BytesPerParameter;
					if (downloadDataMethod == DataDownloadMethod.New)
					{
						// DownloadNewData may move totalBytesRead past old data and write a new
						// start time into the header. This runs before the header is written to a
						// new file below, so the file carries the changed header.
						DownloadNewData(ref bytesDataHeader, ref totalBytesRead, maxEndTimeDataSeries, loggerUnchangeableInformation);
					}
				}
				else
					loggerDataLength = loggerUnchangeableInformation.NumberOfParameters * BytesPerParameter + 1;
				

				int numberOfMeasurementsInDataseries = m_logger.Capacity;
				// Bytes to download = record length × used samples. For example, with a 24,000
				// capacity, 23,000 left and 6-byte records, that is 6 × 1,000 = 6,000 bytes.
				int memoryUsedByLogger = numberOfMeasurementsInDataseries - Convert.ToInt32(m_logger.MemoryLeft.Trim(), 10);
				int totalBytesToDownload = loggerDataLength * memoryUsedByLogger;





				double diverEntriesForBackupMethod = 0;
				if (downloadDataMethod == DataDownloadMethod.Backup)
				{
					// The sample rate text is split on non-word characters into days, hours,
					// minutes, seconds and tenths. For example, "00:00:10:00.0" gives 600 seconds,
					// and int.Parse throws on any field that is not a number.
					string[] flse = System.Text.RegularExpressions.Regex.Split(dataSeriesSetting.SampleRate, @"\W+");
					double[] convert = new double[] { SECONDSFOR1DAY, SECONDSFOR1HOUR, SECONDSFOR1MINUTE, 1, 0.1 };
					int i = 0;
					foreach (string f in flse)
					{
						diverEntriesForBackupMethod += int.Parse(f) * convert[i++];
					}
					// A zero interval is not divided by: the total becomes 1 byte, which keeps the
					// percentage formula defined.
					if (diverEntriesForBackupMethod == 0)
						totalBytesToDownload = 1;
					else
					{
						// A backup series is sized by its time span. For example, a 6,000 s span
						// at 600 s gives 6,000 / 600 + 1 = 11 samples, so 66 bytes with 6-byte
						// records.
						totalBytesToDownload = loggerDataLength *
							(int)((dataSeriesSetting.EndTime - dataSeriesSetting.StartTime).TotalSeconds / diverEntriesForBackupMethod + 1);
					}
				}
				//This part is to create a bit meaningfull index to count on per DataBlock download ( will be: totalBytesToDownload )
				//------------------------------------------------------------------


				int FileSizeIndex = (dataBlockLength = bytesDataHeader.Length + loggerDataLength * numberOfMeasurementsInDataseries);
				
				{
					// A new download with a name that does not end in ".DAT" begins a new file and
					// writes the header to it. A resumed download, or a name that already ends in
					// ".DAT", appends to the existing file.
					if (lastSuccesfullBlock == 0 && paramFileName.Substring(paramFileName.Length - 4) != ".DAT")
					{

						paramFileName = edf.ExportFileBegin(sPath, paramFileName, ExportFileType.DAT);
						edf.ExportDatWriteData(bytesDataHeader, bytesDataHeader.Length);
					}
					else
					{
						edf.ExportFileAppend(paramFileName);
					}
				}
				// Connecting for the download happens after the file is prepared. With two or more
				// retries, the rate chosen by ConnectToDiverForDataDownload is kept on the current
				// connection.
				ConnectToDiverForDataDownload(numberOfretries, typeOfConnectedDevice);

				// empty logger
				if (totalBytesToDownload == 0)
				{
					// A logger with no used memory gets only the 0xFD end byte after the header,
					// and eof is reported to the caller.
					edf.ExportDatWriteData(bytesEOF, 1);

					eof = paramEOF = true;
				}
				else
				{
					ProcessEventArgs processEvent = new ProcessEventArgs();

					int memoryBlockSize = GetMemoryBlockSize();

					if (lastSuccesfullBlock == 0)
					{
						#region Register & check Header & Start Reading Actual Data

						// The first read starts at the block that contains the end of the header.
						// For example, with a 300-byte header and 128-byte blocks, blockStart is
						// 256.
						int blockStart = (totalBytesRead / memoryBlockSize) * memoryBlockSize;

						// With the DXT workaround, device positions 32,768 to 65,535 are read from
						// 65,536 further on; for example, position 40,000 is read at 105,536. The
						// file position itself is not shifted.
						if (paramDxtworkaroundNeeded && (totalBytesRead >= 32768 && totalBytesRead <= 65535))
							bytesDataOffset = 65536;
						else
							bytesDataOffset = 0;

						m_logger.GetLoggerData(memoryBlockSize, out bytesData, blockStart + bytesDataOffset, out bytesRead, out eof);

						// Only the bytes after the header are written. In the example, 128 - (300
						// - 256) = 84 bytes, taken from index 44 of the block.
						bytesToRead = bytesRead - (totalBytesRead - blockStart);

						byte[] bytesDataTemp = new byte[bytesToRead];

						Buffer.BlockCopy(bytesData, totalBytesRead - blockStart, bytesDataTemp, 0, bytesToRead);

						edf.ExportDatWriteData(bytesDataTemp, bytesToRead);
						
						// The next read starts at the following block boundary, 384 in the
						// example.
						totalBytesRead = blockStart + memoryBlockSize;

						paramEOF = eof;

						// When the first block was also the last one, lastSuccesfullBlock already
						// points past it, which the caller can use to resume.
						if (eof)
							lastSuccesfullBlock = totalBytesRead;
						
						#endregion
					}
					else
					{
						// A resumed download starts at the block after the last one that succeeded
						// and writes no header bytes. bytesToRead then stays 0, which keeps
						// UpdateNewDataDownloadSettings from running below.
						totalBytesRead = lastSuccesfullBlock + memoryBlockSize;
					}
					
					//read all logger data from logger

					#region ReadDiverLoggerData

					while (!eof && !m_cancelReadData && totalBytesRead <= FileSizeIndex)
					{
						// The loop ends on eof, on cancel, or once the position passes the header
						// plus a full memory of records (FileSizeIndex). The same workaround
						// offset applies to every read in that range.
						if (paramDxtworkaroundNeeded && (totalBytesRead >= 32768 && totalBytesRead <= 65535))
							bytesDataOffset = 65536;
						else
							bytesDataOffset = 0;

						m_logger.GetLoggerData(memoryBlockSize, out bytesData, totalBytesRead + bytesDataOffset, out bytesRead, out eof);

						// lastSuccesfullBlock is updated right after each read, so a caller that
						// retries after an exception resumes after the last block that was read.
						lastSuccesfullBlock = totalBytesRead;
						paramEOF = eof;

						totalBytesRead += memoryBlockSize;

						if (!m_cancelReadData)
						{
							edf.ExportDatWriteData(bytesData, bytesRead);
						}

						/*???COMBINED PERCENTAGE??*/
						int percent, pointer;
						// Percentage over header plus expected data, capped at 100; the sample
						// count is the number of whole records after the header. An event is
						// raised when the percentage changes, or after more than 66 records since
						// the last report.
						percent = totalBytesRead * 100 / (totalBytesToDownload + bytesDataHeader.Length);
						pointer = (lastSuccesfullBlock - GUIProgressBarFirst75Percent) / loggerDataLength;
						if(percent > 100)
							percent = 100;
						if (processEvent.Percent != percent || pointer > processEvent.SamplesTaken + 66) // <~ magic number
						{
							processEvent.Percent = percent;
							processEvent.SamplesTaken = pointer;
							Downloading.Invoke(this, processEvent);		// report progress
						}
						/*???COMBINED PERCENTAGE??*/

					}

					if (!m_cancelReadData)
					{
						processEvent.Percent = 100;
						// The final report adds the bytes of the last block, giving the sample
						// count at the end of the data.
						processEvent.SamplesTaken = (lastSuccesfullBlock + bytesRead - GUIProgressBarFirst75Percent)/ loggerDataLength;
						Downloading.Invoke(this, processEvent);		// report progress
					}


					#endregion

					if (AllowPartialDataDownload() && !dataSeriesSetting.HasGap() && !m_cancelReadData && bytesToRead > 1)
					{
						// Only for a logger that allows partial download, without gaps and not
						// cancelled. The end position is the last block start plus the bytes it
						// returned: for example, 640 - 128 + 40 = 552.
						UpdateNewDataDownloadSettings(totalBytesRead - memoryBlockSize + bytesRead, dataSeriesSetting);
					}
				}


				if (hasSpecialLocationName)
				{
					// The location read from the device is appended after the data as UTF-8 bytes.
					byte[] message = new byte[dataSeriesSetting.Location.Length * 2];
					message = System.Text.Encoding.UTF8.GetBytes(dataSeriesSetting.Location);
					edf.ExportDatWriteData(message, message.Length);
				}
				ret = !m_cancelReadData;
			}
			finally
			{
				// A cancelled download leaves the export file without ExportFileEnd. The baud rate
				// is reset and the port closed in every case.
				if (!m_cancelReadData)
				{
					edf.ExportFileEnd();
				}
				DisconnectFromDiverForDataDownload();
			}

			return ret;
		}
		#endregion
		#region Diver window download forms
		/// <summary>
		/// The Diver window's form of DownloadData: every call is a fresh download into a new
		/// file. At 9600 Bd (the retry after a communication error) the connection is kept at
		/// that rate; otherwise it is raised to 19200 Bd as on a first attempt. eof is true once
		/// the logger reported the end of its data.
		/// </summary>
		public bool DownloadData(DataDownloadMethod downloadDataMethod, TypeOfConnectedDevice typeOfConnectedDevice,
			DateTime maxEndTimeDataSeries, out int lastSuccesfullBlock, out string fileName, bool dxtWorkaroundNeeded,
			out bool eof, Baudrate baudrate)
		{
			// Wraps the resumable form with a fresh start. Passing 2 as the retry count keeps the
			// 9,600 Bd connection; passing 0 lets ConnectToDiverForDataDownload switch to 19,200
			// Bd.
			lastSuccesfullBlock = 0;
			fileName = null;
			eof = false;
			return DownloadData(downloadDataMethod, typeOfConnectedDevice, maxEndTimeDataSeries, ref lastSuccesfullBlock,
				ref fileName, dxtWorkaroundNeeded, ref eof, baudrate == Baudrate.baud9k6 ? 2 : 0);
		}

		/// <summary>
		/// All data of a Diver on a reading unit at the given baud rate, in one pass. The DAT
		/// header read with the settings (datFileHeader) is written first; when there is none, or
		/// on a later attempt (headerRead), the header is read from the logger again. Then every
		/// block after the header is read until the logger reports the end (eof). progress is the
		/// position of the last block read.
		/// </summary>
		public bool DownloadDataSimple(DateTime maxEndTimeDataSeries, out int progress, out ExportDatFile exportDatFile,
			ref bool eof, Baudrate baudrate, ref bool headerRead, out DataSeriesSettings headerDataSection, byte[] datFileHeader)
		{
			// The header passed in is reused only on the first attempt. When headerRead is already
			// true, or no header was passed, the header is read from the logger again. headerRead
			// is then set for the next attempt. eof is a ref parameter, so a caller passes false
			// to read anything.
			progress = 0;
			exportDatFile = new ExportDatFile();
			headerDataSection = new DataSeriesSettings();
			byte[] header = datFileHeader;
			SetDataDownloadMethod(DataDownloadMethod.All);
			if (headerRead || header == null || header.Length == 0)
				ReadDataFileHeaderOnly(out header, GetMemoryBlockSize());
			headerRead = true;
			if (header.Length < 22)
				return false;

			headerDataSection = new LoggerDataFile(header).ReadDataSeriesSettingInDatFile();
			headerDataSection.CheckTypeIdInSerialInformation(m_logger.TypeID);
			// For example, 3 parameters with gaps give 3 × 2 + 1 = 7 bytes per record.
			int recordLength = new LoggerUnchangeableInformation(headerDataSection.SerialInformation).NumberOfParameters * 2
				+ (headerDataSection.HasGap() ? 1 : 0);
			int bytesToDownload = recordLength * (m_logger.Capacity - Convert.ToInt32(m_logger.MemoryLeft.Trim(), 10));
			ProjectController projectController = ProjectController.Instance;
			// The export file is begun and the header written before the device connection is
			// opened. The finally block below ends it, including on the early return for an empty
			// logger.
			exportDatFile.ExportFileBegin(projectController.GetExportFolderName(),
				projectController.GetExportFileName(headerDataSection.Location, m_logger.SerialNumber, false), ExportFileType.DAT);
			exportDatFile.ExportDatWriteData(header, header.Length);
			int memoryBlockSize = GetMemoryBlockSize();
			try
			{
				m_logger.Connect();
				// SetBaudRate returns the rate the device accepted. Any rate other than 9,600 Bd
				// means reconnecting at that rate for the download.
				Baudrate rate = m_logger.SetBaudRate(baudrate);
				if (rate != Baudrate.baud9k6)
				{
					m_logger.Disconnect();
					m_logger.ConnectForDataDownload(rate);
				}
				if (bytesToDownload == 0)
				{
					// A logger with no used memory gets only the 0xFD end byte, and the call
					// succeeds with eof set.
					exportDatFile.ExportDatWriteData(new byte[] { 0xFD }, 1);
					eof = true;
					return true;
				}
				// The header seldom ends on a block boundary: the first block read is the one that
				// holds its end, and only the bytes after the header are written.
				int position = (header.Length / memoryBlockSize) * memoryBlockSize;
				// Example: a 300-byte header with 128-byte blocks gives position 256 and skip 44,
				// so the first write holds 84 bytes. After that, whole blocks are written.
				int skip = header.Length - position;
				ProcessEventArgs processEvent = new ProcessEventArgs();
				while (!eof && !m_cancelReadData)
				{
					m_logger.GetLoggerData(memoryBlockSize, out byte[] data, position, out int bytesRead, out eof);
					byte[] part = new byte[Math.Max(bytesRead - skip, 0)];
					Buffer.BlockCopy(data, skip, part, 0, part.Length);
					exportDatFile.ExportDatWriteData(part, part.Length);
					skip = 0;
					progress = position;
					position += memoryBlockSize;
					// Progress is reported after every block. The percentage is capped at 100, and
					// the sample count is the number of whole records from the end of the header
					// to the current position.
					processEvent.Percent = Math.Min(100, position * 100 / (bytesToDownload + header.Length));
					processEvent.SamplesTaken = (position - header.Length) / recordLength;
					Downloading?.Invoke(this, processEvent);
				}
				return !m_cancelReadData;
			}
			finally
			{
				// Ending the file and resetting the baud rate run on every path, including a
				// cancel or a device exception.
				exportDatFile.ExportFileEnd();
				DisconnectFromDiverForDataDownload();
			}
		}
		#endregion

		#region ConnectToDiverForDataDownload
		/// <summary>
		/// This method makes sure that a connection is established to the device that is attached to the computer.
		/// Then data download method will be selected.
		/// An alogrithm will make sure that the logger baudrate will become 19k2 if we have a connected logger
		/// </summary>
		/// <param name="numberOfRetries"></param>
		/// <param name="typeOfConnectedDevice"></param>
		private Baudrate ConnectToDiverForDataDownload(int numberOfRetries, TypeOfConnectedDevice typeOfConnectedDevice)
		{
			// A DiverGate is asked for 9,600 Bd; other devices are asked for 19,200 Bd. The rate
			// the device accepts is returned. The port is reopened at 19,200 Bd only when that
			// rate was accepted and fewer than 2 retries have been made, so a retry stays on the
			// current connection.
			Baudrate BaudrateBeginConnect = Baudrate.baud19k2;
			if(typeOfConnectedDevice == TypeOfConnectedDevice.DiverGate)
				BaudrateBeginConnect = Baudrate.baud9k6;


			m_logger.Connect();

			BaudrateBeginConnect = m_logger.SetBaudRate(BaudrateBeginConnect);

			if(BaudrateBeginConnect == Baudrate.baud19k2 &&	numberOfRetries < 2)
			{
				m_logger.Disconnect();
				m_logger.ConnectForDataDownload(BaudrateBeginConnect);
			}
			return BaudrateBeginConnect;
		}
		#endregion

		#region DisconnectFromDiverForDataDownload
		/// <summary>
		/// Disconnect from diver and reset logger baudrate to Baudrate BAUD9600
		/// </summary>
		private void DisconnectFromDiverForDataDownload()
		{
			// The logger's rate is set back to 9,600 Bd before the port closes, so the logger is
			// back at that rate after a download.
			m_logger.SetBaudRate(Baudrate.baud9k6);
			m_logger.Disconnect();
		}

		#endregion

		#region AllowPartialDataDownload
		public bool AllowPartialDataDownload()
		{
			// True only for a logger with absolute pressure whose data-series method has at least
			// 4 characters, starts with "T", and has a sample interval over 4. For example, a rate
			// "00:00:00:04.5" gives 4.5 seconds, so it is true, while 4.0 is false.
			bool partialDataDownload = false;

			if (m_loggerController.IsDiverWithAbsPressure())
			{
				string sampleMethod = "";
				string samplerate = "";
				double sampleRateValue = 0;

				m_loggerController.GetDataSeriesSampleMethodAndRate(out sampleMethod, out samplerate);

				if(sampleMethod.Length < 4)
					return false;

				if(sampleMethod.Substring(0, 1) == "T")
				{							
					// When characters 1 to 3 of the method are blank, or the method starts with
					// "TR", the interval comes from the data-series rate, weighted as in the
					// constants above. Otherwise it is read from characters 1 to 3 of the method
					// through GetUnitAndValueFromSampleRate.
					if(sampleMethod.Substring(1,3) == "   " || sampleMethod.Substring(0, 2) == "TR")
					{
						//this could cause problems on non-English windows		
						string[] flse = System.Text.RegularExpressions.Regex.Split(samplerate, @"\W+");
						double[] convert = new double[] {  SECONDSFOR1DAY, SECONDSFOR1HOUR, SECONDSFOR1MINUTE, 1, 0.1 }; 
						int i = 0;
			
						foreach(string f in flse)
						{
							sampleRateValue += int.Parse(f) * convert[i++];
						}
						partialDataDownload = sampleRateValue > 4;
					}
					else
					{
						string sampleRateUnit = sampleMethod.Substring(1,1);
						samplerate = sampleMethod.Substring(1,3);
						SamplingMethod.GetUnitAndValueFromSampleRate(samplerate, ref sampleRateUnit, ref sampleRateValue);
						partialDataDownload = sampleRateValue > 4;
					}
				}
			}
			return partialDataDownload;
		}

		#endregion

		#region DownloadNewData

		private void DownloadNewData(ref byte[] dataHeader, ref int StartPositionNewData, DateTime maxEndTimeDataSeries, LoggerUnchangeableInformation loggerBasic)
		{
			// TypeIDs 18 and 20 work out the new-data start from the last end time already stored.
			// Other types ask the device for its partial-download settings.
			if(loggerBasic.TypeID == 18 || loggerBasic.TypeID == 20) //18 is for old DXT's 20 is for Micro DXT's
				DownloadNewDataDXT(ref dataHeader, ref StartPositionNewData, maxEndTimeDataSeries, loggerBasic);
			else
				DownloadNewDataDiver(ref dataHeader, ref StartPositionNewData, loggerBasic);
		}

		private void UpdateNewDataDownloadSettings(int startPosOfNextDownload, DataSeriesSettings dataSeriesSettings)
		{

			// Works out the start time for the next New download and writes it to the device. For
			// example, with unit "M", rate 10 and a series from 08:00 to 09:05, the 65 minutes are
			// not a multiple of 10. The end moves back to 09:04:59, then one interval forward to
			// 09:14:59. A unit other than H, M or S leaves the end time unchanged.
			DateTime endTime = dataSeriesSettings.EndTime;
			int sampleRateValue = dataSeriesSettings.SampleRateValue;
	
			// if last value is older than stop or last is of a buffer that may be incomplete (e.g. 1-hour value is recorded each 3 hours)
			TimeSpan recordingTime = dataSeriesSettings.EndTime - dataSeriesSettings.StartTime;
			
			switch(dataSeriesSettings.SampleRateUnit)
			{
				case "H" :
				{
					// When the span is not a whole number of intervals, the end is pulled back one
					// second before the interval is added.
					if(recordingTime.TotalHours % sampleRateValue != 0)
						endTime = endTime.AddSeconds(-1);
				}
					break;
				case "M" :
				{
					if(recordingTime.TotalMinutes % sampleRateValue != 0)
						endTime = endTime.AddSeconds(-1);
				}
					break;
				case "S" :
				{
					if(recordingTime.TotalSeconds % sampleRateValue != 0)
						endTime = endTime.AddSeconds(-1);
				}
					break;
			}



			switch(dataSeriesSettings.SampleRateUnit)
			{
				case "H" :
				{
					endTime = endTime.AddHours(sampleRateValue);
				}
					break;
				case "M" :
				{
					endTime = endTime.AddMinutes(sampleRateValue);
				}
					break;
				case "S" :
				{
					endTime = endTime.AddSeconds(sampleRateValue);
				}
					break;
			}

			m_logger.UpdateNewDataDownloadSettings(endTime);
		}

		private void DownloadNewDataDXT(ref byte[] dataHeader, ref int StartPositionNewData, DateTime maxEndTimeDataSeries, LoggerUnchangeableInformation loggerBasic)
		{
			DateTime lastDateTimeDiverForNewData = new DateTime(2000, 1, 1);
			int samplesForNewData = 0;
			double numberOfSecondsBetweenSamples = 1;

			// Bytes per sample are 2 per parameter. The interval is parsed from fixed positions of
			// the data-series rate: days at 0, hours at 3, minutes at 6, seconds at 9 and tenths
			// at 12. For example, "00:01:00:00.0" is 3,600 seconds.
			int numerOfBytesPerSample = loggerBasic.NumberOfParameters * 2;
			int downloadBufferSize = this.GetMemoryBlockSize();
			int dataHeaderLengthWithCRLF = 	dataHeader.Length;

			numberOfSecondsBetweenSamples = (long)SECONDSFOR1DAY * Convert.ToInt16(m_logger.SampleRateDataSeries.Substring(0, 2)) +
				SECONDSFOR1HOUR * Convert.ToInt16(m_logger.SampleRateDataSeries.Substring(3, 2)) +
				SECONDSFOR1MINUTE * Convert.ToInt16(m_logger.SampleRateDataSeries.Substring(6, 2)) +
				1 * Convert.ToInt16(m_logger.SampleRateDataSeries.Substring(9, 2)) +
				0.1 * Convert.ToInt16(m_logger.SampleRateDataSeries.Substring(12, 1));
			// The new data starts one interval after the latest end time already stored. Its
			// distance from the StartDateTime that ReadSettings set gives the number of samples to
			// skip.
			lastDateTimeDiverForNewData = maxEndTimeDataSeries.AddSeconds(numberOfSecondsBetweenSamples);

			TimeSpan ts = lastDateTimeDiverForNewData.Subtract(m_logger.StartDateTime);
			double TimeDiffInSeconds = ts.TotalSeconds;

			if (TimeDiffInSeconds >= 0)
			{
				// For example, 10 hours after the start at 3,600 s per sample gives 10 samples.
				// With a 300-byte header and 2 parameters, the start position is 300 + 4 × 10 =
				// 340.
				samplesForNewData = (int) (TimeDiffInSeconds / numberOfSecondsBetweenSamples);

				// Only 1 to Capacity samples move the start; an end time before the series start,
				// or beyond the memory, leaves the full download in place.
				if (((samplesForNewData <= m_logger.Capacity)) && (samplesForNewData > 0)) // download is in the file and is no more than Capacity after StartTime
				{
					int dataLength = dataHeaderLengthWithCRLF + numerOfBytesPerSample * samplesForNewData;
					int lastDownloadBufferStart = dataHeaderLengthWithCRLF/ downloadBufferSize * downloadBufferSize;
					if (dataLength > lastDownloadBufferStart)
					{
						string dateTime4Header = lastDateTimeDiverForNewData.ToString("ss:mm:HH dd:MM:yy");
						// The new start time, as 17 characters in the "ss:mm:HH dd:MM:yy" form,
						// overwrites the header bytes at 76 + 84 × parameters, so the downloaded
						// header describes the new data.
						Buffer.BlockCopy(System.Text.Encoding.Default.GetBytes(dateTime4Header), 0, dataHeader, 76 + 84 * loggerBasic.NumberOfParameters, 17);
						StartPositionNewData = dataLength;
					}
				}


			}

		}

		private void DownloadNewDataDiver(ref byte[] dataHeader, ref int startPositionNewData, LoggerUnchangeableInformation loggerBasic)
		{
			// Reads the device's partial-download start time and converts it to a byte position.
			// The position is (time since the header's start / sample interval) × channels × 2 +
			// header length. For example, with 2 channels, a 60,000 ms interval and a time 30
			// minutes later, that is 30 × 4 + 300 = 420.
			byte[] bytesNewStartDateTime = new byte[32];   // max 32 bytes required

			string time = "";
			int beginPosOfDateTime4DataSeriesTime = 76 + m_logger.NumberOfChannels * 84;

			DateTime startTimeFromHeader = this.GetDataSeriesStartTimeFromHeader(dataHeader, loggerBasic);
			int sampleInterval = this.GetSampleIntervalInMillisecondsFromHeader(dataHeader, loggerBasic) ;

			try
			{
				m_logger.Connect();

				if (m_logger.ReadPartialDownloadSettings(out bytesNewStartDateTime))
				{
					for (int i = 0; i < 17; i++)
					{
						time += ((char)bytesNewStartDateTime[i]).ToString();
					}

				
					TimeSpan timeSpan =  Utility.GetDateTimeFromStringReverse(time) - startTimeFromHeader;
				
					startPositionNewData = (int)(timeSpan.TotalMilliseconds / sampleInterval) * (m_logger.NumberOfChannels * 2) + dataHeader.Length;

					// A position inside the memory copies the device's 17 time bytes into the
					// header at 76 + 84 × channels. A position past the memory resets the start to
					// the header length, so everything is downloaded.
					if(startPositionNewData < m_logger.NumberOfChannels * 2 * m_logger.Capacity + dataHeader.Length)
						Buffer.BlockCopy(bytesNewStartDateTime, 0, dataHeader, beginPosOfDateTime4DataSeriesTime, 17);
					else
						startPositionNewData = dataHeader.Length;
				}
			}

			catch
			{
				
			}
			finally
			{
				// Any failure is swallowed, which leaves the start position as it was; the
				// disconnect still runs.
				m_logger.Disconnect();
			}
		}

		/// <summary>Reads the sample interval from the data header in milliseconds.
		/// </summary>
		private int GetSampleIntervalInMillisecondsFromHeader(byte[] dataHeader, LoggerUnchangeableInformation loggerBasic)
		{
			// Reads 13 characters at 59 + 84 × parameters as days, hours, minutes and seconds in
			// 2-digit fields 3 apart, with a 1-digit field after them. For example,
			// "00:01:30:00:0" gives ((0 × 24 + 1) × 60 + 30) × 60 = 5,400 s, so 5,400,000 ms. The
			// last digit must parse but does not change the result, and any failure returns 0.
			string sampleInterval = "";
			int sampleIntervalInMilliseconds = 0;
			int indexOfByteArray = 0;

			try
			{
				int j, k, l, m;
				for (int i = 0; i < 13; ++i)
					sampleInterval += ((char)dataHeader[59 + loggerBasic.NumberOfParameters * 84 + i]).ToString();

				j = Convert.ToInt32(sampleInterval.Substring(indexOfByteArray, 2), 10);	// for days
				indexOfByteArray += 3;

				k = Convert.ToInt32(sampleInterval.Substring(indexOfByteArray, 2), 10);	// for hours
				indexOfByteArray += 3;

				l = Convert.ToInt32(sampleInterval.Substring(indexOfByteArray, 2), 10);	// for min
				indexOfByteArray += 3;

				m = Convert.ToInt32(sampleInterval.Substring(indexOfByteArray, 2), 10);	// for secs
				indexOfByteArray += 3;
				Convert.ToInt32(sampleInterval.Substring(indexOfByteArray, 1), 10);
				sampleIntervalInMilliseconds = (((j * 24 + k) * 60 + l) * 60 + m) * 1000;
			}
			catch
			{
			}
			return sampleIntervalInMilliseconds;
		}


		private DateTime GetDataSeriesStartTimeFromHeader(byte[] dataHeader, LoggerUnchangeableInformation loggerBasic)
		{
			// Reads 17 characters at 76 + 84 × parameters as the series start time. If the read or
			// the parse fails, the fixed fallback DateTime set below is returned.
			string time = "";

			DateTime ret = new DateTime(2000, 1, 1);

			int beginPosOfDateTime4DataSeriesTime = 76 + loggerBasic.NumberOfParameters * 84;

			try
			{
				for (int i = 0; i < 17; i++)
				{
					time += ((char)dataHeader[beginPosOfDateTime4DataSeriesTime + i]).ToString();
				}

				ret = Utility.GetDateTimeFromStringReverse(time);
			}
			catch
			{
			}
			return ret;
		}

		#endregion

		#endregion

		#region DiverSupportRealTimeData
		public bool DiverSupportRealTimeData()
		{
			// True only for a logger with absolute pressure that is not a type 18 DXT Baro.
			bool retVal = false;
			if (m_loggerController.IsDiverWithAbsPressure() && !m_loggerController.Is18DxtBaro())
			{
				retVal = true;
			}
			return retVal;
		}
		#endregion

		#region GetMethodCategory
		public MethodListCategory GetMethodCategory()
		{
			// The checks run in this order, and the first match decides the category. Anything
			// that matches none of them is NotTD.
			if (Is19TDDiver())
				return MethodListCategory.TD19;
			if (Is21TDDiver())
				return MethodListCategory.TD21;

			if(IsMicroOrCeraDiver())
				return MethodListCategory.Micro15_Cera16;

			if(Is17CTDDiver())
				return MethodListCategory.CTD17;

			if(IsOldTDDiver())
				return MethodListCategory.OldTD;

			if (IsMiniDiver() || IsFlowManOrRainMan())
				return MethodListCategory.Fixed;

			return MethodListCategory.NotTD;
		}
		#endregion

		#region ReadSampleMethodAndRate
		public bool ReadSampleMethodAndRate(out string strSampleMethod, out string strSampleRate)
		{
			bool ret = false;

			// Returns true with the rate and method cached by ReadSettings, and registers the
			// logger when its serial number is new. Any failure propagates after the disconnect
			// instead of returning false.
			try
			{
				m_logger.Connect();
				m_logger.ReadSettings();

				strSampleRate = m_logger.SampleRate;
				strSampleMethod = m_logger.SampleMethod;

				if(!DoesLoggerExist())
				{
					AddLogger();
				}
				ret = true;
			}
			finally
			{
				m_logger.Disconnect();
			}
			return ret;
		}
		#endregion

		#region IsLoggerSupported & IsLoggerTypeSupported

		public bool IsLoggerSupported()
		{
			// Both checks ask the local logger collection and do not contact the device.
			return m_loggerCollection.IsLoggerTypeSupported(m_logger.TypeID);
		}
		public bool IsLoggerTypeSupported(int loggerTypeId)
		{
			return m_loggerCollection.IsLoggerTypeSupported(loggerTypeId);
		}
		#endregion

		#region KeepDxtAlive
		public bool KeepDxtAlive(int timeout)
		{
			// The given timeout is applied before Connect. Afterwards it is set to the DiverGate
			// timeout, not to the earlier value. The result is true, or a device exception
			// propagates.
			bool ret = false;
			try
			{
				m_logger.ComportTimeout = timeout;
				m_logger.Connect();
				m_logger.KeepDxtAlive();
				ret = true;
			}
			finally
			{
				m_logger.Disconnect();
				m_logger.ComportTimeout = COMPORT_TIMEOUT_DIVER_GATE;
			}
			return ret;
		}
		#endregion

		#region GetDxtLocationCapacitySamplesLeft
		public bool GetDxtLocationCapacitySamplesLeft(out string locationName, out int capacity, out string samplesLeft, out string firmwareVersion, out int typeId)
		{
			// returnStage records how far the reads got. A CommunicationException at stage 2,
			// which is after the location was read and during the status read, still returns true
			// with samplesLeft set to the capacity. An exception at stage 0 or 1 becomes a new
			// CommunicationException. When Init fails, the location is still read and false is
			// returned.
			int returnStage = 0;
			typeId = -1;
			int lastCapacity = 0;
			string lastFirmwareVersion = string.Empty;
			string lastLocationName = string.Empty;
			try
			{
				m_logger.CommunicateToDiver = true;
				m_logger.ComportTimeout = COMPORT_TIMEOUT_DIVER_GATE;
				m_logger.Connect();
				if (m_logger.Init())
				{
					firmwareVersion = lastFirmwareVersion = m_logger.FirmwareVersion;
					typeId = m_logger.TypeID;
					capacity = lastCapacity = Logger.GetDiverCapacity(m_logger.TypeID);
					returnStage = 1;
					locationName = lastLocationName = m_logger.GetDxtLocation();
					returnStage = 2;
					m_logger.ReadStatusAndMemory(capacity);
					returnStage = 3;
					samplesLeft = m_logger.MemoryLeft;
					return true;
				}
				else
				{
					locationName = m_logger.GetDxtLocation();
					samplesLeft = firmwareVersion = string.Empty;
					capacity = 24000; // meest voorkomende
					return false;
				}
			}
			catch (Telnetia.Ms.Units.UnitConverter.UnitConvertException exc)
			{
				// Unit conversion failures reach callers as CustomBLException with the same
				// message.
				throw new CustomBLException(exc.Message);
			}
			catch (CommunicationException)
			{
				if (returnStage == 2)
				{
					// On the stage-2 fallback, samplesLeft reports the full capacity as free, as
					// if the memory were empty.
					samplesLeft = lastCapacity.ToString();
					capacity = lastCapacity;
					firmwareVersion = lastFirmwareVersion;
					locationName = lastLocationName;
					return true;
				}
				else
					throw new CommunicationException();
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region GetLoggerObject

		public bool GetObjectLogger(bool forceSaveSettings, DxtController.DiverType diverType)
		{
			// Sets the DXT type, then runs ReadSettings with the clock check skipped, for its side
			// effects on the Logger, the database and the small-interval fields. Every output
			// value is discarded.
			this.DxtDiverType = diverType;
			string typeName;
			string serialNumber;
			string locationName;
			int sampleRateUnitIndex;
			string sampleRateValue;
			string sampleMethod;
			string thresholdValue;
			LoggerStatus loggerStatus;
			int memoryLeft;
			int memoryCapacity;
			int altitudeValue;
			string altitudeUnit;
			double pressureRangeValue;
			string pressureRangeUnit;
			double conductivityRangeValue;
			string conductivityRangeUnit;
			ConductivityType conductivityType;
			int batteryAvailable;
			bool lowBattery;
			string firmwareVersion;
			int fastSampleRateUnitIndex;
			string fastSampleRateValue;
			DateTime startDiverTime;
			string stopDiverTime;
			int totalisation;
			bool bypassGetClock = true;
			return ReadSettings(forceSaveSettings, bypassGetClock, out typeName, out serialNumber, out locationName, out sampleRateUnitIndex, 
					out sampleRateValue, out sampleMethod, out thresholdValue, 
					out loggerStatus, out memoryLeft, out memoryCapacity, 
					out altitudeValue, out altitudeUnit, out pressureRangeValue, 
					out pressureRangeUnit, out conductivityRangeValue,out conductivityRangeUnit, out conductivityType,
					out batteryAvailable, out lowBattery, out firmwareVersion, out fastSampleRateUnitIndex, 
					out fastSampleRateValue, out startDiverTime, out stopDiverTime, out totalisation);
		}
		/// <summary>
		/// The Diver window's form: the settings as in the form with bypassGetClock false, and
		/// besides them whether the settings were stored (the range check passed), the
		/// instrument number (UID and UTC fields), the serial information of the DAT header and
		/// the DAT header itself (empty when the logger holds no data).
		/// </summary>
		public bool ReadSettings(bool forceSaveSettings, out string typeName, out string serialNumber,
		out string locationName, out int sampleRateUnitIndex,
		out string sampleRateValue, out string sampleMethod, out string thresholdValue,
		out LoggerStatus loggerStatus, out int memoryLeft, out int memoryCapacity,
		out int altitudeValue, out string altitudeUnit, out double pressureRangeValue,
		out string pressureRangeUnit, out double conductivityRangeValue, out string conductivityRangeUnit, out ConductivityType conductivityType,
		out int batteryAvailable, out bool lowBattery, out string firmwareVersion, out int fastSampleRateUnitIndex, out string fastSampleRateValue,
		out DateTime startDiverTime, out string stopDiverTime, out int totalisation,
		out bool settingsSaved, out string instrumentNumber, out string serialInformation, out byte[] datFileHeader)
		{
			// m_lastDataHeader is cleared first, so a read that stops before GetStartTime reports
			// an empty DAT header. settingsSaved is true only when the read succeeded and the
			// range check passed. The serial information is parsed only from a header of at least
			// 22 bytes.
			m_lastDataHeader = new byte[0];
			bool read = ReadSettings(forceSaveSettings, false, out typeName, out serialNumber, out locationName, out sampleRateUnitIndex,
				out sampleRateValue, out sampleMethod, out thresholdValue, out loggerStatus, out memoryLeft, out memoryCapacity,
				out altitudeValue, out altitudeUnit, out pressureRangeValue, out pressureRangeUnit, out conductivityRangeValue,
				out conductivityRangeUnit, out conductivityType, out batteryAvailable, out lowBattery, out firmwareVersion,
				out fastSampleRateUnitIndex, out fastSampleRateValue, out startDiverTime, out stopDiverTime, out totalisation);
			settingsSaved = read && IncompleteDataController.GetInstance().IncludeRightMemoryLoggerData;
			instrumentNumber = read ? m_logger.InstrumentNumber : string.Empty;
			datFileHeader = m_lastDataHeader;
			serialInformation = datFileHeader.Length >= 22
				? new LoggerDataFile(datFileHeader).ReadDataSeriesSettingInDatFile().SerialInformation : string.Empty;
			return read;
		}

		/// <summary>
		/// The DAT header GetStartTime read last.
		/// </summary>
		private byte[] m_lastDataHeader = new byte[0];

		public bool ReadSettings(bool forceSaveSettings, bool bypassGetClock, out string typeName, out string serialNumber, 
		out string locationName, out int sampleRateUnitIndex, 
		out string sampleRateValue, out string sampleMethod, out string thresholdValue, 
		out LoggerStatus loggerStatus, out int memoryLeft, out int memoryCapacity, 
		out int altitudeValue, out string altitudeUnit, out double pressureRangeValue, 
		out string pressureRangeUnit, out double conductivityRangeValue,out string conductivityRangeUnit, out ConductivityType conductivityType,
		out int batteryAvailable, out bool lowBattery, out string firmwareVersion, out int fastSampleRateUnitIndex, out string fastSampleRateValue,
		out DateTime startDiverTime, out string stopDiverTime, out int totalisation)
		{
			// Reads all settings from the device into the output values, checks the ranges, and
			// stores the settings when the check passes. It returns false with default values when
			// the device reports no settings. Index errors and unit conversion errors are rethrown
			// as CustomBLException; other exceptions propagate, and the finally block disconnects
			// in every case.
			bool readSucces = false;
			try
			{
				#region Save Old Logger Information
				//Save the old logger information for right memory
				IncompleteDataController.GetInstance().SetOldLoggerData(m_logger);
				#endregion

				m_logger.Connect();
				m_logger.CommunicateToDiver = true;
				if (m_logger.ReadSettings())
				{
					#region Read Values From Logger
					
					LoggerSampleRateUnit enumLoggerSampleRateUnits;
					
					DateTime startTime;
					DateTime endTime;

					lowBattery = m_logger.LowBattery;

					// StartDateTime stays at MinValue until the header is read near the end of
					// this method, which sets it to the series start time.
					m_logger.StartDateTime = DateTime.MinValue;
					#endregion

					#region Values Changeable By User

					// An unsupported type throws before the logger is registered or any output is
					// filled.
					if (!IsLoggerSupported())
						throw new DiverNotSupportedException();

					if (!DoesLoggerExist())
						AddLogger();
					
					if(m_logger.PressureRangeValueGUI == 150) //std for datashock
						typeName  = "Baro-Diver";
					else
						typeName  = m_logger.LoggerTypeName;

					// The display name ends with the product ID in parentheses.
					typeName = typeName + " (" + m_logger.LoggerProductID  + ")";

					readSucces = true;

					serialNumber = m_logger.SerialNumber;
					locationName = m_logger.Location;
					/*===========================================================*/

					sampleRateValue = "";
					enumLoggerSampleRateUnits = LoggerSampleRateUnit.Minute;
					SamplingMethod.GetUnitAndValueFromSampleRate(m_logger.SampleRate, ref enumLoggerSampleRateUnits, ref sampleRateValue);
					sampleRateUnitIndex = (int)enumLoggerSampleRateUnits;


					sampleMethod = m_logger.SampleMethod;

					if (SamplingMethodController.GetInstance().IsAveragingSampleMethod(m_logger.SampleMethod))
					{
						// An averaging method carries its fast rate after the first character.
						// That rate is split into a unit index and a value, and the method shown
						// becomes the averaging short name.
						string fastSampleRate = m_logger.SampleMethod.Substring(1);

						fastSampleRateValue = "";
						LoggerSampleRateUnit sampleRateUnit2 = LoggerSampleRateUnit.Minute;
						SamplingMethod.GetUnitAndValueFromSampleRate(fastSampleRate, ref sampleRateUnit2, ref fastSampleRateValue);
						fastSampleRateUnitIndex = (int)sampleRateUnit2;

						sampleMethod = SamplingMethodController.GetAveragingShortName();
					}
					else
					{
						fastSampleRateUnitIndex = (int)LoggerSampleRateUnit.Minute;
						fastSampleRateValue = "";
					}

					// This runs while still connected, because a method missing from the database
					// is read from the device.
					this.InsertMethodIfNotInDatabase(sampleMethod);

					SamplingMethodController.GetInstance().IsFixedSampleMethodRing(sampleMethod);

					if(SamplingMethodController.IsEventBase(m_logger.SampleMethod))
					{
						// An event-based method is reported as its percentage, and the shown
						// method becomes the event short name.
						thresholdValue = SamplingMethodController.GetEventBasedPercent(sampleMethod);
						sampleMethod = SamplingMethodController.GetEventBaseShortName();
					}
					else
					{
						thresholdValue = "";
					}

		
					//Get some information from the logger.
					loggerStatus = m_logger.Status;
					// MemoryLeft is cached as text and is parsed here as a trimmed decimal number.
					memoryLeft = Convert.ToInt32(m_logger.MemoryLeft.Trim(), 10);
					memoryCapacity = m_logger.Capacity;

					#region IsSmallSampleMethodInterval
					//If logger is stopped we can check if sample method interval/frequency/rate is small. When so, we know we 
					//have to set status of logger to 2 => logging
					if(SamplingMethodController.GetInstance().IsFixedSampleMethod(sampleMethod) ||
						SamplingMethodController.GetInstance().IsAveragingSampleMethod(sampleMethod))
					{
						if(loggerStatus == LoggerStatus.Stopped)
						{
							//Check sample method interval when logging is set
							int sampleTimeTotalSeconds = SamplingMethod.HowLongForFullMemory(sampleRateValue, enumLoggerSampleRateUnits, 
								memoryCapacity);

							// A fixed or averaging method on a stopped logger is small when the
							// memory fills in 90 days or less. For example, 3,888,000 s gives 45
							// days. Every other case resets both fields.
							if(sampleTimeTotalSeconds <= SECONDSFOR90DAYS && sampleTimeTotalSeconds > 0)
							{
								m_daysForSampleMethodTimeRange = ((double)sampleTimeTotalSeconds)/SECONDSFOR1DAY;
								m_isSmallSampleMethodInterval = true;
							}
							else
							{
								m_isSmallSampleMethodInterval = false;
								m_daysForSampleMethodTimeRange = 0;
							}
						}
						else
						{
							m_isSmallSampleMethodInterval = false;
							m_daysForSampleMethodTimeRange = 0;
						}
					}
					else
					{
						m_isSmallSampleMethodInterval = false;
						m_daysForSampleMethodTimeRange = 0;
					}

					#endregion

					/*===========================================================*/


					altitudeValue = 0;
					altitudeUnit = "";
					if (Logger.HasAltitude(m_logger.TypeID))
					{
						// Altitude is converted to the application unit and rounded to a whole
						// number, for types that have altitude; otherwise the result is 0 and "".
						ValueUnit operationValue = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(m_logger.AltitudeValue, m_logger.AltitudeUnit, ParameterType.Altitude);
						altitudeValue = (int)System.Math.Round(operationValue.Value);
						altitudeUnit = operationValue.GuiUnit;
					}


					#region Pressure, Conductivity Range

					bool rightPressureUnit = true;
					bool rightConductivityUnit = true;
					bool rightPressureValue = true;
					bool rightConductivityValue = true;

				
					try
					{
						bool EqualSerialNumber = true;
						string serNr = IncompleteDataController.GetInstance().OldLoggerData.SerialNumber;

						// EqualSerialNumber becomes false when the current and saved serial
						// numbers match, and it is passed on as differentSerialNumber.
						if (m_logger.SerialNumber != null && serNr != null && m_logger.SerialNumber.Trim().Equals(serNr.Trim()))
							EqualSerialNumber = false;

						// When the range check passes, the current logger becomes the saved data
						// and the settings are marked for storing. A check that fails, or throws,
						// clears that mark, so UpdateLoggerSettings is skipped below.
						if(ValidatePressureAndConductivityRange(
							m_logger.PressureRangeValue, m_logger.PressureRangeUnit, 
							m_logger.ConductivityRangeValue, m_logger.ConductivityRangeUnit, 
							out rightPressureUnit, out rightConductivityUnit, 
							out rightPressureValue, out rightConductivityValue, m_logger.SerialNumber, EqualSerialNumber))
						{
							IncompleteDataController.GetInstance().SetOldLoggerData(m_logger);
							IncompleteDataController.GetInstance().IncludeRightMemoryLoggerData = true;
						}
						else
						{
							IncompleteDataController.GetInstance().IncludeRightMemoryLoggerData = false;
						}
					}
					catch
					{
						IncompleteDataController.GetInstance().IncludeRightMemoryLoggerData = false;
					}

					if (!rightPressureUnit || !rightPressureValue)
					{
						pressureRangeValue = m_logger.PressureRangeValue;
						pressureRangeUnit = m_logger.PressureRangeUnit;
					}

					if (!rightConductivityUnit || !rightConductivityValue)
					{
						conductivityRangeValue = m_logger.ConductivityRangeValue;
						conductivityRangeUnit = m_logger.ConductivityRangeUnit;
					}

					#endregion


					if (IsFirstParameterPressure())
					{
						// When the first parameter is pressure, the range shown is the GUI range
						// converted to the application pressure unit; otherwise the raw GUI value
						// and unit are used.
						ValueUnit operationValue = UnitConvertWrapper.ConvertValueUnitToApplicationUnit(
							m_logger.PressureRangeValueGUI, m_logger.PressureRangeUnit, ParameterType.DiverPressure);

						pressureRangeValue = operationValue.Value;
						pressureRangeUnit = operationValue.ExportUnit;
					}
					else
					{
						pressureRangeValue = m_logger.PressureRangeValueGUI;
						pressureRangeUnit = m_logger.PressureRangeUnit;
					}
					conductivityRangeUnit = m_logger.ConductivityRangeUnit;
					conductivityRangeValue = m_logger.ConductivityRangeValue;

					// The type is taken from the first character of the cached conductivity type
					// text.
					conductivityType = GetConductivityType(m_logger.ConductivityType);

					// Battery available is reported as 100 minus the used percentage.
					batteryAvailable = 100 - m_logger.BatteryUsed;

					firmwareVersion = m_logger.FirmwareVersion;

					 // The connection is closed before GetStartTime, which opens its own
					 // connection to read the header. That read also sets m_firstDataByteFD and
					 // m_lastDataHeader.
					 m_logger.Disconnect();

					 bool DxtBaroHasFutureStart = false;
					 this.GetStartTime(this.GetMemoryBlockSize(), out DxtBaroHasFutureStart, out startTime, out endTime);

					 if(!bypassGetClock)
					 {
						 // A stopped type 18 DXT Baro whose first data byte is 0xFD is reported as
						 // FutureStart, starting at the next whole hour of the device clock, for
						 // example 14:37 → 15:00. Its memory is treated as fully free.
						 if (this.Is18DxtBaro() && m_firstDataByteFD && loggerStatus == LoggerStatus.Stopped)
						 {
							 loggerStatus = LoggerStatus.FutureStart;
							 startTime = GetNextExactHour(this.GetClock());
							 this.m_logger.MemoryLeft = this.m_logger.Capacity.ToString();
							 memoryLeft = this.m_logger.Capacity;
						 }
						 else if (SamplingMethodController.GetInstance().IsAveragingSampleMethod(this.m_logger.SampleMethod) && this.m_logger.Status == LoggerStatus.Stopped && startTime > this.GetClock())
						 {
							 //HACK for Micro Averaging
							 loggerStatus = LoggerStatus.FutureStart;
						 }
					 }
					 m_logger.StartDateTime = startTime;

					 startDiverTime = startTime;
					 stopDiverTime = "-";

					 // The stop time is "-" unless worked out. A running logger with a fixed or
					 // averaging method gets a time computed from start, rate and capacity. A
					 // stopped type 18 DXT Baro gets start + (used - 1) hours, for example 24 used
					 // → +23 h. Any other stopped logger gets the header's end time.
					 if (loggerStatus != LoggerStatus.Stopped)
					 {
						 if (SamplingMethodController.GetInstance().IsFixedSampleMethod(sampleMethod) || SamplingMethodController.GetInstance().IsAveragingSampleMethod(sampleMethod))
							 stopDiverTime = this.calculateStopDateTime(startTime).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
					 }
					 else if(this.Is18DxtBaro())
						 stopDiverTime = startDiverTime.AddHours(memoryCapacity - memoryLeft - 1).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
					 else
					 {
						 stopDiverTime = endTime.ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
					 }

					 totalisation = m_logger.Totalistion;
					 if (IncompleteDataController.GetInstance().IncludeRightMemoryLoggerData)
					 {
						 // The settings reach the database only when the range check passed.
						 this.UpdateLoggerSettings(forceSaveSettings, m_logger, false);
					 }
					 return readSucces;
					#endregion
				}
				else
				{
					// When the device reports no settings, every output gets an empty or zero
					// value, the status is Stopped, lowBattery is true, and the result is false.
					typeName = serialNumber = locationName = sampleRateValue = sampleMethod = thresholdValue = altitudeUnit = pressureRangeUnit =  conductivityRangeUnit = firmwareVersion = fastSampleRateValue = stopDiverTime = string.Empty;
					startDiverTime = new DateTime(2000, 1, 1);
					batteryAvailable = altitudeValue = memoryCapacity = memoryLeft = sampleRateUnitIndex = totalisation = fastSampleRateUnitIndex = (int)(pressureRangeValue = conductivityRangeValue = 0);
					conductivityType = ConductivityType.Normal;
					loggerStatus = LoggerStatus.Stopped;
					lowBattery = true;
					return false;
				}
			}
			catch (System.IndexOutOfRangeException exc)
			{
				throw new CustomBLException(exc.Message);
			}
			catch (Telnetia.Ms.Units.UnitConverter.UnitConvertException exc)
			{
				throw new CustomBLException(exc.Message);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}

		DateTime GetNextExactHour(DateTime dtIn)
		{
			DateTime dt;
			try
			{
				// Adds an hour and drops the minutes and seconds: 14:37:12 becomes 15:00:00, and
				// exactly 14:00:00 becomes 15:00:00. If that throws, the current time plus one
				// hour is returned without rounding.
				dt = dtIn.AddHours(1);
				dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, 0, 0);
			}
			catch
			{
				dt = DateTime.Now.AddHours(1);
			}
			return dt;
		}


		private bool ValidatePressureAndConductivityRange(double pressureRangeValue, string pressureRangeUnit, double conductivityRangeValue, string conductivityRangeUnit, out bool rightPressureUnit, out bool rightConductivityUnit, out bool rightPressureValue, out bool rightConductivityValue, string serialNumber, bool differentSerialNumber)
		{
			// Checks the pressure unit and range, and fixes the conductivity unit, for the
			// parameters this logger has. Each failing parameter is collected in
			// SettingsLoggerParameters. When anything fails,
			// IncompleteDataController.CheckRangeReference decides the ranges, which are then
			// written back to the Logger. The result is true, or the exception is rethrown.
			bool ret = true;
			try
			{
				rightPressureUnit = true;
				rightConductivityUnit = true;
				rightPressureValue = true;
				rightConductivityValue = true;
				//1. Check unit of pressure
				if(this.IsFirstParameterPressure())
				{
					if (!Pressure.IsValidUnit(pressureRangeUnit))
					{
						rightPressureUnit = false;
					}
				}
				//2. Check unit of cond
				if (IsCTDDiver())
				{
					// An invalid conductivity unit on a CTD logger is replaced with mScm on the
					// Logger instead of being reported.
					if (!Conductivity.IsValidUnit(conductivityRangeUnit))
					{
						conductivityRangeUnit = Conductivity.mScm;
						m_logger.ConductivityRangeUnit = conductivityRangeUnit;
					}
				}
				//3. Create new LoggerParameters var 
				IncompleteDataController.GetInstance().SettingsLoggerParameters.Clear();
				if (this.IsFirstParameterPressure())
				{
					if (!rightPressureUnit)
					{
						LoggerParameter loggerParameter1 = new LoggerParameter("", ParameterType.DiverPressure, "0.0", m_logger.PressureRangeValue.ToString(), m_logger.PressureRangeUnit);
						IncompleteDataController.GetInstance().SettingsLoggerParameters.Add(loggerParameter1);
					}
					else
					{
						ValueUnit loggerValue = new ValueUnit(pressureRangeValue, pressureRangeUnit);
						if (!IncompleteDataController.GetInstance().ValidateReferenceRange(loggerValue, m_logger.TypeID, (int)ParameterType.DiverPressure, "range"))
						{
							LoggerParameter loggerParameter1 = new LoggerParameter("", ParameterType.DiverPressure, "0.0", m_logger.PressureRangeValue.ToString(), m_logger.PressureRangeUnit);
							IncompleteDataController.GetInstance().SettingsLoggerParameters.Add(loggerParameter1);
							rightPressureValue = false;
						}
					}
				}
				if (IsCTDDiver())
				{
					if (!rightConductivityUnit)
					{
						LoggerParameter loggerParameter1 = new LoggerParameter("", ParameterType.Conductivity, "0.0", m_logger.ConductivityRangeValue.ToString(), m_logger.ConductivityRangeUnit);
						IncompleteDataController.GetInstance().SettingsLoggerParameters.Add(loggerParameter1);
					}
					else
					{
						ValueUnit loggerValue = new ValueUnit(conductivityRangeValue, conductivityRangeUnit);
						if (!IncompleteDataController.GetInstance().ValidateReferenceRange(loggerValue, m_logger.TypeID, (int)ParameterType.Conductivity, "range"))
						{
							LoggerParameter loggerParameter1 = new LoggerParameter("", ParameterType.Conductivity, "0.0", m_logger.ConductivityRangeValue.ToString(), m_logger.ConductivityRangeUnit);
							IncompleteDataController.GetInstance().SettingsLoggerParameters.Add(loggerParameter1);
							rightConductivityValue = false;
						}

					}
				}

				//4. Display form when unit or value is incorrect
				if (!rightPressureUnit || !rightConductivityUnit || !rightPressureValue || !rightConductivityValue)
				{
					string newLocationName = string.Empty;
					DATFile datFile = new DATFile();

					LoggerParameter[] loggerparameters = IncompleteDataController.GetInstance().MakeSettingLoggerParameters();
					IncompleteDataController.GetInstance().Location = m_logger.Location;
					IncompleteDataController.GetInstance().CheckRangeReference(loggerparameters, m_logger.TypeID, out newLocationName, datFile, serialNumber, differentSerialNumber);

					if (this.IsFirstParameterPressure())
					{
						if (!rightPressureUnit || !rightPressureValue)
						{
							for (int i = 0; i < loggerparameters.Length; i++)
							{
								if (loggerparameters[i].ParameterType == ParameterType.DiverPressure)
								{
									// The range chosen for pressure sets both the stored and the
									// GUI range value, plus the unit.
									m_logger.PressureRangeValue = loggerparameters[i].OriginalRange.Value;
									m_logger.PressureRangeValueGUI = loggerparameters[i].OriginalRange.Value;
									m_logger.PressureRangeUnit = loggerparameters[i].OriginalRange.ExportUnit;
								}
							}
						}
					}
					if (IsCTDDiver())
					{
						if (!rightConductivityUnit || !rightConductivityValue)
						{
							for (int i = 0; i < loggerparameters.Length; i++)
							{
								if (loggerparameters[i].ParameterType == ParameterType.Conductivity)
								{
									m_logger.ConductivityRangeValue = loggerparameters[i].OriginalRange.Value;
									m_logger.ConductivityRangeValue = loggerparameters[i].OriginalRange.Value;
									m_logger.ConductivityRangeUnit = loggerparameters[i].OriginalRange.ExportUnit;
								}
							}
						}
					}
				}
			}
			catch (FileContentErrorException exc)
			{
				ret = false;
				throw exc;
			}
			catch (Exception exc)
			{
				ret = false;
				throw exc;
			}
			return ret;
		}

		#endregion

		#region Save Logger Method

		#region AddLoggerLocation
		public bool AddLoggerLocation(out string locationName)
		{
			// Adds a location only when its name is not known yet, registering the logger first
			// when needed. It is marked as baro for a type 18 DXT Baro or a Baro. The location
			// name is returned in every case, and the result is true only when the new location
			// was added.
			bool ret = false;
			Logger logger = m_logger;
			locationName = logger.Location;
			LocationController locationController = LocationController.GetInstance();

			if (!locationController.DoesLocationNameExist(logger.Location))
			{
				if (!DoesLoggerExist())
					AddLogger();

				Location newLocation = new Location(logger.Location, Is18DxtBaro() || IsBaro());
				if (locationController.AddNewLocation(newLocation) != null)
					ret = true;
			}
			return ret;
		}
		#endregion

		#region UpdateLoggerSettings
		/// <summary>update logger information into DataBase.
		    /// </summary>
		    /// <remarks>
		    /// The sequence of the calling function; ReadSettings (Read logger information) -> 
		    /// Or UpdateDataOffloadSettings (Logger -> PC Softwaere changing location) -> 
		    /// Should I create different method for a future usage.
		    /// </remarks>
		private void UpdateLoggerSettings(bool forceSaveSettings, Logger logger, bool downloadNewData)
		{
			// Stores the logger's settings only when its location already exists, registering the
			// logger first when needed. The last-used time is the device time for a stopped logger
			// and the start time otherwise.
			LocationController locationController = LocationController.GetInstance();

			//check location name for insert location list

			if (locationController.DoesLocationNameExist(logger.Location))
			{

				if (!DoesLoggerExist())
					AddLogger();

				Location existingLocation = locationController.GetExistingLocation(logger.Location);


				DateTime lastUsedOn;
				if (logger.Status == LoggerStatus.Stopped)
					lastUsedOn = logger.DiverDateTime;
				else
					lastUsedOn = logger.StartDateTime;
				LocationLoggerSettings locationLoggerSettings = new LocationLoggerSettings(
					logger.SerialNumber,
					logger.TypeID,
					existingLocation.ID,
					logger.LoggerID,
					logger.StartDateTime,
					logger.SampleRate,
					logger.SampleMethod,
					logger.AltitudeValue,
					logger.AltitudeUnit,
					logger.PressureRangeValue,
					logger.PressureRangeUnit,
					logger.ConductivityRangeValue,
					logger.ConductivityRangeUnit,
					logger.ConductivityType,
					logger.FirmwareVersion,
					lastUsedOn,
					logger.Capacity
					);

				locationController.UpdateLocationLoggerSettings(locationLoggerSettings, downloadNewData);
			}
		}


		#endregion

		#endregion

		#region ConductivityRange
		public ConductivityRange GetConductivityRange(double conductivityRangeValue)
		{
			// The value must equal one of the parsed constants exactly, for example 120.0 gives
			// HundredTwenty. Any other value, such as 100, falls back to Thirty.
			if (conductivityRangeValue == Convert.ToDouble(CONDUCTIVITYWITHDOTASDELIMITEREIGHTY,CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter))
			{
				return ConductivityRange.Eighty;
			}
			if (conductivityRangeValue == Convert.ToDouble(CONDUCTIVITYWITHDOTASDELIMITERTHIRTY,CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter))
			{
				return ConductivityRange.Thirty;
			}
			if (conductivityRangeValue == Convert.ToDouble(CONDUCTIVITYWITHDOTASDELIMITERHUNDREDTWENTY,CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter))
			{
				return ConductivityRange.HundredTwenty;
			}
			if (conductivityRangeValue == Convert.ToDouble(CONDUCTIVITYWITHDOTASDELIMITERTHREEHUNDRED,CultureManager.NumberFormatInfoWithDotAsDecimalDelimiter))
			{
				return ConductivityRange.ThreeHundred;
			}
			return ConductivityRange.Thirty;
		}

		public ArrayList GetConductivityRangeList()
		{
			ArrayList conductivityRangeList = new ArrayList();
			// A type 17 CTD offers 30, 120 and 300; every other logger offers 30 and 80, as
			// dot-separated text.
			if (m_logger.Is17CTD())
			{
				conductivityRangeList.Add(CONDUCTIVITYWITHDOTASDELIMITERTHIRTY);
				conductivityRangeList.Add(CONDUCTIVITYWITHDOTASDELIMITERHUNDREDTWENTY);
				conductivityRangeList.Add(CONDUCTIVITYWITHDOTASDELIMITERTHREEHUNDRED);
			}
			else
			{
				conductivityRangeList.Add(CONDUCTIVITYWITHDOTASDELIMITERTHIRTY);
				conductivityRangeList.Add(CONDUCTIVITYWITHDOTASDELIMITEREIGHTY);
			}
			return conductivityRangeList;
		}

		public ArrayList GetConductivityRangeListWithCultureSeperator()
		{
			ArrayList conductivityRangeList = GetConductivityRangeList();
			// Each entry is converted from dot-separated text to the current culture's decimal
			// separator, so the list can be shown but is no longer in the form the device is
			// written with.
			for(int i = 0 ; i < conductivityRangeList.Count; ++i)
			{
				string condRange = conductivityRangeList[i] as string;
				condRange = CultureManager.ConvertDoubleWithDotSeperatorToCurrentCultureValue(condRange);
				conductivityRangeList[i] = condRange;
			}
			return conductivityRangeList;
		}
		#endregion
		
		#region Conductivity type
		public static ConductivityType GetConductivityType(string conductivityTypeString)
		{
			ConductivityType conductivityType = ConductivityType.Normal;
			// The first character is parsed as a decimal digit and cast to the enum: "2: ..."
			// gives the value 2, and an empty text gives Normal. A first character that is not a
			// digit makes Convert throw a FormatException.
			if (conductivityTypeString.Length >= 1)
			{
				conductivityType = (ConductivityType)Convert.ToInt32(conductivityTypeString.Substring(0, 1), 10);
			}
			return conductivityType;
		}


		#endregion

		#region InsertMethodIfNotInDatabase
		private void InsertMethodIfNotInDatabase(string strMethodName)
		{
			SamplingMethodController samplingMethodController = SamplingMethodController.GetInstance();
			// A method missing from the database is read from the open device connection (display
			// name and clusters) and saved with the logger's current rate as its base rate.
			if (!samplingMethodController.DoesMethodExist(strMethodName))
			{
				string displayName;
				m_logger.ReadNewSamplingMethodDisplayName(out displayName);

				byte[] methodValues;
				m_logger.ReadNewSamplingMethodClusters(out methodValues);

				SamplingMethod samplingMethod = new SamplingMethod();
				samplingMethod.DisplayName = displayName.Trim();
				samplingMethod.ShortName = 	strMethodName;
				samplingMethod.BaseSampleRate = m_logger.SampleRate;
				samplingMethod.MethodClusters.Values = methodValues;
				samplingMethod.Description = "";

				samplingMethodController.SaveNewMethod(samplingMethod);
			}
		}
		#endregion

		#region DoesDatabaseContainsLogger
		private bool DoesLoggerExist()
		{
			int loggerID;
			ProjectController projectController = ProjectController.Instance;

			// Besides the check, this sets the Logger's ProjectID to the current project and its
			// LoggerID to the ID found for the serial number.
			m_logger.ProjectID = projectController.GetCurrentProjectID();

			bool doesSerialNrExist = m_loggerCollection.DoesLoggerExist(m_logger.SerialNumber, out loggerID);
			m_logger.LoggerID = loggerID;
			return doesSerialNrExist;
		}
		#endregion

		#region AddLogger
		private bool AddLogger()
		{
			int resultID;
			// The new ID is stored on the local information object. m_logger.LoggerID is set by
			// DoesLoggerExist.
			LoggerUnchangeableInformation loggerUnchangeableInformation = new LoggerUnchangeableInformation(m_logger.TypeID, m_logger.SerialNumber, m_logger.NumberOfChannels);

			m_loggerCollection.AddLogger(loggerUnchangeableInformation, out resultID);
			loggerUnchangeableInformation.ID = resultID;

			return true;
		}
		#endregion

		#region Delete Logger
		public bool DeleteLogger(int loggerId)
		{
			return m_loggerCollection.DeleteLogger(loggerId);
		}
		#endregion

		#region Write

		#region Write Location
		public void WriteLocation(string strLocation)
		{
			// The location is trimmed and compared with the cached value, so writing an unchanged
			// location sends nothing to the device.
			strLocation = strLocation.Trim();
			//if same value then not write to logger 
			if (strLocation == m_logger.Location)
			{
				return;
			}
			try
			{
				m_logger.Connect();
				m_logger.WriteLocation(strLocation);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region Write Sample Method
		public void WriteSampleMethod(string strSampleMethod)
		{
			try
			{
				m_logger.Connect();
				
				m_logger.WriteSampleMethod(strSampleMethod);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region Write Sample Rate
		public void WriteSampleRate(string strSampleRate)
		{
			try
			{
				m_logger.Connect();
				m_logger.WriteSampleRate(strSampleRate);
			}
			finally
			{
				m_logger.Disconnect();
			}
		} 
		#endregion

		#region Write Sample Method&Rate(If MethodIsAveraging)
		public void WriteSampleMethod(string strLoggerMethod, string strLoggerFastRateValue, LoggerSampleRateUnit enumLoggerFastSampleRateUnit)
		{
			// An averaging method is written as its first character followed by the fast-rate
			// command string.
			string sampleMethod = strLoggerMethod.Substring(0, 1) + SamplingMethod.GenerateSampleRateCommandString(strLoggerFastRateValue, enumLoggerFastSampleRateUnit);
			WriteSampleMethod(sampleMethod);
		}
		#endregion

		#region Write Sample Method&Rate(If MethodIsEvent)
		public void WriteSampleMethod(string strLoggerMethod, string strLoggerPercent)
		{
			// The event command is built first and is not sent when it equals the method already
			// cached.
			string sampleMethod = SamplingMethodController.CreateSampleMethodCommand(strLoggerMethod, strLoggerPercent);

			//When not changed do not send this information
			if (sampleMethod == m_logger.SampleMethod)
				return;

			WriteSampleMethod(sampleMethod);
		}
		#endregion

		#region Write Sample Rate

		public void WriteSampleRate(string strLoggerRateValue, LoggerSampleRateUnit enumLoggerSampleRateUnit)
		{
			// A rate equal to the cached one is not sent.
			string sampleRate = SamplingMethod.GenerateSampleRateCommandString(strLoggerRateValue, enumLoggerSampleRateUnit);

			if(m_logger.SampleRate == sampleRate)
				return;

			WriteSampleRate(sampleRate);
		}

		#endregion

		#region IsValidSampleRate, IsValidFastSampleRate

		public bool IsValidSampleRate(string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
		{
			return SamplingMethod.IsValidSampleRate(strLoggerRateValue, enumLoggerRateUnit);
		}

		public string IsValidFastSampleRate(string strLoggerFastRateValue, LoggerSampleRateUnit enumLoggerFastRateUnit, string strLoggerRateValue, LoggerSampleRateUnit enumLoggerRateUnit)
		{
			return SamplingMethod.IsValidFastSampleRate(strLoggerFastRateValue, enumLoggerFastRateUnit, strLoggerRateValue, enumLoggerRateUnit);
		}

		#endregion

		#region Write Altitude

		public bool IsValidAltitude(string strAltitudeValue, string strAltitudeUnit = null)
		{
			// Types without altitude always pass. The range depends on the application unit: -300
			// to 3,000 in meters, or -984 to 9,842 in feet, and any other unit fails. The text
			// must be 1 to 5 characters, an optional leading minus followed by digits. For
			// example, "-350" in meters fails, and so does "-" alone.
			int nAltitudeMaxFT = 0;
			int nAltitudeMinFT = 0;
			string Value = strAltitudeValue;
			if (!Logger.HasAltitude(m_logger.TypeID))
			{
				return true;
			}
			if (m_applicationUnitController.CurrentApplicationUnits.AltitudeUnit.ResourceName == "appUnitsLengthMeter")
			{
				nAltitudeMaxFT = 3000;
				nAltitudeMinFT = -300;
			}
			else if (m_applicationUnitController.CurrentApplicationUnits.AltitudeUnit.ResourceName == "appUnitsLengthFeet")
			{
				nAltitudeMaxFT = 9842;
				nAltitudeMinFT = -984;
			}
			else
			{
				return false;
			}
			if (Value.Length <= 5 && Value.Length >= 1)
			{
				if (Value.Substring(0, 1) != MINUS_SYMBOL && !Char.IsNumber(Value, 0))
				{
					return false;
				}
				if (Value.Trim().Equals(MINUS_SYMBOL))
				{
					return false;
				}
				for (int i = 1; i < Value.Length; i++)
				{
					if (!Char.IsNumber(Value, i))
					{
						return false;
					}
				}
				int nTempAltitudeValue = Convert.ToInt32(Value);
				if (nTempAltitudeValue < nAltitudeMinFT || nTempAltitudeValue > nAltitudeMaxFT)
				{
					return false;
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		public void WriteAltitude(string strAltitudeValue, string strAltitudeUnit)
		{
			if (!Logger.HasAltitude(m_logger.TypeID))
			{
				return;
			}
			// The device altitude is converted to feet and compared with the entered value.
			// Nothing is written when they match and the application unit equals the device unit.
			// Otherwise the entry is converted from the application unit to feet, rounded, and
			// written in feet; for example, 100 m is written as about 328.
			int altitudeValue = (int) Math.Round(UnitConvertWrapper.ConvertLengthToFT(m_logger.AltitudeValue, m_logger.AltitudeUnit));
			int tempAltitudeValue = Convert.ToInt32(strAltitudeValue, 10);
			if (tempAltitudeValue == altitudeValue &&
				ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName.Equals(m_logger.AltitudeUnit)
				)
			{
				return; //same as diver value or sensorvalue, no need for 2nd range
			}
			string appValueInFeets = ((int)Math.Round(UnitConvertWrapper.ConvertLengthToFT(tempAltitudeValue, ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName))).ToString().Trim();
			try
			{
				m_logger.Connect();
				m_logger.WriteAltitude(appValueInFeets, UnitConvertWrapper.Feet);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region Write Conductivity Range
		public void WriteConductivityRange(ConductivityRange conductivityRange, string conductivityRangeUnit)
		{
			// Only type 12 and 17 CTD loggers are written; the range is sent as trimmed
			// dot-separated text.
			if (!Is12CTDDiver() && !Is17CTDDiver())
				return;
			
			string conductivityRangeValueWithDotAsDelimiter = GetConductivityRangeValueWithDotAsDelimiter(conductivityRange);
			conductivityRangeValueWithDotAsDelimiter = conductivityRangeValueWithDotAsDelimiter.Trim();
			conductivityRangeUnit = conductivityRangeUnit.Trim();
			try
			{
				m_logger.Connect();
				m_logger.WriteConductivityRange(conductivityRangeValueWithDotAsDelimiter, conductivityRangeUnit);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}

		private string GetConductivityRangeValueWithDotAsDelimiter(ConductivityRange conductivityRange)
		{
			string conductivityRangeInString;

			// An enum value outside the four ranges throws.
			switch (conductivityRange)
			{
				case ConductivityRange.Thirty:
					conductivityRangeInString = CONDUCTIVITYWITHDOTASDELIMITERTHIRTY;
					break;
				case ConductivityRange.Eighty:
					conductivityRangeInString = CONDUCTIVITYWITHDOTASDELIMITEREIGHTY;
					break;
				case ConductivityRange.HundredTwenty:
					conductivityRangeInString = CONDUCTIVITYWITHDOTASDELIMITERHUNDREDTWENTY;
					break;
				case ConductivityRange.ThreeHundred:
					conductivityRangeInString = CONDUCTIVITYWITHDOTASDELIMITERTHREEHUNDRED;
					break;
				default:
					throw new Exception();
			}
			return conductivityRangeInString;
		}

		#endregion

		#region Write Conductivity Type
		public void WriteConductivityType(ConductivityType conductivityType)
		{
			// Only CTD loggers are written, and nothing is sent when the type equals the cached
			// one.
			if (!IsCTDDiver())
				return;
			if(conductivityType == GetConductivityType(m_logger.ConductivityType)) // no need to send as the same
				return;
			try
			{
				m_logger.Connect();
				m_logger.WriteConductivityType(GetConductivityTypeStringForWrite(conductivityType));
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region static GetConductivityTypeString

		public static string GetConductivityTypeStringForWrite(ConductivityType conductivityType)
		{
			string conductivityTypeString;
			// The device text is "1:" or "2:" followed by the enum's string value.
			// GetConductivityTypeString builds the same prefix with the localized display names.
			// Other enum values throw in both.
			switch (conductivityType)
			{
				case ConductivityType.Normal:
					conductivityTypeString = "1:" + StringEnum.GetStringValue(conductivityType);  // multi language
					break;
				case ConductivityType.Special:
					conductivityTypeString = "2:" + StringEnum.GetStringValue(conductivityType);  // multi language
					break;
				default:
					throw new Exception();
			}
			return conductivityTypeString;
		}

		public static string GetConductivityTypeString(ConductivityType conductivityType)
		{
			string conductivityTypeString;
			switch (conductivityType)
			{
				case ConductivityType.Normal:
					conductivityTypeString = "1:" + AppStrings.appParameterConductivityName; // Normal Conductivity
					break;
				case ConductivityType.Special:
					conductivityTypeString = "2:" + AppStrings.appParameterSpecificConductivityName;  // multi language
					break;
				default:
					throw new Exception();
			}
			return conductivityTypeString;
		}

		#endregion

		#region WriteNewSamplingMethodDisplayName
		public void WriteNewSamplingMethodDisplayName(string strDisplayName)
		{
			try
			{
				m_logger.Connect();

				m_logger.WriteNewSamplingMethodDisplayName(strDisplayName);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region WriteNewSamplingMethodClusters
		public void WriteNewSamplingMethodClusters(byte[] byteValues)
		{
			try
			{
				m_logger.Connect();
				m_logger.WriteNewSamplingMethodClusters(byteValues);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region WriteTotalisation
		public void WriteTotalisation(string totalisation)
		{
			try
			{
				m_logger.Connect();
				m_logger.WriteTotalisation(totalisation);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region WritePressureRange
		/// <summary>
		/// Writes a range in the logger's own range unit (a Flowman's flow range).
		/// </summary>
		public void WritePressureRange(string pressureRangeValue)
		{
			WritePressureRange(pressureRangeValue, m_logger.PressureRangeUnit);
		}

		public void WritePressureRange(string pressureRangeValue, string pressureRangeUnit)
		{
			try
			{
				m_logger.Connect();
				m_logger.WritePressureRange(pressureRangeValue, pressureRangeUnit);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#endregion

		#region IsOldTDDiver
		public bool IsOldTDDiver()
		{
			return m_logger.IsOldTDDiver();
		}

		public bool IsDiverWithAbsPressure()
		{
			return m_logger.IsDiverWithAbsPressure();
		}

		public bool DoesDiverSupportAveragingSampleMethod()
		{
			return m_logger.DoesDiverSupportAveragingSampleMethod();
		}

		public bool Is18DxtBaro()
		{
			return m_logger.Is18DxtBaro();
		}

		public bool IsBaro()
		{
			return m_logger.IsBaro();
		}

		public bool IsMicroOrCeraDiver()
		{
			return m_logger.IsMicroOrCeraDiver();
		}

		public bool Is12CTDDiver()
		{
			return m_logger.Is12CTDDiver();
		}

		public bool Is17CTDDiver()
		{
			return m_logger.Is17CTD();
		}

		public bool Is19TDDiver()
		{
			return m_logger.Is19TD();
		}

		
		public bool Is21TDDiver()
		{
			return m_logger.Is21TD();
		}

		/// <summary>
		/// Takes characters 1 to 4 of the firmware version, removes dots and parses the rest. For
		/// example, "v1.07" gives "1.07", then 107, which is above 106 and true for a mini logger,
		/// while "v1.06" gives 106 and false. A value that does not parse gives 0 and false.
		/// </summary>
		public bool Is19WithTypeID14()
		{
			//Check for 4 digits after the first character in the string 
			string substringVersion = m_logger.FirmwareVersion.Substring(1, 4);
			//Check for the value 1.067
			string[] numericSeparators_c_str_u_arr = { "." };
			foreach (string separator in numericSeparators_c_str_u_arr)
			{
				substringVersion = substringVersion.Replace(separator, string.Empty);
			}

			double fwNumber = 0;
			double.TryParse(substringVersion, out fwNumber);
			return (fwNumber > 106 && m_logger.IsMiniDiver());
		}

		public bool Is20DxtBaro()
		{
			return m_logger.Is20DxtBaro();
		}
		public bool IsCTDDiver()
		{
			return m_logger.IsCTDDiver();
		}

		private bool IsMiniDiver()
		{
			return m_logger.IsMiniDiver();
		}

		public bool IsFlowManOrRainMan()
		{
			return m_logger.IsFlowManOrRainMan();
		}

		/// <summary>
		/// Writes the Diver-HUB UID into the logger's instrument number.
		/// </summary>
		public void WriteDiverHubUid(string uid)
		{
			try
			{
				m_logger.Connect();
				m_logger.WriteDiverHubUid(uid);
			}
			finally
			{
				m_logger.Disconnect();
			}
		}

		/// <summary>
		/// Writes the project's UTC offset into the logger's UTC field, for firmware that does
		/// not keep it when only the clock is set.
		/// </summary>
		public void SetClockOffset()
		{
			try
			{
				m_logger.Connect();
				m_logger.WriteUtcTimeZone(ProjectController.Instance.GetUtcOffsetFromProjectTime());
			}
			finally
			{
				m_logger.Disconnect();
			}
		}

		/// <summary>
		/// The USB reading unit on the reading unit's port, or null.
		/// </summary>
		public UsbReadingUnit UsbReadingUnit
		{
			get { return MachineInformation.GetInstance().GetUsbReadingUnit; }
		}

		public bool Is22DxtBaro()
		{
			// The DXT Baro with type ID 22, like the 18 a DXT Baro that cannot be programmed.
			return m_logger.TypeID == 22;
		}

		public bool Is24CTDDiver()
		{
			return m_logger.TypeID == (int)DiverOffice.BL.TypeID.Type24_CTD;
		}

		/// <summary>
		/// The loggers whose implementation switches between primary and backup memory
		/// (SetDataDownloadMethod of the 19 and 21).
		/// </summary>
		public bool BackupMemoryAvailable()
		{
			return Is19TDDiver() || Is21TDDiver();
		}

		public int GetLoggerNumberOfChannels()
		{
			return m_logger.NumberOfChannels;
		}

		public bool IsFirstParameterPressure()
		{
			// Asks the static Logger type table for parameter 0 of this TypeID; no device access.
			return Logger.GetParameterType(m_logger.TypeID, 0) == ParameterType.DiverPressure;
		}

		public bool HasAltitude()
		{
			return Logger.HasAltitude(m_logger.TypeID);
		}
		#endregion

		#region Functions
		public string SampleRate
		{
			get
			{
				return (m_logger.SampleRate);
			}
		}

		#region bool IsLoggerStopped
		public bool IsLoggerStopped()
		{
			// Uses the cached status, so it reflects the last read and not the live device.
			if(GetLoggerStatus() == LoggerStatus.Stopped)
				return true;
			return false;
		}
		#endregion

		#region GetSerialNumber
		public string GetSerialNumber()
		{
			try
			{
				// Reads the serial number on a fresh connection and disconnects again in finally.
				m_logger.Connect();
				string serialNumber = m_logger.GetSerialNumber();
				m_logger.Disconnect();
				return serialNumber;
			}
			finally
			{
				m_logger.Disconnect();
			}
		}
		#endregion

		#region GetLoggerName
		public LoggerUnchangeableInformation GetLoggerInformation(int loggerID)
		{
			return m_loggerCollection.GetLogger(loggerID);
		}
		#endregion

		#region HasSmartFutureStart
		/**
			 * Rule 2: With Event and when pumping test, smart Future sampling is not working.
			 * Rule 4: When SR is less than 15 mins, Futuresampling is not supported.
			 */ 
		public bool HasSmartFutureStart()
		{
			// Event-based and pumping-test methods never have it. Rates in half seconds or seconds
			// never have it. A rate in minutes needs at least 15, for example 10 → false and 15 →
			// true. Hours or any other unit → true.
			if (SamplingMethodCollection.IsEventBase(m_logger.SampleMethod) || SamplingMethodCollection.IsPumpingTest(m_logger.SampleMethod))
				return false;
			LoggerSampleRateUnit enumLoggerSampleRateUnit = LoggerSampleRateUnit.Hour;

			string sSampleRatevalue = "";
			SamplingMethod.GetUnitAndValueFromSampleRate(m_logger.SampleRate, ref enumLoggerSampleRateUnit, ref sSampleRatevalue);
		
			switch (enumLoggerSampleRateUnit)
			{
				case LoggerSampleRateUnit.HalfSecond:
					return false;
				case LoggerSampleRateUnit.Second:
					return false;
				case LoggerSampleRateUnit.Minute:
					if (Convert.ToInt32(sSampleRatevalue, 10) < MINIMUMSAMPLERATE4SMARTFUTURESTART)
						return false;
					break;
			}
			return true;
		}
		#endregion

		#region CalculateStopTime
		public DateTime calculateStopDateTime(DateTime start)
		{
			// The stop time follows from the start, the cached rate and the capacity, and from
			// whether the method is averaging.
			return Utility.CalculateStopTime(start, m_logger.SampleRate, m_logger.Capacity,
				SamplingMethodController.GetInstance().IsAveragingSampleMethod(this.m_logger.SampleMethod));
		}
		#endregion
		public string GetValidRangeUnitForActualData(string strUnit, ParameterType parameterType)
		{
			// An invalid unit is replaced by the logger's range unit, but only when that unit is
			// valid itself. For example, an empty pressure unit becomes the logger's pressure
			// range unit, and a valid unit is returned unchanged.
			if(parameterType == ParameterType.DiverPressure && !Pressure.IsValidUnit(strUnit) && Pressure.IsValidUnit(m_logger.PressureRangeUnit))
			{
				strUnit = m_logger.PressureRangeUnit;
			}
			if(parameterType == ParameterType.Conductivity && !Conductivity.IsValidUnit(strUnit) && Conductivity.IsValidUnit(m_logger.ConductivityRangeUnit))
			{
				strUnit = m_logger.ConductivityRangeUnit;
			}
			return strUnit;
		}
		#endregion

		#region Is Logger 2 Bytes

		public bool DoesLoggerSupport2BytesLocationName()
		{
			return m_logger.LoggerSupports2BytesCharacter();
		}
		#endregion

		#region GetDataSeriesSampleMethodAndRate
		public void GetDataSeriesSampleMethodAndRate(out string strSampleMethod, out string strSampleRate)
		{	
			// Returns the data-series values cached on the Logger without contacting the device.
			strSampleRate = m_logger.SampleRateDataSeries;
			strSampleMethod= m_logger.SampleMethodDataSeries;
			
		}
		#endregion

		#region GetLoggerCapacity
		public int GetLoggerCapacity()
		{
			return m_logger.Capacity;
		}
		#endregion

		#region Dxt diver commands

		public bool DxtSwtichOffRadio()
		{
			// Switches to the Baro DXT type, connects and switches the radio off. A
			// CommunicationException is ignored, so the call returns true even when the device did
			// not answer.
			this.DxtDiverType = DxtController.DiverType.Baro;
			m_logger.Connect();
			CommunicateToDiver = true;
			try
			{
				
				m_logger.DxtSwitchOffRadio();
			}
			catch(CommunicationException)
			{
				//geen probleem, 
			}
			m_logger.Disconnect();
			return true;
		}


		#endregion
	}
	#endregion
}
