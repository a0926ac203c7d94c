/*
 * Packs logger measurements into a byte array and reads them back, copying every multi-byte value
 * in the machine's native byte order. A flagged blob holds a 12-byte header (four 0xFF bytes, the
 * record-section length, the comment-section length), then 36-byte records, then 524-byte comment
 * blocks. An unflagged array is read as bare 20-byte records from offset 0. Writers call AddRecord
 * repeatedly and then ShrinkBlob once, which trims, fills in the header lengths and appends the
 * comment blocks after the records. Readers build from bytes and call ReadRecord and
 * ReadCommentsOfRecord, each advancing a cursor that Reset rewinds.
 */
using System;
using System.Windows.Forms;
using System.Text;

namespace DiverOffice.BL
{
    public class Blob
    {
        #region headers of blob
        /// <summary>
        /// Record section being written or read. After ShrinkBlob, and for a flagged blob built
        /// from bytes, it also carries the comment section after the records.
        /// </summary>
        private byte[] buffer;
        /// <summary>
        /// Comment blocks are kept apart from the records while writing, so the records stay
        /// contiguous; ShrinkBlob appends them. For a flagged byte source, CheckBlob fills this
        /// with a copy of the comment section.
        /// </summary>
        private byte[] bufferOfComments;         
        /// <summary>
        /// Next byte to read or write in buffer. Every read and put call advances it by the bytes
        /// it handled, so calls must follow the record layout in order.
        /// </summary>
        private int pointer;                     // 4 bytes (not long) for storing blob pointer
        /// <summary>
        /// Next byte in bufferOfComments, moved only by comment reads and writes; Reset rewinds it
        /// only for a flagged blob.
        /// </summary>
        private int pointerOfComments;
        /// <summary>
        /// 20 = 4-byte parameter id + 8-byte value + 8-byte time ticks.
        /// </summary>
        private const int numberOfBytesPerRecord = 20;      // the length of data element of meta-records
        /// <summary>
        /// 36 = the 20 base bytes + 8-byte corrected value + 5-byte serial + 3 one-byte flags.
        /// </summary>
        private const int numberOfBytesPerExtendRecord = 36;
        /// <summary>
        /// Bytes added per growth of either buffer. One step is far larger than a 36-byte record or
        /// a 524-byte comment block, so a single growth always makes room.
        /// </summary>
        private const int stepOfIncreasing = 100000;
        /// <summary>
        /// True when the blob carries the 12-byte header. It selects the extended read path and the
        /// header-based counts.
        /// </summary>
        private bool m_QAQCblob;
        /// <summary>
        /// 524 = 4-byte parameter id + 8-byte ticks + 256 bytes of comments + 256 bytes of approval
        /// comments.
        /// </summary>
        private const int numberOfBytesPerComments = 524;
        /// <summary>
        /// Length in bytes of the record section, without the header. Header bytes 4 to 7 hold the
        /// same value once it is written.
        /// </summary>
        private int  m_lengthOfExtendRecord;
        /// <summary>
        /// Length in bytes of the comment section, mirrored in header bytes 8 to 11.
        /// </summary>
        private int m_lengthOfComments;
        /// <summary>
        /// Record size used by Count: 36 by default, switched to 20 when CheckBlob finds an
        /// unflagged buffer.
        /// </summary>
        private int currentNumberOfBytesPerRecord = numberOfBytesPerExtendRecord; //20, 36
        /// <summary>
        /// A flagged blob starts with four 0xFF bytes, which read back as this uint.
        /// </summary>
        private uint QAQCFlag = 0xFFFFFFFF;
        private int lenOfFlag = 4;
        #endregion

