/*
 * Maps one fixed-width channel record of ASCII text: an identification code, then four value/unit
 * pairs for reference, range and two backups. DatFile copies the raw bytes of each record into
 * this struct through SerializeHelper.BytesToStruct. The text is stored as it was read. String
 * properties trim it on each read. Decimal properties parse it with the invariant culture on each
 * read, so bad numeric text throws only when that property is used.
 */
using System;
using System.Runtime.InteropServices;
using System.Globalization;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.DataFormats
{
    /// <summary>
    /// Field order sets the byte order of the record: 20 + 10 + 6 + 10 + 6 + 10 + 6 + 10 + 6
    /// characters.
    /// </summary>
    public struct ChannelInfo
    {
        /// <summary>
        /// The trimmed value is compared with "DXT-BARO" when a file's sample interval is checked.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        [Endian(Endianness.LittleEndian)]
        string identificationCode;

        /// <summary>
        /// Offset added to each scaled raw reading. With reference 0, range 10 and raw 15000, the
        /// value is 0 + 10 * 15000 / 30000 = 5.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        [Endian(Endianness.LittleEndian)]
        string reference;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        [Endian(Endianness.LittleEndian)]
        string referenceUnit;

        /// <summary>
        /// Multiplier applied to the raw reading divided by 30000.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        [Endian(Endianness.LittleEndian)]
        string range;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        [Endian(Endianness.LittleEndian)]
        string rangeUnit;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        [Endian(Endianness.LittleEndian)]
        string backupOne;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        [Endian(Endianness.LittleEndian)]
        string backupOneUnit;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        [Endian(Endianness.LittleEndian)]
        string backupTwo;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        [Endian(Endianness.LittleEndian)]
        string backupTwoUnit;

        public string IdentificationCode { get { return identificationCode.Trim(); } }

        /// <summary>
        /// Not cached, so every read parses the text again. Text that is not numeric throws a
        /// FormatException.
        /// </summary>
        public decimal Reference { get { return decimal.Parse(reference, CultureInfo.InvariantCulture); } }

        public string ReferenceUnit { get { return referenceUnit.Trim(); } }

        public decimal Range { get { return decimal.Parse(range, CultureInfo.InvariantCulture); } }

        public string RangeUnit { get { return rangeUnit.Trim(); } }

        public decimal BackupOne { get { return decimal.Parse(backupOne, CultureInfo.InvariantCulture); } }

        public string BackupOneUnit { get { return backupOneUnit.Trim(); } }

        public decimal BackupTwo { get { return decimal.Parse(backupTwo, CultureInfo.InvariantCulture); } }

        public string BackupTwoUnit { get { return backupTwoUnit.Trim(); } }
    }
}
