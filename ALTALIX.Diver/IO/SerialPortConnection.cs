using System;
using System.IO.Ports;
using ALTALIX.Diver.Interfaces;

namespace ALTALIX.Diver.IO
{
    /// <summary>
    /// Implements a IConnection using a serial port
    /// </summary>
    public class SerialPortConnection : IConnection, IDisposable
    {
        private SerialPort serialPort;
        private bool disposed;

        /// <summary>
        /// Gets the defaultTimeoutInSeconds
        /// </summary>
        public int DefaultTimeoutInSeconds { get { return 10; } }

        /// <summary>
        /// Gets if the connection is open
        /// </summary>
        public bool IsOpen { get { return serialPort != null && serialPort.IsOpen; } }

        /// <summary>
        /// Gets if there is data available
        /// </summary>
        public bool DataAvailable { get { return serialPort != null && serialPort.BytesToRead > 0; } }

        /// <summary>
        /// Gets the endpoint of this connection
        /// </summary>
        public string EndPoint { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortConnection"/> class.
        /// </summary>
        /// <param name="port">The port.</param>
        public SerialPortConnection(string port)
            : this(new SerialPort(port))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialPortConnection"/> class.
        /// </summary>
        /// <param name="port">The port.</param>
        public SerialPortConnection(SerialPort port)
        {
            // The check runs before any setting is applied, so a null port fails with no side
            // effects.
            if (port == null)
            {
                throw new ArgumentNullException("Port");
            }

            serialPort = port;

            // Fixed line settings: 115200 baud, 8 data bits, one stop bit, no parity and no flow
            // control. Every instrument reached through this class must use the same settings.
            serialPort.BaudRate = 115200;
            serialPort.DataBits = 8;
            serialPort.StopBits = StopBits.One;
            serialPort.Parity = Parity.None;
            serialPort.Handshake = Handshake.None;
            // Seconds become milliseconds, so the default of 10 gives 10000. A value of -1 passes
            // through unchanged as the port's infinite timeout.
            serialPort.ReadTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;
            serialPort.WriteTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;

            // A port passed in already open is used as is, because opening it a second time would
            // throw.
            if (!serialPort.IsOpen)
            {
                serialPort.Open();
            }

            // EndPoint is only set once the port has opened without throwing.
            EndPoint = port.PortName;
        }

        /// <summary>
        /// finalizer for SerialPortConnection
        /// </summary>
        ~SerialPortConnection()
        {
            // The finalizer path leaves the managed port untouched, since it may already have been
            // finalized.
            Dispose(false);
        }

        /// <summary>
        /// writes data using the default timeout to the connection
        /// </summary>
        /// <param name="data">data to send over the connection</param>
        /// <param name="offset">offset in the data buffer</param>
        /// <param name="count">number of bytes from the offset to send</param>
        public void Write(byte[] data, int offset, int count)
        {
            try
            {
                serialPort.Write(data, offset, count);
            }
            catch (Exception e)
            {
                // Only I/O and invalid-operation failures close the port, so IsOpen then reports
                // the connection as lost. Other exceptions, such as bad arguments, leave it open.
                // In both cases the original exception is rethrown.
                if (e is System.IO.IOException || e is System.InvalidOperationException)
                {
                    if (serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Reads all available bytes using the default timeout from the connection
        /// </summary>
        /// <param name="buffer">where to store the read data</param>
        /// <param name="offset">offset in the buffer where the data will be stored</param>
        /// <param name="count">max number of bytes to read</param>
        /// <returns>the number of bytes read</returns>
        public int Read(byte[] buffer, int offset, int count)
        {
            return serialPort.Read(buffer, offset, count);
        }

        /// <summary>
        /// Reads all available bytes from the connection
        /// </summary>
        /// <param name="buffer">where to store the read data</param>
        /// <param name="offset">offset in the buffer where the data will be stored</param>
        /// <param name="count">max number of bytes to read</param>
        /// <param name="timeOutInSeconds">how long in seconds to wait for more data before timing out</param>
        /// <returns>the number of bytes read</returns>
        public int Read(byte[] buffer, int offset, int count, int timeOutInSeconds)
        {
            // The caller's timeout covers only this call. The write timeout is switched along with
            // the read timeout.
            serialPort.ReadTimeout = timeOutInSeconds == -1 ? -1 : timeOutInSeconds * 1000;
            serialPort.WriteTimeout = timeOutInSeconds == -1 ? -1 : timeOutInSeconds * 1000;

            try
            {
                return Read(buffer, offset, count);
            }
            finally
            {
                // The defaults are restored so later reads and writes wait 10 seconds again.
                serialPort.ReadTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;
                serialPort.WriteTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;
            }
        }

        /// <summary>
        /// Disposes this connection
        /// </summary>
        public void Dispose()
        {
            // Prevent GC from calling finalizer since we are cleaning up here.
            GC.SuppressFinalize(this);
            Dispose(true);
        }

        /// <summary>
        /// Disposes this connection
        /// </summary>
        /// <param name="dispose">true if disposing</param>
        protected void Dispose(bool dispose)
        {
            if (!disposed)
            {
                // The port is only released on explicit disposal. Setting it to null makes IsOpen
                // and DataAvailable report false afterwards.
                if (dispose && serialPort != null)
                {
                    try
                    {
                        // A failing close is ignored so that the port is still disposed.
                        serialPort.Close();
                    }
                    catch
                    {
                    }

                    serialPort.Dispose();
                    serialPort = null;
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Closes the connection
        /// </summary>
        public void Close()
        {
            // Unlike Dispose, this keeps the port object. Errors while closing are swallowed.
            if (serialPort != null && serialPort.IsOpen)
            {
                try
                {
                    serialPort.Close();
                }
                catch
                {
                }
            }
        }
    }
}