        // constructor 1
        public Blob(int nSize)
        {            
            nSize = nSize + 4 + 4 + 4;       // add 4 bytes for QAQC flag, 4 bytes for blob length, 4 bytes for commments length
            buffer = new byte[nSize];
            // Starts empty; the first comment block written grows it by stepOfIncreasing.
            bufferOfComments = new byte[0];
            pointer = 0;
            // The header is written byte by byte and leaves pointer at 12, where the first record
            // goes. Both lengths stay 0 until ShrinkBlob calls CheckLength.
            for (int i = 0; i < lenOfFlag; i++)
            {
                buffer[i] = 255;            // 255(byte symbol) = QAQC logger blob, 0 = not QAQC logger data
                pointer++;
            }
            for (int i = lenOfFlag; i < lenOfFlag + 4; i++)
            {
                buffer[i] = 0;            // default length of length, it needs to be filled in when write to logger at Shrink() func
                pointer++;
            }
            for (int i = lenOfFlag + 4; i < lenOfFlag + 4 + 4; i++)
            {
                buffer[i] = 0;            // default length of comments length, it needs to be filled in when write to logger at Shrink() func
                pointer++;
            }
            m_QAQCblob = true;
        }

        // constructor 2
        public Blob(int nSize, int nSizeOfComments)
        {
            buffer = new byte[nSize + 4 + 4 + 4];       // add 4 bytes for QAQC fla, 4 bytes for blob length, 4 bytes for commments length
            pointer = 0;
            bufferOfComments = new byte[nSizeOfComments];
            unsafe
            {
                byte* tempBuffer;
                int temp;
                int temp2;
                for (int i = 0; i < lenOfFlag; i++)
                {
                    buffer[i] = 255;            // 255(byte symbol) = QAQC logger blob, 0 = not QAQC logger data
                    pointer++;
                }
                // The lengths are stored as given, so a blob later trimmed to exactly nSize record
                // bytes needs no header rewrite in CheckLength. Each int's bytes are copied in
                // native order, matching what BitConverter reads back in CheckBlob.
                m_lengthOfExtendRecord = nSize;
                temp = nSize;
                tempBuffer = (byte*)&temp;
                for (int i = lenOfFlag; i < lenOfFlag + 4; i++)       // the bytes after the QAQC flag hold the logs length
                {
                    buffer[i] = tempBuffer[i - lenOfFlag];
                    pointer++;
                }
                m_lengthOfComments = nSizeOfComments;
                temp2 = nSizeOfComments;
                tempBuffer = (byte*)&temp2;
                for (int i = lenOfFlag + 4; i < lenOfFlag + 4 + 4; i++)       
                {
                    buffer[i] = tempBuffer[i - lenOfFlag - 4];
                    pointer++;
                }
                bufferOfComments = new byte[nSizeOfComments];
            }
            m_QAQCblob = true;
        }

        // constructor 3
        public Blob(byte[] bytesBuffer)
        {
            // The array reference is kept, not copied, so writes through this blob change the
            // caller's array.
            buffer = bytesBuffer;
            // CheckBlob reads from pointer, still 0 here, and throws ArgumentException when a
            // flagged header's lengths don't fit the array. Reset then puts the cursor on the
            // first record.
            m_QAQCblob = CheckBlob();
            Reset();
        }

        #region properties of blob
        public static int NumberOfBytesPerRecord
        {
            get { return numberOfBytesPerRecord; }
        }

        public static int NumberOfBytesPerExtendRecord
        {
            get { return numberOfBytesPerExtendRecord; }
        }

        public static int NumberOfBytesPerComments
        {
            get { return numberOfBytesPerComments; }
        }

        public int CurrentPointer
        {
            get { return pointer; }
        }

        public int Length
        {
            get { return buffer.Length; }
        }

        // return the number of records and not bytes inside the blob
        public int Count
        {
            get
            {
                if (m_QAQCblob)
                {
                    
                    // Example: a 360-byte record section gives 10 records, and an unflagged
                    // 200-byte array gives 200 / 20 = 10. A blob from the first constructor
                    // reports 0 until ShrinkBlob sets the length.
                    return m_lengthOfExtendRecord / currentNumberOfBytesPerRecord;
                }
                return buffer.Length / currentNumberOfBytesPerRecord;
            }
        }

        // return the number of comments in bytes
        public int CountOfComments
        {
            get
            {
                if (m_QAQCblob)
                {

                    // Counts 524-byte blocks, so 1048 bytes give 2. Unflagged blobs have no
                    // comment section and report 0.
                    return m_lengthOfComments / numberOfBytesPerComments;
                }
                return 0;
            }
        }

        /// <summary>
        /// Before ShrinkBlob, this is the grown, untrimmed record array without the comment blocks.
        /// </summary>
        public byte[] BlobBuffer
        {
            get { return buffer; }
        }

