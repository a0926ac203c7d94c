using System;
using System.Linq;

namespace ALTALIX.Diver.Utilities {
	public static class ByteHelper {
		/// <summary>
		/// Convert 2 ASCII chars into a number 0..99
		/// </summary>
		/// <param name="b1">first character to convert</param>
		/// <param name="b2">second character to convert</param>
		/// <returns>UInt16 from 0..99</returns>
		public static UInt16 BytesToDigit(byte b1, byte b2) {
			// Characters '0'..'9' count as digits; any other byte counts as 0. For example "4" and
			// "7" give 47, and " " and "7" give 7.
			UInt16 val1 = (b1 >= 48 && b1 <= 57) ? (UInt16)((b1 - (byte)48) * 10) : (UInt16)0;
			UInt16 val2 = (b2 >= 48 && b2 <= 57) ? (UInt16)(b2 - 48) : (UInt16)0;

			return (UInt16)(val1 + val2);
		}
	}
}
