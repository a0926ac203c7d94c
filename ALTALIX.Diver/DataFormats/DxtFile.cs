/*
 * Turns a raw byte buffer into a list of fixed-size configuration sections. Each Open overload
 * ends in the byte-array overload, whose constructor stores the buffer and runs Initialize once.
 * Initialize cuts the buffer into chunks the size of the marshalled DxtFileSection struct and
 * deserializes each chunk. It keeps only sections that pass a MAC-prefix check and a non-empty
 * serial-number check, and Sections exposes that list read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System;
using log4net;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.DataFormats
{
    /// <summary>
    /// Presentation of a binary DXT file (binary configuration file for programming the firmware inside the DXTs)
    /// </summary>
    public class DxtFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Sections whose MAC string does not start with this prefix are skipped.
        /// </summary>
        private const string START_OF_TELIT_MAC_ADDRESS = "00154F";

        private byte[] rawData;
        private List<DxtFileSection> sections = new List<DxtFileSection>();
        /// <summary>
        /// Readonly collection of the sections describing the configuration of the Dxts
        /// </summary>
        public ReadOnlyCollection<DxtFileSection> Sections { get { return sections.AsReadOnly(); } }
        #region constructors


        /// <summary>
        /// The constructor is private, so every instance is built through an Open overload and
        /// parsed at once.
        /// </summary>
        private DxtFile(byte[] rawData)
        {
            this.rawData = rawData;
            this.Initialize();
        }

        #endregion

        #region static methods

        public static DxtFile Open(byte[] rawData)
        {
            return new DxtFile(rawData);
        }

        public static DxtFile Open(string path)
        {
            using (var dxtFileStream = File.Open(path, FileMode.Open, FileAccess.Read))
            {
                return DxtFile.Open(dxtFileStream);
            }
        }

        public static DxtFile Open(Stream stream)
        {
            // Rewinding first makes the buffer cover the whole stream whatever was read before,
            // which needs a seekable stream.
            stream.Position = 0;
            long lengthOfFile = stream.Length;
            byte[] fileData = new byte[lengthOfFile];
            stream.Read(fileData, 0, fileData.Length);
            return DxtFile.Open(fileData);
        }
        #endregion

        #region private methods

        private void Initialize()
        {
            int bytesPrSection = Marshal.SizeOf(typeof(DxtFileSection));
            if(rawData.Length % bytesPrSection != 0)
            {
                log.Warn($"The size of the data is not a multiple of {bytesPrSection}");
            }
            // Integer division drops any partial trailing section; with 40-byte sections and 100
            // bytes of data, two sections are read and the last 20 bytes are ignored.
            int numberOfSections = rawData.Length / bytesPrSection;

            //Read all the configuration data
            for (int i = 0; i < numberOfSections; i++)
            {
                // Section i starts at i times the section size, so sections are packed back to
                // back with no header.
                int sectionStartIndex = i * bytesPrSection;
                byte[] sectionData = new byte[bytesPrSection];

                Buffer.BlockCopy(rawData, sectionStartIndex, sectionData, 0, sectionData.Length);

                //Deserialize the section
                var section = SerializeHelper.BytesToStruct<DxtFileSection>(sectionData);

                //Do not add uninitialized dxts...
                if(!section.MAC.StartsWith(START_OF_TELIT_MAC_ADDRESS))
                {
                    log.Warn($"The mac address defined dxt {section.MAC} is not a telit mac addresss");
                    continue;
                }
                // Trimming spaces and NULs removes padding from the fixed-width field, so a serial
                // made only of padding counts as empty.
                if (section.SerialNumber.Trim(' ', '\0') == "")
                {
                    log.Warn($"The serialnumber of section {i} is empty");
                    continue;
                }

                sections.Add(section);
            }
        }
        #endregion
    }
}