        public int CurrentNumberOfBytesPerRecord
        {
            get { return currentNumberOfBytesPerRecord; }
        }

        #endregion
               
        public void ShrinkBlob()
        {                     
            // Drops the unused tail left by growth. Example: three records written from offset 12
            // leave pointer at 120, so buffer becomes 120 bytes and CheckLength records 108.
            if (pointer < buffer.Length)
            {
                byte[] tempBuffer = new byte[pointer + 1 - 1];
                System.Array.Copy(buffer, 0, tempBuffer, 0, pointer + 1 - 1);
                buffer = tempBuffer;
            }

            // Needs bufferOfComments to be set, which the size constructors and a flagged byte
            // source do.
            if (pointerOfComments < bufferOfComments.Length)
            {
                byte[] tempBufferOfComments = new byte[pointerOfComments];
                System.Array.Copy(bufferOfComments, 0, tempBufferOfComments, 0, pointerOfComments + 1 - 1);
                bufferOfComments = tempBufferOfComments;
            }
            
            CheckLength();                                          // check and fill in length information in the first 2 blocks                                        
            // CheckLength must run before this merge, because it takes the record length from
            // buffer.Length, which would include the comments afterwards. Continuing the example,
            // one comment block gives 120 + 524 = 644 bytes, and pointer moves to 644.
            byte[] tempMerge = new byte[buffer.Length + bufferOfComments.Length];
             pointer = pointer + bufferOfComments.Length;
             buffer.CopyTo(tempMerge, 0);
             System.Array.Copy(bufferOfComments, 0, tempMerge, buffer.Length, bufferOfComments.Length);   // merge two buffers together
            buffer = tempMerge;           
        }

        /// <summary>
        /// Rewrites a header length only when it differs from the trimmed size. The record length
        /// leaves out the 12 header bytes, so a 120-byte buffer stores 108 in bytes 4 to 7.
        /// </summary>
        private void CheckLength()
        {
            if (buffer.Length != m_lengthOfExtendRecord + 4 + 4 + 4)
            {
                m_lengthOfExtendRecord = buffer.Length - 4 - 4 - 4;
                byte[] tempBuffer = BitConverter.GetBytes(m_lengthOfExtendRecord);
                for (int i = lenOfFlag; i < 4 + lenOfFlag; i++)       
                {
                    buffer[i] = tempBuffer[i - lenOfFlag];
                }
            }
            if (bufferOfComments.Length != m_lengthOfComments)
            {
                m_lengthOfComments = bufferOfComments.Length;
                byte[] tempBuffer = BitConverter.GetBytes(m_lengthOfComments);
                for (int i = lenOfFlag + 4; i < lenOfFlag + 4 + 4; i++)
                {
                    buffer[i] = tempBuffer[i - lenOfFlag - 4];
                }
            }
        }

        #region safe/unsafe read/write blob

        #region unsafe read/write meta records
        /// <summary>
        /// Reads one 20-byte base record at pointer (4-byte id, 8-byte double value, 8-byte tick
        /// count) in the layout the 20-byte writer uses. Reading past the array end throws
        /// IndexOutOfRangeException.
        /// </summary>
        private unsafe void UnsafeReadRecordFromBlob(out int nParameterID, out double nRecordValue, out long lRecordTime)
        {
            byte* tempBuffer;
            int temp;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)
            { tempBuffer[i] = buffer[pointer++]; }
            double temp2;
            tempBuffer = (byte*)&temp2;
            for (int i = 0; i < 8; i++)
            { tempBuffer[i] = buffer[pointer++]; }
            long temp3;
            tempBuffer = (byte*)&temp3;
            for (int i = 0; i < 8; i++)
            { tempBuffer[i] = buffer[pointer++]; }

            nParameterID = temp;
            nRecordValue = temp2;
            lRecordTime = temp3;
        }

