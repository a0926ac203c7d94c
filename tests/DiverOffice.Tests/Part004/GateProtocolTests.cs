/*
 * Runs the gateway protocol classes against a FakeGate that records the frames written to it and
 * answers by opcode, with reply bytes a test can override. The DiverGate constructor identifies
 * the gateway, commands run through Execute on it, and a DataLogger reaches a logger through a Dxt
 * bound to the gateway and a MAC. The tests cover identification, stuffed command frames, an error
 * acknowledgement, checksum checks on logger frames, a short identification reply and a fractional
 * sample interval.
 */
using System;
using System.Linq;
using System.Text;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.DataLoggerCommands;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.Devices;
using Xunit;

namespace DiverOffice.Tests.Part004
{
    public class GateProtocolTests
    {
        [Fact]
        public void GatewayIdentifiesAndAnswersStuffedCommands()
        {
            var fake = new FakeGate();
            // Identification happens in the constructor; the assertions only read its results.
            var gate = new DiverGate(fake);

            Assert.True(gate.Identified);
            Assert.Equal("GATE0042", gate.SerialNumber);
            Assert.Equal((byte?)120, gate.CommSessionDuration);

            var battery = new GetBatteryLevel();
            battery.Execute(gate);
            // The whole frame the command wrote, checksum included, must be the last write the
            // fake saw.
            Assert.Equal(new byte[] { 0xAB, 0x09, 0x00, 0x00, 0x00, 0xFF, 0xCD }, fake.Written.Last());
            Assert.Equal(ResponseStatus.Succes, battery.ResponseStatus);
            Assert.Equal(87, battery.Level);

            var sr = new GetSRParameters();
            sr.Execute(gate);
            Assert.Equal(FakeGate.NetworkId, sr.NetworkId);

            fake.Replies[GetStatus.OPCODE] = new byte[] { 0x10, 0x00, 0x01, 0x04, 0x02 }; // command, SR, BT, GSM
            var status = new GetStatus();
            status.Execute(gate);
            Assert.Equal(GetStatus.BTStatus.Paired, status.BtStatus);
            Assert.Equal(GetStatus.GSMStatus.Registered, status.GsmStatus);
        }

        [Fact]
        public void LoggerBehindDxtIsIdentifiedAndDownloadsUntilEof()
        {
            var gate = new DiverGate(new FakeGate());
            // The logger is reached through the gateway at the fake's MAC; "12345" is the serial
            // every section must carry.
            var logger = new DataLogger(new Dxt(gate, FakeGate.Mac), "12345");

            var sections = logger.RequestAllData();

            Assert.False(logger.IsBaro);
            Assert.Equal(3755, logger.MaxBlockNumber);
            // The download stops after block 1, the section marked with end of file.
            Assert.Equal(new ushort[] { 0, 1 }, sections.Select(s => s.BlockNumber));
            Assert.All(sections, s => Assert.Equal("12345", s.SerialNumber));
            Assert.Equal(FakeGate.Mac, sections[0].MAC);
            Assert.True(sections[1].ContainsEOF);
        }

        [Fact]
        public void GatewayErrorAckAndBadChecksumThrow()
        {
            var fake = new FakeGate();
            var gate = new DiverGate(fake);
            // The fake acknowledges with this opcode in place of the command's, and Execute throws
            // with the message below.
            fake.AckOpcodeOverride = 0xFF;
            var ex = Assert.Throws<Exception>(() => new GetBatteryLevel().Execute(gate));
            Assert.Equal("Invalid command format", ex.Message);

            var frame = FakeGate.Frame("D11", new byte[17]);
            Assert.Equal("D11", new DiverFrame(frame).DiverCommand);
            // After the last byte is changed, parsing the same frame must throw.
            frame[frame.Length - 1]++;
            Assert.Throws<Exception>(() => new DiverFrame(frame));
        }

        [Fact]
        public void GatewayWithAShortEscapeReplyStaysUnidentified()
        {
            // A two-byte escape reply is too short to identify the gateway from; the constructor
            // leaves Identified false and does not throw.
            var gate = new DiverGate(new FakeGate { EscapeReply = new byte[] { 0xAB, 0x2B } });

            Assert.False(gate.Identified);
        }

        [Fact]
        public void SampleIntervalOfAFractionalUnitIsSentAsWholeUnits()
        {
            // 2.5 minutes goes out as whole minutes, M02; the half minute is not sent.
            var frame = new SetSampleRateCommand().CreateRequest(TimeSpan.FromMinutes(2.5));

            Assert.Equal("M02", Encoding.ASCII.GetString(frame.DataField));
        }
    }
}
