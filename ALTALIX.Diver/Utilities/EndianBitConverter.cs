/*
 * Converts primitive values and strings to and from byte arrays in a chosen byte order, whatever
 * the machine's own order is. Each conversion goes through FixEndianness, which reverses the whole
 * array when the chosen order differs from BitConverter.IsLittleEndian. Big and Little are shared
 * ready-made instances, and strings use ASCII.
 */
using System;
using System.Linq;
using System.Text;

namespace ALTALIX.Diver.Utilities {
	public class EndianBitConverter {
		public static readonly EndianBitConverter Big = new EndianBitConverter(Endianness.BigEndian);
		public static readonly EndianBitConverter Little = new EndianBitConverter(Endianness.LittleEndian);

		public Endianness Endianness {
			get;
			private set;
		}

		public System.Text.Encoding Encoding {
			get;
			private set;
		}


		private EndianBitConverter(Endianness endianess, Encoding encoding) {
			this.Endianness = endianess;
			this.Encoding = encoding;
		}

		public EndianBitConverter(Endianness endianess)
			: this(endianess, System.Text.Encoding.ASCII) {
		}

		/// <summary>
		/// On a little-endian machine, the Big instance turns int 1, which BitConverter gives as 01
		/// 00 00 00, into 00 00 00 01; when no reversal is needed, the same array is returned.
		/// </summary>
		private byte[] FixEndianness(byte[] data) {
			if ((Endianness == Diver.Utilities.Endianness.BigEndian && BitConverter.IsLittleEndian) || (Endianness == Diver.Utilities.Endianness.LittleEndian && !BitConverter.IsLittleEndian)) {
				return data.Reverse().ToArray();
			}

			return data;
		}

		/// <summary>
		/// The whole array is reversed as one value, and when no reversal is needed the caller's
		/// own array comes back.
		/// </summary>
		public byte[] GetBytes(byte[] value) {
			return FixEndianness(value);
		}

		public byte[] GetBytes(bool value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(char value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(double value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(float value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(int value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(long value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(short value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(uint value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(ulong value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		public byte[] GetBytes(ushort value) {
			return FixEndianness(BitConverter.GetBytes(value));
		}

		/// <summary>
		/// Strings pass through the same reversal, so on a little-endian machine the Big instance
		/// writes "AB" as the bytes of "BA", and ToString reverses them back.
		/// </summary>
		public byte[] GetBytes(string value) {
			return this.FixEndianness(Encoding.GetBytes(value));
		}

		/// <summary>
		/// Each reader copies exactly the type's width from startIndex into a fresh buffer, so the
		/// reversal never changes the caller's array; Buffer.BlockCopy throws if too few bytes
		/// remain.
		/// </summary>
		public bool ToBoolean(byte[] value, int startIndex) {

			byte[] data = new byte[1];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToBoolean(FixEndianness(data), 0);
		}

		public double ToDouble(byte[] value, int startIndex) {
			byte[] data = new byte[8];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToDouble(FixEndianness(data), 0);
		}

		public Int16 ToInt16(byte[] value, int startIndex) {
			byte[] data = new byte[2];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToInt16(FixEndianness(data), 0);
		}

		public int ToInt32(byte[] value, int startIndex) {
			byte[] data = new byte[4];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToInt32(FixEndianness(data), 0);
		}

		public Int64 ToInt64(byte[] value, int startIndex) {
			byte[] data = new byte[8];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToInt64(FixEndianness(data), 0);
		}

		public float ToSingle(byte[] value, int startIndex) {
			byte[] data = new byte[4];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToSingle(FixEndianness(data), 0);
		}

		/// <summary>
		/// For example, the Big instance reading bytes 01 02 gives 0x0102, which is 258.
		/// </summary>
		public UInt16 ToUInt16(byte[] value, int startIndex) {
			byte[] data = new byte[2];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToUInt16(FixEndianness(data), 0);
		}

		public UInt32 ToUInt32(byte[] value, int startIndex) {
			byte[] data = new byte[4];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToUInt32(FixEndianness(data), 0);
		}

		public UInt64 ToUInt64(byte[] value, int startIndex) {
			byte[] data = new byte[8];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return BitConverter.ToUInt64(FixEndianness(data), 0);
		}

		/// <summary>
		/// The size argument sets how many bytes are decoded; with ASCII, each byte becomes one
		/// character.
		/// </summary>
		public string ToString(byte[] value, int startIndex, int size) {
			byte[] data = new byte[size];
			Buffer.BlockCopy(value, startIndex, data, 0, data.Length);

			return this.Encoding.GetString(this.FixEndianness(data));
		}
	}

}
