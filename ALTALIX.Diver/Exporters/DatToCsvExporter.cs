/*
 * Writes a DatFile as comma-separated text into a memory stream. The first row names the serial
 * number, location code, timestamp and one column per channel, and each following row holds one
 * measurement, with every field in double quotes. The path overload saves that stream and, after
 * logging any error, returns false.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;

using ALTALIX.Diver.DataFormats;
using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.Exporters {
	public class DatToCsvExporter : IDatFileExporter {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private const char SEPERATOR_CHAR = ',';

		#region Implementation of IDatFileExporter

		public String FormatName {
			get {
				return "CSV";
			}
		}

		public bool Export(DatFile file, string path) {
		  bool success = false;

		  try {
		    Stream memStream = this.Export(file);
		    memStream.SaveAsFile(path, false);
		    success = true;
		  } catch (Exception e) {
		    log.Error(string.Format("Error during exporting to {0} format", FormatName), e);
		  }

		  return success;
		}

		public Stream Export(DatFile file) {
			MemoryStream memStream = new MemoryStream();
			// The writer is only flushed, not disposed, because disposing it would also close the
			// returned MemoryStream.
			StreamWriter writer = new StreamWriter(memStream);

			writer.Write("\"SERIAL NUMBER\"");
			writer.Write(SEPERATOR_CHAR);
			writer.Write("\"LOCATION CODE\"");
			writer.Write(SEPERATOR_CHAR);
			writer.Write("\"TIMESTAMP\"");

			for (int i = 0; i < file.Channels.Length; i++) {
				ChannelInfo channel = file.Channels[i];

				writer.Write(SEPERATOR_CHAR);
				writer.Write(String.Format("\"{0} in {1}\"", channel.IdentificationCode, channel.ReferenceUnit));
			}

			writer.WriteLine();
			foreach (Measurement measurement in file.Measurements) {
				writer.Write(String.Format("\"{0}\"", file.RealSerialNumber));
				writer.Write(SEPERATOR_CHAR);
				writer.Write(String.Format("\"{0}\"", file.LocationCode));
				writer.Write(SEPERATOR_CHAR);
				// Timestamps and values are formatted with the current culture.
				writer.Write(String.Format("\"{0}\"", measurement.DateTime));
				foreach (decimal value in measurement.Values) {
					writer.Write(SEPERATOR_CHAR);
					writer.Write(String.Format("\"{0}\"", value));
				}

				writer.WriteLine();
			}

			writer.Flush();

			// Rewinding lets the caller read the stream from its first byte.
			memStream.Position = 0;

			return memStream;
		}

		#endregion
	}
}
