/*
 * Frames byte buffers by escaping reserved marker bytes and reverses that escaping. Stuff requires
 * the first byte to be START and the last STOP, keeps them as frame markers, and escapes interior
 * marker or STUFF bytes as two-byte pairs; Unstuff collapses each pair back.
 */
using System;
using System.Collections.Generic;

namespace ALTALIX.Diver.Communication
	{
	public static class Stuffing
		{
		public const byte START = 0xAB;
		public const byte STOP = 0xCD;
		public const byte OFFSET = 0x01;
		public const byte STUFF = 0xEF;

		public static byte[] Stuff(byte[] data)
			{
			List<byte> newData = new List<byte>();

			for (int i = 0; i < data.Length; i++)
				{
				byte val = data[i];

				// lead in
				if (i == 0)
					{
					if (val != START)
						throw new Exception(string.Format("First byte should be {0} not {1}", START, val));
					newData.Add(START);
					}
				// lead out
				else if (i == data.Length - 1)
					{
					if (val != STOP)
						throw new Exception(string.Format("Last byte should be {0} not {1}", STOP, val));
					newData.Add(STOP);
					}
				else
					{
					if (val == START || val == STOP)
						{
						newData.Add(STUFF);
						// A marker is sent as STUFF plus the marker plus OFFSET, e.g. 0xAB becomes
						// 0xEF 0xAC.
						newData.Add((byte)(val + OFFSET));
						}
					else if (val == STUFF)
						{
						newData.Add(STUFF);
						// STUFF is doubled so Unstuff can tell a literal STUFF from an escaped
						// marker.
						newData.Add(STUFF);
						}
					else
						newData.Add(val);
					}
				}

			return newData.ToArray();
			}

		public static byte[] Unstuff(byte[] data)
			{
			List<byte> newData = new List<byte>();

			for (int i = 0; i < data.Length; i++)
				{
				byte val = data[i];

				if (val == STUFF)
					{
					// Double stuffing => real value
					if (data[i + 1] == STUFF)
						newData.Add(STUFF);
					else
						newData.Add((byte)(data[i + 1] - OFFSET));

					// Skips the second byte of the pair, which was consumed above.
					i++;
					}
				else
					newData.Add(val);
				}

			return newData.ToArray();
			}
		}
	}
