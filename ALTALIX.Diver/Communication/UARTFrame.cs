/*
 * Models a frame with one frame-type byte and an eight-byte MAC value, with every remaining byte
 * treated as payload. Both constructors set the same properties, and Serialize writes them back in
 * that layout. The MAC is kept as a string and converted to and from a ulong through MacExtension,
 * in big-endian order both when reading and when writing.
 */
using ALTALIX.Diver.Utilities;
using System;
using System.Text;

namespace ALTALIX.Diver.Communication
{
    public class UARTFrame
    {
        #region Accessors

        public UartFrameType FrameType { get; private set; }

        public string MacAddress { get; private set; }

        public byte[] Payload { get; private set; }

        #endregion

        #region Public

        public UARTFrame(UartFrameType frameType, string macAddress, byte[] payload = null)
        {
            this.FrameType = frameType;

            if (string.IsNullOrEmpty(macAddress))
                throw new ArgumentNullException("Mac Address");

            // A valid MAC needs exactly 16 characters and must pass TryGetMac. The parsed number
            // is thrown away and the string is stored unchanged.
            if(macAddress.Length != 16)
                throw new ArgumentException(string.Format("Should be off length 16 : {0}", macAddress), "Mac Address");

            ulong mac = 0;
            if(!MacExtension.TryGetMac(macAddress, out mac))
                throw new ArgumentException(string.Format("Invalid Mac Address : {0}", macAddress));

            this.MacAddress = macAddress;
            this.Payload = payload;
        }

        public UARTFrame(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("Data");

            // Nine bytes are one type byte plus eight MAC bytes. A frame of exactly 9 bytes yields
            // an empty payload.
            if (data.Length < 9)
                throw new ArgumentException("A UART frame must have atleast 9 bytes (FrameType + Mac Address");

            UartFrameType frameType = (UartFrameType)Enum.ToObject(typeof(UartFrameType), data[0]);
            // Enum.ToObject does not reject unknown bytes, so IsDefined performs the actual check.
            if (!Enum.IsDefined(typeof(UartFrameType), frameType))
                throw new Exception(string.Format("Unkown frame type {0}", frameType));

            FrameType = frameType;

            // Change to Big-Endian to get the low => hight bytes order
            var number = EndianBitConverter.Big.ToUInt64(data, 1);
            MacAddress = MacExtension.GetMac(number);
                        
            // Payload
            byte[] payload = new byte[data.Length - 9];
            // No length field exists, so every byte after the header becomes payload and the
            // caller must supply exactly one frame.
            Buffer.BlockCopy(data, 9, payload, 0, payload.Length);
            
            this.Payload = payload;
        }

        public byte[] Serialize()
        {
            // A null payload gives a 9-byte frame with only the type and MAC.
            byte[] output = new byte[9 + (Payload != null ? Payload.Length : 0)];            
            output[0] = (byte)this.FrameType;

            // Convert Mac Address to mac value (ulong)
            ulong mac = MacExtension.GetMac(this.MacAddress);

            // Change to big endian so the order is low => hight bytes
            Buffer.BlockCopy(EndianBitConverter.Big.GetBytes(mac), 0, output, 1, 8);

            // if payload is defined, add it
            if(output.Length > 9)
                Buffer.BlockCopy(Payload, 0, output, 9, output.Length - 9);

            return output;
        }
        
        
        #endregion
    }
}
