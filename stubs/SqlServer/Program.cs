// Stand-in for Microsoft SQL Server. No SQL Server can be had where the program is built and
// tested, so this small server speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses
// (pre-login without encryption, login, SQL batches, RPC calls, transactions, attention) and hands
// the work to SQLite (Microsoft.Data.Sqlite), one database file per catalog in the data folder.
// The T-SQL it is sent is rewritten into SQLite's dialect (Sql.cs); a new catalog is created from
// schema.sql, whose stored procedures run here with their parameters bound.
// Usage: dotnet SqlServer.dll <port> <dataFolder>; it prints "listening on 127.0.0.1:<port>" when ready
// (port 0 takes a free port and prints it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn;

public static class Program
{
    public static string DataFolder;
    public static string SchemaText;

    public static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        DataFolder = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(DataFolder);
        SchemaText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        Console.Out.Flush();
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            client.NoDelay = true;
            Thread thread = new Thread(() => new Session(client).Run());
            thread.IsBackground = true;
            thread.Start();
        }
    }
}

/// <summary>An error that goes back to the client as a TDS ERROR token.</summary>
public class SqlError : Exception
{
    public int Number;
    public byte Class;

    public SqlError(int number, string message, byte errorClass = 16) : base(message)
    {
        Number = number;
        Class = errorClass;
    }
}

