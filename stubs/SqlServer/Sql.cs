// Part of the SQL Server stand-in: one catalog (a SQLite file), the T-SQL rewriting into SQLite's
// dialect, and the stored procedures of schema.sql run with their parameters bound.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn;

/// <summary>The client cancelled the running request.</summary>
public class AttentionException : Exception
{
}

public enum ColumnKind { Int, BigInt, Bit, Float, Decimal, DateTime, String, Binary }

public class Catalog : IDisposable
{
    public string Name;
    SqliteConnection connection;
    sqlite3 db;
    static readonly object CreateLock = new object();
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    static readonly Regex ProcRegex = new Regex(@"^\s*CREATE\s+PROC(EDURE)?\s+(dbo\s*\.\s*)?(?<name>\w+)(?<params>.*?)\bAS\b(?<body>.*)$", I);
    static readonly Regex DateText = new Regex(@"^\d{4}-\d\d-\d\d( \d\d:\d\d(:\d\d(\.\d+)?)?)?$");

    public static Catalog Open(string name)
    {
        if (name.Trim().Length == 0 || name.Trim('.').Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new char[] { '\\', ':', '*', '?', '"', '<', '>', '|' }) >= 0)
        {
            throw new SqlError(4060, "Cannot open database \"" + name + "\" requested by the login. The login failed.", 11);
        }
        lock (CreateLock)
        {
            string path = FileOf(name);
            bool isNew = !File.Exists(path);
            Catalog catalog = new Catalog();
            catalog.Name = name;
            catalog.connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString());
            catalog.connection.Open();
            catalog.connection.CreateCollation("CI", StringComparer.OrdinalIgnoreCase.Compare);
            catalog.db = catalog.connection.Handle;
            raw.sqlite3_busy_timeout(catalog.db, 30000);
            if (isNew)
            {
                try
                {
                    catalog.CreateSchema();
                }
                catch
                {
                    catalog.Dispose();
                    File.Delete(path);
                    throw;
                }
            }
            return catalog;
        }
    }

    static string FileOf(string name)
    {
        return Path.Combine(Program.DataFolder, name + ".db");
    }

    /// <summary>Stops a running statement when the client sends something (its attention packet).</summary>
    public void WatchForAttention(System.Net.Sockets.TcpClient client)
    {
        // Any pending byte from the client stops the statement, not only an attention packet. SQL
        // Server cancels a request only on attention.
        raw.sqlite3_progress_handler(db, 10000, state => client.Available > 0 ? 1 : 0, null);
    }

    public void Dispose()
    {
        connection.Dispose();
        SqliteConnection.ClearPool(connection);
    }

    void CreateSchema()
    {
        Run("BEGIN");
        Run("CREATE TABLE __procedures(name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT)");
        foreach (string part in Regex.Split(Program.SchemaText, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
        {
            string chunk = Regex.Replace(part, @"^\s*--.*$", "", RegexOptions.Multiline);
            Match m = ProcRegex.Match(chunk);
            if (m.Success)
            {
                using SqliteCommand command = connection.CreateCommand();
                command.CommandText = "INSERT INTO __procedures(name, body) VALUES ($name, $body)";
                command.Parameters.AddWithValue("$name", m.Groups["name"].Value);
                command.Parameters.AddWithValue("$body", chunk.Trim());
                command.ExecuteNonQuery();
            }
            else
            {
                Execute(null, chunk, new Dictionary<string, object>(), false, false);
            }
        }
        Run("COMMIT");
    }

    public void Run(string sql)
    {
        if (raw.sqlite3_exec(db, sql) != 0)
        {
            throw Fail();
        }
    }

    public void RollbackIfOpen()
    {
        if (raw.sqlite3_get_autocommit(db) == 0)
        {
            Run("ROLLBACK");
        }
    }

    /// <summary>Runs a T-SQL batch (or a procedure body) and writes its results to the session.</summary>
    public void Execute(Session s, string sql, Dictionary<string, object> pars, bool inProc, bool topLevel)
    {
        List<string> statements = Sql.Split(Sql.Translate(sql));
        byte done = (byte)(inProc ? 0xFF : 0xFD);
        Match m;
        foreach (string text in statements)
        {
            string statement = text.Trim();
            if (topLevel && statements.Count == 1 && (m = Regex.Match(statement, @"^""?([A-Za-z_#]\w*)""?$")).Success && !Regex.IsMatch(statement, @"^(begin|commit|rollback|end|vacuum)$", I))
            {
                CallProcedure(s, m.Groups[1].Value, new List<KeyValuePair<string, object>>());
            }
            else if ((m = Regex.Match(statement, @"^EXEC(UTE)?\s+(@\w+\s*=\s*)?""?(?<name>[\w\.]+)""?(?<args>.*)$", I)).Success)
            {
                List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
                foreach (string arg in Sql.Split(m.Groups["args"].Value, ','))
                {
                    if (arg.Trim().Length == 0)
                    {
                        continue;
                    }
                    Match named = Regex.Match(arg, @"^\s*(@\w+)\s*=(.*)$", I);
                    string value = Regex.Replace(named.Success ? named.Groups[2].Value : arg, @"\s+OUT(PUT)?\s*$", "", I);
                    args.Add(new KeyValuePair<string, object>(named.Success ? named.Groups[1].Value : "", Sql.Literal(value, pars)));
                }
                CallProcedure(s, m.Groups["name"].Value, args);
            }
            else if (Regex.IsMatch(statement, @"^(SET\s+(?!@)\w+|(ENABLE|DISABLE)\s+TRIGGER\b)", I))
            {
                // SET options (NOCOUNT, ANSI_NULLS, ...) have no meaning here, and SQLite's
                // triggers are never disabled.
            }
            else if ((m = Regex.Match(statement, @"^USE\s+""?(\w+)""?$", I)).Success)
            {
                s.ChangeDatabase(Open(m.Groups[1].Value));
                return;
            }
            else if ((m = Regex.Match(statement, @"^BACKUP\s+DATABASE\s+(\S+)\s+TO\s+DISK\s*=\s*('(?:[^']|'')*'|@\w+)", I)).Success)
            {
                // BACKUP DATABASE here copies the SQLite file with VACUUM INTO. SQL Server instead
                // writes its own backup format, which only RESTORE can read, so a file made here
                // cannot be restored into a real server.
                Backup(Convert.ToString(Sql.Literal(m.Groups[1].Value.Trim('"'), pars)), Convert.ToString(Sql.Literal(m.Groups[2].Value, pars)));
            }
            else if ((m = Regex.Match(statement, @"^(BEGIN|COMMIT|ROLLBACK)(\s+TRAN(SACTION)?)?(\s+\w+)?$", I)).Success)
            {
                Run(m.Groups[1].Value);
            }
            else if (statement.Length > 0)
            {
                Query(s, Sql.Statement(statement), pars, done);
                continue;
            }
            else
            {
                continue;
            }
            if (s != null)
            {
                s.Done(done, 0x01, 0);
            }
        }
    }

    public void CallProcedure(Session s, string name, List<KeyValuePair<string, object>> args)
    {
        name = Regex.Replace(name, @"^(dbo\.)", "", RegexOptions.IgnoreCase);
        string text = null;
        using (SqliteCommand command = connection.CreateCommand())
        {
            command.CommandText = "SELECT body FROM __procedures WHERE name = $name";
            command.Parameters.AddWithValue("$name", name);
            text = command.ExecuteScalar() as string;
        }
        if (text == null)
        {
            throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
        }
        Match proc = ProcRegex.Match(text);
        Dictionary<string, object> pars = new Dictionary<string, object>();
        Dictionary<string, object> named = new Dictionary<string, object>();
        List<object> positional = new List<object>();
        foreach (KeyValuePair<string, object> arg in args)
        {
            if (arg.Key.Length == 0)
            {
                positional.Add(arg.Value);
            }
            else
            {
                named[arg.Key.ToLowerInvariant()] = arg.Value;
            }
        }
        int position = 0;
        foreach (string declaration in Sql.Split(Sql.Translate(proc.Groups["params"].Value), ','))
        {
            Match d = Regex.Match(declaration, @"^\s*(@\w+)\s+[^=]*?(=\s*(?<default>.*?))?(\s+OUT(PUT)?)?\s*$", I);
            if (!d.Success)
            {
                continue;
            }
            string parameter = d.Groups[1].Value.ToLowerInvariant();
            object value;
            if (named.TryGetValue(parameter, out value))
            {
                named.Remove(parameter);
            }
            else if (position < positional.Count)
            {
                value = positional[position++];
            }
            else if (d.Groups["default"].Success)
            {
                value = Sql.Literal(d.Groups["default"].Value, pars);
            }
            else
            {
                throw new SqlError(201, "Procedure or function '" + name + "' expects parameter '" + d.Groups[1].Value + "', which was not supplied.");
            }
            pars[parameter] = value;
        }
        foreach (string extra in named.Keys)
        {
            throw new SqlError(8145, extra + " is not a parameter for procedure " + name + ".");
        }
        if (position < positional.Count)
        {
            throw new SqlError(8144, "Procedure or function " + name + " has too many arguments specified.");
        }
        string body = proc.Groups["body"].Value;
        Match block = Regex.Match(body, @"^\s*BEGIN\b(.*)\bEND\s*;?\s*$", I);
        Execute(s, block.Success ? block.Groups[1].Value : body, pars, true, false);
    }

    void Backup(string database, string disk)
    {
        string path = Path.GetFullPath(disk.Replace('\\', '/'));
        if (!File.Exists(FileOf(database)))
        {
            throw new SqlError(911, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
        }
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            throw new SqlError(3201, "Cannot open backup device '" + disk + "'. Operating system error 3(The system cannot find the path specified.).");
        }
        File.Delete(path);
        using SqliteConnection source = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = FileOf(database) }.ToString());
        source.Open();
        source.CreateCollation("CI", StringComparer.OrdinalIgnoreCase.Compare);
        using SqliteCommand command = source.CreateCommand();
        command.CommandText = "VACUUM INTO $path";
        command.Parameters.AddWithValue("$path", path);
        command.ExecuteNonQuery();
    }

    void RefreshDatabaseList()
    {
        Run("CREATE TEMP TABLE IF NOT EXISTS sysdatabases(name nvarchar(128))");
        Run("DELETE FROM temp.sysdatabases");
        foreach (string file in Directory.GetFiles(Program.DataFolder, "*.db"))
        {
            using SqliteCommand command = connection.CreateCommand();
            command.CommandText = "INSERT INTO temp.sysdatabases(name) VALUES ($name)";
            command.Parameters.AddWithValue("$name", Path.GetFileNameWithoutExtension(file));
            command.ExecuteNonQuery();
        }
    }

    void Query(Session s, string sql, Dictionary<string, object> pars, byte done)
    {
        if (Regex.IsMatch(sql, @"\bsysdatabases\b", RegexOptions.IgnoreCase))
        {
            RefreshDatabaseList();
        }
        sqlite3_stmt stmt;
        string tail;
        if (raw.sqlite3_prepare_v2(db, sql, out stmt, out tail) != 0)
        {
            throw Fail();
        }
        try
        {
            if (tail != null && tail.Trim().Length > 0)
            {
                throw new SqlError(102, "Incorrect syntax near '" + tail.Trim() + "'.");
            }
            int count = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= count; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                object value;
                if (name == null || !pars.TryGetValue(name.ToLowerInvariant(), out value))
                {
                    throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
                }
                Bind(stmt, i, value);
            }
            int columns = raw.sqlite3_column_count(stmt);
            List<object[]> rows = new List<object[]>();
            int rc;
            while ((rc = raw.sqlite3_step(stmt)) == raw.SQLITE_ROW)
            {
                object[] row = new object[columns];
                for (int i = 0; i < columns; i++)
                {
                    switch (raw.sqlite3_column_type(stmt, i))
                    {
                        case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                        case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                        case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                        case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(stmt, i).ToArray(); break;
                    }
                }
                rows.Add(row);
            }
            if (rc == raw.SQLITE_INTERRUPT)
            {
                throw new AttentionException();
            }
            if (rc != raw.SQLITE_DONE)
            {
                throw Fail();
            }
            if (s == null)
            {
                return;
            }
            if (columns == 0)
            {
                bool changes = Regex.IsMatch(sql, @"^\s*(insert|update|delete)\b", RegexOptions.IgnoreCase);
                s.Done(done, (ushort)(changes ? 0x11 : 0x01), changes ? raw.sqlite3_changes(db) : 0, (ushort)(changes ? 0xC3 : 0));
                return;
            }
            string[] names = new string[columns];
            ColumnKind[] kinds = new ColumnKind[columns];
            int[] scales = new int[columns];
            for (int i = 0; i < columns; i++)
            {
                names[i] = raw.sqlite3_column_name(stmt, i).utf8_to_string();
                string declared = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                kinds[i] = declared == null ? Infer(rows, i) : KindOf(declared.ToLowerInvariant(), out scales[i]);
                foreach (object[] row in rows)
                {
                    row[i] = ConvertValue(row[i], kinds[i]);
                    if (kinds[i] == ColumnKind.Int && row[i] != null && ((long)row[i] > int.MaxValue || (long)row[i] < int.MinValue))
                    {
                        kinds[i] = ColumnKind.BigInt;
                    }
                }
            }
            s.ResultSet(names, kinds, scales, rows);
            s.Done(done, 0x11, rows.Count);
        }
        finally
        {
            raw.sqlite3_finalize(stmt);
        }
    }

    static void Bind(sqlite3_stmt stmt, int i, object value)
    {
        switch (value)
        {
            case null: raw.sqlite3_bind_null(stmt, i); break;
            case bool b: raw.sqlite3_bind_int64(stmt, i, b ? 1 : 0); break;
            case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
            case int n: raw.sqlite3_bind_int64(stmt, i, n); break;
            case short n: raw.sqlite3_bind_int64(stmt, i, n); break;
            case byte n: raw.sqlite3_bind_int64(stmt, i, n); break;
            case double d: raw.sqlite3_bind_double(stmt, i, d); break;
            // A decimal is bound as a double, so digits beyond double precision are lost. SQL
            // Server keeps decimal parameters exact.
            case decimal m: raw.sqlite3_bind_double(stmt, i, (double)m); break;
            case DateTime t: raw.sqlite3_bind_text(stmt, i, t.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)); break;
            case byte[] bytes: raw.sqlite3_bind_blob(stmt, i, bytes); break;
            default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(value, CultureInfo.InvariantCulture)); break;
        }
    }

    static ColumnKind KindOf(string d, out int scale)
    {
        scale = 0;
        if (d.Contains("bigint")) return ColumnKind.BigInt;
        if (d.Contains("int")) return ColumnKind.Int;
        if (d.StartsWith("bit")) return ColumnKind.Bit;
        if (d.Contains("dec") || d.Contains("numeric") || d.Contains("money"))
        {
            Match m = Regex.Match(d, @",\s*(\d+)");
            scale = m.Success ? int.Parse(m.Groups[1].Value) : d.Contains("money") ? 4 : 0;
            return ColumnKind.Decimal;
        }
        if (d.Contains("float") || d.Contains("real") || d.Contains("double")) return ColumnKind.Float;
        if (d.Contains("date") || d.Contains("time")) return ColumnKind.DateTime;
        if (d.Contains("binary") || d.Contains("blob") || d.Contains("image")) return ColumnKind.Binary;
        return ColumnKind.String;
    }

    /// <summary>The type of a computed column, from the values SQLite gave it.</summary>
    static ColumnKind Infer(List<object[]> rows, int i)
    {
        bool integer = false, real = false, text = false, blob = false, dates = true;
        foreach (object[] row in rows)
        {
            integer |= row[i] is long;
            real |= row[i] is double;
            blob |= row[i] is byte[];
            if (row[i] is string s)
            {
                text = true;
                dates &= DateText.IsMatch(s);
            }
        }
        if (blob) return ColumnKind.Binary;
        if (text) return dates && !integer && !real ? ColumnKind.DateTime : ColumnKind.String;
        if (real) return ColumnKind.Float;
        return integer || rows.Count == 0 ? ColumnKind.Int : ColumnKind.String;
    }

    static object ConvertValue(object v, ColumnKind kind)
    {
        if (v == null)
        {
            return null;
        }
        CultureInfo c = CultureInfo.InvariantCulture;
        try
        {
            switch (kind)
            {
                case ColumnKind.Int:
                case ColumnKind.BigInt:
                    return v is string ? (long)decimal.Parse((string)v, NumberStyles.Float, c) : Convert.ToInt64(v, c);
                case ColumnKind.Bit:
                    return v is string ? ((string)v == "1" || ((string)v).ToLowerInvariant() == "true") : Convert.ToDouble(v, c) != 0;
                case ColumnKind.Float:
                    return Convert.ToDouble(v, c);
                case ColumnKind.Decimal:
                    return v is string ? decimal.Parse((string)v, NumberStyles.Float, c) : Convert.ToDecimal(v, c);
                case ColumnKind.DateTime:
                    return DateTime.Parse((string)v, c);
                case ColumnKind.Binary:
                    return v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, c));
                default:
                    return v is byte[] ? Encoding.UTF8.GetString((byte[])v) : v is double ? ((double)v).ToString("R", c) : Convert.ToString(v, c);
            }
        }
        catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
        {
            throw new SqlError(245, "Conversion failed when converting the value '" + v + "' to data type " + kind.ToString().ToLowerInvariant() + ".");
        }
    }

    SqlError Fail()
    {
        string message = raw.sqlite3_errmsg(db).utf8_to_string();
        Match m;
        if ((m = Regex.Match(message, @"no such table: (\w+\.)?(\S+)")).Success)
        {
            return new SqlError(208, "Invalid object name '" + m.Groups[2].Value + "'.");
        }
        if ((m = Regex.Match(message, @"no such column: (\S+)")).Success)
        {
            return new SqlError(207, "Invalid column name '" + m.Groups[1].Value + "'.");
        }
        if (message.Contains("UNIQUE constraint"))
        {
            return new SqlError(2627, "Violation of UNIQUE KEY constraint (" + message + ").", 14);
        }
        if (message.Contains("NOT NULL constraint"))
        {
            return new SqlError(515, "Cannot insert the value NULL into a column that does not allow nulls (" + message + ").");
        }
        if (message.Contains("syntax error"))
        {
            return new SqlError(102, "Incorrect syntax (" + message + ").", 15);
        }
        // Any SQLite error not matched above keeps SQLite's own message under number 50000. SQL
        // Server gives each such error its own number and message.
        return new SqlError(50000, message);
    }
}

