/*
 * Simulates a gateway on the far end of an IConnection. Every Write is recorded and answered at
 * once with bytes queued for Read, so a test needs no device and never waits. An escape sequence
 * switches to command mode, where frames are unstuffed, acknowledged and answered per opcode;
 * other writes are data-mode requests answered with logger frames. Public fields let a test
 * override the acknowledged opcode, the default status and the per-opcode fields, or silence the
 * gate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ALTALIX.Diver.Interfaces;

namespace DiverOffice.Tests.Part004
{
    /// <summary>
    /// Test fake: a DiverGate with one DXT (MAC 00154F1000000001) carrying a Diver "12345",
    /// answering in-process over IConnection as the gateway protocol describes.
    /// </summary>
    public class FakeGate : IConnection
    {
        public const string Mac = "00154F1000000001";
        public const ushort NetworkId = 0xABCD; // stuffed on the wire
        /// <summary>
        /// Every write is kept in order, even those a silent gate ignores.
        /// </summary>
        public readonly List<byte[]> Written = new List<byte[]>();
        public ushort? AckOpcodeOverride;
        public ushort ReplyStatus = 1;
        public readonly Dictionary<ushort, byte[]> Replies = new Dictionary<ushort, byte[]>(); // response fields per opcode
        public bool Silent; // a gate that answers nothing
        public byte[] EscapeReply = { 0xAB, 0x2B, 0x2B, 0x02, 0xCD }; // the answer to the escape sequence
        private readonly Queue<byte> output = new Queue<byte>();
        private bool commandMode, open = true;

        public int DefaultTimeoutInSeconds => 1;
        public bool IsOpen => open;
        public bool DataAvailable => output.Count > 0;
        public string EndPoint => "fake";
        public void Close() => open = false;
        public void Dispose() => open = false;
        /// <summary>
        /// Read never waits: it copies what is queued now, up to count, returns 0 on an empty queue
        /// and ignores the timeout.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count, int timeOutInSeconds) => Read(buffer, offset, count);

        public int Read(byte[] buffer, int offset, int count)
        {
            int n = 0;
            while (n < count && output.Count > 0) buffer[offset + n++] = output.Dequeue();
            return n;
        }

        public void Write(byte[] data, int offset, int count)
        {
            var d = data.Skip(offset).Take(count).ToArray();
            Written.Add(d);
            if (Silent) return;
            // Only the five-byte escape frame gets EscapeReply; the bare three-byte form enters
            // command mode without an answer.
            if (d.SequenceEqual(new byte[] { 0xAB, 0x2B, 0x2B, 0x2B, 0xCD })) { commandMode = true; Send(EscapeReply); }
            else if (d.SequenceEqual(new byte[] { 0x2B, 0x2B, 0x2B })) commandMode = true;
            else if (commandMode) Command(Unstuff(d));
            else DataMode(d);
        }

        private void Command(byte[] f)
        {
            // Byte 0 is the 0xAB start marker, which Unstuff keeps, so the opcode is bytes 1 and
            // 2, low byte first: 0x0C 0x00 gives 0x0C.
            ushort op = (ushort)(f[1] | f[2] << 8);
            ushort ack = AckOpcodeOverride ?? op;
            // The acknowledgement goes out before the response, with status 1 and the real or
            // overridden opcode.
            Send(0xAB, (byte)ack, (byte)(ack >> 8), 0x01, 0xCD);
            switch (op)
            {
                case 0x03: Respond(op, 1, Encoding.ASCII.GetBytes("GATE0042\0\0\0\0")); break;
                case 0x09: Respond(op, 1, 87); break;
                case 0x0A: Respond(op, 1, Encoding.ASCII.GetBytes("HW2_C1".PadRight(15, '\0') + "1.02.03".PadRight(15, '\0'))); break;
                case 0x28: Respond(op, 1, Encoding.ASCII.GetBytes("ftp.example".PadRight(30, '\0') + "\x15\0" + "/Project1/in".PadRight(60, '\0'))); break;
                // NetworkId's bytes 0xCD and 0xAB are both frame markers, so Respond sends them as
                // 0xEF 0xCE and 0xEF 0xAC.
                case 0x0C: Respond(op, 1, 11, NetworkId & 0xFF, NetworkId >> 8, 29, 120, 15); break;
                case 0x0E:
                    Respond(op, 1, BitConverter.GetBytes(Convert.ToUInt64(Mac, 16)));
                    Respond(op, 4, new byte[8]);
                    break;
                // This opcode ends command mode, so later writes go to DataMode.
                case 0x11: Respond(op, 1); commandMode = false; break;
                default: Respond(op, ReplyStatus, Replies.TryGetValue(op, out var fields) ? fields : new byte[0]); break;
            }
        }

        private void DataMode(byte[] u)
        {
            var mac = u.Skip(1).Take(8).ToArray();
            // A request starting 0x06 is echoed as its first nine bytes, the type byte and MAC,
            // plus two zero bytes.
            if (u[0] == 0x06) { Send(u.Take(9).Concat(new byte[] { 0, 0 }).ToArray()); return; }
            if (u[0] != 0x01) return; // 0x07 ends the slot: no reply
            byte frameType = u[11], loggerType = u[12];
            if (frameType == 0)
            {
                // F24 serial number information: the Diver (type 1) holds 12345, the baro side 00000
                string info = "0 87 " + (loggerType == 1 ? "12345" : "00000") + " 02" + "15";
                var diver = Frame("F24", Encoding.ASCII.GetBytes(info.PadRight(36)));
                // The byte after 0xAB is 4 plus the length of what follows the logger type.
                Send(new byte[] { 0x01 }.Concat(mac).Concat(new byte[] { 0xAB, (byte)(4 + diver.Length), 0, loggerType }).Concat(diver).Concat(new byte[] { 0, 0 }).ToArray());
                return;
            }
            // Any other frame type gets two blocks, each the serial padded to 10, a big-endian
            // block number and 64 data bytes: 4 + 10 + 2 + 64 = 80.
            for (ushort block = 0; block < 2; block++)
            {
                var data = Enumerable.Repeat((byte)(block + 1), 64).ToArray();
                if (block == 1) data[10] = 0xFD;
                Send(new byte[] { 0x01 }.Concat(mac).Concat(new byte[] { 0xAB, 80, frameType, loggerType })
                    .Concat(Encoding.ASCII.GetBytes("12345     ")).Concat(new byte[] { 0, (byte)block }).Concat(data).Concat(new byte[] { 0, 0 }).ToArray());
            }
        }

        public static byte[] Frame(string command, byte[] data)
        {
            var f = new List<byte> { 0x01 };
            f.AddRange(Encoding.ASCII.GetBytes(command));
            f.Add(0x02); f.AddRange(data); f.Add(0x03);
            // The checksum is the low byte of the sum of every byte before it; with empty command
            // and data, 0x01 + 0x02 + 0x03 gives 0x06.
            f.Add((byte)f.Sum(b => b));
            return f.ToArray();
        }

        private void Respond(ushort op, ushort status, params int[] fields) => Respond(op, status, fields.Select(x => (byte)x).ToArray());

        private void Respond(ushort op, ushort status, byte[] fields)
        {
            // Opcode low byte first, two zero bytes, 0xFF and the status low byte first precede
            // the fields; the whole is then stuffed and wrapped in 0xAB and 0xCD.
            var raw = new List<byte> { (byte)op, (byte)(op >> 8), 0, 0, 0xFF, (byte)status, (byte)(status >> 8) };
            raw.AddRange(fields);
            var s = new List<byte> { 0xAB };
            foreach (var b in raw)
                if (b == 0xAB || b == 0xCD) { s.Add(0xEF); s.Add((byte)(b + 1)); }
                else if (b == 0xEF) { s.Add(0xEF); s.Add(0xEF); }
                else s.Add(b);
            s.Add(0xCD);
            Send(s.ToArray());
        }

        public static byte[] Unstuff(byte[] d)
        {
            var r = new List<byte>();
            for (int i = 0; i < d.Length; i++)
                if (d[i] == 0xEF) { r.Add(d[i + 1] == 0xEF ? (byte)0xEF : (byte)(d[i + 1] - 1)); i++; }
                else r.Add(d[i]);
            return r.ToArray();
        }

        private void Send(params byte[] bytes) { foreach (var b in bytes) output.Enqueue(b); }
    }
}
