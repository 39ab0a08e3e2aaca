// Stands in for SQL Server in the project's tests and runs: writes TDS (MS-TDS 7.3) response
// packets and tokens, and maps MariaDB's result columns to SQL Server column types.
using System.Data.Common;
using System.Globalization;
using System.Numerics;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn;

/// <summary>Writes one response message as type-4 packets of at most PacketSize bytes.</summary>
sealed class TdsWriter(Stream stream)
{
    public const int PacketSize = 4096;
    /// <summary>SQL_Latin1_General_CP1_CI_AS, SQL Server's default collation.</summary>
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];

    readonly byte[] buf = new byte[PacketSize];
    int pos = 8;
    byte packetId = 1;

    public void U8(int v) { if (pos == buf.Length) Flush(false); buf[pos++] = (byte)v; }
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
    public void U64(long v) { U32(v); U32(v >> 32); }
    public void Bytes(ReadOnlySpan<byte> b) { foreach (var x in b) U8(x); }
    public void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Flush(bool last)
    {
        buf[0] = 0x04;
        buf[1] = (byte)(last ? 1 : 0);
        buf[2] = (byte)(pos >> 8);
        buf[3] = (byte)pos;
        // The SPID and window bytes are always zero here, whereas SQL Server puts its session id
        // in the SPID field.
        buf[4] = buf[5] = buf[7] = 0;
        buf[6] = packetId++;
        stream.Write(buf, 0, pos);
        pos = 8;
        if (last) { stream.Flush(); packetId = 1; }
    }

    /// <summary>A token with a USHORT length before its body.</summary>
    public void Token(byte type, Action<TdsWriter> body)
    {
        var ms = new MemoryStream();
        var w = new TdsWriter(ms);
        body(w);
        U8(type);
        U16(w.pos - 8);
        Bytes(w.buf.AsSpan(8, w.pos - 8));
    }

    public void EnvChange(int type, string newValue, string oldValue) =>
        Token(0xE3, w => { w.U8(type); w.BVarChar(newValue); w.BVarChar(oldValue); });

    public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue) =>
        Token(0xE3, w => { w.U8(type); w.U8(newValue.Length); w.Bytes(newValue); w.U8(oldValue.Length); w.Bytes(oldValue); });

    public void Error(int number, string message) => Token(0xAA, w =>
    {
        w.U32(number); w.U8(1); w.U8(16);
        w.UsVarChar(message);
        w.BVarChar("SqlServerStandIn"); w.BVarChar(""); w.U32(1);
    });

    public const int More = 0x01, Err = 0x02, Count = 0x10;

    /// <summary>DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    public void Done(int token, int status, int curCmd, long rows)
    {
        U8(token); U16(status); U16(curCmd); U64(rows);
    }
}

/// <summary>A result column as sent to the client, chosen from MariaDB's column type.</summary>
sealed class Col
{
    public enum Kind { Int, Bit, Dec, Float, DateTime, NVarChar, VarBinary }
    public string Name;
    public Kind K;
    public int Len;          // INTN byte size, DECIMALN byte size, string/binary max bytes (-1: max)
    public byte Prec, Scale;

    public static Col From(DbColumn c)
    {
        var col = new Col { Name = c.ColumnName ?? "" };
        long size = c.ColumnSize ?? 0;
        switch (((MySqlDbColumn)c).ProviderType)
        {
            case MySqlDbType.Bool:      // TINYINT(1)
                col.K = Kind.Bit; col.Len = 1; break;
            case MySqlDbType.Int32:
                col.K = Kind.Int; col.Len = 4; break;
            case MySqlDbType.Int64:
                col.K = Kind.Int; col.Len = 8; break;
            case MySqlDbType.NewDecimal:
                int p = Math.Clamp(c.NumericPrecision ?? 38, 1, 38);
                col.K = Kind.Dec; col.Prec = (byte)p; col.Scale = (byte)Math.Min(c.NumericScale ?? 0, p);
                col.Len = p <= 9 ? 5 : p <= 19 ? 9 : p <= 28 ? 13 : 17;
                break;
            case MySqlDbType.Double:
                col.K = Kind.Float; col.Len = 8; break;
            case MySqlDbType.DateTime:
                col.K = Kind.DateTime; col.Len = 8; break;
            case MySqlDbType.Blob: case MySqlDbType.TinyBlob: case MySqlDbType.MediumBlob: case MySqlDbType.LongBlob:
            case MySqlDbType.Binary: case MySqlDbType.VarBinary:
                col.K = Kind.VarBinary; col.Len = size > 0 && size <= 8000 ? (int)size : -1; break;
            default:
                col.K = Kind.NVarChar; col.Len = size > 0 && size <= 4000 ? (int)size * 2 : -1; break;
        }
        return col;
    }

