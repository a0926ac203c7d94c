/*
 * Parses a text log into one gateway block and a list of data logger blocks. The bytes are decoded
 * as ASCII and split on CRLF, and each non-blank line is split at its first colon into a
 * lowercased key and a trimmed value. A header key starts a new block, which becomes the current
 * block, and each other line is handed to that block's Process. Every Open overload ends in the
 * private constructor, so the whole file is parsed at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;

using System.Reflection;

using log4net;
using ALTALIX.Diver.DataFormats.Household;
using System.Collections.ObjectModel;

namespace ALTALIX.Diver.DataFormats
{
    public class LogFile
    {
        #region Properties

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Properties

        private const char KEY_VALUE_SEPARATOR = ':';

        #endregion

        #region Variables

        private byte[] rawData;

        #endregion

        #region Data-members

        /// <summary>
        /// Shared state that is used only while Initialize runs and is cleared at its end.
        /// </summary>
        private HouseholdBlockBase currentBlock = null;

        #endregion

        #region Accessors

        public DiverGateSBlock DiverGateSBlock { get; private set; }
        
        private List<DataLoggerBlock> dataLoggerBlocks = new List<DataLoggerBlock>();

        /// <summary>
        /// Each call wraps the live list in a new read-only view.
        /// </summary>
        public ReadOnlyCollection<DataLoggerBlock> DataLoggerBlocks { get { return dataLoggerBlocks.AsReadOnly(); } }

        #endregion

        #region Private

        private LogFile(byte[] rawData)
        {
            // Store the raw data
            this.rawData = rawData;

            Initialize();
        }

        private void Initialize()
        {
            // Lines are split only on CRLF, so text that uses bare LF arrives here as a single
            // line.
            string asString = Encoding.ASCII.GetString(rawData);

            // read the file per line
            foreach (string line in asString.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                if (string.IsNullOrWhiteSpace(line))
                    continue;

                // ParseLine throws on a line without a colon or with an empty key, and that ends
                // the whole parse. Header lines therefore also need a colon, as in
                // "diver-gate(s):".
                var tuple = ParseLine(line);

                // if we start a new block, it becomes the current block
                if (tuple.Key == "diver-gate(s)")
                {
                    // A second gateway header replaces the earlier gateway block.
                    DiverGateSBlock = new DiverGateSBlock();
                    currentBlock = this.DiverGateSBlock;
                }
                else if (tuple.Key.StartsWith("diver-dxt ") || tuple.Key.StartsWith("baro-dxt "))
                {
                    int indexOfSpace = tuple.Key.IndexOf(" ");
                    if (indexOfSpace == -1)
                        throw new Exception(string.Format("Undefined DXT number in \"{0}\"", tuple.Key));
                    
                    int dxtNumber = -1;
                    // Keys are already lowercased, so "Baro-DXT 12" arrives as "baro-dxt 12" and
                    // yields number 12 with IsBaro true.
                    string consecutiveNumber = tuple.Key.Substring(indexOfSpace + 1);
                    if (!int.TryParse(consecutiveNumber, out dxtNumber))
                        throw new Exception(string.Format("DXT number is not an integer \"{0}\"", tuple.Key));
                                        
                    var dataLoggerBlock = new DataLoggerBlock(dxtNumber, tuple.Key.StartsWith("baro-dxt "));
                    currentBlock = dataLoggerBlock;

                    dataLoggerBlocks.Add(dataLoggerBlock);
                }
                else
                {
                    // A key-value line that appears before any header stops the parse.
                    if (currentBlock == null)
                        throw new Exception(string.Format("\"{0}\" was found but no current block is defined", tuple.Key));

                    // assign all data to the current block
                    try
                    {
                        // An unknown key only logs a warning. A conversion error is logged as
                        // well, the line is skipped and parsing continues.
                        if (!currentBlock.Process(tuple.Key, tuple.Value))
                            log.Warn(string.Format("Key \"{0}\" was not handled by \"{1}\"", tuple.Key, currentBlock.GetType().Name));
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("Key \"{0}\" with value \"{1}\" parsing threw an exception byte \"{2}\"", tuple.Key, tuple.Value, currentBlock.GetType().Name), ex);
                    }
                }
            }

            currentBlock = null;
        }

        private KeyValuePair<string, string> ParseLine(string line)
        {
            if (line.Contains("\r\n"))
                throw new Exception("Linefeed cannot be present in a line");

            int indexOfFirstSeparator = line.IndexOf(KEY_VALUE_SEPARATOR);
            if (indexOfFirstSeparator == -1)
                throw new Exception(string.Format("No separator \"{0}\" was found in the line", KEY_VALUE_SEPARATOR));

            // Splitting at the first colon lets values such as times keep their own colons.
            string key = line.Remove(indexOfFirstSeparator).Trim().ToLower();
            string value = line.Substring(indexOfFirstSeparator + 1).Trim();

            // Error on an empty key
            if (string.IsNullOrWhiteSpace(key))
                throw new Exception("Key cannot be empty");

            return new KeyValuePair<string, string>(key, value);
        }

        #endregion

        #region Open

        public static LogFile Open(byte[] rawData)
        {
            return new LogFile(rawData);
        }

        public static LogFile Open(Stream stream)
        {
            // The stream must be seekable. It is read from the start with one Read call for its
            // full length.
            stream.Position = 0;

            long length = stream.Length;
            byte[] buffer = new byte[length];

            stream.Read(buffer, 0, buffer.Length);

            return LogFile.Open(buffer);
        }

        public static LogFile Open(string filePath)
        {
            // A relative path resolves against the current directory. The stream is disposed after
            // Open returns, which is possible because parsing has already finished inside the
            // constructor.
            string fullPath = Path.GetFullPath(filePath);

            if (!File.Exists(fullPath))
                throw new FileNotFoundException(filePath);

            using(var fileStream = File.Open(fullPath, FileMode.Open, FileAccess.Read))
            {
                return LogFile.Open(fileStream);
            }
        }
        #endregion
    }
}
