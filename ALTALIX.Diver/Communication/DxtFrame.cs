/*
 * Models a frame made of four header bytes (start marker, total length, frame type and data logger
 * type) followed by an optional payload. One constructor builds an outgoing frame from its parts,
 * the other parses received bytes, and Serialize writes the same layout back. The length byte
 * counts the header as well, so it ranges from 4 to 80 and the payload holds at most 76 bytes. For
 * example, a 10-byte payload gives Length 14 and a 14-byte serialized frame.
 */
using System;


namespace ALTALIX.Diver.Communication
{
    /// <summary>
    /// The DxtFrame is the packet that is used during communication between the DxtRegulator and the DXT
    /// </summary>
    public class DxtFrame
    {
        #region Properties

        /// <summary>
        /// Marker byte that every parsed frame must start with and that Serialize always writes
        /// first.
        /// </summary>
        public const byte SFD = 0xAB;

        #endregion

        #region Accessors

        /// <summary>
        /// Total frame size including the four header bytes, not the payload size alone.
        /// </summary>
        public byte Length { get; private set; }

        public DxtFrameType FrameType { get; private set; }

        public DataLoggerType DataLoggerType { get; private set; }

        public byte[] Payload { get; private set; }

        #endregion

        #region Public Methods

        public DxtFrame(DxtFrameType frameType, DataLoggerType dataLoggerType, byte[] payload = null)
        {
            // Only the building constructor rejects SpecificData; the parsing constructor accepts
            // any defined frame type.
            if (frameType == DxtFrameType.SpecificData)
                throw new NotSupportedException("Specific data is not supported");
            
            // check if DiverFrame has a payload
            if (frameType == DxtFrameType.DiverFrame)
            {
                // A DiverFrame must carry a payload, and every other type must carry none, so
                // frames of those types always have Length 4.
                if (payload == null)
                    throw new Exception("DxtFrameType DiverFrame must have a payload");
            }
            else
            {
                // check if we do not have a payload
                if (payload != null)
                    throw new Exception("DxtFrameType AllData & LastData can not have a payload");
            }

            //  4 (header bytes) + payload may not exceed 80
            if (payload != null && payload.Length > 76)
                throw new Exception(string.Format("Maximum payload size is 76 : {0}", payload.Length));

            this.FrameType = frameType;
            this.DataLoggerType = dataLoggerType;
            this.Payload = payload;

            // The payload is capped at 76 bytes, so the byte cast cannot overflow: 4 + 76 = 80,
            // the largest length the parser accepts.
            this.Length = (byte)(4 + (this.Payload == null ? 0 : this.Payload.Length));
        }

        public DxtFrame(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("Data");

            if (data.Length < 4)
                throw new Exception("The minimum length of a dxt frame is 4");

            if (data[0] != SFD)
                throw new Exception("DxtFrame should always start with SFD (0xAB)");

            Length = data[1];
            // This range check throws an IOException, while the other checks here throw a plain
            // Exception.
            if (Length < 4 || Length > 80)
                throw new System.IO.IOException(string.Format("DxtFrame valid length range is 4 - 80 not {0}", Length));

            // Enum.ToObject accepts any byte value, so IsDefined is needed to reject values that
            // have no named member.
            DxtFrameType frameType = (DxtFrameType)Enum.ToObject(typeof(DxtFrameType), data[2]);
            if (!Enum.IsDefined(typeof(DxtFrameType), frameType))
                throw new Exception(string.Format("Unkown frame type {0}", frameType));

            FrameType = frameType;

            DataLoggerType dataLoggerType = (DataLoggerType)Enum.ToObject(typeof(DataLoggerType), data[3]);
            if (!Enum.IsDefined(typeof(DataLoggerType), dataLoggerType))
                throw new Exception(string.Format("Unkown datalogger type {0}", dataLoggerType));

            this.DataLoggerType = dataLoggerType;

            // Extra bytes beyond Length are ignored. For example, 20 bytes with Length 14 give a
            // payload of bytes 4 to 13.
            if(data.Length < Length)
                throw new Exception(string.Format("The length of the data \"{0}\" does not match with the length defined in the dxt frame \"{1}\"", data.Length, this.Length));

            // When Length is 4, this yields an empty array rather than null, and such a frame
            // still serializes to four bytes.
            byte[] payload = new byte[Length - 4];
            Buffer.BlockCopy(data, 4, payload, 0, payload.Length);           
            Payload = payload;
        }

        public byte[] Serialize()
        {
            // The buffer size comes from the payload, while the length byte is written as stored.
            byte[] data = new byte[4 + (Payload != null ? Payload.Length : 0)];
                        
            data[0] = SFD;
            data[1] = Length;
            data[2] = (byte)FrameType;
            data[3] = (byte)DataLoggerType;

            if(data.Length > 4)
                Buffer.BlockCopy(Payload, 0, data, 4, data.Length - 4);
                                                    
            return data;
        }

        #endregion
    }
}
