/*
 * IndexOf copies the array into a list and returns the first position of the byte, or -1 if it is
 * absent; DataEquals compares the lengths first, then each byte in order.
 */
using System;
using System.Collections.Generic;

namespace ALTALIX.Diver.Utilities {
	public static class ByteArrayExtension {

    public static int IndexOf(this byte[] lhs, byte toFind)
    {
      return new List<byte>(lhs).IndexOf(toFind);
    }

    public static bool DataEquals(this byte[] lhs, byte[] rhs) {
      if (lhs.Length != rhs.Length)
        return false;

      for (int i = 0; i < lhs.Length; i++) {
        if (lhs[i] != rhs[i])
          return false;
      }

      return true;
    }

	}
}
