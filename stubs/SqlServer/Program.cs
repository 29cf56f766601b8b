// Stands in for Microsoft SQL Server: speaks enough TDS 7.4 for Mono's System.Data.SqlClient and hands every request on to MariaDB.
using System.Collections.Concurrent;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using MySqlConnector;

class Program
{
    static void Main()
    {
        int port = int.Parse(Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "11433");
        string cs = Environment.GetEnvironmentVariable("MARIADB")
            ?? "Server=127.0.0.1;Port=13306;User ID=root;Database=SchoolVOD;AllowUserVariables=true;NoBackslashEscapes=true;ConvertZeroDateTime=true;TreatTinyAsBoolean=false";
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SqlServer stand-in on 127.0.0.1:" + port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, cs).Run()) { IsBackground = true }.Start();
        }
    }
}

// One client connection with its own MariaDB connection.
class Session
{
    static readonly ConcurrentDictionary<string, string[]> procParams = new ConcurrentDictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    readonly TcpClient client;
    readonly NetworkStream net;
    readonly string cs;
    readonly MemoryStream o = new MemoryStream();
    readonly BinaryWriter w;
    MySqlConnection db;
    byte packetId;

    public Session(TcpClient client, string cs)
    {
        this.client = client;
        this.cs = cs;
        client.NoDelay = true;
        net = client.GetStream();
        w = new BinaryWriter(o);
    }

    public void Run()
    {
        try
        {
            byte type;
            byte[] req;
            while ((req = ReadRequest(out type)) != null)
            {
                if (type == 18) PreLogin();
                else if (type == 16) Login(req);
                else if (type == 1) Batch(new Reader(req));
                else if (type == 3) Rpc(new Reader(req));
                else if (type == 6) Done(0xFD, 0x20, 0, 0);
                else { Error(50000, "不支持的请求类型 " + type); Done(0xFD, 2, 0, 0); }
                Send(true);
            }
        }
        catch (IOException) { }
        catch (SocketException) { }
        catch (Exception e) { Console.WriteLine(e); }
        finally
        {
            if (db != null) db.Dispose();
            client.Close();
        }
    }

