/*
 * Reads a diver's calibration history table from logger memory and turns it into drift values for
 * a DataTable. ReadHistoryData picks the table's start address by diver type and reads fixed
 * 64-byte rows through LoggerController. ParseM40 decodes each row into a read-only
 * CalibrationHistoryRow, which is stored in the shared CalibrationHistoryRowCollection.
 * GetCalibrationHistory calls ReadHistoryData and averages each row's R2 to R5 readings against
 * those of row 1. The controller is a lazily created single instance, so its collection is reused
 * and is cleared at the start of every read.
 */
using System;
using System.Data;

namespace DiverOffice.BL
{
    /// <summary>
    /// Holds one decoded history row; its values are set only by the constructor and are exposed
    /// read-only.
    /// </summary>
    class CalibrationHistoryRow
    {
        int r0;
        int r1;
        int r2;
        int r3;
        int r4;
        int r5;
        DateTime calibrationTime;
        int sequenceNumber;

        public int SequenceNumber
        {
            get { return this.sequenceNumber; }
        }

        public DateTime CalibrationTime
        {
            get { return this.calibrationTime; }
        }

        public int R0
        {
            get { return r0; }
        }
        
        public int R1
        {
            get { return r1; }
        }

        public int R2
        {
            get { return r2; }
        }
      
        public int R3
        {
            get { return r3; }
        }

        public int R4
        {
            get { return r4; }
        }
        
        public int R5
        {
            get { return r5; }
        }   
        
        public CalibrationHistoryRow(DateTime dtCalibrationTime, int nSequenceNumber, int nR0, int nR1, int nR2, int nR3, int nR4, int nR5)
        {
            this.calibrationTime = dtCalibrationTime;
            this.sequenceNumber = nSequenceNumber;

            this.r0 = nR0;
            this.r1 = nR1;
            this.r2 = nR2;
            this.r3 = nR3;
            this.r4 = nR4;
            this.r5 = nR5;
        }
    }

    /// <summary>
    /// Keeps rows indexed from zero in the order ReadHistoryData adds them, so index 0 is the first
    /// row of the table on the device.
    /// </summary>
    class CalibrationHistoryRowCollection
    {
        System.Collections.ArrayList calibrationHistoryRows;

        public CalibrationHistoryRowCollection()
        {
            this.calibrationHistoryRows = new System.Collections.ArrayList();
        }

        public void Reset()
        {
            this.calibrationHistoryRows.Clear();
        }

        public int Count
        {
            get { return this.calibrationHistoryRows.Count; }
        }

        /// <summary>
        /// Returns null instead of throwing when the index is negative or not below Count.
        /// </summary>
        public CalibrationHistoryRow GetRowByID(int nRowID)
        {
            if (nRowID < this.Count && nRowID >= 0)
            {
                return (CalibrationHistoryRow)this.calibrationHistoryRows[nRowID];
            }
            return null;
        }

        public void AddRow(CalibrationHistoryRow calibrationRow)
        {
            this.calibrationHistoryRows.Add(calibrationRow);
        }
    }

    public class CalibrationHistoryController
    {
        /// <summary>
        /// The single shared instance, created on the first GetInstance call; the protected
        /// constructor stops outside code other than subclasses from making more.
        /// </summary>
        static CalibrationHistoryController calibrationHistoryController;
        CalibrationHistoryRowCollection calibrationHistoryRowCollection;
        /// <summary>
        /// Upper bound on rows scanned, so at most 16 rows of 64 bytes are read from the start
        /// address.
        /// </summary>
        int NUMBEROFROWSINCALIBRATIONHISTORYTABLE = 16;

        protected CalibrationHistoryController()
        {
            this.calibrationHistoryRowCollection = new CalibrationHistoryRowCollection();
        }

        public static CalibrationHistoryController GetInstance()
        {
            if (CalibrationHistoryController.calibrationHistoryController == null)
            {
                CalibrationHistoryController.calibrationHistoryController = new CalibrationHistoryController();
            }
            return CalibrationHistoryController.calibrationHistoryController;
        }

