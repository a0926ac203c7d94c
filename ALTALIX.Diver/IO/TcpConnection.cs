using System;
using System.Net;
using System.Net.Sockets;

using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.IO {
	/// <summary>
	/// A TCP Connection implementation of the IConnection.
	/// </summary>
	public class TcpConnection : IConnection, IDisposable {
		private TcpClient socket;
		private bool disposed;

		/// <summary>
		/// Returns the default timeout in seconds for the connections
		/// </summary>
		public int DefaultTimeoutInSeconds { get { return 60; } }

		/// <summary>
		/// Gets if the socket connection is open
		/// </summary>
		public bool IsOpen { get { return this.socket != null && this.socket.Connected; } }

		/// <summary>
		/// Boolean which indicates if the socket contains data and is not blocking.
		/// Is this is true then the caller can read the data without blocking.
		/// </summary>
		public bool DataAvailable { get { return this.socket != null && socket.Available > 0; } }

		public String EndPoint {
			get;
			private set;
		}
		/// <summary>
		/// Constructor for the TcpConnection
		/// </summary>
		/// <param name="socket">A connection endpoint</param>
		public TcpConnection(TcpClient socket) {
			if (socket == null)
				throw new ArgumentNullException("Socket");

			this.socket = socket;

			this.socket.NoDelay = true;
			// The default of 60 seconds becomes 60000 ms. The value -1 passes through unchanged.
			this.socket.ReceiveTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;
			this.socket.SendTimeout = DefaultTimeoutInSeconds == -1 ? -1 : DefaultTimeoutInSeconds * 1000;

			// Reads the remote address at construction, so the client must already be connected or
			// the cast fails.
			EndPoint = String.Format("{0}:{1}", ((IPEndPoint)this.socket.Client.RemoteEndPoint).Address, ((IPEndPoint)socket.Client.RemoteEndPoint).Port);


		}
		/// <summary>
		/// Writes a byte stream to the connection
		/// </summary>
		/// <param name="data">The data that should be written</param>
		/// <param name="offset">The start position in the array to start read from</param>
		/// <param name="count">The count of bytes to read from the startoffset</param>
		public void Write(byte[] data, int offset, int count) {
			this.socket.GetStream().Write(data, offset, count);
		}

		/// <summary>
		/// Reads from the connection
		/// </summary>
		/// <param name="buffer">The buffer to fill data with</param>
		/// <param name="offset">The start position in the buffer to put the read data</param>
		/// <param name="count">Max count of bytes to read</param>
		/// <returns>Count of read bytes</returns>
		public int Read(byte[] buffer, int offset, int count) {
			return this.socket.GetStream().Read(buffer, offset, count);
		}

		/// <summary>
		/// Reads from the connection with a timeout
		/// </summary>
		/// <param name="buffer">The buffer to fill data with</param>
		/// <param name="offset">The start position in the buffer to put the read data</param>
		/// <param name="count">Max count of bytes to read</param>
		/// <param name="timeOutInSeconds">timeout in seconds</param>
		/// <returns>Count of read bytes</returns>
		public int Read(byte[] buffer, int offset, int count, int timeOutInSeconds) {
			// The timeout applies only to this call; the defaults are set back afterwards, also
			// when the read throws.
			this.socket.ReceiveTimeout = timeOutInSeconds == -1 ? -1 : timeOutInSeconds * 1000;
			this.socket.SendTimeout = timeOutInSeconds == -1 ? -1 : timeOutInSeconds * 1000;

			try {
				return this.Read(buffer, offset, count);
			} finally {
				this.socket.ReceiveTimeout = this.DefaultTimeoutInSeconds == -1 ? -1 : this.DefaultTimeoutInSeconds * 1000;
				this.socket.SendTimeout = this.DefaultTimeoutInSeconds == -1 ? -1 : this.DefaultTimeoutInSeconds * 1000;
			}
		}

		/// <summary>
		/// Closes the connection and releases resources.
		/// </summary>
		public void Dispose() {
			// Dispose(true) closes the socket and clears it, so IsOpen and DataAvailable report
			// false afterwards.
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		/// <summary>
		/// Closes the connection and releases resources.
		/// </summary>
		/// <param name="dispose">True to release managed resources</param>
		protected void Dispose(bool dispose) {
			if (!this.disposed) {
				if (dispose) {
					if (this.socket != null) {
						this.socket.Close();
						this.socket = null;
					}
				}

				this.disposed = true;
			}
		}

		/// <summary>
		/// Closes the connection
		/// </summary>
		public void Close() {
			// Close does not set the disposed flag or clear the socket field.
			this.socket.Close();
		}
	}
}
