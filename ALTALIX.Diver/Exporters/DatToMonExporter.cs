/*
 * Renders a DatFile as a fixed-layout text report in a memory stream. The report has a header with
 * the export's own date and time, then logger settings with one section per channel. Series
 * settings with start and end times follow, then the same channel sections again. Last comes a
 * data block headed by the measurement count and closed by a trailer line. Numbers and dates go
 * through a cloned invariant culture, so the output does not depend on the machine's regional
 * settings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

using ALTALIX.Diver.DataFormats;
using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.Exporters {
	public class DatToMonExporter : IDatFileExporter {
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Series 14 to 17 map to names and all others to a fixed placeholder; the Instrument type
		/// line prints both the name and the raw number.
		/// </summary>
		private string GetDiverName(ushort dataLoggerSerie) {
			ushort loggerSerie = dataLoggerSerie;

			switch (loggerSerie) {
				case 14: return "Mini-Diver";
				case 15: return "Micro-Diver";
				case 16: return "Cera-Diver";
				case 17: return "CTD-Diver";
				default: return "UNKOWN";
			}
		}

		#region Implementation of IDatFileExporter

		public String FormatName {
			get {
				return "MON";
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
            string compStatus = "Do";

			CultureInfo ci = CultureInfo.InvariantCulture;
			// InvariantCulture itself is read-only, so it is cloned before its separators are
			// changed.
			ci = (CultureInfo)ci.Clone();

			ci.NumberFormat.NumberDecimalSeparator = ".";
			ci.NumberFormat.NumberGroupSeparator = "";
			
			MemoryStream memStream = new MemoryStream();
			StreamWriter writer = new StreamWriter(memStream);
			
			// Header
			writer.WriteLine("Data file for DataLogger.");
			writer.WriteLine("==============================================================================");
			writer.WriteLine(String.Format("COMPANY    : {0}", "Fennovik Water Services"));
			writer.WriteLine(String.Format("COMP.STATUS: {0}", compStatus));
			// These lines give the local time of the export, not the time of the measurements.
			writer.WriteLine(String.Format("DATE       : {0}", DateTime.Now.ToString("dd/MM/yyyy", ci)));
			writer.WriteLine(String.Format("TIME       : {0}", DateTime.Now.ToString("HH:mm:ss", ci)));
            writer.WriteLine(String.Format("FILENAME   : {0}", "UNKOWN"));
			writer.WriteLine(String.Format("CREATED BY : {0}", "ALTALIX Diver-Deamon 1.0.0.0"));
            writer.WriteLine("==========================    BEGINNING OF DATA     ==========================");

			writer.WriteLine("[Logger settings]");
			writer.WriteLine(String.Format("  Instrument type         ={0}={1}", this.GetDiverName(file.DataLoggerSerie), file.DataLoggerSerie));
			writer.WriteLine("  Status                  =Started =0");
			writer.WriteLine(String.Format("  Serial number           ={0}", file.SerialNumber));
			writer.WriteLine(String.Format("  Instrument number       ={0}", file.InstrumentNumber));
			writer.WriteLine("                          =0");
			writer.WriteLine(String.Format("  Location                ={0}", file.LocationCode));
			// The escaped format prints days, hours, minutes, seconds and tenths, so a 15-minute
			// interval gives "00 00:15:00 0".
			writer.WriteLine(String.Format("  Sample period           ={0}", file.SampleInterval.ToString("dd\\ hh\\:mm\\:ss\\ f")));
			writer.WriteLine(String.Format("  Sample method           ={0}", file.SampleMethod));
			writer.WriteLine(String.Format("  Number of channels      ={0}", file.Channels.Length));

			for (int i = 0; i < file.Channels.Length; i++) {
				ChannelInfo channel = file.Channels[i];

				writer.WriteLine(String.Format("[Channel {0}]", (i+1)));
				writer.WriteLine(String.Format("  Identification          ={0}", channel.IdentificationCode));
				// The value is padded to 10 characters before the unit, so 1.5 with unit m gives
				// "1.5", seven spaces and "m".
				writer.WriteLine(String.Format("  Reference level         ={0}{1}", channel.Reference.ToString(ci).PadRight(10), channel.ReferenceUnit));
				writer.WriteLine(String.Format("  Range                   ={0}{1}", channel.Range.ToString(ci).PadRight(10), channel.RangeUnit));
				// Only the first channel carries the level and altitude lines; the others get two
				// empty lines in their place, so every channel section has the same number of
				// lines.
				if (i == 0) {
					writer.WriteLine("  Master level            =0         m");
					writer.WriteLine("  Altitude                =0         m");
				} else {
					writer.WriteLine();
					writer.WriteLine();
				}
			}

			writer.WriteLine("[Series settings]");
			writer.WriteLine(String.Format("  Serial number           ={0}", file.SerialNumber));
			writer.WriteLine(String.Format("  Instrument number       ={0}", file.InstrumentNumber));
			writer.WriteLine(String.Format("  Location                ={0}", file.LocationCode));
			writer.WriteLine(String.Format("  Sample period           ={0}", file.SampleInterval.ToString("dd\\ hh\\:mm\\:ss\\ f", ci)));
			writer.WriteLine(String.Format("  Sample method           ={0}", file.SampleMethod));
			// The time part is written in reverse order, seconds first, and is followed by the
			// day, the month and a two-digit year.
			writer.WriteLine(String.Format("  Start date / time       ={0}", file.StartTime.ToString("ss:mm:HH dd/MM/yy", ci)));
			// If there is no last measurement, the end time repeats the start time.
			writer.WriteLine(String.Format("  End date / time         ={0}", (file.LastMeasurementTime ?? file.StartTime).ToString("ss:mm:HH dd/MM/yy", ci)));

			for (int i = 0; i < file.Channels.Length; i++) {
				ChannelInfo channel = file.Channels[i];

					writer.WriteLine(String.Format("[Channel {0} from data header]", (i + 1)));
					writer.WriteLine(String.Format("  Identification          ={0}", channel.IdentificationCode));
					writer.WriteLine(String.Format("  Reference level         ={0}{1}", channel.Reference.ToString(ci).PadRight(10), channel.ReferenceUnit));
					writer.WriteLine(String.Format("  Range                   ={0}{1}", channel.Range.ToString(ci).PadRight(10), channel.RangeUnit));
					if (i == 0) {
						writer.WriteLine("  Master level            =0         m");
						writer.WriteLine("  Altitude                =0         m");
					} else {
						writer.WriteLine();
						writer.WriteLine();
					}
			}

			writer.WriteLine("[Data]");
			writer.WriteLine(String.Format("{0}", file.Measurements.Count));
			foreach (Measurement measurement in file.Measurements) {
				// Each row starts with the timestamp to one tenth of a second, followed by a
				// trailing space.
				writer.Write(String.Format("{0}", measurement.DateTime.ToString("yyyy/MM/dd HH:mm:ss.f ",ci)));
				foreach (var value in measurement.Values) {
					string val = value.ToString("", ci);
					// Values are cut, not rounded, to 11 characters, so 1234.56789012 becomes
					// 1234.567890.
					val = val.Length > 11 ? val.Remove(11) : val;
					if (val.Contains('.')) {
						val.TrimEnd('0');
					}
					if (val.Length == 0) {
						val = "0";
					}

					// Each value is right-aligned in an 11-character column after one space.
					writer.Write(String.Format(" {0}", val.PadLeft(11)));
				}
				writer.WriteLine();
			}

			writer.WriteLine("END OF DATA FILE OF DATALOGGER FOR WINDOWS");

			// Flushing moves the buffered text into the stream, and rewinding lets the caller read
			// it from the start; the writer is left open so the stream stays usable.
			writer.Flush();
			memStream.Position = 0;

			return memStream;
		}

		#endregion
	}
}