/// <summary>One client connection: reads TDS messages and writes the token stream back.</summary>
public class Session
{
    TcpClient client;
    Stream stream;
    int packetSize = 4096;
    MemoryStream output = new MemoryStream();
    BinaryWriter w;
    Catalog catalog;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    public Session(TcpClient client)
    {
        this.client = client;
        stream = client.GetStream();
        w = new BinaryWriter(output, Encoding.Unicode);
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                byte status;
                byte type;
                byte[] data = ReadMessage(out type, out status);
                if (data == null)
                {
                    break;
                }
                // Only an open transaction is rolled back when the client sets the
                // reset-connection bit; SQL Server resets the whole session as after a fresh
                // login, while here the current catalog stays as it is. The reset bit that keeps
                // the transaction is not looked at.
                if ((status & 0x08) != 0 && catalog != null)
                {
                    catalog.RollbackIfOpen();
                }
                Handle(type, data);
                Flush();
            }
        }
        catch (IOException)
        {
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
        if (catalog != null)
        {
            catalog.Dispose();
        }
        client.Close();
    }

    byte[] ReadMessage(out byte type, out byte status)
    {
        MemoryStream message = new MemoryStream();
        byte[] header = new byte[8];
        type = 0;
        status = 0;
        while (true)
        {
            if (!ReadFull(header, 8))
            {
                return null;
            }
            type = header[0];
            status = header[1];
            int length = (header[2] << 8) | header[3];
            byte[] body = new byte[length - 8];
            if (!ReadFull(body, body.Length))
            {
                return null;
            }
            message.Write(body, 0, body.Length);
            if ((status & 0x01) != 0)
            {
                return message.ToArray();
            }
        }
    }

    bool ReadFull(byte[] buffer, int count)
    {
        int done = 0;
        while (done < count)
        {
            int n = stream.Read(buffer, done, count - done);
            if (n <= 0)
            {
                return false;
            }
            done += n;
        }
        return true;
    }

    void Flush()
    {
        w.Flush();
        byte[] data = output.ToArray();
        output.SetLength(0);
        int chunk = packetSize - 8;
        int offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            bool last = offset + n >= data.Length;
            byte[] packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[6] = packetId++;
            Buffer.BlockCopy(data, offset, packet, 8, n);
            stream.Write(packet, 0, packet.Length);
            offset += n;
        }
        while (offset < data.Length);
        stream.Flush();
    }

    void Handle(byte type, byte[] data)
    {
        switch (type)
        {
            case 0x12:
                PreLogin();
                return;
            case 0x10:
                Login(data);
                return;
            case 0x06:
                Done(0xFD, 0x0020, 0);
                return;
        }
        if (catalog == null)
        {
            throw new IOException("request before login");
        }
        TdsReader r = new TdsReader(data);
        r.SkipAllHeaders();
        try
        {
            if (type == 0x01)
            {
                string sql = r.Utf16((data.Length - r.Pos) / 2);
                catalog.Execute(this, sql, new Dictionary<string, object>(), false, true);
                Done(0xFD, 0, 0);
            }
            else if (type == 0x03)
            {
                Rpc(r);
            }
            else if (type == 0x0E)
            {
                Transaction(r);
            }
            else
            {
                throw new SqlError(50000, "Unsupported TDS message type " + type + ".");
            }
        }
        catch (AttentionException)
        {
            w.Flush();
            output.SetLength(0);
            byte attentionType;
            byte attentionStatus;
            ReadMessage(out attentionType, out attentionStatus);
            Done(0xFD, 0x0020, 0);
        }
        catch (Exception e) when (!(e is IOException))
        {
            SqlError error = e as SqlError ?? new SqlError(50000, e.Message);
            Error(error.Number, error.Class, error.Message);
            Done(type == 0x03 ? (byte)0xFE : (byte)0xFD, 0x0002, 0);
        }
    }

    void PreLogin()
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS, terminator
        byte[] options = { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF };
        w.Write(options);
        w.Write(new byte[] { 11, 0, 0x08, 0x34, 0, 0 });
        w.Write((byte)2);
        w.Write((byte)0);
        w.Write((byte)0);
    }

    void Login(byte[] data)
    {
        TdsReader r = new TdsReader(data);
        r.Pos = 8;
        packetSize = Math.Max(512, Math.Min(32767, r.Int32()));
        // No password is read or checked, so any non-empty user name logs in, unlike SQL Server,
        // which authenticates the login.
        string user = LoginString(data, 40);
        string database = LoginString(data, 68);
        if (database.Length == 0)
        {
            database = "master";
        }
        if (user.Length == 0)
        {
            Error(18456, 14, "Login failed for user ''.");
            Done(0xFD, 0x0002, 0);
            return;
        }
        try
        {
            catalog = Catalog.Open(database);
            catalog.WatchForAttention(client);
        }
        catch (SqlError e)
        {
            Error(e.Number, e.Class, e.Message);
            Error(18456, 14, "Login failed for user '" + user + "'.");
            Done(0xFD, 0x0002, 0);
            return;
        }
        EnvChange(1, database, "master");
        w.Write((byte)0xE3);
        w.Write((ushort)8);
        w.Write((byte)7);
        w.Write((byte)5);
        w.Write(Collation);
        w.Write((byte)0);
        EnvChange(2, "us_english", "");
        string program = "Microsoft SQL Server";
        w.Write((byte)0xAD);
        w.Write((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
        w.Write((byte)1);
        // The acknowledged TDS version and the server version after the name are fixed, whatever
        // version the client asked for in its login record.
        w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar(program);
        w.Write(new byte[] { 11, 0, 0x08, 0x34 });
        EnvChange(4, packetSize.ToString(), "4096");
        Done(0xFD, 0, 0);
    }

    static string LoginString(byte[] data, int at)
    {
        int offset = data[at] | (data[at + 1] << 8);
        int count = data[at + 2] | (data[at + 3] << 8);
        return Encoding.Unicode.GetString(data, offset, count * 2);
    }

    void Rpc(TdsReader r)
    {
        int nameLength = r.UInt16();
        string name = null;
        int procId = 0;
        if (nameLength == 0xFFFF)
        {
            procId = r.UInt16();
        }
        else
        {
            name = r.Utf16(nameLength);
        }
        r.UInt16();
        List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
        // Reading stops at a batch separator, so a message holding several RPC calls runs only the
        // first; SQL Server runs each in turn.
        while (r.Pos < r.Data.Length && r.Data[r.Pos] != 0x80 && r.Data[r.Pos] != 0xFF)
        {
            string paramName = r.Utf16(r.Byte());
            // The status byte that marks OUTPUT parameters is dropped, and no RETURNVALUE tokens
            // are ever written, so output parameter values never come back as they do from SQL
            // Server.
            r.Byte();
            args.Add(new KeyValuePair<string, object>(paramName.ToLowerInvariant(), r.TypedValue()));
        }
        if (procId == 10 || (name != null && name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)))
        {
            Dictionary<string, object> pars = new Dictionary<string, object>();
            // The second argument, the parameter declaration list, is skipped, so parameters bind
            // by name with the types they arrived in; SQL Server checks them against the
            // declarations.
            for (int i = 2; i < args.Count; i++)
            {
                pars[args[i].Key] = args[i].Value;
            }
            catalog.Execute(this, Convert.ToString(args[0].Value), pars, true, true);
        }
        else if (name != null)
        {
            catalog.CallProcedure(this, Sql.Translate(name).Trim('"', ' '), args);
        }
        else
        {
            throw new SqlError(2812, "Could not find stored procedure id " + procId + ".");
        }
        // The return status is always 0, not the value the procedure returned.
        w.Write((byte)0x79);
        w.Write(0);
        Done(0xFE, 0, 0);
    }

    void Transaction(TdsReader r)
    {
        int request = r.UInt16();
        byte[] descriptor = { 1, 0, 0, 0, 0, 0, 0, 0 };
        // Request 5 begins, 7 commits and 8 rolls back; the isolation level, transaction name and
        // the commit's begin-new flag are ignored, every transaction gets the same descriptor, and
        // a save request (9) creates no savepoint.
        if (request == 5)
        {
            catalog.Run("BEGIN");
            EnvChangeBytes(8, descriptor, new byte[0]);
        }
        else if (request == 7 || request == 8)
        {
            catalog.Run(request == 7 ? "COMMIT" : "ROLLBACK");
            EnvChangeBytes((byte)(request == 7 ? 9 : 10), new byte[0], descriptor);
        }
        else if (request != 9)
        {
            throw new SqlError(50000, "Unsupported transaction request " + request + ".");
        }
        Done(0xFD, 0, 0);
    }

    // ---- token writers ----

    public void Done(byte token, ushort status, long count, ushort command = 0xC1)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    public void Error(int number, byte errorClass, string message)
    {
        string server = "127.0.0.1";
        w.Write((byte)0xAA);
        // The procedure name is always empty, the line number always 1 and the server name fixed,
        // whereas SQL Server reports where the error was raised.
        w.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
        w.Write(number);
        w.Write((byte)1);
        w.Write(errorClass);
        w.Write((ushort)message.Length);
        w.Write(Encoding.Unicode.GetBytes(message));
        BVarChar(server);
        w.Write((byte)0);
        w.Write(1);
    }

    void EnvChange(byte type, string newValue, string oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + newValue.Length * 2 + oldValue.Length * 2));
        w.Write(type);
        BVarChar(newValue);
        BVarChar(oldValue);
    }

    void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        w.Write((byte)0xE3);
        w.Write((ushort)(3 + newValue.Length + oldValue.Length));
        w.Write(type);
        w.Write((byte)newValue.Length);
        w.Write(newValue);
        w.Write((byte)oldValue.Length);
        w.Write(oldValue);
    }

    void BVarChar(string s)
    {
        w.Write((byte)s.Length);
        w.Write(Encoding.Unicode.GetBytes(s));
    }

    public void ChangeDatabase(Catalog next)
    {
        string old = catalog.Name;
        catalog.Dispose();
        catalog = next;
        catalog.WatchForAttention(client);
        EnvChange(1, next.Name, old);
    }

    /// <summary>Writes COLMETADATA and the ROWs of one result set.</summary>
    public void ResultSet(string[] names, ColumnKind[] kinds, int[] scales, List<object[]> rows)
    {
        w.Write((byte)0x81);
        w.Write((ushort)names.Length);
        bool[] plp = new bool[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            w.Write(0);
            // Every column is flagged nullable, whatever its declaration.
            w.Write((ushort)0x0009);
            switch (kinds[i])
            {
                case ColumnKind.Int:
                    w.Write(new byte[] { 0x26, 4 });
                    break;
                case ColumnKind.BigInt:
                    w.Write(new byte[] { 0x26, 8 });
                    break;
                case ColumnKind.Bit:
                    w.Write(new byte[] { 0x68, 1 });
                    break;
                case ColumnKind.Float:
                    w.Write(new byte[] { 0x6D, 8 });
                    break;
                case ColumnKind.DateTime:
                    w.Write(new byte[] { 0x6F, 8 });
                    break;
                case ColumnKind.Decimal:
                    // Decimals always go out with precision 38, not the column's declared
                    // precision.
                    w.Write(new byte[] { 0x6A, 17, 38, (byte)scales[i] });
                    break;
                case ColumnKind.Binary:
                case ColumnKind.String:
                    foreach (object[] row in rows)
                    {
                        if (row[i] is byte[] b && b.Length > 8000 || row[i] is string s && s.Length > 4000)
                        {
                            plp[i] = true;
                        }
                    }
                    w.Write((byte)(kinds[i] == ColumnKind.String ? 0xE7 : 0xA5));
                    // String and binary columns are sized by their data, not their declaration:
                    // 8000 bytes unless some row holds more than 4000 characters or 8000 bytes,
                    // then a max (PLP) type.
                    w.Write((ushort)(plp[i] ? 0xFFFF : 8000));
                    if (kinds[i] == ColumnKind.String)
                    {
                        // One fixed collation is sent for every string column and at login,
                        // whatever the catalog uses.
                        w.Write(Collation);
                    }
                    break;
            }
            BVarChar(names[i]);
        }
        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < names.Length; i++)
            {
                WriteValue(kinds[i], scales[i], plp[i], row[i]);
            }
        }
    }

    void WriteValue(ColumnKind kind, int scale, bool plp, object value)
    {
        if (value == null)
        {
            if (kind == ColumnKind.String || kind == ColumnKind.Binary)
            {
                if (plp)
                {
                    w.Write(ulong.MaxValue);
                }
                else
                {
                    w.Write((ushort)0xFFFF);
                }
            }
            else
            {
                w.Write((byte)0);
            }
            return;
        }
        switch (kind)
        {
            case ColumnKind.Int:
                w.Write((byte)4);
                w.Write((int)(long)value);
                break;
            case ColumnKind.BigInt:
                w.Write((byte)8);
                w.Write((long)value);
                break;
            case ColumnKind.Bit:
                w.Write((byte)1);
                w.Write((byte)((bool)value ? 1 : 0));
                break;
            case ColumnKind.Float:
                w.Write((byte)8);
                w.Write((double)value);
                break;
            case ColumnKind.DateTime:
                DateTime dt = (DateTime)value;
                long ticks = (long)Math.Round(dt.TimeOfDay.TotalMilliseconds * 0.3);
                int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                if (ticks >= 300L * 86400)
                {
                    days++;
                    ticks = 0;
                }
                w.Write((byte)8);
                w.Write(days);
                w.Write((uint)ticks);
                break;
            case ColumnKind.Decimal:
                decimal d = Math.Round((decimal)value, scale);
                System.Numerics.BigInteger n = new System.Numerics.BigInteger(Math.Abs(d) * Pow10(scale));
                byte[] bytes = new byte[16];
                byte[] raw = n.ToByteArray();
                Buffer.BlockCopy(raw, 0, bytes, 0, Math.Min(16, raw.Length));
                w.Write((byte)17);
                w.Write((byte)(d < 0 ? 0 : 1));
                w.Write(bytes);
                break;
            default:
                byte[] data = value as byte[] ?? Encoding.Unicode.GetBytes((string)value);
                if (plp)
                {
                    w.Write((ulong)data.Length);
                    if (data.Length > 0)
                    {
                        w.Write(data.Length);
                        w.Write(data);
                    }
                    w.Write(0);
                }
                else
                {
                    w.Write((ushort)data.Length);
                    w.Write(data);
                }
                break;
        }
    }

    static decimal Pow10(int n)
    {
        decimal p = 1;
        for (int i = 0; i < n; i++)
        {
            p *= 10;
        }
        return p;
    }
}

