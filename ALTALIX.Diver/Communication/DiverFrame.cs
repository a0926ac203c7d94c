using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using ALTALIX;
using ALTALIX.Diver;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.Communication
{
    /// <summary>
    /// The DiverFrame is the packet that is used during communication between Diver and the Diver Gate
    /// </summary>
    public class DiverFrame
    {
        #region Properties

        /// <summary>
        /// Command string "F", used for the error case.
        /// </summary>
        public const string ERROR_DIVERCOMMAND = "F";

        public const byte START_OF_HEADER = 0x01;
        
        public const byte START_OF_TEXT = 0x02;
        
        public const byte END_OF_TEXT = 0x03;
        
        #endregion
        
        #region Accessors
        
        public string DiverCommand { get; private set; }
        
        public byte[] DataField { get; private set; }

        #endregion

        #region Public
        
        /// <summary>
        /// The command is a letter followed by up to two hex digits that give the data-field size,
        /// e.g. "M40" allows up to 64 data bytes. A one-character command carries no size.
        /// </summary>
        public DiverFrame(string diverCommand, byte[] dataField = null)
        {
            if (string.IsNullOrEmpty(diverCommand))
                throw new ArgumentNullException("Diver Command");

            if(diverCommand.Length < 1 || diverCommand.Length > 3)
                throw new ArgumentException("The Diver Command should be between 1 & 3 in length e.g. M40");

            // check if the datafield size of the diver commend matches with the datafield size
            if (diverCommand.Length > 1)
            {
                int datafieldSize = 0;
                string hex = diverCommand.Substring(1);
                if (!int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out datafieldSize))
                    throw new ArgumentException(string.Format("Unable to cast hex value {0} to a datafield size", hex), "DiverCommand");

                // A shorter data field is accepted, but Serialize writes it unpadded, so the
                // receiver will look for ETX at the declared size.
                if (dataField != null && dataField.Length > datafieldSize)
                    throw new ArgumentException(string.Format("The data field {0} is larger then the data field size defined in the diver command {1}", dataField.Length, datafieldSize));
            }


            this.DiverCommand = diverCommand;
            this.DataField = dataField;
        }

        /// <summary>
        /// Frame layout: SOH, command (1 to 3 chars), STX, data field of the size declared in the
        /// command, ETX, then one checksum byte.
        /// </summary>
        public DiverFrame(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("Data");

            if (data.Length < 5)
                throw new Exception("The minimum length of a diver frame is 5");

            // check if the frame starts with SOH
            if (data[0] != START_OF_HEADER)
                throw new Exception(string.Format("Invalid protocol, data does not start with {0}", START_OF_HEADER));

            // find the index of STX
            int sxtIndex = data.IndexOf(START_OF_TEXT);
            if (sxtIndex == -1)
                throw new Exception(string.Format("Failed to find STX {0}", START_OF_TEXT));

            // the Diver Command must be at least one in length, up to 3
            if (sxtIndex < 2 || sxtIndex > 4)
                throw new Exception(string.Format("Invalid protocol, STX index should be between 2 -4 not {0}", sxtIndex));

            // STX at index 2..4 gives a command length of 1..3.
            int diverCommandLength = sxtIndex - 1;
            string diverCommand = EndianBitConverter.Little.ToString(data, 1, diverCommandLength);

            // if there is a specific datafield size, apply it
            int datafieldSize = 0;
            if (diverCommandLength > 1)
            {
                string hex = diverCommand.Substring(1);
                if (!int.TryParse(hex, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out datafieldSize))
                    throw new Exception(string.Format("Unable to cast hex value {0} to a datafield size", hex));
            }

            this.DiverCommand = diverCommand;

            // Check if we have ETX on the expected place
            int expect_etxIndex = sxtIndex + datafieldSize + 1;
            // The length is not checked against the declared size, so a truncated frame throws
            // IndexOutOfRange here or at the checksum byte.
            if (data[expect_etxIndex] != END_OF_TEXT)
                throw new Exception(string.Format("Invalid protocol, ETX should be on index {0}, but the index contains value {1}", expect_etxIndex, data[expect_etxIndex]));

            // Check checksum is correct
            uint checksum = 0;
            // The checksum is the low byte of the sum of SOH through ETX inclusive, e.g. a sum of
            // 0x1A3 gives 0xA3.
            for (int i = 0; i <= expect_etxIndex; i++)
            {
                checksum += data[i];
            }

            if ((byte)(checksum & 0xFF) != data[expect_etxIndex + 1])
                throw new Exception("The checksum does not match!!!");

            // Lastly we can build the data field
            byte[] dataField = new byte[datafieldSize];
            Buffer.BlockCopy(data, sxtIndex + 1, dataField, 0, dataField.Length);

            this.DataField = dataField;
        }

        /// <summary>
        /// Serializes the current frame so it can send over to the Diver Gate
        /// </summary>
        public byte[] Serialize()
        {
            // determine output size
            int framesize = 1 + DiverCommand.Length + 1 + (DataField == null ? 0 : DataField.Length) + 1 + 1;
            
            // Frame size is SOH + command + STX + data + ETX + checksum; for "M40" with 64 bytes
            // that is 1+3+1+64+1+1 = 71.
            var byteList = new List<byte>(framesize);

            // add SOH (1)
            byteList.Add(START_OF_HEADER);

            // add Diver Command (2 + x)
            byteList.AddRange(EndianBitConverter.Little.GetBytes(DiverCommand));

            // add SXT (3 + x)
            byteList.Add(START_OF_TEXT);

            // add optional datafield (4 + x + payload-x)
            if (DataField != null)
                byteList.AddRange(DataField);

            // add END_OF_TEXT
            byteList.Add(END_OF_TEXT);

            // lastly add a checksum to the packet. Calculate the checksum by adding every byte-sum together and lastly &0xFF
            uint sum = 0;
            // Summed before the checksum byte is appended, matching the range checked when
            // decoding.
            byteList.ForEach(@byte => sum += @byte);
            byteList.Add((byte)(sum & 0xFF));

            return byteList.ToArray();
        }

        #endregion
    }
}
