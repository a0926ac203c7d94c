/*
 * Converts between a 16-digit hex string and a UInt64. GetMac throws on bad input, and TryGetMac
 * wraps it and reports failure through its bool result.
 */
using System;
using System.Globalization;

namespace ALTALIX.Diver.Utilities
{
    public static class MacExtension
    {
        public static UInt64 GetMac(this string mac)
        {
            // The length is checked before parsing, so "FF" is rejected even though it parses.
            // Exactly 16 hex digits fill 64 bits.
            if (mac.Length != 16)
                throw new ArgumentException("Length of a mac address should be 16", "Mac");

            UInt64 result;
            if (!UInt64.TryParse(mac, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out result))
                throw new Exception("Invalid serial number");

            return result;
        }

        public static bool TryGetMac(this string lhs, out UInt64 @ulong)
        {
            try
            {
                @ulong = lhs.GetMac();
                return true;
            }
            catch
            {
                @ulong = UInt64.MaxValue;
                return false;
            }
        }

        public static string GetMac(this UInt64 mac)
        {
            // X2 drops leading zeros, so PadLeft restores 16 digits. For example, 255 becomes
            // 00000000000000FF.
            return mac.ToString("X2").PadLeft(16, '0');
        }
    }
}