    // A request is one or more packets; the last has the EOM status bit.
    byte[] ReadRequest(out byte type)
    {
        var data = new MemoryStream();
        var h = new byte[8];
        type = 0;
        while (true)
        {
            if (!ReadFull(h, 8)) return null;
            type = h[0];
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadFull(body, body.Length)) return null;
            data.Write(body, 0, body.Length);
            if ((h[1] & 1) != 0) return data.ToArray();
        }
    }

    bool ReadFull(byte[] b, int n)
    {
        for (int p = 0, r; p < n; p += r)
            if ((r = net.Read(b, p, n - p)) == 0) return false;
        return true;
    }

    // Sends what is buffered as packets of at most 4096 bytes; keeps a short tail unless last.
    void Send(bool last)
    {
        byte[] data = o.ToArray();
        int pos = 0;
        while (true)
        {
            int n = Math.Min(4088, data.Length - pos);
            bool eom = last && pos + n == data.Length;
            if (!eom && n < 4088) break;
            var p = new byte[n + 8];
            p[0] = 4; p[1] = (byte)(eom ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8); p[5] = 51; p[6] = ++packetId;
            Array.Copy(data, pos, p, 8, n);
            net.Write(p, 0, p.Length);
            pos += n;
            if (eom) break;
        }
        o.SetLength(0);
        o.Write(data, pos, data.Length - pos);
    }

    void PreLogin()
    {
        // options VERSION, ENCRYPTION (2 = not supported), INSTOPT, MARS, then their data
        w.Write(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF,
            12, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
    }

    void Login(byte[] req)
    {
        int packetSize = BitConverter.ToInt32(req, 8);
        try
        {
            if (db != null) db.Dispose();
            // No login name or password from the request is checked: any login succeeds once the
            // MariaDB connection opens. SQL Server would authenticate the client.
            db = new MySqlConnection(cs);
            db.Open();
        }
        catch (Exception e)
        {
            Error(18456, "登录失败：" + e.Message);
            Done(0xFD, 2, 0, 0);
            return;
        }
        Tok(0xE3, () => { w.Write((byte)1); BVar(db.Database); BVar("master"); });
        Tok(0xE3, () => { w.Write((byte)7); w.Write(new byte[] { 5, 9, 4, 0xD0, 0, 0x34, 0 }); });
        Tok(0xAD, () => { w.Write(new byte[] { 1, 0x74, 0, 0, 4 }); BVar("Microsoft SQL Server"); w.Write(new byte[] { 12, 0, 0x07, 0xD0 }); });
        // The client's requested packet size is reported as the new size, yet Send always splits
        // at 4096 bytes. SQL Server sends packets of the agreed size.
        Tok(0xE3, () => { w.Write((byte)4); BVar(packetSize.ToString()); BVar("4096"); });
        Done(0xFD, 0, 0, 0);
    }

    void Batch(Reader r)
    {
        r.Pos = (int)r.U32(); // skip ALL_HEADERS
        // The batch text goes to MariaDB unchanged, so only SQL that MariaDB accepts will run. SQL
        // Server would parse it as T-SQL.
        Execute(new MySqlCommand(r.Str(r.Left / 2), db), false);
    }

    void Rpc(Reader r)
    {
        r.Pos = (int)r.U32(); // skip ALL_HEADERS
        int len = r.U16();
        string proc = len == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "?") : r.Str(len);
        proc = proc.Substring(proc.LastIndexOf('.') + 1).Trim('[', ']');
        r.U16(); // option flags
        var names = new List<string>();
        var values = new List<object>();
        while (r.Left > 0)
        {
            names.Add(r.Str(r.U8()).TrimStart('@'));
            bool isDefault = (r.U8() & 2) != 0;
            object v = Value(r);
            values.Add(isDefault ? null : v);
        }
        var cmd = new MySqlCommand("", db);
        if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            cmd.CommandText = (string)values[0];
            for (int i = 2; i < values.Count; i++)
                cmd.Parameters.AddWithValue("@" + names[i], values[i]);
        }
        else
        {
            var sql = new StringBuilder("CALL `" + proc + "`(");
            try
            {
                string[] ps = Params(proc);
                for (int i = 0; i < ps.Length; i++)
                {
                    int k = names.FindIndex(n => n.Equals(ps[i], StringComparison.OrdinalIgnoreCase));
                    // A parameter that the client leaves out or sends as default becomes NULL
                    // here. SQL Server would use the procedure's declared default instead.
                    sql.Append(i > 0 ? ", " : "").Append(k < 0 || values[k] == null ? "NULL" : "?");
                    if (k >= 0 && values[k] != null) cmd.Parameters.Add(new MySqlParameter { Value = values[k] });
                }
            }
            catch (Exception e) { Fail(e, true); return; }
            cmd.CommandText = sql.Append(')').ToString();
        }
        Execute(cmd, true);
    }

    // The MariaDB procedure's parameter names in order, cached.
    string[] Params(string proc)
    {
        string[] ps;
        if (procParams.TryGetValue(proc, out ps)) return ps;
        Reopen();
        var list = new List<string>();
        using (var cmd = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @p AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", db))
        {
            cmd.Parameters.AddWithValue("@p", proc);
            using (var rd = cmd.ExecuteReader())
                while (rd.Read()) list.Add(rd.GetString(0));
        }
        ps = list.ToArray();
        if (ps.Length > 0) procParams[proc] = ps;
        return ps;
    }

    void Reopen()
    {
        if (db.State != System.Data.ConnectionState.Open) { db.Close(); db.Open(); }
    }

    // Runs the command and writes its result sets; rpc adds RETURNSTATUS and DONEPROC.
    void Execute(MySqlCommand cmd, bool rpc)
    {
        try
        {
            Reopen();
            long affected;
            using (var r = cmd.ExecuteReader())
            {
                do
                {
                    if (r.FieldCount == 0) continue;
                    int[] kinds = ColMetadata(r);
                    long rows = 0;
                    for (; r.Read(); rows++)
                    {
                        Row(r, kinds);
                        if (o.Length > 32768) Send(false);
                    }
                    Done(rpc ? (byte)0xFF : (byte)0xFD, 0x11, 0xC1, rows);
                } while (r.NextResult());
                r.Close();
                affected = r.RecordsAffected;
            }
            ushort status = (ushort)(affected >= 0 ? 0x10 : 0);
            // The return status is always 0 and no output parameter values are sent back. SQL
            // Server returns the procedure's RETURN value and its OUTPUT parameters.
            if (rpc) { w.Write((byte)0x79); w.Write(0); }
            Done(rpc ? (byte)0xFE : (byte)0xFD, status, 0xC3, Math.Max(affected, 0));
        }
        catch (Exception e) { Fail(e, rpc); }
        finally { cmd.Dispose(); }
    }

    void Fail(Exception e, bool rpc)
    {
        var me = e as MySqlException;
        // Error numbers are MariaDB's own, or 50000, and the severity is always 16. SQL Server
        // reports its own numbers and severities.
        Error(me != null && me.Number > 0 ? me.Number : 50000, e.Message);
        if (rpc) { w.Write((byte)0x79); w.Write(0); }
        Done(rpc ? (byte)0xFE : (byte)0xFD, 2, 0, 0);
    }

    // Column kinds: 1 int, 2 float, 3 datetime, 0 nvarchar(max).
    int[] ColMetadata(MySqlDataReader r)
    {
        var kinds = new int[r.FieldCount];
        w.Write((byte)0x81);
        w.Write((ushort)kinds.Length);
        for (int i = 0; i < kinds.Length; i++)
        {
            Type t = r.GetFieldType(i);
            // Every integer type, bigint and bit included, goes out as a 4-byte int, with values
            // beyond its range clamped. Decimal goes out as float. SQL Server keeps bigint, bit
            // and decimal as they are.
            kinds[i] = t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(sbyte) || t == typeof(ulong)
                || t == typeof(uint) || t == typeof(ushort) || t == typeof(byte) || t == typeof(bool) ? 1
                : t == typeof(decimal) || t == typeof(double) || t == typeof(float) ? 2
                : t == typeof(DateTime) ? 3 : 0;
            w.Write(0); // user type
            w.Write((ushort)1); // nullable
            if (kinds[i] == 1) w.Write(new byte[] { 0x26, 4 });
            else if (kinds[i] == 2) w.Write(new byte[] { 0x6D, 8 });
            else if (kinds[i] == 3) w.Write(new byte[] { 0x6F, 8 });
            else w.Write(new byte[] { 0xE7, 0xFF, 0xFF, 9, 4, 0xD0, 0, 0x34 });
            string name = r.GetName(i);
            BVar(name.Length > 128 ? name.Substring(0, 128) : name);
        }
        return kinds;
    }

    void Row(MySqlDataReader r, int[] kinds)
    {
        w.Write((byte)0xD1);
        for (int i = 0; i < kinds.Length; i++)
        {
            object v = r.IsDBNull(i) ? null : r.GetValue(i);
            if (v is DateTime && ((DateTime)v).Year < 1753) v = null;
            if (kinds[i] == 0)
            {
                if (v == null) { w.Write(ulong.MaxValue); continue; }
                byte[] b = Encoding.Unicode.GetBytes(v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Convert.ToString(v, CultureInfo.InvariantCulture));
                w.Write((long)b.Length);
                if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                w.Write(0);
            }
            else if (v == null) w.Write((byte)0);
            else if (kinds[i] == 1)
            {
                long l = v is ulong ? (long)Math.Min((ulong)v, int.MaxValue) : Convert.ToInt64(v);
                w.Write((byte)4);
                w.Write((int)Math.Clamp(l, int.MinValue, int.MaxValue));
            }
            else if (kinds[i] == 2) { w.Write((byte)8); w.Write(Convert.ToDouble(v)); }
            else
            {
                var d = (DateTime)v;
                int days = (d.Date - new DateTime(1900, 1, 1)).Days;
                long t = (long)Math.Round(d.TimeOfDay.Ticks * 3 / 100000.0);
                if (t >= 300L * 86400) { days++; t = 0; }
                w.Write((byte)8); w.Write(days); w.Write((uint)t);
            }
        }
    }

    // Reads one parameter's TYPE_INFO and value.
    static object Value(Reader r)
    {
        byte t = r.U8();
        switch (t)
        {
            case 0x1F: return null;
            case 0x30: return Num('i', r.Bytes(1));
            case 0x34: return Num('i', r.Bytes(2));
            case 0x38: return Num('i', r.Bytes(4));
            case 0x7F: return Num('i', r.Bytes(8));
            case 0x32: return Num('b', r.Bytes(1));
            case 0x3B: return Num('f', r.Bytes(4));
            case 0x3E: return Num('f', r.Bytes(8));
            case 0x7A: return Num('m', r.Bytes(4));
            case 0x3C: return Num('m', r.Bytes(8));
            case 0x3A: return Num('d', r.Bytes(4));
            case 0x3D: return Num('d', r.Bytes(8));
            case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                r.U8();
                byte[] b = r.Bytes(r.U8());
                if (b.Length == 0) return null;
                return Num(t == 0x24 ? 'g' : t == 0x26 ? 'i' : t == 0x68 ? 'b' : t == 0x6D ? 'f' : t == 0x6E ? 'm' : 'd', b);
            case 0x6A: case 0x6C:
                r.U8(); r.U8();
                byte scale = r.U8();
                b = r.Bytes(r.U8());
                if (b.Length == 0) return null;
                var m = new byte[16];
                Array.Copy(b, 1, m, 0, Math.Min(12, b.Length - 1));
                return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), b[0] == 0, scale);
            case 0x28: case 0x29: case 0x2A: case 0x2B:
                int sc = t == 0x28 ? 0 : r.U8();
                b = r.Bytes(r.U8());
                if (b.Length == 0) return null;
                int tl = t == 0x28 ? 0 : b.Length - (t == 0x29 ? 0 : t == 0x2A ? 3 : 5);
                long time = 0, date = 0;
                for (int i = tl - 1; i >= 0; i--) time = time * 256 + b[i];
                for (int i = tl + 2; i >= tl && t != 0x29; i--) date = date * 256 + b[i];
                time *= (long)Math.Pow(10, 7 - sc);
                if (t == 0x29) return new TimeSpan(time);
                return new DateTime(date * TimeSpan.TicksPerDay + time);
            case 0x25: case 0x27: case 0x2D: case 0x2F:
                r.U8();
                return Text(t, r.Bytes(r.U8()));
            case 0xA5: case 0xA7: case 0xAD: case 0xAF: case 0xE7: case 0xEF:
                int max = r.U16();
                if (t == 0xA7 || t == 0xAF || t == 0xE7 || t == 0xEF) r.Bytes(5); // collation
                if (max == 0xFFFF) return Text(t, r.Plp());
                int n = r.U16();
                return n == 0xFFFF ? null : Text(t, r.Bytes(n));
            case 0x22: case 0x23: case 0x63:
                r.U32();
                if (t != 0x22) r.Bytes(5);
                int ln = (int)r.U32();
                return ln == -1 ? null : Text(t, r.Bytes(ln));
        }
        throw new NotSupportedException("不支持的参数类型 0x" + t.ToString("X2"));
    }

    static object Num(char k, byte[] b)
    {
        switch (k)
        {
            case 'g': return new Guid(b);
            case 'b': return b[0] != 0;
            case 'f': return b.Length == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
            case 'm': return (b.Length == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
            case 'd':
                var d0 = new DateTime(1900, 1, 1);
                if (b.Length == 4) return d0.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                return d0.AddDays(BitConverter.ToInt32(b, 0)).AddTicks(BitConverter.ToUInt32(b, 4) * 100000L / 3);
        }
        return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
    }

    static object Text(byte t, byte[] b)
    {
        if (b == null) return null;
        if (t == 0xE7 || t == 0xEF || t == 0x63) return Encoding.Unicode.GetString(b);
        if (t == 0x27 || t == 0x2F || t == 0xA7 || t == 0xAF || t == 0x23) return Encoding.Latin1.GetString(b);
        return b;
    }

    void Error(int number, string message)
    {
        if (message.Length > 4000) message = message.Substring(0, 4000);
        Tok(0xAA, () =>
        {
            w.Write(number); w.Write((byte)1); w.Write((byte)16);
            w.Write((ushort)message.Length); w.Write(Encoding.Unicode.GetBytes(message));
            BVar("MariaDB"); BVar(""); w.Write(0);
        });
    }

    void Done(byte token, ushort status, ushort cmd, long count)
    {
        w.Write(token); w.Write(status); w.Write(cmd); w.Write(count);
    }

    // A token with a two-byte length before its body.
    void Tok(byte token, Action body)
    {
        w.Write(token);
        long at = o.Position;
        w.Write((ushort)0);
        body();
        long end = o.Position;
        o.Position = at;
        w.Write((ushort)(end - at - 2));
        o.Position = end;
    }

    void BVar(string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }
}

// Little-endian reader over a request's data.
class Reader
{
    readonly byte[] b;
    public int Pos;
    public Reader(byte[] b) { this.b = b; }
    public int Left { get { return b.Length - Pos; } }
    public byte U8() { return b[Pos++]; }
    public int U16() { Pos += 2; return BitConverter.ToUInt16(b, Pos - 2); }
    public uint U32() { Pos += 4; return BitConverter.ToUInt32(b, Pos - 4); }
    public byte[] Bytes(int n) { var r = new byte[n]; Array.Copy(b, Pos, r, 0, n); Pos += n; return r; }
    public string Str(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

    // PLP value: total length, then chunks up to a zero-length one; null when total is all ones.
    public byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(Bytes(8), 0);
        if (total == ulong.MaxValue) return null;
        var m = new MemoryStream();
        for (uint n; (n = U32()) != 0; ) m.Write(Bytes((int)n), 0, (int)n);
        return m.ToArray();
    }
}
