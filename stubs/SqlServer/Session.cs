// Stands in for SQL Server in the project's tests and runs: one client connection, speaking the
// TDS requests that Mono's System.Data.SqlClient sends (PRELOGIN, LOGIN7, SQL batch, RPC
// sp_executesql, transaction manager) and running each statement on its own MariaDB connection.
using System.Data;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn;

sealed class Session(TcpClient client, string mysql) : IDisposable
{
    public static bool Trace = Environment.GetEnvironmentVariable("TDS_TRACE") == "1";

    Stream net;
    TdsWriter w;
    MySqlConnection db;
    MySqlTransaction tx;
    long lastCount, txId;
    string database = "Ixnelia";

    public void Run()
    {
        try
        {
            net = client.GetStream();
            w = new TdsWriter(net);
            Open();
            while (ReadMessage() is var (type, status, data))
            {
                // RESETCONNECTION (a pooled connection reused): like sp_reset_connection, end an open transaction.
                if ((status & 0x08) != 0 && tx != null) { tx.Rollback(); tx.Dispose(); tx = null; }
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Batch(Encoding.Unicode.GetString(data, SkipHeaders(data), data.Length - SkipHeaders(data)), null, false); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: TransactionRequest(data); break;
                    default: throw new NotSupportedException($"TDS message type {type} is not supported");
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session: " + e); }
        finally { Dispose(); }
    }

    public MySqlConnection Db => db;

    /// <summary>Opens the MariaDB connection; without a client (the init script) answers go nowhere.</summary>
    public void Open()
    {
        w ??= new TdsWriter(Stream.Null);
        var csb = new MySqlConnectionStringBuilder(mysql) { UseAffectedRows = false };
        db = new MySqlConnection(csb.ConnectionString);
        db.Open();
    }

    public void Dispose()
    {
        try { tx?.Rollback(); } catch { }
        db?.Dispose();
        client?.Dispose();
    }

    /// <summary>Reads one message (packets up to the end-of-message bit) with its first packet's
    /// status; null at end of stream.</summary>
    (int Type, int Status, byte[] Data)? ReadMessage()
    {
        var body = new MemoryStream();
        var header = new byte[8];
        int type = -1, status = 0;
        while (true)
        {
            if (!ReadExactly(header)) return null;
            if (type < 0) status = header[1];
            type = header[0];
            int len = (header[2] << 8) | header[3];
            var part = new byte[len - 8];
            if (!ReadExactly(part)) return null;
            body.Write(part);
            if ((header[1] & 0x01) != 0) break;
        }
        return (type, status, body.ToArray());
    }

    bool ReadExactly(byte[] b)
    {
        int got = 0;
        while (got < b.Length)
        {
            int n = net.Read(b, got, b.Length - got);
            if (n == 0) return false;
            got += n;
        }
        return true;
    }

    /// <summary>
    /// The client's PRELOGIN contents are never read, and the answer is always this fixed one,
    /// refusing encryption and MARS, whereas SQL Server settles both with what the client asks for.
    /// </summary>
    void PreLogin()
    {
        // VERSION 10.50.1600.0, ENCRYPTION = not supported, INSTOPT = 0, MARS = off.
        byte[] data = [0x0A, 0x32, 0x06, 0x40, 0, 0, 0x02, 0x00, 0x00];
        (int token, int off, int len)[] opts = [(0, 0, 6), (1, 6, 1), (2, 7, 1), (4, 8, 1)];
        int start = opts.Length * 5 + 1;
        foreach (var (token, off, len) in opts)
        {
            w.U8(token); w.U8((start + off) >> 8); w.U8(start + off); w.U8(0); w.U8(len);
        }
        w.U8(0xFF);
        w.Bytes(data);
        w.Flush(true);
    }

    /// <summary>
    /// Every login is accepted without checking its user name or password, unlike SQL Server, which
    /// authenticates it; only the database name is taken from the packet.
    /// </summary>
    void Login(byte[] d)
    {
        int ib = BitConverter.ToUInt16(d, 68), cch = BitConverter.ToUInt16(d, 70);
        if (cch > 0) database = Encoding.Unicode.GetString(d, ib, cch * 2);
        w.EnvChange(1, database, "master");
        w.EnvChangeBytes(7, TdsWriter.Collation, []);
        w.Token(0xAD, t =>
        {
            t.U8(1);                                        // T-SQL interface
            t.U8(0x73); t.U8(0x0B); t.U8(0x00); t.U8(0x03); // TDS 7.3B, as SQL Server 2008 R2
            t.BVarChar("SqlServerStandIn");
            t.U8(10); t.U8(50); t.U8(0x06); t.U8(0x40);     // 10.50.1600
        });
        w.EnvChange(4, TdsWriter.PacketSize.ToString(), TdsWriter.PacketSize.ToString());
        w.Done(0xFD, 0, 0, 0);
        w.Flush(true);
    }

    static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

    void TransactionRequest(byte[] d)
    {
        var r = new Reader(d, SkipHeaders(d));
        int request = r.U16();
        try
        {
            // Only codes 5 and 7 get their own handling; any other code, a save point included,
            // rolls the open transaction back, and the requested isolation level is never read,
            // whereas SQL Server honours both.
            if (request == 5)
            {
                // BEGIN; Mono's SqlClient asks for READ COMMITTED, Entity Framework's default.
                tx = db.BeginTransaction(IsolationLevel.ReadCommitted);
                w.EnvChangeBytes(8, BitConverter.GetBytes(++txId), []);
            }
            else
            {
                // COMMIT (7) or ROLLBACK (8).
                if (tx != null) { if (request == 7) tx.Commit(); else tx.Rollback(); tx.Dispose(); tx = null; }
                w.EnvChangeBytes(request == 7 ? 9 : 10, [], BitConverter.GetBytes(txId));
            }
            w.Done(0xFD, 0, 0, 0);
        }
        catch (Exception e)
        {
            w.Error(e is MySqlException m ? m.Number : 50000, e.Message);
            w.Done(0xFD, TdsWriter.Err, 0, 0);
        }
        w.Flush(true);
    }

    /// <summary>
    /// Only sp_executesql given by its procedure id is run; a procedure given by name or by another
    /// id throws, whereas SQL Server runs either.
    /// </summary>
    void Rpc(byte[] d)
    {
        var r = new Reader(d, SkipHeaders(d));
        // The procedure by its id: 10 is sp_executesql.
        if (r.U16() != 0xFFFF || r.U16() != 10) throw new NotSupportedException("only sp_executesql calls are supported");
        r.U16();  // option flags
        var values = new List<(string Name, object Value)>();
        while (r.Pos < d.Length)
        {
            string name = r.BVarChar();
            // The flags are skipped, so an output parameter is never sent back, unlike SQL Server,
            // which returns it after the call.
            r.U8();  // status flags
            values.Add((name, r.Value()));
        }
        var ps = values.Skip(2).Select(v => new MySqlParameter(v.Name, v.Value ?? DBNull.Value)).ToList();
        Batch((string)values[0].Value, ps, true);
    }

    /// <summary>Runs a batch statement by statement and answers with each one's result and DONE
    /// (DONEINPROC inside sp_executesql, which then ends with RETURNSTATUS and DONEPROC). On an
    /// error the rest of the batch is skipped. Returns the error message, if any.</summary>
    public string Batch(string text, List<MySqlParameter> ps, bool rpc)
    {
        string error = null;
        int doneToken = rpc ? 0xFF : 0xFD;
        var statements = TSql.Split(TSql.Tokenize(text));
        if (Trace) Console.Error.WriteLine($"<< {text.Replace('\n', ' ')}" + (ps == null ? "" : " | " + string.Join(", ", ps.Select(p => $"{p.ParameterName}={p.Value}"))));
        for (int s = 0; s < statements.Count && error == null; s++)
        {
            int more = s == statements.Count - 1 && !rpc ? 0 : TdsWriter.More;
            string sql = null;
            try
            {
                sql = TSql.Rewrite(statements[s], lastCount);
                if (Trace) Console.Error.WriteLine($">> {sql}");
                Execute(sql, ps, doneToken, more, statements[s][0].U);
            }
            catch (Exception e)
            {
                error = e.Message;
                if (Trace || e is not MySqlException) Console.Error.WriteLine($"error: {e.Message}\n   in: {sql}");
                w.Error(e is MySqlException m ? m.Number : 50000, e.Message);
                w.Done(doneToken, TdsWriter.Err | (rpc ? TdsWriter.More : 0), 0, 0);
            }
        }
        if (rpc)
        {
            w.U8(0x79); w.U32(error == null ? 0 : 1);   // RETURNSTATUS
            w.Done(0xFE, error == null ? 0 : TdsWriter.Err, 0xE0, 0);
        }
        w.Flush(true);
        return error;
    }

    void Execute(string sql, List<MySqlParameter> ps, int doneToken, int more, string verb)
    {
        using var cmd = new MySqlCommand(sql, db, tx);
        if (ps != null) foreach (var p in ps) cmd.Parameters.Add(p.Clone());
        using var reader = cmd.ExecuteReader();
        if (reader.FieldCount == 0)
        {
            int curCmd = verb switch { "INSERT" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
            lastCount = reader.RecordsAffected;
            w.Done(doneToken, more | (curCmd != 0 ? TdsWriter.Count : 0), curCmd, lastCount);
            return;
        }
        // Only the first result set is written because NextResult is never called; SQL Server
        // sends every result set a statement returns.
        var cols = reader.GetColumnSchema().Select(Col.From).ToArray();
        w.U8(0x81);
        w.U16(cols.Length);
        foreach (var c in cols) c.WriteMeta(w);
        long count = 0;
        while (reader.Read())
        {
            w.U8(0xD1);
            for (int i = 0; i < cols.Length; i++) cols[i].WriteValue(w, reader.IsDBNull(i) ? null : reader.GetValue(i));
            count++;
        }
        w.Done(doneToken, more | TdsWriter.Count, 0xC1, count);
        lastCount = count;
    }

    /// <summary>Reads RPC parameters: TYPE_INFO then the value, as MS-TDS lays them out.</summary>
    sealed class Reader(byte[] d, int pos)
    {
        public int Pos = pos;
        public int U8() => d[Pos++];
        public int U16() { int v = BitConverter.ToUInt16(d, Pos); Pos += 2; return v; }
        public byte[] Take(int n) { var b = d[Pos..(Pos + n)]; Pos += n; return b; }
        public string BVarChar() => Encoding.Unicode.GetString(Take(U8() * 2));
        ulong U64() { ulong v = BitConverter.ToUInt64(d, Pos); Pos += 8; return v; }

        static BigInteger Unsigned(byte[] b) => new(b, isUnsigned: true);

        byte[] Plp()
        {
            if (U64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = BitConverter.ToInt32(d, Pos)) != 0; ) { Pos += 4; ms.Write(Take(n)); }
            Pos += 4;
            return ms.ToArray();
        }

        static DateTime Date(byte[] b) => DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);

        /// <summary>
        /// Decodes only integer, bit, datetime, decimal, numeric, datetime2, nvarchar and ntext
        /// parameters; any other type throws, whereas SQL Server accepts every TDS type.
        /// </summary>
        public object Value()
        {
            int type = U8();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:   // INTN BITN DATETIMN
                {
                    U8();
                    int len = U8();
                    if (len == 0) return null;
                    var b = Take(len);
                    return (type, len) switch
                    {
                        (0x26, 4) => BitConverter.ToInt32(b),
                        (0x26, _) => BitConverter.ToInt64(b),
                        (0x68, _) => b[0] != 0,
                        _ => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b))
                            .AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (decimal)TimeSpan.TicksPerSecond / 300 / 10000) * 10000),
                    };
                }
                case 0x6A: case 0x6C:   // DECIMALN NUMERICN
                {
                    U8(); U8();
                    int scale = U8(), len = U8();
                    if (len == 0) return null;
                    int sign = U8();
                    var v = (decimal)Unsigned(Take(len - 1)) / (decimal)BigInteger.Pow(10, scale);
                    return sign == 0 ? -v : v;
                }
                case 0x2A:              // DATETIME2N
                {
                    int scale = U8(), len = U8();
                    if (len == 0) return null;
                    long time = (long)Unsigned(Take(len - 3)) * (long)Math.Pow(10, 7 - scale);
                    return Date(Take(3)).AddTicks(time);
                }
                case 0xE7:              // NVARCHAR, (max) as PLP
                {
                    int max = U16();
                    Take(5);  // collation
                    byte[] b;
                    if (max == 0xFFFF) b = Plp();
                    else { int len = U16(); b = len == 0xFFFF ? null : Take(len); }
                    return b == null ? null : Encoding.Unicode.GetString(b);
                }
                case 0x63:              // NTEXT: Mono's SqlClient sends long statements so
                {
                    Take(4 + 5);  // max length, collation
                    int len = BitConverter.ToInt32(Take(4));
                    return len < 0 ? null : Encoding.Unicode.GetString(Take(len));
                }
                default:
                    throw new NotSupportedException($"parameter type 0x{type:X2} is not supported");
            }
        }
    }
}