        /// <summary>
        /// Reads the 20 base bytes, then, for a flagged blob only, the 16 extended bytes. An
        /// unflagged blob advances 20 bytes and returns defaults for the rest. Comments always come
        /// back empty here, because they live in the separate comment section read by
        /// ReadCommentsOfRecord.
        /// </summary>
        private unsafe void UnsafeReadRecordFromBlob(out int nParameterID, out double nRecordValue, out long lRecordTime,
            out double nOriginalValue, out string serialNumber, out bool isDeleted, out bool isResampled, out bool isQAQCd,out string comments, out string commentsForApprove)
        {           
            byte* tempBuffer;
            int temp;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)
            { tempBuffer[i] = buffer[pointer++]; }
            double temp2;
            tempBuffer = (byte*)&temp2;
            for (int i = 0; i < 8; i++)
            { tempBuffer[i] = buffer[pointer++]; }
            long temp3;
            tempBuffer = (byte*)&temp3;
            for (int i = 0; i < 8; i++)
            { tempBuffer[i] = buffer[pointer++]; }
            double temp4;
            
            nParameterID = temp;
            nRecordValue = temp2;
            lRecordTime = temp3;
            nOriginalValue = 0;
            serialNumber = "";
            isDeleted = false;
            isQAQCd = false;
            isResampled = false;
            comments = "";
            commentsForApprove = "";

