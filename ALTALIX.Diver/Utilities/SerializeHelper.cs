/*
 * Converts between byte arrays and structs through Marshal, then reverses the bytes of each
 * EndianAttribute field whose declared order differs from the host's. BytesToStruct swaps before
 * marshalling in, and StructToBytes swaps after marshalling out, so the two calls mirror each
 * other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;

namespace ALTALIX.Diver.Utilities
{
	public class SerializeHelper
	{
		public static T BytesToStruct<T>(byte[] rawData)
			where T : struct
		{
			T result = default(T);

			// Works on a copy, so the caller's array is never byte-swapped in place.
			byte[] dataToConvert = new byte[rawData.Length];
			rawData.CopyTo(dataToConvert, 0);

			RespectEndianness(typeof(T), dataToConvert);

			IntPtr buffer = IntPtr.Zero;

			try
			{
				// Only SizeOf(T) bytes are copied. Extra input bytes are ignored, and a shorter
				// array makes Marshal.Copy throw.
				int size = Marshal.SizeOf(typeof(T));
				buffer = Marshal.AllocHGlobal(size);
				Marshal.Copy(dataToConvert, 0, buffer, size);
				object temp = Marshal.PtrToStructure(buffer, typeof(T));

				result = (T)temp;
			}
			catch
			{
				int lasterr = Marshal.GetLastWin32Error();

				throw;
			}
			finally
			{
				// The block is freed in finally, so the unmanaged memory is released even when
				// marshalling throws.
				if (buffer != IntPtr.Zero)
					Marshal.FreeHGlobal(buffer);
			}

			return result;
		}

		public static byte[] StructToBytes<T>(T @struct)
			where T : struct
		{
			byte[] result = new byte[Marshal.SizeOf(@struct)];

			// Pinning keeps the array from moving while StructureToPtr writes into it.
			var handle = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				IntPtr ptr = handle.AddrOfPinnedObject();
				Marshal.StructureToPtr(@struct, ptr, false);
			}
			finally
			{
				handle.Free();
			}

			// Swapping runs after marshalling, so host-order bytes become the declared order. For
			// example, a big-endian ushort 0x1234 ends up as bytes 12 34 on a little-endian host.
			RespectEndianness(typeof(T), result);

			return result;
		}

		private static void RespectEndianness(Type type, byte[] data)
		{
			// Offsets come from Marshal.OffsetOf, which is the unmanaged layout that matches the
			// byte positions used by both conversions.
			var fieldsWithCustomAttribute = type.GetFields(BindingFlags.Instance
														 | BindingFlags.NonPublic
														 | BindingFlags.Public)
										   .Where(f => f.IsDefined(typeof(EndianAttribute), false))
										   .Select(f => new
										   {
											   Field = f,
											   Attribute = (EndianAttribute)f.GetCustomAttributes(typeof(EndianAttribute), false)[0],
											   Offset = Marshal.OffsetOf(type, f.Name).ToInt32()
                                           })
                                           .ToList();

			foreach (var field in fieldsWithCustomAttribute)
			{
			    // Reversal spans the field's marshalled size, so a 4-byte field at offset 2 has
			    // bytes 2 to 5 flipped.
			    if ((field.Attribute.Endianness == Endianness.BigEndian && BitConverter.IsLittleEndian) || (field.Attribute.Endianness == Endianness.LittleEndian && !BitConverter.IsLittleEndian))
                    Array.Reverse(data, field.Offset, Marshal.SizeOf(field.Field.FieldType));

			}
		}
	}
}