/// <summary>Reads the parts of a client message.</summary>
public class TdsReader
{
    public byte[] Data;
    public int Pos;

    public TdsReader(byte[] data)
    {
        Data = data;
    }

    public void SkipAllHeaders()
    {
        int total = BitConverter.ToInt32(Data, 0);
        if (total >= 4 && total <= Data.Length && total < 1000)
        {
            Pos = total;
        }
    }

    public byte Byte()
    {
        return Data[Pos++];
    }

    public int UInt16()
    {
        int v = Data[Pos] | (Data[Pos + 1] << 8);
        Pos += 2;
        return v;
    }

    public int Int32()
    {
        int v = BitConverter.ToInt32(Data, Pos);
        Pos += 4;
        return v;
    }

    public byte[] Bytes(int n)
    {
        byte[] b = new byte[n];
        Buffer.BlockCopy(Data, Pos, b, 0, n);
        Pos += n;
        return b;
    }

    public string Utf16(int chars)
    {
        string s = Encoding.Unicode.GetString(Data, Pos, chars * 2);
        Pos += chars * 2;
        return s;
    }

    /// <summary>Reads TYPE_INFO and the value of one RPC parameter.</summary>
    public object TypedValue()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x1F: return null;
            case 0x30: return (long)Byte();
            case 0x34: return (long)BitConverter.ToInt16(Bytes(2), 0);
            case 0x38: return (long)Int32();
            case 0x7F: return BitConverter.ToInt64(Bytes(8), 0);
            case 0x32: return Byte() != 0;
            case 0x3B: return (double)BitConverter.ToSingle(Bytes(4), 0);
            case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
            case 0x3D: return FixedValue(0x6F, 8);
            case 0x3A: return FixedValue(0x6F, 4);
            case 0x3C: return FixedValue(0x6E, 8);
            case 0x7A: return FixedValue(0x6E, 4);
            case 0x26:
            case 0x68:
            case 0x6D:
            case 0x6F:
            case 0x6E:
            case 0x24:
                Byte();
                int length = Byte();
                return length == 0 ? null : FixedValue(type, length);
            case 0x6A:
            case 0x6C:
                Byte();
                Byte();
                int scale = Byte();
                int size = Byte();
                if (size == 0)
                {
                    return null;
                }
                bool positive = Byte() == 1;
                byte[] magnitude = Bytes(size - 1);
                byte[] unsigned = new byte[magnitude.Length + 1];
                Buffer.BlockCopy(magnitude, 0, unsigned, 0, magnitude.Length);
                // Values beyond the range of .NET decimal make this conversion throw, so large
                // decimal(38) parameters fail here while SQL Server accepts them.
                decimal value = (decimal)new System.Numerics.BigInteger(unsigned);
                for (int i = 0; i < scale; i++)
                {
                    value /= 10;
                }
                return positive ? value : -value;
            case 0x28:
                if (Byte() == 0)
                {
                    return null;
                }
                byte[] day3 = Bytes(3);
                return new DateTime(1, 1, 1).AddDays(day3[0] | (day3[1] << 8) | (day3[2] << 16));
            case 0x2A:
                int timeScale = Byte();
                int total = Byte();
                if (total == 0)
                {
                    return null;
                }
                byte[] timeBytes = Bytes(total - 3);
                long units = 0;
                for (int i = timeBytes.Length - 1; i >= 0; i--)
                {
                    units = (units << 8) | timeBytes[i];
                }
                byte[] date = Bytes(3);
                DateTime day = new DateTime(1, 1, 1).AddDays(date[0] | (date[1] << 8) | (date[2] << 16));
                for (int i = timeScale; i < 7; i++)
                {
                    units *= 10;
                }
                return day.AddTicks(units);
            case 0xE7:
            case 0xEF:
            case 0xA7:
            case 0xAF:
            case 0xA5:
            case 0xAD:
                int maxLength = UInt16();
                bool text = type != 0xA5 && type != 0xAD;
                if (text)
                {
                    // The five collation bytes are skipped, so varchar values are always read as
                    // Latin-1 rather than in the code page the collation names.
                    Bytes(5);
                }
                byte[] bytes = maxLength == 0xFFFF ? Plp() : ShortData();
                if (bytes == null || !text)
                {
                    return bytes;
                }
                return type == 0xE7 || type == 0xEF ? Encoding.Unicode.GetString(bytes) : Encoding.Latin1.GetString(bytes);
        }
        // Types such as time, datetimeoffset, text, ntext, image, xml and table-valued parameters
        // end here as an error, though SQL Server accepts them.
        throw new SqlError(50000, "Unsupported parameter type 0x" + type.ToString("X2") + ".");
    }

    byte[] ShortData()
    {
        int length = UInt16();
        return length == 0xFFFF ? null : Bytes(length);
    }

    byte[] Plp()
    {
        ulong total = BitConverter.ToUInt64(Bytes(8), 0);
        if (total == ulong.MaxValue)
        {
            return null;
        }
        MemoryStream m = new MemoryStream();
        while (true)
        {
            int chunk = Int32();
            if (chunk == 0)
            {
                return m.ToArray();
            }
            m.Write(Bytes(chunk), 0, chunk);
        }
    }

    object FixedValue(byte type, int length)
    {
        byte[] b = Bytes(length);
        switch (type)
        {
            case 0x26:
                return length == 1 ? b[0] : length == 2 ? BitConverter.ToInt16(b, 0) : length == 4 ? BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
            case 0x68:
                return b[0] != 0;
            case 0x6D:
                return length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
            case 0x6E:
                long money = length == 4 ? BitConverter.ToInt32(b, 0) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4);
                return money / 10000m;
            case 0x24:
                return new Guid(b).ToString();
            default:
                if (length == 4)
                {
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                }
                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
        }
    }
}