            if (m_QAQCblob)
            {
                tempBuffer = (byte*)&temp4;
                for (int i = 0; i < 8; i++)
                { tempBuffer[i] = buffer[pointer++]; }
                nOriginalValue = temp4;
                byte[] bytesSerialNumber = new byte[5];
                for (int i = 0; i < 5; i++)
                { bytesSerialNumber[i] = buffer[pointer++]; }
                // The fixed 5-byte serial is zero-padded when the serial is shorter, so the
                // padding is stripped.
                serialNumber = System.Text.Encoding.ASCII.GetString(bytesSerialNumber).Replace("\0", "");
                // Each flag occupies one byte; ToBoolean treats any nonzero byte as true.
                isDeleted = System.BitConverter.ToBoolean(buffer, pointer);
                pointer++;
                isResampled = System.BitConverter.ToBoolean(buffer, pointer);
                pointer++;
                isQAQCd = System.BitConverter.ToBoolean(buffer, pointer);
                pointer++;
            }
        }

        /// <summary>
        /// Reads the next 524-byte comment block from bufferOfComments. Blocks are written only for
        /// records that had comment text, so block n need not belong to record n; the id and tick
        /// count it returns identify the record.
        /// </summary>
        private unsafe void UnsafeReadCommentsOfRecordFromBlob(out int nParameterID, out long lRecordTime, 
            out string comments, out string commentsForApprove)
        {
            byte* tempBuffer;
            int temp;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)
            { tempBuffer[i] = bufferOfComments[pointerOfComments++]; }
            long temp3;
            tempBuffer = (byte*)&temp3;
            for (int i = 0; i < 8; i++)
            { tempBuffer[i] = bufferOfComments[pointerOfComments++]; }
            
            nParameterID = temp;                                                                                    
            lRecordTime = temp3;
            comments = "";
            commentsForApprove = "";

            if (m_QAQCblob)
            {
                byte[] bytesComments = new byte[256];
                for (int i = 0; i < 256; i++)
                { bytesComments[i] = bufferOfComments[pointerOfComments++]; }
                // Both texts are fixed 256-byte UTF-8 fields, zero-padded on write, so the padding
                // is removed.
                comments = System.Text.Encoding.UTF8.GetString(bytesComments).Replace("\0", "");
                byte[] bytesCommentsForApprove = new byte[256];
                for (int i = 0; i < 256; i++)
                { bytesCommentsForApprove[i] = bufferOfComments[pointerOfComments++]; }
                commentsForApprove = System.Text.Encoding.UTF8.GetString(bytesCommentsForApprove).Replace("\0", "");
            }
        }

        // put record into blob buffer, pointer increases 20 bytes each time.
        private unsafe void UnsafePutRecordIntoBlob(int nParameterID, double nRecordValue, DateTime dtRecordTime)
        {
            // Writes the same 20-byte layout the three-output reader expects. It does not grow
            // buffer, so room must already exist.
            byte* tempBuffer;
            int temp = nParameterID;          // ParameterID
            double temp2 = nRecordValue;
            long temp3 = dtRecordTime.Ticks;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            tempBuffer = (byte*)&temp2;
            for (int i = 0; i < 8; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            tempBuffer = (byte*)&temp3;
            for (int i = 0; i < 8; i++)
            { buffer[pointer++] = tempBuffer[i]; }
        }

        // put record into blob buffer, pointer increases 36 bytes each time.
        private unsafe void UnsafePutRecordIntoBlob(int nParameterID, double nRecordValue, DateTime dtRecordTime,
            double nCorrectionRecord, string serialNumber, bool isDeleted, bool isResampled, bool isQAQCd, string comments, string commentsForApprove)
        {
            // Writes the 36-byte extended record at pointer, into room AddRecord has already made.
            // The comment block, when present, goes to bufferOfComments, not to buffer.
            byte* tempBuffer;
            int temp = nParameterID;          // ParameterID
            double temp2 = nRecordValue;
            long temp3 = dtRecordTime.Ticks;
            double temp4 = nCorrectionRecord;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            tempBuffer = (byte*)&temp2;
            for (int i = 0; i < 8; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            tempBuffer = (byte*)&temp3;
            for (int i = 0; i < 8; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            tempBuffer = (byte*)&temp4;
            for (int i = 0; i < 8; i++)
            { buffer[pointer++] = tempBuffer[i]; }
            // The serial is cut to its first 5 ASCII bytes or zero-padded to 5; for example,
            // "AB12" is stored as four bytes plus one zero.
            byte[] bytesSerialNumber= new byte[5];
            byte[] bytesSerialNumber2 = System.Text.Encoding.ASCII.GetBytes(serialNumber);
            int SerialNumberBytes = bytesSerialNumber2.Length < 5 ? bytesSerialNumber2.Length : 5;
            System.Array.Copy(bytesSerialNumber2, bytesSerialNumber, SerialNumberBytes);
            for (int i = 0; i < 5; i++)
            { buffer[pointer++] = bytesSerialNumber[i]; }
            // Convert.ToByte maps true to 1 and false to 0.
            byte temp5 = System.Convert.ToByte(isDeleted);
            buffer[pointer++] = temp5;
            byte temp6 = System.Convert.ToByte(isResampled);
            buffer[pointer++] = temp6;
            byte temp7 = System.Convert.ToByte(isQAQCd);
            buffer[pointer++] = temp7;
            // UTF8        
            if (comments.Trim().Length > 0 || commentsForApprove.Length > 0)        // comments are not empty, store records
            {
                // tempBuffer is pointed back at the parameter id so the block header repeats the
                // record's id and ticks. Only comments is trimmed in the condition, so approval
                // text made only of spaces still writes a block.
                tempBuffer = (byte*)&temp;
                // bufferOfComments grows by the fixed step when it cannot hold another 524-byte block.
                if (pointerOfComments + numberOfBytesPerComments > bufferOfComments.Length)
                {
                    IncreaseBlobSizeForComments();
                }
                for (int i = 0; i < 4; i++)
                { bufferOfComments[pointerOfComments++] = tempBuffer[i]; }
                tempBuffer = (byte*)&temp3;
                for (int i = 0; i < 8; i++)
                { bufferOfComments[pointerOfComments++] = tempBuffer[i]; }
                // Each text is UTF-8 encoded, cut to 256 bytes and zero-padded to exactly 256,
                // which keeps every block at 524 bytes.
                byte[] bytesComments = new byte[256];
                byte[] bytesComments2 = System.Text.Encoding.UTF8.GetBytes(comments);
                int commentBytes = bytesComments2.Length < 256 ? bytesComments2.Length : 256;
                System.Array.Copy(bytesComments2, bytesComments, commentBytes);
                for (int i = 0; i < 256; i++)
                { bufferOfComments[pointerOfComments++] = bytesComments[i]; }
                byte[] bytesCommentsForApprove = new byte[256];
                byte[] bytesCommentsForApprove2 = System.Text.Encoding.UTF8.GetBytes(commentsForApprove);
                int commentsForApproveBytes = bytesCommentsForApprove2.Length < 256 ? bytesCommentsForApprove2.Length : 256;
                System.Array.Copy(bytesCommentsForApprove2, bytesCommentsForApprove, commentsForApproveBytes);
                for (int i = 0; i < 256; i++)
                { bufferOfComments[pointerOfComments++] = bytesCommentsForApprove[i]; }
            }
                    
        }


        
        #endregion

        #region safe read/write meta records
        // put record into blob buffer, pointer increases 20 bytes each time.
        private void PutRecordIntoBlob(int nParameterID, double nRecordValue, DateTime dtRecordTime)
        {
            // Safe counterpart of the 20-byte writer. Buffer.BlockCopy copies each value's bytes
            // from a one-element array, and Marshal.SizeOf gives 4, 8 and 8, so the layout
            // matches. It does not grow buffer.
            int[] temp1 = new int[1];           // ParameterID
            int i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
            temp1[0] = nParameterID;
            System.Buffer.BlockCopy(temp1, 0, buffer, pointer, i);
            pointer = pointer + i;

            double[] temp2 = new double[1];
            i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(double));
            temp2[0] = nRecordValue;
            System.Buffer.BlockCopy(temp2, 0, buffer, pointer, i);
            pointer = pointer + i;

            long[] temp3 = new long[1];
            i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(long));
            temp3[0] = dtRecordTime.Ticks;
            System.Buffer.BlockCopy(temp3, 0, buffer, pointer, i);
            pointer = pointer + i;
        }
        #endregion
        #endregion
        
        // increase size of buffer byte[] according to the step defined in header.
        private void IncreaseBlobSize()
        {
            // Copies the contents into an array 100000 bytes longer; ShrinkBlob later cuts the
            // unused tail.
            byte[] tempBuffer = new byte[buffer.Length + stepOfIncreasing];
            buffer.CopyTo(tempBuffer, 0);
            buffer = tempBuffer;
        }

        private void IncreaseBlobSizeForComments()
        {
            // Same growth for the comment buffer, so the first comment block turns an empty buffer
            // into 100000 bytes.
            byte[] tempBuffer = new byte[bufferOfComments.Length + stepOfIncreasing];
            bufferOfComments.CopyTo(tempBuffer, 0);
            bufferOfComments = tempBuffer;
        }

        public void AddRecord(int nParameterID, double nRecordValue, DateTime dtRecordTime,
            double nCorrectionFactor, string serialNumber, bool isDeleted, bool isResampled, bool isQAQCd, string comments, string commentsForApprove)
        {
            // Always writes the 36-byte extended layout, whatever the blob's flag. One growth step
            // is enough because a record never exceeds 36 bytes.
            if (pointer + numberOfBytesPerExtendRecord > buffer.Length)
            {
                // check if pointer reachs the buffer size limit. If yes, increase the buffer by step.
                IncreaseBlobSize();
            }
            UnsafePutRecordIntoBlob(nParameterID, nRecordValue, dtRecordTime, nCorrectionFactor, serialNumber,
                isDeleted, isResampled, isQAQCd, comments, commentsForApprove);
        }

        #region Safe Read
        /// <summary>
        /// Safe counterpart of the three-output unsafe reader, using Buffer.BlockCopy with the same
        /// 4, 8 and 8 byte layout and the same pointer advance.
        /// </summary>
        private void ReadRecordFromBlob(out int nParameterID, out double nRecordValue, out long lRecordTime)
        {
            int i;

            int[] temp1 = new int[1];           // ParameterID
            i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(int));
            System.Buffer.BlockCopy(buffer, pointer, temp1, 0, i);
            pointer = pointer + i;
            nParameterID = temp1[0];

            double[] temp2 = new double[1];
            i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(double));
            System.Buffer.BlockCopy(buffer, pointer, temp2, 0, i);
            pointer = pointer + i;
            nRecordValue = temp2[0];

            long[] temp3 = new long[1];
            i = System.Runtime.InteropServices.Marshal.SizeOf(typeof(long));
            System.Buffer.BlockCopy(buffer, pointer, temp3, 0, i);
            pointer = pointer + i;
            lRecordTime = temp3[0];
        }
        #endregion

        #region meta record IO
        /// <summary>
        /// Each call consumes the next 20 bytes, so Count calls in a row walk an unflagged blob
        /// from its start to its end.
        /// </summary>
        public void ReadRecord(out int nParameterID, out double nRecordValue, out long lRecordTime)
        {
            UnsafeReadRecordFromBlob(out nParameterID, out nRecordValue, out lRecordTime);
        }

        /// <summary>
        /// For a flagged blob each call consumes 36 bytes, so Count calls after Reset walk the
        /// whole record section. Comments must be read separately.
        /// </summary>
        public void ReadRecord(out int nParameterID, out double nRecordValue, out long lRecordTime,
            out double nCorrectionFactor, out string serialNumber, out bool isDeleted, out bool isResampled, out bool isQAQCd, 
            out string comments, out string commentsForApprove)
        {
            UnsafeReadRecordFromBlob(out nParameterID, out nRecordValue, out lRecordTime,
                out nCorrectionFactor, out serialNumber, out isDeleted, out isResampled, out isQAQCd, out comments, out commentsForApprove);
        }
        /// <summary>
        /// Uses its own cursor, so comment blocks can be read before, after or between record
        /// reads.
        /// </summary>
        public void ReadCommentsOfRecord(out int nParameterID, out long lRecordTime, out string comments, out string commentsForApprove)
        {
            UnsafeReadCommentsOfRecordFromBlob(out nParameterID, out lRecordTime, out comments, out commentsForApprove);
        }
        #endregion

        /// <summary>
        /// Puts the cursor on the first record: offset 12 after a flagged header, 0 for an
        /// unflagged array.
        /// </summary>
        public void Reset()
        {
            if (m_QAQCblob)
            {
                pointer = lenOfFlag + 4 + 4;
                pointerOfComments = 0;
            }
            else
            {
                pointer = 0;
            }
        }

        /// <summary>
        /// Runs from the byte-array constructor with pointer at 0 and leaves pointer where the
        /// header read ends; Reset moves it afterwards. An array shorter than the header bytes read
        /// here throws IndexOutOfRangeException.
        /// </summary>
        private unsafe bool CheckBlob()
        {
            bool QAQCdata = true;
            byte* tempBuffer;
            uint temp;
            tempBuffer = (byte*)&temp;
            for (int i = 0; i < 4; i++)                     //4 bytes is the length of a floating number and a uint
            {
                tempBuffer[i] = buffer[pointer++];          // read the first item to determine whether this file is 
            }                                               //  contain QAQC tag

            QAQCdata = (temp == QAQCFlag);
            if (QAQCdata)
            {
                currentNumberOfBytesPerRecord = numberOfBytesPerExtendRecord;
                byte[] lengthBuffer = new byte[4];
                for (int i = 4; i < 8; i++)      //4 is flag, 4 is the length bytes
                {
                    lengthBuffer[i - lenOfFlag] = buffer[pointer++];
                }
                m_lengthOfExtendRecord = System.BitConverter.ToInt32(lengthBuffer, 0);
                byte[] lengthBuffer2 = new byte[4];
                for (int i = lenOfFlag + 4; i < lenOfFlag + 4 + 4; i++)     
                {
                    lengthBuffer2[i - lenOfFlag - 4] = buffer[pointer++];
                }
                m_lengthOfComments = System.BitConverter.ToInt32(lengthBuffer2, 0);
                // The sum is taken as a long so that two large lengths cannot wrap around an int
                // and slip past the check. Example: lengths 72 and 524 need an array of at least
                // 12 + 72 + 524 = 608 bytes, giving a Count of 2 and a CountOfComments of 1.
                if (m_lengthOfExtendRecord < 0 || m_lengthOfComments < 0 ||
                    (long)m_lengthOfExtendRecord + 4 + 4 + 4 + m_lengthOfComments > buffer.Length)
                {
                    throw new ArgumentException("Blob length fields do not match the size of the blob data.");
                }
                bufferOfComments = new byte[m_lengthOfComments];
                // The comment section starts right after the header and the record section, at
                // offset 84 in the example above.
                System.Array.Copy( buffer, m_lengthOfExtendRecord + 4 + 4 + 4, bufferOfComments,
                    0, m_lengthOfComments);
            }
            else
            {
                // Without the flag, the whole array is read as 20-byte records and
                // bufferOfComments stays unset.
                currentNumberOfBytesPerRecord = numberOfBytesPerRecord;
            }
            return QAQCdata;
        }

        public bool IsQAQCBlob { get { return m_QAQCblob; } }
    }
}
