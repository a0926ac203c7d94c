/*
 * Tests the logger-side controllers that the Diver window uses, mostly against a FakeDiver made by
 * the LoggerControllerTests helpers. Reading settings gives the instrument number, serial
 * information and raw header. The simple download then takes that header and writes it, followed
 * by the data, into a .dat file. Other tests cover writing a DiverHub UID, turning diagnostic
 * memory banks into daily series and a CSV, keeping the DXT filter list across a rebuilt
 * controller, keeping the download baud rate across a reopened database, and the conductivity
 * calibration options.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using DiverOffice.Tests.Part007Devices;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    /// <summary>
    /// The Diver window's logger, diagnostic, calibration and DXT inclusion list members, on a
    /// test database and FakeDiver.
    /// </summary>
    [Collection("Database")]
    public class LoggerTests : BLDatabase
    {
        /// <summary>
        /// Wraps the long ReadSettings signature, discarding every out value except the last three:
        /// instrument number, serial information and header. It returns the controller's own
        /// success flag.
        /// </summary>
        private static bool ReadSettings(LoggerController controller, out string instrumentNumber, out string serialInformation, out byte[] header)
        {
            return controller.ReadSettings(false, out _, out _, out _, out int _, out _, out _, out _, out LoggerStatus _, out int _, out int _,
                out int _, out _, out double _, out _, out double _, out _, out ConductivityType _, out int _, out bool _, out _,
                out int _, out _, out DateTime _, out _, out int _, out bool _, out instrumentNumber, out serialInformation, out header);
        }

        [Fact]
        public void ReadSettingsOfTheDiverWindowGivesInstrumentNumberSerialInformationAndHeader()
        {
            FakeDiver diver = LoggerControllerTests.MiniDiver();
            LoggerController controller = LoggerControllerTests.ControllerOn(diver);

            Assert.True(ReadSettings(controller, out string instrumentNumber, out string serialInformation, out byte[] header));

            Assert.Equal("INSTRUMENT-000000001", instrumentNumber);
            Assert.Equal("0012 AB123  214", serialInformation.Trim());
            // The header returned is a prefix of the fake logger's memory: longer than 22 bytes
            // but shorter than the whole memory.
            Assert.Equal(diver.Memory.Take(header.Length), header);
            Assert.True(header.Length > 22 && header.Length < diver.Memory.Length);
        }

        [Fact]
        public void SimpleDownloadWritesTheHeaderAndTheDataAfterItIntoTheDatFile()
        {
            FakeDiver diver = LoggerControllerTests.MiniDiver();
            LoggerController controller = LoggerControllerTests.ControllerOn(diver);
            diver.Values["#14"] = "STOPPED".PadRight(13) + " 019999";   // one record of two channels
            // Keeps the first 280 bytes and appends four data bytes and the end marker, so the
            // download meets DataEndByte right after the one record.
            diver.Memory = diver.Memory.Take(280).Concat(new byte[] { 1, 2, 3, 4, LoggerCommand.DataEndByte }).ToArray();
            // The header has to be read first because DownloadDataSimple takes it as its last
            // argument.
            Assert.True(ReadSettings(controller, out _, out _, out byte[] header));
            // Both flags start false and are passed by ref; the download sets them, and the test
            // checks both became true.
            bool eof = false, headerRead = false;

            Assert.True(controller.DownloadDataSimple(DateTime.MinValue, out _, out ExportDatFile file, ref eof, Baudrate.baud19k2,
                ref headerRead, out DataSeriesSettings settings, header));

            Assert.True(eof && headerRead);
            Assert.Equal("WELL 1", settings.Location.Trim());
            // The .dat file begins with exactly the fake's memory, header and data in order, so
            // nothing is reordered or dropped on the way.
            Assert.Equal(diver.Memory, File.ReadAllBytes(file.Filename).Take(diver.Memory.Length));
        }

        [Fact]
        public void DiverHubUidIsWrittenIntoTheInstrumentNumberField()
        {
            FakeDiver diver = LoggerControllerTests.MiniDiver();
            LoggerController controller = LoggerControllerTests.ControllerOn(diver);

            controller.WriteDiverHubUid("UID42");

            // The last command sent is compared as one whole string, so any change in padding or
            // field order makes this test fail.
            Assert.Equal("N24 0012 AB123  2   UID42     -000000001", diver.Sent.Last());
        }

        [Fact]
        public void DiagnosticBanksBecomeDailySeriesAndACsvWithOneRowPerDay()
        {
            // Twelve banks of 4096 bytes filled with 0xFF; entries left at 0xFF give no data
            // point, as the empty humidity series shows.
            byte[] data = Enumerable.Repeat((byte)0xFF, 4096 * 12).ToArray();
            data[0] = 0x01; data[1] = 0x5E;                 // battery min 3.50
            data[2] = 0x01; data[3] = 0x54;                 // 3.40 a day later
            data[2 * 8192] = 0xFF; data[2 * 8192 + 1] = 0x38;   // temperature min -2.00
            DiagnosticDataController controller = DiagnosticDataController.GetInstance();

            // Points are dated from the start date given here: the first entry falls on 1 January
            // and the next on 2 January.
            Dictionary<string, List<DiagnosticDataController.DataPoint>> series = controller.ParseDiagnosticDataToList(data, new DateTime(2024, 1, 1));
            string csv = Path.Combine(folder, "diagnostic.csv");
            DiagnosticDataController.WriteDiagnosticDataToCsv(series, csv);

            Assert.Equal(new[] { 3.5, 3.4 }, series["battery_voltage_min"].Select(p => p.Value));
            Assert.Equal(new DateTime(2024, 1, 2), series["battery_voltage_min"][1].Timestamp);
            Assert.Equal(-2.0, series["temperature_min"].Single().Value);
            Assert.Empty(series["relative_humidity_max"]);
            // The CSV has one header line and one line per day that has any value, separated by
            // ";"; a series with no value on that day leaves its field empty.
            Assert.Equal(new[] { "timestamp;battery_voltage_min;battery_voltage_max;temperature_min;temperature_max;relative_humidity_min;relative_humidity_max",
                "2024-01-01 00:00:00;3.5;;-2;;;", "2024-01-02 00:00:00;3.4;;;;;" }, File.ReadAllLines(csv));
        }

        [Fact]
        public void DxtInclusionListIsStoredAndRefusesToUpdateAnAddressItDoesNotHold()
        {
            DxtNetworkController.GetInstance().CreateDxtFilter("0013A20040A1B2C3");
            // Replaces the stored address with a new one, so the old address should no longer
            // exist.
            DxtNetworkController.GetInstance().UpdateDxtFilter("0013A20040A1B2C3", "00291C13DFFCB862");

            // A new start: the controller is built again.
            DxtNetworkController.DisposeInstanceIfExists();
            DxtNetworkController controller = DxtNetworkController.GetInstance();
            // After the rebuild the list is read back from storage and holds only the replacement
            // address.
            Assert.Equal(new[] { "00291C13DFFCB862" }, controller.GetDxtFilterList());
            Assert.False(controller.DxtFilterExists("0013A20040A1B2C3"));
            // Updating an address the list no longer holds throws DataBLException instead of
            // adding a new entry.
            Assert.Throws<DataBLException>(() => controller.UpdateDxtFilter("0013A20040A1B2C3", "0020E7D2B0586866"));
        }

        [Fact]
        public void DownloadBaudRateStartsAt19200AndIsStoredInTheDatabase()
        {
            // Before anything is set, the maximum download rate read back is 19200.
            Assert.Equal(Baudrate.baud19k2, DataController.GetInstance().GetMaxBaudRateForDataDownload());
            DataController.GetInstance().SetMaxBaudRateForDataDownload(9600);

            // Open disposes the database controller and reopens it on the same folder, so the
            // value read next comes from the database file and not from memory.
            Part008.TempDatabase.Open(folder);
            Assert.Equal(Baudrate.baud9k6, DataController.GetInstance().GetMaxBaudRateForDataDownload());
        }

        [Fact]
        public void OnlyThe12And17CtdOfferConductivityCalibration()
        {
            // IsCeramicCtdDiver returns a tuple; only its conductivity flag is checked, true for
            // type 17 and false for type 24.
            Assert.True(CalibrationController.GetInstance((int)TypeID.Type17_CTD).IsCeramicCtdDiver().conductivity);
            Assert.False(CalibrationController.GetInstance((int)TypeID.Type24_CTD).IsCeramicCtdDiver().conductivity);
        }

        [Fact]
        public void CalibrationFormOffersTheSolutionsInMilliSiemensPerCentimetre()
        {
            // The form is shown so that its controls exist; each checkbox is then found by name
            // through the whole control tree, since Find is called with true.
            using (var form = new DiverOffice.Gui.FormCalibration((int)TypeID.Type17_CTD))
            {
                form.Show();
                Assert.Equal(new[] { "1.413 mS/cm", "5.000 mS/cm", "12.88 mS/cm", "80.00 mS/cm" },
                    new[] { "checkBoxSolution1Point413", "checkBoxSolution5Point000", "checkBoxSolution12Point88", "checkBoxSolution80Point00" }
                        .Select(name => form.Controls.Find(name, true).Single().Text));
            }
        }
    }
}
