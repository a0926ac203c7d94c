/*
 * Static helpers for byte buffers: conversions between single-byte ASCII codes and strings, a
 * bounded array copy and compare, an additive one-byte checksum, a search for a byte, and zeroing.
 * Most of them accept null and return null, 0, -1 or false instead of throwing. The range-checked
 * copy and compare skip the work when the requested span does not fit.
 */
namespace DiverOffice.BL
{
    using DiverOffice.BL;
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;

    internal class Util
    {
        /// <summary>
        /// Returns the one-character string for a code; codes outside 0–255 throw a plain
        /// Exception.
        /// </summary>
        public static string Chr(int asciiCode)
        {
            if ((asciiCode >= 0) && (asciiCode <= 0xff))
            {
                byte[] bytes = new byte[] { (byte) asciiCode };
                return new ASCIIEncoding().GetString(bytes);
            }
            throw new Exception("ASCII Code is not valid.");
        }

        /// <summary>
        /// Concatenates each byte's decimal text with no separator, so {1, 23} gives "123", the
        /// same as {12, 3}; an empty array gives an empty string.
        /// </summary>
        public static string ValueToStr(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }
            string str = string.Empty;
            for (int i = 0; i < byteArray.Length; i++)
            {
                str = str + byteArray[i].ToString();
            }
            return str;
        }

        /// <summary>
        /// Decodes the bytes as ASCII; null stays null, and an empty array returns String.Empty
        /// without calling the encoder.
        /// </summary>
        public static string ToStr(byte[] byteArray)
        {
            if (byteArray == null)
            {
                return null;
            }
            if (byteArray.Length == 0)
            {
                return string.Empty;
            }
            return new ASCIIEncoding().GetString(byteArray);
        }

        /// <summary>
        /// Copies Len bytes from startPos into a new buffer and decodes that buffer; if the span
        /// does not fit, ArrayCopy copies nothing and the result is Len NUL characters.
        /// </summary>
        public static string ToStr(byte[] byteArray, int startPos, int Len)
        {
            byte[] buffer = new byte[Len];
            ArrayCopy(byteArray, startPos, ref buffer, 0, Len);
            return ToStr(buffer);
        }

        /// <summary>
        /// A byte that maps to a control character, such as 0x0A, becomes a space; any other byte
        /// becomes the char with the same code.
        /// </summary>
        public static string ToPrintableStr(byte byteIn)
        {
            return (string.Empty + (char.IsControl((char) byteIn) ? " " : Convert.ToString((char) byteIn)));
        }

        /// <summary>
        /// Converts each character with Asc(char); both null and the empty string give null, not an
        /// empty array.
        /// </summary>
        public static byte[] Asc(string character)
        {
            if (character == null)
            {
                return null;
            }
            if (character.Equals(string.Empty))
            {
                return null;
            }
            byte[] buffer = new byte[character.Length];
            char[] chArray = character.ToCharArray();
            for (int i = 0; i < character.Length; i++)
            {
                buffer[i] = Asc(chArray[i]);
            }
            return buffer;
        }

        /// <summary>
        /// Returns the first ASCII-encoded byte of the character, so 'A' gives 65.
        /// </summary>
        public static byte Asc(char character)
        {
            ASCIIEncoding encoding = new ASCIIEncoding();
            char[] chars = new char[1];
            chars[0] = character;
            return encoding.GetBytes(chars)[0];
        }

        /// <summary>
        /// Copies only when both spans fit, the source span starting at srcstartPos and the
        /// destination span at dststartPos, each Len long; otherwise it returns without copying or
        /// signalling. For example, with a source of length 4, srcstartPos 2 and Len 3, 5 &gt; 4,
        /// so nothing is copied. Null arrays throw at the length reads.
        /// </summary>
        public static void ArrayCopy(byte[] SourceArray, int srcstartPos, ref byte[] DestArray, int dststartPos, int Len)
        {
            int length = SourceArray.Length;
            int num2 = DestArray.Length;
            if ((srcstartPos + Len) <= length)
            {
                if ((dststartPos + Len) <= num2)
                {
                    for (int i = 0; i < Len; i++)
                    {
                        DestArray[dststartPos + i] = SourceArray[srcstartPos + i];
                    }
                }
            }
        }

        /// <summary>
        /// True only when both arrays are non-null, both spans fit and every byte matches; Len 0
        /// with fitting spans gives true. Any exception, such as one from a negative start, is
        /// caught and gives false.
        /// </summary>
        public static bool ArrayCompare(byte[] SourceArray, int srcstartPos, byte[] DestArray, int dststartPos, int Len)
        {
            bool flag;
            try
            {
                if ((SourceArray == null) || (DestArray == null))
                {
                    return false;
                }
                int length = SourceArray.Length;
                int num2 = DestArray.Length;
                if ((srcstartPos + Len) <= length)
                {
                    if ((dststartPos + Len) <= num2)
                    {
                        for (int i = 0; i < Len; i++)
                        {
                            if (DestArray[dststartPos + i] != SourceArray[srcstartPos + i])
                            {
                                return false;
                            }
                        }
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Sums all bytes modulo 256, as the byte cast drops overflow: {0xF0, 0x20} sums to 0x110
        /// and gives 0x10. Null gives 0, the same as a sum that wraps to zero.
        /// </summary>
        public static byte GetCheckSum(byte[] aData)
        {
            if (aData == null)
            {
                return 0;
            }
            byte num = 0;
            for (int i = 0; i < aData.Length; i++)
            {
                num = (byte) (num + aData[i]);
            }
            return num;
        }

        /// <summary>
        /// Same sum over Len bytes from startPos; a span past the end gives 0, which a caller
        /// cannot tell from a real checksum of 0.
        /// </summary>
        public static byte GetCheckSum(byte[] aData, int startPos, int Len)
        {
            if (aData == null)
            {
                return 0;
            }
            if ((startPos + Len) > aData.Length)
            {
                return 0;
            }
            byte num = 0;
            for (int i = startPos; i < (startPos + Len); i++)
            {
                num = (byte) (num + aData[i]);
            }
            return num;
        }

        /// <summary>
        /// Index of the first byte equal to nSignal, or -1 when the byte is absent or the array is
        /// null.
        /// </summary>
        public static int FindPosition(byte[] aData, byte nSignal)
        {
            if (aData == null)
            {
                return -1;
            }
            for (int i = 0; i < aData.Length; i++)
            {
                if (aData[i] == nSignal)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Sets each element to 0 in place; a null array is left as it is.
        /// </summary>
        public static void ClearByteArray(ref byte[] aData)
        {
            if (aData != null)
            {
                for (int i = 0; i < aData.Length; i++)
                {
                    aData[i] = 0;
                }
            }
        }
    }
}
