 /*
  * Disposable byte-stream connection where Write and both Read overloads take a buffer, offset and
  * count, and one Read adds a timeout in seconds.
  */
 using System;

namespace ALTALIX.Diver.Interfaces
{
    public interface IConnection : IDisposable
    {
        int DefaultTimeoutInSeconds {get; }
        bool IsOpen { get; }
        bool DataAvailable { get; }
        string EndPoint { get; }
        void Write (byte[] data, int offset, int count);
        int Read (byte[] buffer, int offset, int count);
        int Read(byte[] buffer, int offset, int count, int timeOutInSeconds);
        void Close();
    }
}
