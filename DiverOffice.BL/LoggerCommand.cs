using System;
using System.Globalization;
using System.Text;

namespace DiverOffice.BL
{
    /// <summary>
    /// Builds the frames of the Diver serial protocol, laid out as 004's DiverFrame does:
    /// SOH, the command, STX, the data field, ETX, then one checksum byte, the low byte of the sum
    /// of every byte before it. A command is a letter followed by the size of its data field in
    /// hex ("M40" carries 64 bytes, "D11" 17, "E" none); "00" stands for 256 bytes (M00, m00) and
    /// the calibration cells "%rc" carry 5 characters. The reply repeats the command and carries
    /// the full data field, so its length and where its data sits follow from the command alone.
    /// ConstructedCommand holds one char per byte, as SerialConnection sends it.
    /// </summary>
    public class LoggerCommand
    {
        private const byte SOH = 0x01;
        private const byte STX = 0x02;
        private const byte ETX = 0x03;

        /// <summary>
        /// Marks the end of the logged data in the logger's memory and in a DAT file; measured
        /// values are stored in base 250, so 250 to 255 are free for markers.
        /// </summary>
        public const byte DataEndByte = 0xFD;

        /// <summary>
        /// Sent alone before a command to a sleeping logger on the reading unit; the null byte's
        /// long low level wakes the logger's port and is no part of a frame.
        /// </summary>
        public const string WakeupCommand = "\0";

        /// <summary>
        /// Milliseconds the logger needs after the wake-up byte.
        /// </summary>
        public const int WaitTimeAfterWakeup = 100;

        /// <summary>
        /// The logger's reply to a command it refuses: the frame of command "F" without data.
        /// </summary>
        public static readonly byte[] ErrorResponse = Array.ConvertAll(Frame("F", "").ToCharArray(), c => (byte)c);

        private string m_constructedCommand = string.Empty;
        private int m_expectedDataLength;
        private int m_pureDataOffset;
        private int m_pureDataLength;

        /// <summary>
        /// The frame to send, one char per byte.
        /// </summary>
        public string ConstructedCommand
        {
            get { return m_constructedCommand; }
        }

        /// <summary>
        /// Length of the whole reply frame: SOH, command, STX, data field, ETX and checksum.
        /// </summary>
        public int ExpectedDataLength
        {
            get { return m_expectedDataLength; }
        }

        /// <summary>
        /// Index of the data field in the reply, just after STX.
        /// </summary>
        public int PureDataOffset
        {
            get { return m_pureDataOffset; }
        }

        /// <summary>
        /// Length of the data field in the reply.
        /// </summary>
        public int PureDataLength
        {
            get { return m_pureDataLength; }
        }

        /// <summary>
        /// A command without data, which reads the value the command names.
        /// </summary>
        public void Construct(string strCommand)
        {
            Construct(strCommand, string.Empty, null);
        }

        /// <summary>
        /// A command with a data field: a value to write, or the address to read (e.g. "M40", "3DA00").
        /// </summary>
        public void Construct(string strCommand, string strParameter)
        {
            Construct(strCommand, strParameter, null);
        }

        /// <summary>
        /// A memory write: the address (ending in ':') followed by the bytes to write.
        /// </summary>
        public void Construct(string strCommand, string strParameter, byte[] byteData)
        {
            StringBuilder data = new StringBuilder(strParameter);
            if (byteData != null)
            {
                foreach (byte b in byteData)
                    data.Append((char)b);
            }
            m_constructedCommand = Frame(strCommand, data.ToString());
            m_pureDataLength = GetPureDataLength(strCommand);
            m_pureDataOffset = strCommand.Length + 2;
            m_expectedDataLength = m_pureDataOffset + m_pureDataLength + 2;
        }

        /// <summary>
        /// Size of the data field that the command carries in its reply.
        /// </summary>
        public static int GetPureDataLength(string strCommand)
        {
            if (strCommand.StartsWith("%"))
                return 5;   // calibration cell: row and column follow the '%', the cell has 5 characters
            if (strCommand.Length < 2)
                return 0;
            string size = strCommand.Substring(1);
            int length;
            if (!int.TryParse(size, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out length))
                return 0;
            if (length == 0 && size.Length == 2)
                return 256;
            return length;
        }

        /// <summary>
        /// Checksum over the first nLength bytes.
        /// </summary>
        public static UInt16 CalculateBCC(byte[] bytes, int nLength)
        {
            uint sum = 0;
            for (int i = 0; i < nLength; i++)
                sum += bytes[i];
            return (UInt16)(sum & 0xFF);
        }

        /// <summary>
        /// A received checksum byte in the form CalculateBCC returns.
        /// </summary>
        public static UInt16 CalculateBCC(UInt16 receivedBCC)
        {
            return (UInt16)(receivedBCC & 0xFF);
        }

        /// <summary>
        /// Checksum of a reply whose data field is longer than its command says: summed up to the
        /// last ETX before the final byte, so the excess data counts too. nLength returns the
        /// index of that ETX (the checksum follows it), or the index of the final byte when
        /// there is none.
        /// </summary>
        public static UInt16 CalculateWorkAroundBCC(byte[] bytes, out int nLength)
        {
            nLength = bytes.Length - 1;
            for (int i = bytes.Length - 2; i > 0; i--)
            {
                if (bytes[i] == ETX)
                {
                    nLength = i;
                    return CalculateBCC(bytes, i + 1);
                }
            }
            return CalculateBCC(bytes, nLength);
        }

        private static string Frame(string strCommand, string strData)
        {
            string body = (char)SOH + strCommand + (char)STX + strData + (char)ETX;
            uint sum = 0;
            foreach (char c in body)
                sum += (byte)c;
            return body + (char)(byte)(sum & 0xFF);
        }
    }
}
