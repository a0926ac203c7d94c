/*
 * Drives the gateway configuration wizard against a FakeGate that records every frame written to
 * it and answers with replies set per opcode. Each test builds a MainViewModel, usually through
 * Advanced, and then either sets CurrentStep, which starts the step's read from the gate, or calls
 * CommitAsync or NextCommand, which send the step's settings. The tests poll with Until, because
 * reads and commits run asynchronously and report progress through IsBusy. Assertions decode the
 * unstuffed frames by fixed byte offsets, while ReplyStatus and Silent make the fake fail. The
 * simple-mode tests first write the app settings that those steps read.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.GateSConfigurator;
using ALTALIX.Diver.GateSConfigurator.ViewModels;
using DiverOffice.Tests.Part004;
using DiverOffice.Tests.Part008;
using Xunit;

namespace DiverOffice.Tests.Part001
{
    [Collection("Database")] // shares the writable app settings
    public class GateSConfiguratorTests
    {
        /// <summary>
        /// Polls up to 500 times at 20 ms, about 10 s in all, then asserts the condition once more,
        /// so a timeout fails the test instead of passing quietly.
        /// </summary>
        private static async Task Until(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++) await Task.Delay(20);
            Assert.True(condition());
        }

        // The unstuffed command frames the wizard sent with this opcode.
        private static List<byte[]> Sent(FakeGate fake, ushort op) =>
            fake.Written.ToArray().Select(FakeGate.Unstuff).Where(f => f.Length > 6 && f[0] == 0xAB && f[1] == op && f[2] == 0).ToList();

        /// <summary>
        /// Sets Advance mode before connecting, so Steps holds the advanced steps that the tests
        /// pick out with OfType and Single.
        /// </summary>
        private static (MainViewModel, FakeGate) Advanced()
        {
            var fake = new FakeGate();
            var mvm = new MainViewModel();
            mvm.ConfigMode = ConfigMode.Advance;
            mvm.SetGateS(new DiverGate(fake));
            return (mvm, fake);
        }

        [Fact]
        public async Task ModeSelectionLaysOutTheChosenModesSteps()
        {
            var mvm = new MainViewModel();
            Assert.IsType<ModeSelectionViewModel>(mvm.CurrentStep);
            ((ModeSelectionViewModel)mvm.CurrentStep).SelectedConfigMode = ConfigMode.Advance;

            // Next runs asynchronously, so the test waits for the connection step to become
            // current and stop being busy.
            mvm.NextCommand.Execute(null);

            await Until(() => mvm.CurrentStep is ConnectionViewModel && !mvm.CurrentStep.IsBusy);
            Assert.Equal(ConfigMode.Advance, mvm.ConfigMode);
            Assert.Contains(mvm.Steps, s => s is FtpSettingsViewModel);
            Assert.IsType<WakeupSettingsViewModel>(mvm.Steps.Last());
        }

        [Fact]
        public async Task FtpSettingsAreReadOnActivationAndWrittenOnCommit()
        {
            var (mvm, fake) = Advanced();
            var ftp = mvm.Steps.OfType<FtpSettingsViewModel>().Single();

            mvm.CurrentStep = ftp;
            // Making the step current starts its read, and Port gets a value only once the gate's
            // reply has been applied.
            await Until(() => ftp.Port.HasValue && !ftp.IsBusy);
            Assert.Equal("ftp.example", ftp.Address);
            Assert.Equal((ushort)21, ftp.Port);
            Assert.Equal("/Project1/in", ftp.ProjectName);
            Assert.False(ftp.HasErrors);

            // The backslash is sent as a slash: the folder field at offset 98 reads "proj/other".
            ftp.ProjectName = @"proj\other";
            Assert.True(await ftp.CommitAsync());
            var set = Sent(fake, 0x25).Single();
            // Frame layout used here: byte 3 is a field mask, the host is 30 bytes from offset 6,
            // the port is little-endian at 36 and 37, the user name is 30 bytes from 38, and the
            // folder is 60 bytes from 98.
            Assert.Equal(0x13, set[3]); // host, port and folder; credentials left as stored
            Assert.Equal("ftp.example", Encoding.ASCII.GetString(set, 6, 30).TrimEnd('\0'));
            Assert.Equal(21, set[36] | set[37] << 8);
            Assert.Equal("proj/other", Encoding.ASCII.GetString(set, 98, 60).TrimEnd('\0'));

            ftp.ChangeCredentials = true;
            ftp.Username = "user";
            ftp.Password = "secret";
            Assert.True(await ftp.CommitAsync());
            set = Sent(fake, 0x25).Last();
            // Changing the credentials adds 0x0C to the mask, so 0x13 becomes 0x1F and the user
            // name is sent as well.
            Assert.Equal(0x1F, set[3]);
            Assert.Equal("user", Encoding.ASCII.GetString(set, 38, 30).TrimEnd('\0'));

            // A reply status of 2 from the gate makes CommitAsync return false.
            fake.ReplyStatus = 2;
            Assert.False(await ftp.CommitAsync());
        }

        [Fact]
        public async Task NextDoesNotCommitAStepWithErrors()
        {
            var (mvm, fake) = Advanced();
            var ftp = mvm.Steps.OfType<FtpSettingsViewModel>().Single();
            mvm.CurrentStep = ftp;
            await Until(() => ftp.Port.HasValue && !ftp.IsBusy);

            ftp.Address = "";
            Assert.False(mvm.NextCommand.CanExecute(null));
            mvm.NextCommand.Execute(null);
            // Gives any commit that Next might have started time to send a frame before the test
            // checks that none was sent.
            await Task.Delay(200);
            Assert.Same(ftp, mvm.CurrentStep);
            Assert.Empty(Sent(fake, 0x25));
            Assert.True(ftp.HasErrors);
            Assert.False(mvm.NextCommand.CanExecute(null));
        }

        [Fact]
        public async Task WakeupIsReadThenClockScheduleAndDeepSleepAreSentAndTheWizardCompletes()
        {
            var (mvm, fake) = Advanced();
            var start = DateTime.Today.AddDays(2).AddHours(6).AddMinutes(30);
            // Reply bytes are day, month, year minus 2000, hour, minute and interval in minutes,
            // so 90 is read back as a 90-minute WakeupInterval.
            fake.Replies[0x29] = new byte[] { (byte)start.Day, (byte)start.Month, (byte)(start.Year - 2000), 6, 30, 90, 0 };
            var wakeup = mvm.Steps.OfType<WakeupSettingsViewModel>().Single();

            mvm.CurrentStep = wakeup;
            await Until(() => wakeup.WakeupInterval == TimeSpan.FromMinutes(90) && !wakeup.IsBusy);
            Assert.Equal(start, wakeup.WakeupTime);

            wakeup.WakeupInterval = TimeSpan.FromMinutes(10);
            // A 10-minute interval is flagged as an error, while the 2 hours set next is accepted.
            Assert.True(wakeup.HasErrors);
            wakeup.WakeupInterval = TimeSpan.FromHours(2);

            mvm.NextCommand.Execute(null);
            await Until(() => mvm.IsCompleted);

            var ops = fake.Written.Select(FakeGate.Unstuff).Where(f => f.Length > 6).Select(f => f[1]).ToList();
            // From the 0x29 read on, the frames go out in exactly this order, so the schedule is
            // sent only after the 0x01 frame.
            Assert.Equal(new byte[] { 0x29, 0x01, 0x26, 0x1B }, ops.Skip(ops.IndexOf(0x29)));
            var schedule = Sent(fake, 0x26).Single();
            // The schedule keeps the stored date and time and carries the new interval as 120
            // minutes.
            Assert.Equal(new byte[] { (byte)start.Day, (byte)start.Month, (byte)(start.Year - 2000), 6, 30, 120, 0 }, schedule.Skip(6).Take(7));
            Assert.Equal("00 02:00", mvm.Overview.Single(o => o.Key == "Wake up settings").Value["WakeupInterval"]);

            // A further Next once the wizard is completed finishes it without waiting.
            mvm.NextCommand.Execute(null);
            Assert.True(mvm.IsFinished);
        }

        [Fact]
        public async Task AStoredWakeupTimeInThePastIsMovedAheadAndAFailedClockSetStopsTheCommit()
        {
            var (mvm, fake) = Advanced();
            // The stored time is 1 January 2020 at 00:00, in the past, so the step moves it ahead
            // to 3 to 6 minutes from now with the seconds set to zero.
            fake.Replies[0x29] = new byte[] { 1, 1, 20, 0, 0, 15, 0 };
            var wakeup = mvm.Steps.OfType<WakeupSettingsViewModel>().Single();

            mvm.CurrentStep = wakeup;
            await Until(() => wakeup.WakeupInterval == TimeSpan.FromMinutes(15) && !wakeup.IsBusy);
            Assert.InRange(wakeup.WakeupTime.Value, DateTime.Now.AddMinutes(3), DateTime.Now.AddMinutes(6));
            Assert.Equal(0, wakeup.WakeupTime.Value.Second);

            fake.ReplyStatus = 2;
            Assert.False(await wakeup.CommitAsync());
            // When the first set fails, the commit stops before any 0x26 schedule frame is sent.
            Assert.Empty(Sent(fake, 0x26));
        }

        // Simple mode takes the gateway settings from the app settings.
        private static void SimpleConfig(string dns)
        {
            // Runs TempDatabase's static constructor before the values below are written, so
            // anything it does to the app settings cannot overwrite them later.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TempDatabase).TypeHandle);
            var settings = ConfigurationManager.AppSettings;
            settings["RadioChannel"] = "20";
            settings["CommSlotDuration"] = "15";
            settings["CommSessionDuration"] = "30";
            settings["WakeupSessionDuration"] = "29";
            settings["CollectionMode"] = "AllData";
            settings["ApnAddress"] = settings["ApnUsername"] = settings["ApnPassword"] = "";
            settings["ApnDns1"] = settings["ApnDns2"] = dns;
        }

        [Fact]
        public async Task SimpleNetworkStepWritesTheConfiguredChannel()
        {
            SimpleConfig("0.0.0.0");
            var (mvm, fake) = Advanced();
            Assert.True(await new SimpleDiverNetworkSettingsViewModel(mvm).CommitAsync());
            // Byte 6 of the 0x04 frame carries the configured radio channel, 20.
            Assert.Equal(20, Sent(fake, 0x04).Single()[6]);
        }

        [Fact]
        public async Task SimpleRadioStepReadsBackTheLoggerCountItWritesAndRefusesASessionBeyondAByte()
        {
            SimpleConfig(""); // no valid DNS configured
            var (mvm, fake) = Advanced();
            var radio = new SimpleRadioSettingsViewModel(mvm);

            mvm.CurrentStep = radio; // the gate holds a session of 120 s: 4 loggers of 30 s
            await Until(() => radio.NumberOfDXTs == 4 && !radio.IsBusy);
            Assert.True(await radio.CommitAsync());
            // The session is sent as 120 s, that is 4 loggers of 30 s each.
            Assert.Equal(120, Sent(fake, 0x04).Single()[42]);
            Assert.Equal(new byte[8], Sent(fake, 0x07).Single().Skip(96).Take(8));
            Assert.Equal("0.0.0.0", radio.GetPropertiesOverview()["Dns2"]);

            // 9 loggers of 30 s make 270 s, which does not fit in a byte, so the commit is refused
            // and no second 0x04 frame is sent.
            radio.NumberOfDXTs = 9; // 270 s
            Assert.False(await radio.CommitAsync());
            Assert.Single(Sent(fake, 0x04));
        }

        [Fact]
        public void ChoosingAProviderWithoutApnsClearsTheApnFields()
        {
            var (mvm, _) = Advanced();
            var apn = new SimpleAPNSettingsViewModel(mvm);
            // A provider whose gsm entry has no APNs leaves no APN selected and an empty address.
            apn.SelectedProvider = new provider { gsm = new gsm() };
            Assert.Null(apn.SelectedApn);
            Assert.Equal("", apn.Address);
        }

        [Fact]
        public async Task RadioStepShowsItsDefaultsAgainWhenTheReadFailsOnReturn()
        {
            var (mvm, fake) = Advanced();
            var radio = mvm.Steps.OfType<RadioSettingsViewModel>().Single();
            mvm.CurrentStep = radio;
            await Until(() => radio.CommSession == 120 && !radio.IsBusy);
            radio.CommSession = 40;
            // Leaving the step and coming back reads again, and Silent makes that read fail.
            mvm.CurrentStep = mvm.Steps[0];

            fake.Silent = true;
            var changed = new List<string>();
            radio.PropertyChanged += (sender, args) => changed.Add(args.PropertyName);
            mvm.CurrentStep = radio;
            await Until(() => !radio.IsBusy);
            // The failed read brings back the default of 30 instead of the edited 40, and raises
            // PropertyChanged for CommSession so the view refreshes.
            Assert.Equal(30, radio.CommSession);
            Assert.Contains("CommSession", changed);
        }
    }
}
