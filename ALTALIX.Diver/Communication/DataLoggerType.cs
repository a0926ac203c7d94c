/*
 * Byte-sized logger kind codes, with Unkown set in the high bit 0x80.
 */
using System;

namespace ALTALIX.Diver.Communication
{
	[Flags]
	public enum DataLoggerType : byte
	{
		Baro = 0x00,
		Diver = 0x01,
		Unkown = 0x80
	}
}
