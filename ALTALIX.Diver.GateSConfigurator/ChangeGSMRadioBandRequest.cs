/*
 * Changes a gateway's GSM radio band by rebooting the device, catching its U-Boot prompt on a
 * serial port, and then sending a fixed series of modem commands whose replies are awaited one by
 * one. ExecuteAsync drives the sequence: EnterUBootMode opens the port, and each command is then
 * written with WriteLineAsync and confirmed with WaitForLineResponse. All reading goes through the
 * shared _characterBuffer, which UpdateExisting fills from the port, ReadLineAsync consumes one
 * line at a time, and ClearBuffer empties. The port is closed in a finally block whether the
 * sequence succeeds or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.IO.Ports;
using System.Threading;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.GateSConfigurator.Utilities;
using System.Reflection;
using log4net;

namespace ALTALIX.Diver.GateSConfigurator
{
    public class ChangeGSMRadioBandRequest
    {
        private const string LINE_FEED = "\r\n";

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly string _commPort;

        /// <summary>
        /// Stays null until EnterUBootMode creates and opens it, so WriteLineAsync and
        /// UpdateExisting throw if they are called before that step.
        /// </summary>
        private SerialPort _serialPort;
        /// <summary>
        /// Holds received text that has not been consumed yet. It only grows in UpdateExisting, and
        /// it only shrinks in ReadLineAsync or when ClearBuffer resets it.
        /// </summary>
        private string _characterBuffer = string.Empty;
        private readonly DiverGate _diverGate;

        /// <summary>
        /// True once the buffer holds at least one complete CRLF-terminated line, which is the
        /// condition ReadLineAsync waits for.
        /// </summary>
        public bool ContainsLine { get { return _characterBuffer.Contains(LINE_FEED); } }

        public ChangeGSMRadioBandRequest(DiverGate diverGate, string commPort)
        {
            if (diverGate == null)
                throw new ArgumentNullException("diverGate");

            if (string.IsNullOrWhiteSpace(commPort))
                throw new ArgumentNullException("commPort");

            this._diverGate = diverGate;
            this._commPort = commPort;
        }

        /// <summary>
        /// Any timeout or failed step ends the sequence with an exception. A band value other than
        /// the three handled cases sends nothing after the AT check.
        /// </summary>
        public async Task ExecuteAsync(GSMRadioBand gsmRadioBand)
        {
            try
            {
                // Must run first, because it opens the serial port that every later write and read
                // needs.
                await EnterUBootMode();

                await WriteLineAsync("modem uart0 53 18 17");
                await WaitForLineResponse("modem is ready");

                // Drops whatever arrived after the awaited line, so the reply to AT is read from a
                // clean start.
                ClearBuffer();

                await WriteLineAsync("AT");
                await WaitForLineResponse("OK");

                switch (gsmRadioBand)
                {
                    case GSMRadioBand.EU:
                        await WriteLineAsync("AT#AUTOBND=1");
                        await WaitForLineResponse("OK");

                        await WriteLineAsync("AT#BND=0");
                        await WaitForLineResponse("OK");

                        break;
                    case GSMRadioBand.US:
                        await WriteLineAsync("AT#AUTOBND=1");
                        await WaitForLineResponse("OK");

                        await WriteLineAsync("AT#BND=3");
                        await WaitForLineResponse("OK");

                        break;
                    case GSMRadioBand.Both:
                        await WriteLineAsync("AT#AUTOBND=2");
                        await WaitForLineResponse("OK");

                        break;
                }
            }
            finally
            {
                if (_serialPort != null && _serialPort.IsOpen)
                    _serialPort.Close();
            }
        }

        private async Task EnterUBootMode()
        {
            // The reboot request goes over the gateway's existing connection, not over the serial
            // port.
            var reboot = new Reboot();
            
            await reboot.ExecuteAsync(_diverGate);

            if (reboot.ResponseStatus != ALTALIX.Diver.Communication.ResponseStatus.Succes)
                throw new Exception("The reboot request was not received correctly");

            // Close any connections, and discard all data sent/received
            _diverGate.Disconnect(false);

            // Wait for the reboot to finish
            await Task.Delay(14000);

            // Open Serial port connection
            _serialPort = new SerialPort(this._commPort)
            {
                BaudRate = 115200,
                StopBits = StopBits.One,
                DataBits = 8,
                Parity = Parity.None,
                Handshake = Handshake.None
            };

            // The port is configured as 115200 baud, 8 data bits, no parity, one stop bit and no
            // handshake.
            _serialPort.Open();

            // Allows up to 15 s for the boot prompt, longer than the 5 s default used elsewhere.
            await WaitForResponse("Hit any key to stop autoboot:", 15000);

            // Send a new line to clear what remains in the buffer
            ClearBuffer();

            // Because the value already ends in CRLF, WriteLineAsync sends just that pair, which
            // serves as the key press that stops autoboot.
            await WriteLineAsync(LINE_FEED);

            await WaitForResponse("U-Boot>");

            ClearBuffer();
        }

        #region Utils

        /// <summary>
        /// Matches the awaited text at the start of the buffer without needing a line end, so
        /// prompts that are not followed by a newline, such as "U-Boot&gt;", can be detected.
        /// Complete lines that do not match are read off and dropped until the text comes first. A
        /// timeout of zero or less sets no deadline, and cancellation surfaces as a
        /// TimeoutException.
        /// </summary>
        private async Task WaitForResponse(string value, int timeout = 5000)
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                var cancelationToken = cancellationTokenSource.Token;

                // StartNew with an async lambda returns a task of a task, so Unwrap is what makes
                // awaiting it wait for the polling loop itself.
                var runningTask = Task.Factory.StartNew(async () =>
                {
                    while (true)
                    {
                        cancelationToken.ThrowIfCancellationRequested();

                        if (_characterBuffer.StartsWith(value, StringComparison.OrdinalIgnoreCase))
                            break;

                        if (ContainsLine)
                        {
                            await ReadLineAsync();
                            continue;
                        }

                        UpdateExisting();

                        await Task.Delay(5);
                    }
                }, cancelationToken).Unwrap();

                if (timeout > 0)
                    cancellationTokenSource.CancelAfter(timeout);

                try
                {
                    await runningTask;

                    if (runningTask.Status == TaskStatus.Canceled)
                        throw new OperationCanceledException();
                }
                catch (OperationCanceledException)
                {
                    throw new TimeoutException("Failed to detect the \"Hit any key to stop autoboot\"");
                }
            }
        }

        /// <summary>
        /// Skips every whole line until one equals the expected text, ignoring case after trimming.
        /// For example, if the device first returns the command line and then "OK", the first line
        /// is dropped and the second ends the wait. Each line read gets the same timeout, and that
        /// same timeout also caps the whole wait.
        /// </summary>
        private async Task WaitForLineResponse(string value, int timeout = 5000)
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                var cancelationToken = cancellationTokenSource.Token;

                var runningTask = Task.Factory.StartNew(async () =>
                {
                    while (true)
                    {
                        cancelationToken.ThrowIfCancellationRequested();

                        var line = await ReadLineAsync(timeout);

                        if (line.Equals(value, StringComparison.OrdinalIgnoreCase))
                            break;

                    }
                }, cancelationToken).Unwrap();

                if (timeout > 0)
                    cancellationTokenSource.CancelAfter(timeout);

                try
                {
                    await runningTask;

                    if (runningTask.Status == TaskStatus.Canceled)
                        throw new OperationCanceledException();
                }
                catch (OperationCanceledException)
                {
                    throw new TimeoutException("Failed to detect the \"Hit any key to stop autoboot\"");
                }
            }
        }

        /// <summary>
        /// Appends CRLF unless it is already present, so "AT" goes out as "AT\r\n". The write
        /// itself is synchronous.
        /// </summary>
        private async Task WriteLineAsync(string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException("value");

            if (_serialPort == null || !_serialPort.IsOpen)
                throw new Exception("SerialPort is not opened");

            var newlineValue = value;

            if (!newlineValue.EndsWith(LINE_FEED))
                newlineValue = newlineValue + LINE_FEED;

            _serialPort.Write(newlineValue);
        }

        /// <summary>
        /// Clears both the local text and the driver's pending input, so stale bytes cannot be
        /// appended later by UpdateExisting.
        /// </summary>
        private void ClearBuffer()
        {
            this._characterBuffer = string.Empty;

            if (_serialPort == null || !_serialPort.IsOpen)
                return;

            _serialPort.DiscardInBuffer();

        }

        /// <summary>
        /// Appends whatever the port currently holds, without blocking. The debug log shows the
        /// whole accumulated buffer, not just the new bytes.
        /// </summary>
        private void UpdateExisting()
        {
            if (_serialPort == null || !_serialPort.IsOpen)
                throw new Exception("SerialPort is not opened");

            if (_serialPort.BytesToRead <= 0)
                return;

            _characterBuffer = _characterBuffer + _serialPort.ReadExisting();

            log.Debug(string.Format("[Received] {0}", _characterBuffer));
        }

        /// <summary>
        /// Polls every 5 ms until a full line is buffered, then returns the text before the first
        /// CRLF, trimmed, and removes that line from the buffer. For example, the buffer
        /// "OK\r\nAT\r\n" returns "OK" and leaves "AT\r\n".
        /// </summary>
        private async Task<string> ReadLineAsync(int timeout = 5000)
        {
            using (var cancellationTokenSource = new CancellationTokenSource())
            {
                var cancelationToken = cancellationTokenSource.Token;

                var runningTask = Task.Factory.StartNew(async () =>
                {
                    while (true)
                    {
                        cancelationToken.ThrowIfCancellationRequested();

                        if (ContainsLine)
                            break;

                        UpdateExisting();

                        await Task.Delay(5);
                    }

                }, cancelationToken).Unwrap();

                if (timeout > 0)
                    cancellationTokenSource.CancelAfter(timeout);

                try
                {
                    await runningTask;

                    if (runningTask.Status == TaskStatus.Canceled)
                        throw new OperationCanceledException();
                }
                catch (OperationCanceledException)
                {
                    throw new TimeoutException("no line received in the given time");
                }
            }

            var lineFeedIndex = _characterBuffer.IndexOf(LINE_FEED);
            var result = _characterBuffer.Remove(lineFeedIndex).Trim();

            // The + 2 covers the two characters of LINE_FEED, so the terminator is removed along
            // with the line.
            _characterBuffer = _characterBuffer.Remove(0, lineFeedIndex + 2);

            return result;
        }

        #endregion
    }
}
