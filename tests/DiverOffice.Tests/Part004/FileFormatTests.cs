/*
 * Builds data files byte by byte or line by line in a temporary folder and checks that the readers
 * parse them. A memory image must export to CSV, MON and an unchanged DAT and convert to the
 * DataSet layout. Unknown or malformed content must be refused. xUnit creates a new instance for
 * each test, so each test gets its own folder, which Dispose deletes.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ALTALIX.Diver.Avocet;
using ALTALIX.Diver.DataFormats;
using ALTALIX.Diver.Exporters;
using Xunit;

namespace DiverOffice.Tests.Part004
{
    public class FileFormatTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p004-" + Guid.NewGuid().ToString("N"));

        public FileFormatTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// PadRight only lengthens, so a string longer than width keeps its length and shifts every
        /// later field.
        /// </summary>
        private static byte[] Ascii(string s, int width, char pad = '\0') => Encoding.ASCII.GetBytes(s.PadRight(width, pad));

        /// <summary>
        /// Nine fixed-width fields make 84 bytes per channel; the unit text fills both 6-byte unit
        /// slots after the reference and the range.
        /// </summary>
        private static byte[] Channel(string id, string reference, string unit, string range) =>
            new[] { Ascii(id, 20), Ascii(reference, 10), Ascii(unit, 6), Ascii(range, 10), Ascii(unit, 6), Ascii("0", 10), Ascii("", 6), Ascii("0", 10), Ascii("", 6) }.SelectMany(b => b).ToArray();

        /// <summary>A two-channel Micro-Diver memory image: pressure 0..1000 cm, temperature -20..80 C.</summary>
        private string WriteDat(string channel0 = "LEVEL")
        {
            var bytes = new byte[] { 255, 255, 255 }
                .Concat(Ascii("WELL-7", 20, ' ')).Concat(Encoding.ASCII.GetBytes("D1511" + "12345" + "-0215 "))
                .Concat(Ascii("INSTR-1", 20, ' '))
                .Concat(Channel(channel0, "0", "cm", "1000")).Concat(Channel("TEMPERATURE", "-20", "C", "100"))
                .Concat(Encoding.ASCII.GetBytes("00 00:10:00 0" + "T   " + "00:00:12 01/06/20" + "  " + "00:10:12 01/06/20"))
                // values are base 250, low byte first: 60*250 = 15000 of 30000
                .Concat(new byte[] { 0, 60, 100, 50, 0, 72, 100, 50, DatFile.EOF_CHARACTER }).ToArray();
            // The file name is fixed, so a second call overwrites the same file with the same
            // bytes.
            string path = Path.Combine(dir, "logger.DAT");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        [Fact]
        public void DatFileParsesHeaderAndMeasurements()
        {
            var dat = DatFile.Open(WriteDat());

            Assert.Equal("WELL-7", dat.LocationCode);
            Assert.Equal("12345", dat.RealSerialNumber);
            Assert.Equal(2, dat.Channels.Length);
            Assert.Equal(SampleType.FixedTime, dat.SampleType);
            Assert.Equal(new DateTime(2020, 6, 1, 12, 0, 0), dat.StartTime);
            // 500 is 15000/30000 of the 1000 cm range; the temperature bytes 100, 50 give 100 + 50
            // × 250 = 12600, and -20 + 0.42 × 100 = 22.
            Assert.Equal(new[] { 500m, 22m }, dat.Measurements[0].Values);
            Assert.Equal(new[] { 600m, 22m }, dat.Measurements[1].Values);
            Assert.Equal(new DateTime(2020, 6, 1, 12, 10, 0), dat.Measurements[1].DateTime);
        }

        [Fact]
        public void DatFileExportsToCsvMonAndDat()
        {
            var dat = DatFile.Open(WriteDat());
            var manager = new DatFileExportManager();
            string Text(string format) => new StreamReader(manager.Export(dat, format)).ReadToEnd();

            // Empty entries are dropped, so the three lines are the heading and the two records;
            // values are formatted in the current culture.
            var csv = Text("csv").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, csv.Length);
            Assert.StartsWith("\"SERIAL NUMBER\"", csv[0]);
            Assert.Contains("\"LEVEL in cm\"", csv[0]);
            Assert.StartsWith("\"12345\"", csv[2]);
            Assert.Contains(600m.ToString(CultureInfo.CurrentCulture), csv[2]);

            var mon = Text("MON");
            Assert.Contains("Instrument type         =Micro-Diver=15", mon);
            // The data section starts with the record count, 2, followed by the first timestamp.
            Assert.Contains("[Data]" + Environment.NewLine + "2" + Environment.NewLine + "2020/06/01 12:00:00.0 ", mon);
            Assert.EndsWith("END OF DATA FILE OF DATALOGGER FOR WINDOWS" + Environment.NewLine, mon);

            // A DAT export must reproduce the input byte for byte.
            Assert.Equal(File.ReadAllBytes(WriteDat()), ((MemoryStream)manager.Export(dat, "DAT")).ToArray());
            Assert.Throws<NotSupportedException>(() => manager.Export(dat, "XLS"));
        }

        [Fact]
        public void DatFileConvertsToDataSet()
        {
            var ds = DatToDataSetConverter.Convert(DatFile.Open(WriteDat()));

            var header = ds.Tables["dtHeader"].Rows[0];
            Assert.Equal("DI601", header["DiverType"]);
            Assert.Equal("Diver", header["LoggerType"]);
            Assert.Equal("WELL", header["MonitoringType"]);
            var reads = ds.Tables["dtReads"].Rows.Cast<DataRow>().ToList();
            // The reads table holds pressure as float, 500 and 600 as parsed from the image.
            Assert.Equal(new[] { 500f, 600f }, reads.Select(r => (float)r["Pressure"]));
            Assert.Equal(new[] { false, false }, reads.Select(r => (bool)r["IsCompressed"]));
        }

        [Fact]
        public void DataSetAndDatFileRejectUnknownData()
        {
            // DatFile.Open accepts the unknown channel name, and only the conversion rejects it;
            // 200 zero bytes fail to parse as an image.
            var ex = Assert.Throws<Exception>(() => DatToDataSetConverter.Convert(DatFile.Open(WriteDat("FOO"))));
            Assert.Contains("invalid baro type", ex.Message);
            Assert.Throws<FormatException>(() => DatFile.Open(new byte[200]));
        }

        /// <summary>
        /// One 88-byte section: the MAC reversed from BitConverter's little-endian order, four
        /// fixed bytes, the serial space-padded to 10, the block number high byte first, then 64
        /// bytes of 7.
        /// </summary>
        private static byte[] Section(ulong mac, string serial, ushort block) =>
            BitConverter.GetBytes(mac).Reverse().Concat(new byte[] { 0, 0, 1, 0 }).Concat(Encoding.ASCII.GetBytes(serial.PadRight(10)))
                .Concat(new[] { (byte)(block >> 8), (byte)block }).Concat(Enumerable.Repeat((byte)7, 64)).ToArray();

        [Fact]
        public void DxtFileKeepsTelitSectionsWithSerial()
        {
            string path = Path.Combine(dir, "gate.DXT");
            File.WriteAllBytes(path, Section(0x00154F1000000001, "12345", 3)
                .Concat(Section(0x0000000000000002, "22222", 4))
                .Concat(Section(0x00154F1000000003, "", 5)).ToArray());

            // The second section has another MAC prefix and the third a blank serial; only the
            // first is expected to remain.
            var section = Assert.Single(DxtFile.Open(path).Sections);
            Assert.Equal("00154F1000000001", section.MAC);
            Assert.Equal("12345", section.SerialNumber);
            Assert.Equal(3, section.BlockNumber);
            Assert.Equal(ALTALIX.Diver.Communication.DxtFrameType.AllData, section.FrameType);
        }

        [Fact]
        public void LogFileFillsGatewayAndLoggerBlocks()
        {
            string path = Path.Combine(dir, "gate.LOG");
            // The lines are key and value pairs; the unknown key and the unparsable blocks-read
            // value must be passed over without failing the read.
            File.WriteAllText(path, string.Join("\r\n", "Diver-Gate(S):", "Serial number: GATE0042", "Temperature [C]: 21.5",
                "Host GPRS: 127.0.0.1", "Time sent: 2015/03/01 14:05:00", "Unknown key: x",
                "baro-dxt 2:", "Sn Baro: 54321", "Battery voltage Baro [V]: 3.6", "Blocks read: oops", "Missing blocks: 4", ""));

            var log = LogFile.Open(path);

            Assert.Equal("GATE0042", log.DiverGateSBlock.SerialNumber);
            Assert.Equal(21.5f, log.DiverGateSBlock.TemperatureInC);
            Assert.Equal("127.0.0.1", log.DiverGateSBlock.HostGprs);
            Assert.Equal(new DateTime(2015, 3, 1, 14, 5, 0), log.DiverGateSBlock.TimeSent);
            var baro = Assert.Single(log.DataLoggerBlocks);
            Assert.True(baro.IsBaro);
            // The number in the baro-dxt heading becomes DxtNumber.
            Assert.Equal(2, baro.DxtNumber);
            Assert.Equal("54321", baro.SerialNumber);
            Assert.Equal(3.6f, baro.BatteryVoltageInV);
            Assert.Null(baro.BlocksRead);
            Assert.Equal(4, baro.MissingBlocks);
            // A serial line with no gateway heading before it is expected to throw.
            Assert.Throws<Exception>(() => LogFile.Open(Encoding.ASCII.GetBytes("Serial number: X\r\n")));
        }
    }
}
