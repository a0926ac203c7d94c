/*
 * Holds one fixed 88-byte section of a DXT transfer: an 8-byte address, a 4-byte identifier word
 * with the frame type in bits 8 to 15, a 10-byte ASCII serial number, a 2-byte block number and 64
 * data bytes, which together fill the declared Size exactly. The constructor packs caller values
 * into these fields, and the properties unpack them again. The remaining checks scan the 64
 * payload bytes for marker values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.DataFormats {
	[StructLayout(LayoutKind.Sequential, Pack = 1, Size = 88)]
	public struct DxtFileSection{
		[MarshalAs(UnmanagedType.U8), Endian(Endianness.BigEndian)]
		private UInt64 mac;
		[MarshalAs(UnmanagedType.U4), Endian(Endianness.BigEndian)]
		private UInt32 identifiers;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 10), Endian(Endianness.LittleEndian)]
		private byte[] serialNumber;
		[MarshalAs(UnmanagedType.U2), Endian(Endianness.BigEndian)]
		private UInt16 blockNumber;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64), Endian(Endianness.LittleEndian)]
		private byte[] data;

		public DxtFileSection(String mac, DxtFrameType frameType, String serialNumber, UInt16 blockNumber, byte[] data) {
			// The address string is parsed as hexadecimal, so a non-hex string, or one longer than
			// 16 hex digits, throws.
			this.mac = Convert.ToUInt64(mac, 16);
			// Frame type 3, for example, is stored as 0x300, and FrameType masks and shifts it
			// back out.
			this.identifiers = (UInt32)((byte)frameType) << 8;

			// The serial number is forced to exactly 10 characters so the encoded array matches
			// the 10-byte field: "AB12" gets six trailing spaces, and longer values are cut.
			if (serialNumber.Length <= 10) {
				serialNumber = serialNumber.PadRight(10, ' ');
			} else {
				serialNumber = serialNumber.Remove(10);
			}

			this.serialNumber = Encoding.ASCII.GetBytes(serialNumber);

			this.blockNumber = blockNumber;

			if (data.Length != 64)
				throw new ArgumentException("Data must be size of 64");
			// The array is kept by reference, so later changes made by the caller or through Data
			// show up in this section.
			this.data = data;
		}

		public String MAC {
			get {
				// A value of 0x1A2B reads back as "0000000000001A2B".
				return mac.ToString("X2").PadLeft(16, '0');
			}
		}

		public String SerialNumber {
			get {
				String serNum = Encoding.ASCII.GetString(this.serialNumber);

				// Trimming removes the padding spaces, so any trailing spaces in the original
				// serial are lost too.
				return serNum.TrimEnd();
			}
		}

		public UInt16 BlockNumber {
			get {
				return this.blockNumber;
			}
		}

		public DxtFrameType FrameType {
			get {
				UInt32 identFilter = 0x0000ff00;

				byte frameType = (byte)((this.identifiers & identFilter) >> 8);

				return (DxtFrameType)Enum.ToObject(typeof(DxtFrameType), frameType);
			}
		}

		public byte[] Data {
			get {
				return this.data;
			}
		}

		public bool ContainsEOF {
			get {
                // A default instance has a null array, which this check reports as false.
                if (data != null) {
                    return data.Any(@byte => @byte == 0xFD);
                } else {
                    return false;
                }
			}
		}

		/// <summary>
		/// Bytes are scanned up to the first 0xFD. Reaching 0xFB, 0xFC or 0xFE, or 0xFF outside the
		/// first three bytes of block 0, ends the scan with the block counted as corrupt. A
		/// block that reaches 0xFD or its end without such a byte is not corrupt.
		/// </summary>
		public bool IsCorrupt {
			get {
				bool ret = true;
				
				for (int i = 0; i < this.Data.Length; i++) {
					byte b = this.Data[i];

					if (b == 0xFD) {
						break;
					}

					if (b == 0xFB || b == 0xFC || b == 0xFE) {
						ret = false;
						break;
					}

					if (b == 0xFF) {
						if (this.BlockNumber != 0 || i > 2) {
							ret = false;
							break;
						}
					}
				}

				// For example, block 1 whose first byte is 0xFF stops at i = 0 and is corrupt,
				// while block 0 starting 0xFF 0xFF 0xFF passes those three bytes.
				return !ret;
			}
		}

		public bool IsFirstDXTBaroBlock {
			get {
				switch (this.Data[0]) {
					case 255:
                        if (this.Data[1] == 255 &&
							this.Data[2] == 255 &&
							this.Data[3] == 68 &&
							this.Data[4] == 88 &&
							this.Data[5] == 84 &&
							this.Data[6] == 45 &&
							this.Data[7] == 69) {
							return true;
						}
						break;
				}
				return false;
			}
		}
	}
}
