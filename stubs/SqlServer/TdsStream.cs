// SQL Server stand-in (not a part of the product): TDS packets in and out, and the byte readers and writers of the tokens.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>One client message (all its packets joined); Status is the first packet's status.</summary>
    sealed class TdsMessage
    {
        public byte Type;
        public byte Status;
        public byte[] Data;
    }

    /// <summary>Little-endian writer into memory; the base of token bodies and of the outgoing message.</summary>
    class TdsBuffer
    {
        protected MemoryStream ms = new MemoryStream();

        public void B(byte v) => ms.WriteByte(v);
        public void U16(int v) { ms.WriteByte((byte)v); ms.WriteByte((byte)(v >> 8)); }
        public void I32(int v) { U16(v); U16(v >> 16); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        public void Bytes(byte[] b, int count) => ms.Write(b, 0, count);
        public void Str(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        /// <summary>B_VARCHAR: a byte count of characters, then UTF-16.</summary>
        public void BVarchar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); B((byte)s.Length); Str(s); }
        /// <summary>US_VARCHAR: a 2-byte count of characters, then UTF-16.</summary>
        public void UsVarchar(string s) { s ??= ""; U16(s.Length); Str(s); }
        public byte[] ToArray() => ms.ToArray();
        public int Length => (int)ms.Length;
        /// <summary>Drops what was written after the given length (a row that failed half-way).</summary>
        public void Truncate(int length) => ms.SetLength(length);

        /// <summary>A token with a 2-byte length before its body.</summary>
        public void Token(byte token, Action<TdsBuffer> body)
        {
            var t = new TdsBuffer();
            body(t);
            B(token);
            U16(t.Length);
            Bytes(t.ToArray());
        }
    }

    /// <summary>Reader of a message's payload.</summary>
    sealed class TdsIn
    {
        readonly byte[] d;
        public int Pos;
        public TdsIn(byte[] data, int pos = 0) { d = data; Pos = pos; }
        public int Left => d.Length - Pos;
        public byte U8() => d[Pos++];
        public int U16() { int v = d[Pos] | d[Pos + 1] << 8; Pos += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(d, Pos); Pos += 4; return v; }
        public long I64() { long v = BitConverter.ToInt64(d, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(d, Pos, b, 0, n); Pos += n; return b; }
        public string Str(int chars) { var s = Encoding.Unicode.GetString(d, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarchar() => Str(U8());
        public string UsVarchar() => Str(U16());
    }

    /// <summary>The connection's stream: reads whole messages, writes the response split into packets of the negotiated size.</summary>
    sealed class TdsStream : TdsBuffer
    {
        readonly NetworkStream net;
        public int PacketSize = 4096;
        byte packetId;

        public TdsStream(NetworkStream net) { this.net = net; }

        public bool DataAvailable => net.DataAvailable;

        public TdsMessage Read()
        {
            var body = new MemoryStream();
            var head = new byte[8];
            TdsMessage m = null;
            while (true)
            {
                if (!ReadExact(head, 8)) return null;
                int len = head[2] << 8 | head[3];
                var part = new byte[Math.Max(0, len - 8)];
                if (!ReadExact(part, part.Length)) return null;
                if (m == null) m = new TdsMessage { Type = head[0], Status = head[1] };
                body.Write(part, 0, part.Length);
                if ((head[1] & 1) != 0) break;
            }
            m.Data = body.ToArray();
            return m;
        }

        bool ReadExact(byte[] b, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = net.Read(b, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        /// <summary>Sends every full packet that the buffered response holds.</summary>
        public void Pump()
        {
            int payload = PacketSize - 8;
            if (ms.Length <= payload) return;
            var all = ms.ToArray();
            int off = 0;
            while (all.Length - off > payload) { Send(all, off, payload, false); off += payload; }
            ms = new MemoryStream();
            ms.Write(all, off, all.Length - off);
        }

        /// <summary>Sends the rest of the response with the end-of-message status.</summary>
        public void EndMessage()
        {
            Pump();
            var rest = ms.ToArray();
            ms = new MemoryStream();
            Send(rest, 0, rest.Length, true);
            packetId = 0;
        }

        void Send(byte[] data, int off, int count, bool last)
        {
            var p = new byte[count + 8];
            p[0] = 4;
            p[1] = (byte)(last ? 1 : 0);
            p[2] = (byte)((count + 8) >> 8);
            p[3] = (byte)(count + 8);
            p[6] = ++packetId;
            Array.Copy(data, off, p, 8, count);
            net.Write(p, 0, p.Length);
        }
    }
}
