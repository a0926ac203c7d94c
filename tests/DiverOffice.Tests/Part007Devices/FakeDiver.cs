using System;
using System.Collections.Generic;
using System.Linq;
using DiverOffice.BL;

namespace DiverOffice.Tests.Part007Devices
{
    /// <summary>
    /// Test-side ILoggerConnection that answers as a Diver on the reading unit. It takes each
    /// command frame apart (SOH, command, STX, data, ETX, checksum), refuses a frame with a wrong
    /// checksum, and answers with the command's reply frame: the value the test set for the
    /// command, or for a memory read the block of Memory at the address sent. A reply whose length
    /// is not the one the caller expects, or a command it has no value for, ends as
    /// SerialConnection's timeout does.
    /// </summary>
    public class FakeDiver : ILoggerConnection
    {
        private static readonly Dictionary<string, int> MemoryBlock = new Dictionary<string, int>
        {
            { "M20", 32 }, { "M40", 64 }, { "M80", 128 }, { "M00", 256 }, { "m00", 256 }
        };

        public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        public byte[] Memory = new byte[0];
        public readonly List<string> Sent = new List<string>();
        public bool Connected;
        private TypeOfConnectedDevice m_device;
        private DxtController.DiverType m_diverType;

        private byte[] Answer(string frame, int expectedLength)
        {
            int stx = frame.IndexOf('\x02');
            int sum = frame.Take(frame.Length - 1).Sum(c => (int)(byte)c);
            if (!Connected || frame[0] != '\x01' || stx < 2 || frame[frame.Length - 2] != '\x03' || (byte)sum != (byte)frame[frame.Length - 1])
                throw new CommunicationException("bad frame");
            string code = frame.Substring(1, stx - 1);
            string data = frame.Substring(stx + 1, frame.Length - stx - 3);
            Sent.Add(data.Length == 0 ? code : code + " " + data);

            byte[] value;
            if (MemoryBlock.ContainsKey(code))
            {
                int address = Convert.ToInt32(data.Substring(0, code == "m00" ? 7 : 5), 16);
                value = Memory.Skip(address).Concat(Enumerable.Repeat((byte)0xFF, MemoryBlock[code])).Take(MemoryBlock[code]).ToArray();
            }
            else if (Values.ContainsKey(code))
                value = Values[code].Select(c => (byte)c).ToArray();
            else
                throw new CommunicationException("no answer to " + code) { Timeout = true };

            List<byte> reply = new List<byte> { 0x01 };
            reply.AddRange(code.Select(c => (byte)c));
            reply.Add(0x02);
            reply.AddRange(value);
            reply.Add(0x03);
            reply.Add((byte)reply.Sum(b => b));
            if (reply.Count != expectedLength)
                throw new CommunicationException("reply of " + reply.Count + " bytes, " + expectedLength + " expected") { Timeout = true };
            return reply.ToArray();
        }

        public void SendAndReceive(string strCommand, int nExpectedDataLength, out byte[] obytesReceived)
        {
            obytesReceived = Answer(strCommand, nExpectedDataLength);
        }

        public void SendAndReceive(string strCommand, int nExpectedDataLength, out string ostrReceived)
        {
            ostrReceived = new string(Answer(strCommand, nExpectedDataLength).Select(b => (char)b).ToArray());
        }

        public bool SendAndReceive(byte[] bytesCommand, byte[] expectedData, out byte[] obytesReceived)
        {
            throw new NotSupportedException();
        }

        public bool Connect() { Connected = true; return true; }
        public bool ConnectForDataDownload(Baudrate baudRate) { return Connect(); }
        public void Disconnect() { Connected = false; }
        public byte[] EmptyComportBuffer() { return null; }
        public TypeOfConnectedDevice GetConnectedDevice() { return m_device; }
        public void SetConnectedDevice(TypeOfConnectedDevice connectedDevice) { m_device = connectedDevice; }
        public DxtController.DiverType GetDxtDiverType() { return m_diverType; }
        public void SetDxtDiverType(DxtController.DiverType diverType) { m_diverType = diverType; }
        public void SetCommunicateToDiver(bool communicateToDiver) { }
        public void SetComportTimeout(int comportTimeout) { }
        public void SetDiverGateInScanningMode(bool scanOn) { }
        public void SetDxtAddress(byte[] dxtAddress) { }
        public void SetLoggerTypeId(int typeID) { }
        public void TerminateScanningProcess() { }
    }
}
