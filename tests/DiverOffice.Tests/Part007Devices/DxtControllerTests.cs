/*
 * Checks DxtController and the diverGate diagnostics against a FakeGate, judging each call by the
 * buffers it leaves in gate.Written and by the values it decodes from the fake's replies. Sent
 * matches a written buffer by its first three bytes only, so a test can confirm a command went out
 * without checking its payload. One multi-line gate log, SessionWithOneDxt, is fed to
 * DiverGateComInterpreterSession either directly or through the diagnostics form. For the form,
 * reflection sets the private session field and hooks the private property-changed handler, so the
 * form builds its rows without a real gate.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Diagnostics.DiverGateS;
using DiverOffice.Tests.Part004;
using Xunit;

namespace DiverOffice.Tests.Part007Devices
{
    /// <summary>
    /// Tests in the same xUnit collection run one after another, never in parallel with each other.
    /// </summary>
    [Collection("Database")] // the diagnostics window
    public class DxtControllerTests
    {
        // FakeGate.Mac as the GUI holds a DXT address: the 8 bytes in wire order.
        private static readonly byte[] DxtAddress = { 0x00, 0x15, 0x4F, 0x10, 0x00, 0x00, 0x00, 0x01 };

        /// <summary>
        /// True when any written buffer is longer than 5 bytes and starts with 0xAB, the given
        /// opcode and a zero byte. For example, Sent(gate, 0x0E) matches a buffer beginning AB 0E
        /// 00, whatever follows.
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
            // type is passed by ref and starts as Unknown, so the check for Mobile shows that the
            // firmware call set it.
            DxtController.DiverGateType type = DxtController.DiverGateType.Unknown;
            Assert.Equal("1.02.03", controller.GetFirmwareVersionDiverGate(ref type));
            Assert.Equal(DxtController.DiverGateType.Mobile, type);
            // ftp is used without a null check; against a silent gate this call returns null, as
            // the last test shows.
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

            // ConnectToDXT succeeds only for an address the scan reported; the last check in this
            // test uses one that differs in its final byte.
            Assert.True(controller.ConnectToDXT(DxtAddress));
            Assert.True(Sent(gate, 0x0E));
            // A buffer starting with 0x06 must carry the 8 address bytes in the same order that
            // DxtAddress holds them.
            Assert.Contains(gate.Written, w => w[0] == 0x06 && w.Skip(1).Take(8).SequenceEqual(DxtAddress));
            // FormDiver opens the same port through SerialConnection.
            Assert.False(gate.IsOpen);

            // A new gate starts with an empty Written list, so the 0x13 check can only match a
            // buffer from the data request.
            gate = new FakeGate();
            Assert.True(new DxtController(gate).GetDxtDataDiverGate());
            Assert.True(Sent(gate, 0x13));
            // A DXT the scan did not find is not connected.
            Assert.False(new DxtController(new FakeGate()).ConnectToDXT(new byte[] { 0x00, 0x15, 0x4F, 0x10, 0, 0, 0, 2 }));
        }

        [Fact]
        public void DxtNetworkChangeFailsAndLeavesTheGateAlone()
        {
            FakeGate gate = new FakeGate();

            // The call must fail before it writes anything; the empty Written list proves that no
            // byte reached the gate.
            Assert.False(new DxtController(gate).SetDxtNetworkId(DxtAddress, 0x1234));
            Assert.Empty(gate.Written);
        }

        // A gate's diagnostics output for a session with one DXT whose file upload fails.
        private const string SessionWithOneDxt =
            "Function scanDxt\r\nupdateDxtList: DXT0001\r\nTurning off SR\r\nFunction getDxtData\r\nreceivedRaw 512\r\n" +
            "Function gsmTurnOn\r\nSIM Ready\r\nRegistered SIM: 1234\r\n+COPS: 0,0,\"Provider\"\r\nFunction gsmFTPput\r\n" +
            "filename /data/DXT0001.DXT\r\nError ftpput\r\nfilename /data/GATE0042.log\r\nFile GATE0042.log has been sent\r\n" +
            "Function gsmCreateControlInterface\r\n";

        [Fact]
        public void DiagnosticsSession_GsmTurnedOffBeforeTheServerAnswersRecordsAFailedConnection()
        {
            // The log is interpreted in two chunks. After the first chunk the session is still
            // trying to reach the backend, and the gsmTurnOff line alone moves it to Done with the
            // connection marked failed.
            var session = new DiverGateComInterpreterSession();
            session.Interpret(SessionWithOneDxt);
            Assert.Equal(ConnectionToBackendState.TryingToConnect, session.ConnectionToBackendState);
            session.Interpret("Function gsmTurnOff\r\n");
            Assert.Equal(DiverGateComInterpreterSession.State.Done, session.CurrentState);
            Assert.Equal(ConnectionToBackendState.FailedToConnect, session.ConnectionToBackendState);
        }

        [Fact]
        public void DiagnosticsWindow_ReportsTheFailedFileUploadOfASingleDxt()
        {
            using (var form = new FormDiverGateSDiagnostics())
            {
                // The form is shown so that its controls exist and Controls.Find can search them;
                // using disposes the form at the end.
                form.Show();
                var session = new DiverGateComInterpreterSession();
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                // This replaces the form's session and hooks the form's private handler to
                // PropertyChanged, so each session change updates the form as it would in a live
                // session.
                typeof(FormDiverGateSDiagnostics).GetField("_currentSession", flags).SetValue(form, session);
                MethodInfo handler = typeof(FormDiverGateSDiagnostics).GetMethod("OnDiverGateComInterpreterSessionPropertyChanged", flags);
                session.PropertyChanged += (sender, e) => handler.Invoke(form, new[] { sender, e });

                // A single Interpret call covers the whole log, ending in gsmTurnOff.
                session.Interpret(SessionWithOneDxt + "Function gsmTurnOff\r\n");

                var results = (DataTable)form.Controls.Find("dataGridViewScanResults", true).OfType<DataGridView>().Single().DataSource;
                // The expected description is the label text followed by " 0/1". The one DXT's
                // file hit "Error ftpput", while only the gate's own log was sent.
                string uploads = form.Controls.Find("labelNumberOfDxtFilesUploaded", true).Single().Text + " 0/1";
                Assert.Contains(results.Rows.Cast<DataRow>(), r => (string)r["description"] == uploads && (string)r["message"] == AppStrings.msgDGDiagnosticUnsuccessfullFileUploads);
            }
        }

        [Fact]
        public void GateThatDoesNotAnswerGivesTheEmptyResultsTheGuiChecks()
        {
            // With Silent set the fake gives no answer, and each getter returns its failure value:
            // an empty string, null and false.
            DxtController controller = new DxtController(new FakeGate { Silent = true });

            Assert.Equal(string.Empty, controller.GetSerialNumberDiverGate());
            Assert.Null(controller.GetFtpParametersDiverGate());
            Assert.False(controller.DeepSleepDiverGate());
        }
    }
}