        /// <summary>
        /// Fills the caller's table, which must already have Value and DateAndTime columns, with
        /// one row per history entry from index 1 on, and returns false only when ReadHistoryData
        /// does. An empty history adds nothing and returns true, because the loop never runs and
        /// the null firstRow is never read.
        /// </summary>
        public bool GetCalibrationHistory(DataTable dtHistoryTable)
        {
            try
            {           
                CalibrationHistoryRow firstRow;
                CalibrationHistoryRow row;
                if (!this.ReadHistoryData())
                {
                    return false;
                }
                // Row 1 is the reference, and row 0 is never written to the table.
                firstRow = this.calibrationHistoryRowCollection.GetRowByID(1);
                for (int n = 1; n < this.calibrationHistoryRowCollection.Count; n++)
                {
                    DataRow newRow = dtHistoryTable.NewRow();
                    row = this.calibrationHistoryRowCollection.GetRowByID(n);
                    // Takes the mean of four ratios against row 1, in double arithmetic. If R2 is
                    // 1100 against a reference of 1000 and R3 to R5 equal their references, the
                    // value is (1.1 + 1 + 1 + 1) / 4 = 1.025. Row 1 itself always gives 1. A zero
                    // reference reading yields infinity or NaN rather than an exception.
                    newRow["Value"] = (((double)row.R2 / (double)firstRow.R2) + ((double)row.R3 / (double)firstRow.R3) + ((double)row.R4 / (double)firstRow.R4) + ((double)row.R5 / (double)firstRow.R5)) / 4; 
                    newRow["DateAndTime"] = this.calibrationHistoryRowCollection.GetRowByID(n).CalibrationTime;     
                    dtHistoryTable.Rows.Add(newRow);
                }                
                return true;                                
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns false when the logger is neither a 12 nor a 17 CTD diver, or when the first row
        /// can't be read. Otherwise it returns true, with the collection holding the rows found.
        /// </summary>
        bool ReadHistoryData()
        {
            try
            {
                LoggerController loggerController = LoggerController.GetInstance();
                // This is the table start for a 12 CTD diver. Each row is 0x40 = 64 bytes, so row
                // n is at nAddress + n * 64.
                int nAddress = 0x1B900;
                int nLenghtOfRow = 0x40;
                byte[] m40Data;
                int sequenceNumber;
                
                loggerController.GetTypeIDLoggerUnchangableInfoAndInitialLoggerConnection();
                if (!loggerController.Is12CTDDiver() && !loggerController.Is17CTDDiver())
                {
                    return false;
                }
                if (loggerController.Is17CTDDiver())
                {
                    // 17 CTD divers keep the table at a different address.
                    nAddress = 0x75000;
                }
                // Clears rows from any earlier read, since the single instance keeps its
                // collection between calls.
                this.calibrationHistoryRowCollection.Reset();

                if (!loggerController.ReadRowInCalibrationHistoryTable(out m40Data, nAddress + 0 * nLenghtOfRow))
                {
                    return false;
                }
                //first row is free - no data is available
                sequenceNumber = this.GetSequenceNumber(m40Data);
                // 0xFFFF means both bytes are 0xFF. Returning true here leaves the collection
                // empty, which GetCalibrationHistory treats as no history.
                if (sequenceNumber == 0xFFFF)
                {
                    return true;
                }
                //otherwise read the first three rows
                this.calibrationHistoryRowCollection.AddRow(this.ParseM40(m40Data));
                // Rows 1 and 2 are added without checking their sequence numbers or read results,
                // so the collection has at least three rows once row 0 is in use.
                loggerController.ReadRowInCalibrationHistoryTable(out m40Data, nAddress + 1 * nLenghtOfRow);
                this.calibrationHistoryRowCollection.AddRow(this.ParseM40(m40Data));
                loggerController.ReadRowInCalibrationHistoryTable(out m40Data, nAddress + 2 * nLenghtOfRow);
                this.calibrationHistoryRowCollection.AddRow(this.ParseM40(m40Data));

                // check for free memory space
                for (int nRowID = 3; nRowID < NUMBEROFROWSINCALIBRATIONHISTORYTABLE; nRowID++)
                {
                    // Scans rows 3 to 15 and stops at the first unused one, so entries after a gap
                    // are not read.
                    loggerController.ReadRowInCalibrationHistoryTable(out m40Data, nAddress + nRowID * nLenghtOfRow);
                    sequenceNumber = this.GetSequenceNumber(m40Data);

                    if (sequenceNumber == 0xFFFF)
                    {
                        break;
                    }
                    this.calibrationHistoryRowCollection.AddRow(ParseM40(m40Data)); 
                }
                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Decodes a 64-byte row. Bytes 5 to 21 are a 17-character date string. Then come seven
        /// 16-bit little-endian values: byte 22 holds the sequence number, and bytes 24, 26, 28,
        /// 30, 32 and 34 hold R0 to R5.
        /// </summary>
        CalibrationHistoryRow ParseM40(byte[] m40)
        {
            try
            {
                int nSequenceNumber;
                int nR0;
                int nR1;
                int nR2;
                int nR3;
                int nR4;
                int nR5;
                int rnIndex = 5;
                string sDate = "";
                // Each byte becomes one character, and the whole string goes to
                // Utility.GetDateTimeFromStringReverse for parsing.
                for (int n = 0; n < 17; n++)
                {
                    sDate += Convert.ToChar(m40[rnIndex + n]).ToString();
                }
                DateTime dtDate = Utility.GetDateTimeFromStringReverse(sDate);
                rnIndex += 17;
                // The low byte comes first: bytes 0x34 then 0x12 give 0x12 * 256 + 0x34 = 4660.
                nSequenceNumber = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR0 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR1 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR2 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR3 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR4 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;
                nR5 = m40[rnIndex + 1] * 256 + m40[rnIndex];
                rnIndex += 2;

                return new CalibrationHistoryRow(dtDate, nSequenceNumber, nR0, nR1, nR2, nR3, nR4, nR5);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the same bytes 22 and 23 that ParseM40 decodes as the sequence number, so a row
        /// can be checked for use without parsing all of it.
        /// </summary>
        int GetSequenceNumber(byte[] m40)
        {
            return m40[22 + 1] * 256 + m40[22];
        }
    }
}