    public void WriteMeta(TdsWriter w)
    {
        w.U32(0);                   // user type
        // Every column is flagged nullable, unlike SQL Server, which reports each column's real
        // nullability.
        w.U16(0x0001 | 0x0008);     // nullable, updatable-unknown
        switch (K)
        {
            case Kind.Int: w.U8(0x26); w.U8(Len); break;
            case Kind.Bit: w.U8(0x68); w.U8(1); break;
            case Kind.Dec: w.U8(0x6A); w.U8(Len); w.U8(Prec); w.U8(Scale); break;
            case Kind.Float: w.U8(0x6D); w.U8(Len); break;
            case Kind.DateTime: w.U8(0x6F); w.U8(8); break;
            case Kind.NVarChar: w.U8(0xE7); w.U16(Len < 0 ? 0xFFFF : Len); w.Bytes(TdsWriter.Collation); break;
            case Kind.VarBinary: w.U8(0xA5); w.U16(Len < 0 ? 0xFFFF : Len); break;
        }
        w.BVarChar(Name);
    }

    public void WriteValue(TdsWriter w, object v)
    {
        if (v == null)
        {
            if (Len < 0) w.U64(-1);                               // PLP null
            else if (K is Kind.NVarChar or Kind.VarBinary) w.U16(0xFFFF);
            else w.U8(0);
            return;
        }
        switch (K)
        {
            case Kind.Int:
                long l = Convert.ToInt64(v, CultureInfo.InvariantCulture);
                w.U8(Len);
                for (int i = 0; i < Len; i++) w.U8((int)(l >> (8 * i)));
                break;
            case Kind.Bit:
                w.U8(1); w.U8((bool)v ? 1 : 0); break;
            case Kind.Dec:
                decimal d = Math.Round((decimal)v, Scale, MidpointRounding.AwayFromZero);
                var mag = BigInteger.Parse(Math.Abs(d).ToString("F" + Scale, CultureInfo.InvariantCulture).Replace(".", ""));
                var bytes = mag.ToByteArray(isUnsigned: true);
                w.U8(Len); w.U8(d < 0 ? 0 : 1);
                for (int i = 0; i < Len - 1; i++) w.U8(i < bytes.Length ? bytes[i] : 0);
                break;
            case Kind.Float:
                w.U8(8); w.U64(BitConverter.DoubleToInt64Bits((double)v)); break;
            case Kind.DateTime:
            {
                var dt = (DateTime)v;
                long ticks300 = (long)Math.Round(dt.TimeOfDay.Ticks * 300m / TimeSpan.TicksPerSecond);
                int days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                if (ticks300 >= 300L * 86400) { ticks300 = 0; days++; }
                w.U8(8); w.U32(days); w.U32(ticks300);
                break;
            }
            case Kind.NVarChar:
                WriteBytes(w, Encoding.Unicode.GetBytes((string)v)); break;
            case Kind.VarBinary:
                WriteBytes(w, (byte[])v); break;
        }
    }

    void WriteBytes(TdsWriter w, byte[] b)
    {
        if (Len >= 0) { w.U16(b.Length); w.Bytes(b); return; }
        w.U64(b.Length);
        if (b.Length > 0) { w.U32(b.Length); w.Bytes(b); }
        w.U32(0);
    }
}
