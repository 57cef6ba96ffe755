// SQL Server stand-in: the byte stream of one client connection. Without MARS it carries TDS packets; with
// MultipleActiveResultSets=True the client wraps them in SMP (session multiplexing) frames, one session per
// command, all sharing the login, the PostgreSQL connection and its transaction.
using System;
using System.Collections.Generic;
using System.IO;

namespace SqlServerStandIn
{
    class Channel
    {
        readonly Stream raw;
        readonly Dictionary<ushort, SmpSession> sessions = new Dictionary<ushort, SmpSession>();
        public Channel(Stream s) { raw = s; }

        class SmpSession
        {
            public ushort Id;
            public uint SendSeq, RecvSeq;
            public MemoryStream Buffer = new MemoryStream();
        }

        /// <summary>The next complete client message; sid is its SMP session, or -1 without MARS.</summary>
        public TdsMessage Read(out int sid)
        {
            while (true)
            {
                int first = raw.ReadByte();
                if (first < 0) { sid = -1; return null; }
                if (first != 0x53)
                {
                    sid = -1;
                    return TdsMessage.Read(raw, (byte)first);
                }
                var h = new byte[15];
                if (!TdsMessage.ReadFully(raw, h, 15)) { sid = -1; return null; }
                byte flags = h[0];
                ushort id = BitConverter.ToUInt16(h, 1);
                int length = BitConverter.ToInt32(h, 3);
                uint seq = BitConverter.ToUInt32(h, 7);
                var payload = new byte[length - 16];
                if (!TdsMessage.ReadFully(raw, payload, payload.Length)) { sid = -1; return null; }
                SmpSession s;
                if (!sessions.TryGetValue(id, out s)) sessions[id] = s = new SmpSession { Id = id };
                if ((flags & 0x04) != 0)          // FIN: the client closed this session
                {
                    SendFrame(s, 0x04, null);
                    sessions.Remove(id);
                    continue;
                }
                if ((flags & 0x08) == 0) continue; // SYN or ACK
                s.RecvSeq = seq;
                s.Buffer.Write(payload, 0, payload.Length);
                var m = TakeMessage(s);
                if (m == null) { SendFrame(s, 0x02, null); continue; }
                sid = id;
                return m;
            }
        }

        /// <summary>A whole TDS message from the session's buffer, once its last packet (EOM) is in.</summary>
        static TdsMessage TakeMessage(SmpSession s)
        {
            var b = s.Buffer.ToArray();
            int pos = 0;
            while (pos + 8 <= b.Length)
            {
                int len = (b[pos + 2] << 8) | b[pos + 3];
                if (pos + len > b.Length) return null;
                if ((b[pos + 1] & 1) != 0)
                {
                    var m = TdsMessage.Read(new MemoryStream(b, 0, pos + len));
                    var rest = new MemoryStream();
                    rest.Write(b, pos + len, b.Length - pos - len);
                    s.Buffer = rest;
                    return m;
                }
                pos += len;
            }
            return null;
        }

        void SendFrame(SmpSession s, byte flags, byte[] data, int offset = 0, int count = 0)
        {
            if ((flags & 0x08) != 0) s.SendSeq++;
            var f = new byte[16 + count];
            f[0] = 0x53; f[1] = flags;
            BitConverter.GetBytes(s.Id).CopyTo(f, 2);
            BitConverter.GetBytes(16 + count).CopyTo(f, 4);
            BitConverter.GetBytes(s.SendSeq).CopyTo(f, 8);
            BitConverter.GetBytes(s.RecvSeq + 16).CopyTo(f, 12);   // the client may send this far ahead
            if (count > 0) Array.Copy(data, offset, f, 16, count);
            raw.Write(f, 0, f.Length);
        }

        /// <summary>Where a response to session sid goes: each TDS packet written becomes one SMP DATA frame.</summary>
        public Stream Output(int sid)
        {
            SmpSession s;
            if (sid < 0 || !sessions.TryGetValue((ushort)sid, out s)) return raw;
            return new SmpWriter(this, s);
        }

        class SmpWriter : Stream
        {
            readonly Channel c; readonly SmpSession s;
            public SmpWriter(Channel c, SmpSession s) { this.c = c; this.s = s; }
            public override void Write(byte[] buffer, int offset, int count) { c.SendFrame(s, 0x08, buffer, offset, count); }
            public override void Flush() { c.raw.Flush(); }
            public override bool CanRead { get { return false; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }
    }
}
