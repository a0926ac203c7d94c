/*
 * Drives LoggerController and the LoggerImp classes against a FakeDiver. Each test asserts the
 * frames sent, which diver.Sent records as the command code followed by its data, and the values
 * decoded from the replies. MiniDiver builds a stopped Diver: its Values answer the read commands
 * and its Memory holds a DAT header followed by the end byte. ControllerOn rewires the singleton
 * controller's Logger to the fake through reflection. FakeDiver times out on any command it has no
 * value for and on any reply whose length differs from what the reader expects, so the fixture
 * strings must have exact lengths.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part007Devices
{
    [Collection("Database")]
    public class LoggerControllerTests : BLDatabase
    {
        /// <summary>
        /// A stopped Mini-Diver (type 14, two channels) with an empty memory: its DAT header and
        /// the end byte right after it.
        /// </summary>
        internal static FakeDiver MiniDiver()
        {
            // Each Values entry is the raw data of one command's reply. FakeDiver wraps it in SOH,
            // code, STX, ETX and a checksum, and the whole frame must match the expected length,
            // so padding such as PadRight(20) is part of the fixture.
            FakeDiver diver = new FakeDiver();
            diver.Values["C14"] = "14 MINI-DIVER  01.08";
            diver.Values["N24"] = "0012 AB123  2   " + "INSTRUMENT-000000001";
            diver.Values["!5"] = "3.6V ";
            diver.Values["L14"] = "WELL 1".PadRight(20);
            diver.Values["S3"] = "M10";
            diver.Values["P4"] = "T   ";
            // The status text is padded to 13 characters, then a space and six digits; the
            // settings test reads memoryLeft back from those digits as 20000.
            diver.Values["#14"] = "STOPPED".PadRight(13) + " 020000";
            diver.Values["T10"] = "    1000.0cmH2O ";
            diver.Values["D11"] = "24/03/05 10:20:30";

            // 281 bytes of spaces, with header fields copied in at fixed offsets and the end byte
            // at index 280. A memory read past the end is filled with 0xFF by FakeDiver. For
            // example, the M80 read at 0x100 gets bytes 256 to 280, then 103 bytes of 0xFF to make
            // up 128.
            byte[] memory = Enumerable.Repeat((byte)' ', 281).ToArray();
            memory[0] = memory[1] = memory[2] = 0xFF;
            Encoding.ASCII.GetBytes("WELL 1").CopyTo(memory, 3);
            Encoding.ASCII.GetBytes("0012 AB123  214 INSTRUMENT-000000001").CopyTo(memory, 23);
            // Times are stored as seconds:minutes:hours day/month/year, so 00:00:12 01/03/24 is
            // 12:00:00 on 1 March 2024, which matches startDiverTime in the settings test.
            Encoding.ASCII.GetBytes("00 00 10 00 0T   00:00:12 01/03/24").CopyTo(memory, 227);   // rate, method, start
            Encoding.ASCII.GetBytes("00:00:12 01/03/24").CopyTo(memory, 263);                     // end
            memory[280] = LoggerCommand.DataEndByte;
            diver.Memory = memory;
            return diver;
        }

        /// <summary>
        /// The controller's Logger opens a SerialConnection, which can't reach a port here; the
        /// fake takes its place, with the implementation the Logger starts with.
        /// </summary>
        internal static LoggerController ControllerOn(ILoggerConnection connection)
        {
            // GetInstance returns the shared controller, so every test that calls this helper
            // rewires the same object.
            LoggerController controller = LoggerController.GetInstance();
            Logger logger = (Logger)typeof(LoggerController).GetField("m_logger", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(controller);
            typeof(Logger).GetField("m_conn", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(logger, connection);
            // The implementation is also built over the fake, so both the Logger's connection
            // field and its implementation field go through the same FakeDiver.
            typeof(Logger).GetField("m_loggerImp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(logger, new LoggerImpDefault(connection));
            return controller;
        }

        [Fact]
        public void ReadSettingsSendsTheReadCommandsAndDecodesTheReplies()
        {
            FakeDiver diver = MiniDiver();
            LoggerController controller = ControllerOn(diver);

            string typeName, serialNumber, locationName, sampleRateValue, sampleMethod, thresholdValue, altitudeUnit,
                pressureRangeUnit, conductivityRangeUnit, firmwareVersion, fastSampleRateValue, stopDiverTime;
            int sampleRateUnitIndex, memoryLeft, memoryCapacity, altitudeValue, batteryAvailable, fastSampleRateUnitIndex, totalisation;
            double pressureRangeValue, conductivityRangeValue;
            LoggerStatus loggerStatus;
            ConductivityType conductivityType;
            bool lowBattery;
            DateTime startDiverTime;
            Assert.True(controller.ReadSettings(false, true, out typeName, out serialNumber, out locationName, out sampleRateUnitIndex,
                out sampleRateValue, out sampleMethod, out thresholdValue, out loggerStatus, out memoryLeft, out memoryCapacity,
                out altitudeValue, out altitudeUnit, out pressureRangeValue, out pressureRangeUnit, out conductivityRangeValue,
                out conductivityRangeUnit, out conductivityType, out batteryAvailable, out lowBattery, out firmwareVersion,
                out fastSampleRateUnitIndex, out fastSampleRateValue, out startDiverTime, out stopDiverTime, out totalisation));

            // This is the exact order of what was sent: the header reads from C14 to D11 with one
            // M40 read at 0x000C0 among them, then three 128-byte M80 reads at 0x00000, 0x00080
            // and 0x00100.
            Assert.Equal(new[] { "C14", "N24", "!5", "L14", "S3", "P4", "#14", "T10", "M40 000C0", "D11",
                "M80 00000", "M80 00080", "M80 00100" }, diver.Sent);
            // The controller disconnects when it finishes reading, so Connected is false again.
            Assert.False(diver.Connected);
            Assert.Equal(14, controller.TypeID);
            Assert.Equal("01.08", firmwareVersion);
            Assert.Equal("AB123", serialNumber);
            Assert.Equal("WELL 1", locationName);
            Assert.Equal((int)LoggerSampleRateUnit.Minute, sampleRateUnitIndex);
            Assert.Equal("10", sampleRateValue);
            Assert.Equal(LoggerStatus.Stopped, loggerStatus);
            Assert.Equal(20000, memoryLeft);
            // 88 is the figure the controller derives from the "3.6V " reply to !5.
            Assert.Equal(88, batteryAvailable);
            Assert.False(lowBattery);
            Assert.Equal(new DateTime(2024, 3, 1, 12, 0, 0), startDiverTime);
        }

        [Fact]
        public void ASamplingMethodNameThatFillsItsFieldIsReadBackWhole()
        {
            FakeDiver diver = new FakeDiver();
            diver.Connect();
            string name = "PUMPING TEST 0123456789ABCDEFGH";
            // Memory reaches 32 bytes past the last name pointer. The 31-character name is written
            // at all three pointers, so each implementation finds it at whichever pointer it
            // reads.
            diver.Memory = new byte[LoggerImp.POINTER_PUMPTEST_NAME_TD_19_21 + 32];
            foreach (int pointer in new[] { LoggerImp.POINTER_PUMPTEST_NAME_TD, LoggerImp.POINTER_PUMPTEST_NAME_CTD, LoggerImp.POINTER_PUMPTEST_NAME_TD_19_21 })
                Encoding.ASCII.GetBytes(name).CopyTo(diver.Memory, pointer);

            LoggerImp[] imps = { new LoggerImp15(diver), new LoggerImp16(diver), new LoggerImp17(diver), new LoggerImp19(diver), new LoggerImp21(diver) };
            // Every implementation must return the whole name; a read that dropped a character
            // would fail the comparison.
            Assert.Equal(Enumerable.Repeat(name, imps.Length), imps.Select(imp => { string read; imp.ReadNewSamplingMethodDisplayName(out read); return read; }));
        }

        [Fact]
        public void TimesAreSentToTheLoggerWithSlashesWhateverTheCulture()
        {
            FakeDiver diver = MiniDiver();
            diver.Connect();
            // Both replies are 17 spaces, the length that the senders expect back; the D11 reply
            // comes from MiniDiver.
            diver.Values["B11"] = "".PadRight(17);
            diver.Values["d11"] = "".PadRight(17);
            DateTime time = new DateTime(2024, 3, 5, 10, 20, 30);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // nl-NL uses a date separator other than the slash. A format that followed the current
            // culture would therefore show here, and finally restores the thread's culture
            // afterwards.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("nl-NL");
            try
            {
                new LoggerImpDefault(diver).SyncClock(time);
                new LoggerImpDefault(diver).StartInFuture(time);
                new LoggerImp19(diver).UpdatePartialDownloadSettings(time);
                new LoggerImp21(diver).UpdatePartialDownloadSettings(time);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            // SyncClock and StartInFuture send yy/MM/dd HH:mm:ss. Both partial-download updates
            // send the reverse order, ss:mm:HH dd/MM/yy, as in 30:20:10 05/03/24 for 10:20:30 on 5
            // March 2024.
            Assert.Equal(new[] { "D11 24/03/05 10:20:30", "B11 24/03/05 10:20:30", "d11 30:20:10 05/03/24", "d11 30:20:10 05/03/24" }, diver.Sent);
        }

        [Fact]
        public void TdDiverActualValuesAreItsPressureAndTemperature()
        {
            FakeDiver diver = new FakeDiver();
            diver.Connect();
            // Each reply is padded to its expected length; any other length makes FakeDiver time
            // out.
            diver.Values["I14"] = "PRESSURE".PadRight(20);
            diver.Values["V10"] = "    1000.0cmH2O ";
            diver.Values["Q10"] = "         0m     ";
            diver.Values["J14"] = "TEMPERATURE".PadRight(20);
            diver.Values["U10"] = "    12.340deg C ";
            diver.Values["D11"] = "24/03/05 10:20:30";

            // values[1] is the second channel. Its value 12.34 and the unit "deg C" are split from
            // the U10 reply "    12.340deg C ".
            ActualValueCollection values = new LoggerImp10(diver).DownloadActualData();

            Assert.Equal("TEMPERATURE", values[1].Parameter);
            Assert.Equal(12.34, values[1].ParameterValueUnit.Value);
            Assert.Equal("deg C", values[1].ParameterValueUnit.ExportUnit);
        }

        [Fact]
        public void LoggerThatDoesNotAnswerEndsInACommunicationException()
        {
            FakeDiver diver = new FakeDiver();
            // No Values are set, so the first command gets a timeout CommunicationException from
            // FakeDiver.
            LoggerController controller = ControllerOn(diver);
            Assert.Throws<CommunicationException>(() => controller.GetObjectLogger(false, DxtController.DiverType.DiverAll));
            // The exception still leaves the fake disconnected.
            Assert.False(diver.Connected);
        }

        [Fact]
        public void DownloadWritesTheDatFileIntoTheProjectsDatFolder()
        {
            FakeDiver diver = MiniDiver();
            LoggerController controller = ControllerOn(diver);
            controller.GetObjectLogger(false, DxtController.DiverType.DiverAll);
            controller.Downloading += delegate { };
            int block;
            string fileName;
            bool eof;

            // The Mini-Diver's memory holds only a header before the end byte, so this download
            // has no samples to read but still writes one file.
            Assert.True(controller.DownloadData(DataDownloadMethod.All, TypeOfConnectedDevice.ReadingUnit, DateTime.MaxValue,
                out block, out fileName, false, out eof, Baudrate.baud9k6));

            // folder is the test database folder; exactly one .DAT file is expected under
            // projects/project1/DAT.
            Assert.Single(System.IO.Directory.GetFiles(System.IO.Path.Combine(folder, "projects", "project1", "DAT"), "*.DAT"));
        }
    }
}
