using System.Linq;
using DiverOffice.BL;
using DiverOffice.Tests.Part004;
using Xunit;

namespace DiverOffice.Tests.Part007Devices
{
    /// <summary>
    /// No database collection: every call goes to a FakeGate.
    /// </summary>
    public class DxtControllerTests
    {
        // FakeGate.Mac as the GUI holds a DXT address: the 8 bytes in wire order.
        private static readonly byte[] DxtAddress = { 0x00, 0x15, 0x4F, 0x10, 0x00, 0x00, 0x00, 0x01 };

        /// <summary>
        /// Counts only writes longer than 5 bytes with 0xAB first, the opcode second and 0 third.
        /// </summary>
        private static bool Sent(FakeGate gate, byte opcode)
        {
            return gate.Written.Any(w => w.Length > 5 && w[0] == 0xAB && w[1] == opcode && w[2] == 0);
        }

        [Fact]
        public void ReadsTheGatesSerialNumberFirmwareAndFtpParameters()
        {
            DxtController controller = new DxtController(new FakeGate());

            Assert.Equal("GATE0042", controller.GetSerialNumberDiverGate());
            DxtController.DiverGateType type = DxtController.DiverGateType.Unknown;
            Assert.Equal("1.02.03", controller.GetFirmwareVersionDiverGate(ref type));
            Assert.Equal(DxtController.DiverGateType.Mobile, type);
            FtpParameters ftp = controller.GetFtpParametersDiverGate();
            Assert.Equal("ftp.example", ftp.Host);
            Assert.Equal("/Project1/in", ftp.Path);
            // The network id arrives low byte first and shows as the hex number it holds.
            DxtController.DiverGateMSettings settings = controller.GetDiverGateShortRangeParameters();
            Assert.Equal("ABCD", DxtController.NetworkIdByteToString(settings.NetworkId));
            Assert.Equal(29, settings.WakeupSessionDuration);
        }

        [Fact]
        public void ScansForDxtsConnectsToOneAndLetsThePortGoForTheDiverWindow()
        {
            FakeGate gate = new FakeGate();
            DxtController controller = new DxtController(gate);

            Assert.True(controller.ConnectToDXT(DxtAddress));
            Assert.True(Sent(gate, 0x0E));
            // The connect write is 0x06 followed by the eight address bytes in the same order.
            Assert.Contains(gate.Written, w => w[0] == 0x06 && w.Skip(1).Take(8).SequenceEqual(DxtAddress));
            // FormDiver opens the same port through SerialConnection.
            Assert.False(gate.IsOpen);

            gate = new FakeGate();
            // A fresh gate, so Sent sees only this call's writes.
            Assert.True(new DxtController(gate).GetDxtDataDiverGate());
            Assert.True(Sent(gate, 0x13));
            // A DXT the scan did not find is not connected.
            Assert.False(new DxtController(new FakeGate()).ConnectToDXT(new byte[] { 0x00, 0x15, 0x4F, 0x10, 0, 0, 0, 2 }));
        }

        [Fact]
        public void DxtNetworkChangeFailsAndLeavesTheGateAlone()
        {
            FakeGate gate = new FakeGate();

            // The change is refused before anything is written to the gate.
            Assert.False(new DxtController(gate).SetDxtNetworkId(DxtAddress, 0x1234));
            Assert.Empty(gate.Written);
        }

        [Fact]
        public void GateThatDoesNotAnswerGivesTheEmptyResultsTheGuiChecks()
        {
            // A silent gate must give an empty string, not null, for the serial number; null FTP
            // parameters; and false for deep sleep.
            DxtController controller = new DxtController(new FakeGate { Silent = true });

            Assert.Equal(string.Empty, controller.GetSerialNumberDiverGate());
            Assert.Null(controller.GetFtpParametersDiverGate());
            Assert.False(controller.DeepSleepDiverGate());
        }
    }
}