/// <summary>Rewrites T-SQL into SQLite's dialect.</summary>
public static class Sql
{
    const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
    const RegexOptions I = RegexOptions.IgnoreCase | RegexOptions.Singleline;

    public static string Translate(string sql)
    {
        // String literals and quoted names are set aside first, so the rewriting below never
        // touches their text.
        List<string> kept = new List<string>();
        StringBuilder b = new StringBuilder();
        for (int i = 0; i < sql.Length; i++)
        {
            char c = sql[i];
            if (c == '\'')
            {
                int j = i + 1;
                while (j < sql.Length && (sql[j] != '\'' || (j + 1 < sql.Length && sql[j + 1] == '\'')))
                {
                    j += sql[j] == '\'' ? 2 : 1;
                }
                if (b.Length > 0 && (b[b.Length - 1] == 'N' || b[b.Length - 1] == 'n') && (b.Length == 1 || !(char.IsLetterOrDigit(b[b.Length - 2]) || b[b.Length - 2] == '_')))
                {
                    b.Length--;
                }
                Keep(b, kept, sql.Substring(i, Math.Min(j + 1, sql.Length) - i));
                i = j;
            }
            else if (c == '[' || c == '"')
            {
                int j = sql.IndexOf(c == '[' ? ']' : '"', i + 1);
                j = j < 0 ? sql.Length - 1 : j;
                string name = sql.Substring(i + 1, j - i - 1);
                if (name.ToLowerInvariant() == "dbo" && j + 1 < sql.Length && sql[j + 1] == '.')
                {
                    j++;
                }
                else
                {
                    Keep(b, kept, "\"" + name + "\"");
                }
                i = j;
            }
            else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                int j = sql.IndexOf('\n', i);
                i = j < 0 ? sql.Length : j - 1;
            }
            else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                int j = sql.IndexOf("*/", i + 2);
                i = j < 0 ? sql.Length : j + 1;
            }
            else
            {
                b.Append(c);
            }
        }
        string t = b.ToString();
        t = Regex.Replace(t, @"(?<!@)@(\w+)", m => "@" + m.Groups[1].Value.ToLowerInvariant());
        t = Regex.Replace(t, @"\bmaster\s*\.\s*(dbo)?\s*\.|\bdbo\s*\.", "", I);
        t = Regex.Replace(t, @"(\bwith\s*)?\(\s*nolock\s*\)", "", I);
        t = Regex.Replace(t, @"\bDEFAULT\s+GETDATE\s*\(\s*\)", "DEFAULT (" + Now + ")", I);
        t = Regex.Replace(t, @"\bGETDATE\s*\(\s*\)", Now, I);
        t = Regex.Replace(t, @"\bISNULL\s*\(", "IFNULL(", I);
        // SQLite's LENGTH counts trailing spaces, unlike SQL Server's LEN, which ignores them. For
        // example, 'ab  ' gives 4 here and 2 there.
        t = Regex.Replace(t, @"\bLEN\s*\(", "LENGTH(", I);
        t = Regex.Replace(t, @"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY", "last_insert_rowid()", I);
        t = Regex.Replace(t, @"@@ROWCOUNT", "changes()", I);
        // The IDENTITY seed and increment are dropped, so AUTOINCREMENT always starts at 1 and
        // steps by 1. SQL Server instead honors IDENTITY(seed, increment).
        t = Regex.Replace(t, @"\b(\w+)\s+(big)?int\s+(NOT\s+NULL\s+)?IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?(\s+PRIMARY\s+KEY)?", "$1 INTEGER PRIMARY KEY AUTOINCREMENT", I);
        t = Regex.Replace(t, @"\(\s*max\s*\)", "", I);
        t = ConvertCalls(t);
        return Regex.Replace(t, "\u0001(\\d+)\u0002", m => kept[int.Parse(m.Groups[1].Value)]);
    }

    static void Keep(StringBuilder b, List<string> kept, string text)
    {
        b.Append('\u0001').Append(kept.Count).Append('\u0002');
        kept.Add(text);
    }

    /// <summary>CONVERT(type, expr [, style]) becomes the SQLite expression of that type.</summary>
    static string ConvertCalls(string t)
    {
        Match m;
        while ((m = Regex.Match(t, @"\bCONVERT\s*\(", RegexOptions.IgnoreCase)).Success)
        {
            int start = m.Index + m.Length;
            int depth = 0;
            int end = start;
            while (end < t.Length && (depth > 0 || t[end] != ')'))
            {
                depth += t[end] == '(' ? 1 : t[end] == ')' ? -1 : 0;
                end++;
            }
            List<string> args = Split(t.Substring(start, end - start), ',');
            string type = args[0].Trim().ToLowerInvariant();
            // Any third style argument is ignored, so CONVERT to a character type yields SQLite's
            // plain text form. In SQL Server, the style picks the date or number format of the
            // result.
            string expr = args.Count > 1 ? args[1] : "NULL";
            string result;
            if (type == "date")
            {
                result = "date(" + expr + ")";
            }
            else if (type.Contains("date"))
            {
                result = "strftime('%Y-%m-%d %H:%M:%f', " + expr + ")";
            }
            else if (type.Contains("char"))
            {
                result = "CAST(" + expr + " AS TEXT)";
            }
            else if (type.Contains("int") || type == "bit")
            {
                result = "CAST(" + expr + " AS INTEGER)";
            }
            else
            {
                result = "CAST(" + expr + " AS REAL)";
            }
            t = t.Substring(0, m.Index) + result + t.Substring(Math.Min(end + 1, t.Length));
        }
        return t;
    }

    /// <summary>Rewrites within one statement: TOP n, OUTPUT INSERTED, and text columns compared
    /// without regard to case (collation CI), as SQL Server's default collation does.</summary>
    public static string Statement(string s)
    {
        // Only a TOP at the start of a SELECT is rewritten. A TOP in UPDATE or DELETE reaches
        // SQLite unchanged and fails there with a syntax error, though SQL Server accepts it.
        Match m = Regex.Match(s, @"^(\s*select\s+(distinct\s+)?)top\s*(\(\s*)?(\d+|@\w+)(\s*\))?\s+", I);
        if (m.Success)
        {
            s = m.Groups[1].Value + s.Substring(m.Length) + " LIMIT " + m.Groups[4].Value;
        }
        m = Regex.Match(s, @"\bOUTPUT\s+(INSERTED\.\w+(\s*,\s*INSERTED\.\w+)*)", I);
        if (m.Success)
        {
            s = s.Remove(m.Index, m.Length) + " RETURNING " + Regex.Replace(m.Groups[1].Value, @"INSERTED\.", "", I);
        }
        if (Regex.IsMatch(s, @"^\s*CREATE\s+TABLE", I))
        {
            s = Regex.Replace(s, @"\b(n?var)?n?char\b(\s*\(\s*\d+\s*\))?", "$0 COLLATE CI", I);
        }
        return s;
    }

    /// <summary>Splits at a separator that is outside quotes and parentheses.</summary>
    public static List<string> Split(string t, char separator = ';')
    {
        List<string> parts = new List<string>();
        int depth = 0;
        char quote = '\0';
        int start = 0;
        for (int i = 0; i < t.Length; i++)
        {
            char c = t[i];
            if (quote != '\0')
            {
                quote = c == quote ? '\0' : quote;
            }
            else if (c == '\'' || c == '"')
            {
                quote = c;
            }
            else if (c == '(')
            {
                depth++;
            }
            else if (c == ')')
            {
                depth--;
            }
            else if (c == separator && depth == 0)
            {
                parts.Add(t.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(t.Substring(start));
        if (separator == ';')
        {
            parts.RemoveAll(p => p.Trim().Length == 0);
        }
        return parts;
    }

    /// <summary>The value of an argument written in an EXEC statement or a parameter default.</summary>
    public static object Literal(string v, Dictionary<string, object> pars)
    {
        v = v.Trim();
        if (v.StartsWith("'"))
        {
            return v.Substring(1, Math.Max(0, v.Length - 2)).Replace("''", "'");
        }
        if (v.StartsWith("@"))
        {
            object value;
            if (!pars.TryGetValue(v.ToLowerInvariant(), out value))
            {
                throw new SqlError(137, "Must declare the scalar variable \"" + v + "\".");
            }
            return value;
        }
        long l;
        double d;
        if (v.ToUpperInvariant() == "NULL")
        {
            return null;
        }
        if (long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
        {
            return l;
        }
        if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
        {
            return d;
        }
        return v;
    }
}
