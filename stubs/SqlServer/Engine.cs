// Stand-in for SQL Server: runs T-SQL on a SQLite file through Microsoft.Data.Sqlite, rewriting
// the T-SQL forms that SQLite reads otherwise, and answers with SQL Server's types and error numbers.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

/// <summary>One session's database: the SQLite file behind AttachDbFilename.</summary>
partial class Engine : IDisposable
{
    const byte SelectCmd = 0xC1, InsertCmd = 0xC3, DeleteCmd = 0xC4, UpdateCmd = 0xC5;
    static readonly object createLock = new object();
    static long nextTransaction;
    readonly SqliteConnection conn;
    readonly string login, file;
    SqliteTransaction tx;
    long transactionId;
    bool fmtOnly, browse, noCount;
    Dictionary<string, Param> parameters = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);

    /// <summary>The password this session logged in with.</summary>
    public string Password;

    /// <summary>SQL Server names an attached database by its file's path.</summary>
    public string DatabaseName => file.Length <= 128 ? file : Path.GetFileName(file);

    public Engine(string path, string login, string schemaFile)
    {
        this.login = login;
        file = Path.GetFullPath(LocalPath(path));
        lock (createLock)
        {
            bool create = !File.Exists(file);
            if (create) Directory.CreateDirectory(Path.GetDirectoryName(file));
            conn = Open(file);
            if (create) CreateFromSchema(schemaFile);
        }
    }

    static SqliteConnection Open(string path)
    {
        var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 30 }.ToString());
        c.Open();
        // Text compares without regard to case in every language (Å = å), as the server's collation does,
        // and LIKE reads T-SQL's patterns: % _ and [sets].
        c.CreateCollation("NOCASE", (x, y) => string.Compare(x, y, StringComparison.OrdinalIgnoreCase));
        c.CreateFunction("like", (object pattern, object value) => pattern == null || value == null ? null
            : (long?)(Like(Convert.ToString(pattern, CultureInfo.InvariantCulture)).IsMatch(Convert.ToString(value, CultureInfo.InvariantCulture)) ? 1 : 0));
        // Text given to bit, datetime and number columns, read as SQL Server reads it.
        c.CreateFunction("tsql_bit", (object v) => v is string s ? (object)(s.Trim() is "" or "0" || s.Trim().Equals("False", StringComparison.OrdinalIgnoreCase) ? 0L : 1L) : v);
        c.CreateFunction("tsql_dt", (object v) => v is string s ? (s.Trim() == "" ? "1900-01-01 00:00:00.000" : TdsWriter.TryDate(s, out var d) ? TdsWriter.SqlDateTime(d)
            : throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.")) : v);
        c.CreateFunction("tsql_num", (object v) => v is string s ? (s.Trim() == "" ? 0L : long.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) ? l
            : double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double x) ? (object)x
            : throw new InvalidOperationException("Conversion failed when converting the nvarchar value '" + s + "' to a number.")) : v);
        c.CreateFunction("tsql_nbin", (object v) => v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture)));
        using (var cmd = c.CreateCommand())
        {
            cmd.CommandText = "PRAGMA busy_timeout = 30000;";
            cmd.ExecuteNonQuery();
        }
        return c;
    }

    static readonly Dictionary<string, Regex> likes = new Dictionary<string, Regex>();

    static Regex Like(string pattern)
    {
        lock (likes)
        {
            if (likes.TryGetValue(pattern, out var regex)) return regex;
            var sb = new StringBuilder("^");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int close = c == '[' ? pattern.IndexOf(']', i + 1) : -1;
                if (close > i + 1)
                {
                    string set = pattern.Substring(i + 1, close - i - 1).Replace("\\", "\\\\");
                    sb.Append('[').Append(set.StartsWith("^") ? "^" + set.Substring(1) : set).Append(']');
                    i = close;
                }
                else sb.Append(c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()));
            }
            if (likes.Count > 1000) likes.Clear();
            return likes[pattern] = new Regex(sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline);
        }
    }

    /// <summary>Paths given in the program's Windows form name the same files here.</summary>
    static string LocalPath(string p) => Path.DirectorySeparatorChar == '/' ? p.Replace('\\', '/') : p;

    void CreateFromSchema(string schemaFile)
    {
        if (schemaFile == null || !File.Exists(schemaFile))
        {
            Console.Error.WriteLine("no schema file: " + file + " starts empty");
            return;
        }
        string script = File.ReadAllText(schemaFile);
        foreach (string batch in Regex.Split(script, @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            foreach (var statement in Split(Lex(batch)))
            {
                try { Execute(statement, new TdsWriter(), TdsWriter.DONE); }
                catch (Exception e) { Console.Error.WriteLine("schema: " + e.Message + " in: " + string.Join(" ", statement.Select(x => x.Text))); }
            }
    }

    public void Dispose()
    {
        tx?.Rollback();
        conn.Dispose();
    }

    public void ResetConnection()
    {
        if (tx != null) { tx.Rollback(); tx = null; }
        fmtOnly = browse = noCount = false;
    }

    // ---- requests ----

    /// <summary>Runs a batch (or sp_executesql's statement) and writes its results.</summary>
    public void RunBatch(string text, List<Param> prms, TdsWriter w, bool rpc, Action outputs = null)
    {
        parameters = new Dictionary<string, Param>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in prms ?? new List<Param>()) parameters[p.Name] = p;
        byte token = rpc ? TdsWriter.DONEINPROC : TdsWriter.DONE;
        int before = w.Length;
        bool failed = false;
        try
        {
            foreach (var statement in Split(Lex(text))) Execute(statement, w, token);
        }
        catch (Exception e)
        {
            WriteError(e, w, text);
            // The first failing statement ends the whole batch here, and the statements after it
            // never run. SQL Server ends only that statement for most severity 16 errors and goes
            // on with the rest of the batch.
            w.Done(token, 0x03, 0, 0);
            failed = true;
        }
        if (rpc)
        {
            w.Byte(0x79); w.Int(failed ? -6 : 0);
            outputs?.Invoke();
            w.Done(TdsWriter.DONEPROC, (ushort)(failed ? 0x02 : 0), 0, 0);
        }
        else if (w.Length == before) w.Done(TdsWriter.DONE, 0, 0, 0);
        else w.MarkMore(false);
    }

    /// <summary>Transaction manager requests of SqlTransaction: begin, commit, rollback, save.</summary>
    public void TransactionRequest(byte[] p, int pos, TdsWriter w)
    {
        var r = new TdsReader(p, pos);
        ushort request = r.UShort();
        try
        {
            switch (request)
            {
                case 5: Begin(w); break;
                case 7: case 8:
                {
                    string name = r.Chars(r.Byte());
                    bool beginAgain = !r.End && (r.Byte() & 1) != 0;
                    if (request == 8 && name != "" && tx != null) { tx.Rollback(name); break; }
                    End(request == 7, w);
                    if (beginAgain) Begin(w);
                    break;
                }
                // SAVE with no open transaction does nothing here, while SQL Server refuses it
                // with an error.
                case 9: tx?.Save(r.Chars(r.Byte())); break;
                default: throw new TsqlException(628, 16, "The transaction request " + request + " is not supported.");
            }
        }
        catch (Exception e) { WriteError(e, w, "transaction request " + request); w.Done(TdsWriter.DONE, 0x02, 0, 0); return; }
        w.Done(TdsWriter.DONE, 0, 0, 0);
    }

    void Begin(TdsWriter w)
    {
        // A second BEGIN fails here with 3902. SQL Server nests transactions instead: BEGIN TRAN
        // raises @@TRANCOUNT, and only the outermost COMMIT commits.
        if (tx != null) throw new TsqlException(3902, 16, "A transaction is already open on this connection.");
        tx = conn.BeginTransaction(deferred: false);
        transactionId = Interlocked.Increment(ref nextTransaction);
        w.EnvChangeBytes(8, BitConverter.GetBytes(transactionId), Array.Empty<byte>());
    }

    void End(bool commit, TdsWriter w)
    {
        // ROLLBACK with no open transaction also gets 3902 and this COMMIT message here, while SQL
        // Server answers it with 3903 and a ROLLBACK message.
        if (tx == null) throw new TsqlException(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
        if (commit) tx.Commit(); else tx.Rollback();
        tx.Dispose();
        tx = null;
        w.EnvChangeBytes((byte)(commit ? 9 : 10), Array.Empty<byte>(), BitConverter.GetBytes(transactionId));
    }

    // ---- statements ----

    void Execute(List<Tok> t, TdsWriter w, byte token)
    {
        string kw = t[0].Upper, second = t.Count > 1 ? t[1].Upper : "";
        void Done() => w.Done(token, 0x01, 0, 0);
        switch (kw)
        {
            case "USE":
                if (t.Count > 2) Execute(t.GetRange(2, t.Count - 2), w, token); else Done();
                return;
            case "SET":
            {
                // Only FMTONLY, NO_BROWSETABLE and NOCOUNT change anything. Any other SET option
                // is accepted and has no effect here, unlike SQL Server, which applies it.
                bool on = t[t.Count - 1].Upper == "ON";
                if (second == "FMTONLY") fmtOnly = on;
                else if (second == "NO_BROWSETABLE") browse = on;
                else if (second == "NOCOUNT") noCount = on;
                Done();
                return;
            }
            case "BEGIN" when second.StartsWith("TRAN"): Begin(w); Done(); return;
            case "COMMIT": End(true, w); Done(); return;
            case "ROLLBACK": End(false, w); Done(); return;
            case "DECLARE" when t.Count > 2 && t[1].Text.StartsWith("@"):
            {
                // DECLARE @name type [= value]: the variable stands beside the request's parameters.
                int eq = t.FindIndex(x => x.Is("="));
                object value = null;
                if (eq > 0)
                {
                    string expression = Emit(t, eq + 1, t.Count);
                    value = Scalar("SELECT " + expression, parameters.Values.Where(p => Regex.IsMatch(expression, Regex.Escape(p.Name) + @"\b", RegexOptions.IgnoreCase))
                        .Select(p => (p.Name, Bind(p.Value))).ToArray());
                }
                parameters[t[1].Text] = new Param { Name = t[1].Text, Value = value };
                Done();
                return;
            }
            case "ALTER" when second == "LOGIN" && t.Count > 2:
            {
                // ALTER LOGIN name WITH PASSWORD = 'new' [OLD_PASSWORD = 'old']: the new password is asked at the login's next login.
                string Option(string key) => t.FindIndex(x => x.Upper == key) is int at && at > 0 && at + 2 < t.Count && t[at + 1].Is("=") ? Value(t[at + 2]) : null;
                string name = t[2].Name, password = Option("PASSWORD"), old = Option("OLD_PASSWORD");
                string known = Program.Passwords.TryGetValue(name, out var set) ? set : name.Equals(login, StringComparison.OrdinalIgnoreCase) ? Password : null;
                if (password == null || old != null && known != null && known != old)
                    throw new TsqlException(15151, 16, "Cannot alter the login '" + name + "', because it does not exist or you do not have permission.");
                Program.Passwords[name] = password;
                Done();
                return;
            }
            case "BACKUP": case "RESTORE": BackupOrRestore(t, w, token); return;
            case "EXEC": case "EXECUTE": Procedure(t, w, token); return;
            // SQL Server's TRUNCATE TABLE resets the identity to its seed. This DELETE leaves
            // SQLite's AUTOINCREMENT counter as it was, so new rows go on numbering after the
            // highest value ever used.
            case "TRUNCATE": t = Lex("DELETE FROM " + t[2].Text); break;
            case "CREATE" when second == "DATABASE":
            case "ALTER" when second == "DATABASE":
            // These statements are answered with a bare DONE and do nothing. In SQL Server they
            // act; for example, PRINT sends its text to the client as an informational message,
            // which is never sent here.
            case "DBCC": case "GRANT": case "DENY": case "PRINT":
                Done();
                return;
            case "CREATE" when second == "TABLE": t = CreateTable(t); break;
            case "CREATE": t = CreateIndex(t); break;
            case "ALTER" when second == "TABLE" && t.Count > 5 && t[3].Upper == "ALTER" && t[4].Upper == "COLUMN":
                AlterColumn(t[2].Name, t.GetRange(5, t.Count - 5), w, token);
                return;
            case "ALTER" when second == "TABLE":
            {
                // Added columns are added; constraints and changed column types are not kept by SQLite.
                int add = t.FindIndex(x => x.Upper == "ADD");
                // Constraints added by ALTER TABLE ... ADD CONSTRAINT, PRIMARY KEY, FOREIGN KEY,
                // UNIQUE or CHECK are dropped here, so they are never enforced, while SQL Server
                // checks them.
                if (add < 0 || t[add + 1].Upper is "CONSTRAINT" or "PRIMARY" or "FOREIGN" or "UNIQUE" or "CHECK" || t[add - 1].Upper is "CHECK" or "NOCHECK") { Done(); return; }
                foreach (var (from, to) in Items(t, add + 1, t.Count))
                {
                    var def = ColumnDefinition(t.GetRange(from, to - from), out _);
                    Run(Lex("ALTER TABLE " + t[2].Text + " ADD COLUMN " + Emit(def, 0, def.Count)), kw, w, token);
                }
                return;
            }
            case "UPDATE": t = FixUpdate(t); break;
            case "INSERT": t = FixInsert(t); break;
            case "DELETE": t = FixTop(t); break;
        }
        Run(t, kw, w, token);
    }

    void Run(List<Tok> t, string kw, TdsWriter w, byte token)
    {
        string sql = Emit(t, 0, t.Count);
        if (fmtOnly && kw != "SELECT") { w.Done(token, 0x01, 0, 0); return; }
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.Transaction = tx;
        foreach (Match m in Regex.Matches(sql, @"@\w+"))
            if (parameters.TryGetValue(m.Value, out var p) && !cmd.Parameters.Contains(p.Name))
                cmd.Parameters.AddWithValue(p.Name, Bind(p.Value));
        try
        {
            using var reader = cmd.ExecuteReader();
            if (reader.FieldCount == 0)
            {
                ushort command = kw switch { "INSERT" => InsertCmd, "UPDATE" => UpdateCmd, "DELETE" => DeleteCmd, _ => (ushort)0 };
                bool count = command != 0 && !noCount;
                w.Done(token, (ushort)(count ? 0x11 : 0x01), command, count ? reader.RecordsAffected : 0);
            }
            else
            {
                var rows = new List<object[]>();
                while (!fmtOnly && reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    rows.Add(values);
                }
                // Written whole or not at all, so that a value that can't be sent leaves no half result.
                var columns = Describe(reader, t, rows);
                var result = new TdsWriter();
                result.ColMetadata(columns);
                if (browse) result.BrowseInfo(columns);
                foreach (var row in rows) result.Row(columns, row);
                w.Bytes(result.ToArray());
                w.Done(token, (ushort)(noCount ? 0x01 : 0x11), SelectCmd, rows.Count);
            }
        }
        catch (SqliteException e) { throw Translate(e); }
        if (kw is "CREATE" or "ALTER" or "DROP") schema = null;
    }

    /// <summary>ALTER TABLE T ALTER COLUMN c type [NOT NULL]: SQLite can't change a column, so the
    /// table is made again with the column's new type (keeping its default), and its rows and
    /// indexes are copied over.</summary>
    void AlterColumn(string table, List<Tok> def, TdsWriter w, byte token)
    {
        var sql = Scalar("SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", ("@t", table)) as string
            ?? throw new TsqlException(4902, 16, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
        var old = Lex(sql);
        int open = old.FindIndex(x => x.Is("(")), close = Close(old, open);
        var parts = Items(old, open + 1, close).Select(r => old.GetRange(r.Item1, r.Item2 - r.Item1)).ToList();
        int at = parts.FindIndex(p => p[0].Name.Equals(def[0].Name, StringComparison.OrdinalIgnoreCase));
        if (at < 0) throw new TsqlException(4924, 16, "ALTER TABLE ALTER COLUMN failed because column '" + def[0].Name + "' does not exist in table '" + table + "'.");
        if (parts[at].Any(x => x.Upper == "AUTOINCREMENT")) { w.Done(token, 0x01, 0, 0); return; }
        int dflt = parts[at].FindIndex(x => x.Upper == "DEFAULT");
        var kept = dflt < 0 ? new List<Tok>() : parts[at].Skip(dflt).TakeWhile((x, n) => n < 2 || !(x.Upper is "CONSTRAINT" or "NOT" or "NULL" or "COLLATE" or "CHECK")).ToList();
        parts[at] = ColumnDefinition(def.Concat(kept).ToList(), out _);
        var created = Lex("CREATE TABLE [tsql_altered] (" + string.Join(" , ", parts.Select(p => string.Join(" ", p.Select(x => x.Text)))) + ")");
        var indexes = new List<string>();
        using (var cmd = conn.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = "SELECT sql FROM sqlite_master WHERE type = 'index' AND sql IS NOT NULL AND tbl_name = @t COLLATE NOCASE";
            cmd.Parameters.AddWithValue("@t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) indexes.Add(r.GetString(0) + ";");
        }
        string name = "[" + table.Replace("]", "]]") + "]";
        try
        {
            Scalar("SAVEPOINT tsql_alter; " + Emit(created, 0, created.Count) + "; INSERT INTO [tsql_altered] SELECT * FROM " + name + "; DROP TABLE " + name +
                "; ALTER TABLE [tsql_altered] RENAME TO " + name + "; " + string.Join(" ", indexes) + " RELEASE tsql_alter;");
        }
        catch (SqliteException e)
        {
            Scalar("ROLLBACK TO tsql_alter; RELEASE tsql_alter;");
            throw Translate(e);
        }
        w.Done(token, 0x01, 0, 0);
    }

    /// <summary>
    /// A decimal parameter is sent to SQLite as a double, so digits beyond double precision are
    /// lost. SQL Server keeps the decimal value exactly.
    /// </summary>
    static object Bind(object v) => v switch
    {
        null => DBNull.Value,
        bool b => b ? 1L : 0L,
        DateTime d => TdsWriter.SqlDateTime(d),
        decimal d => (double)d,
        _ => v,
    };

    // ---- BACKUP DATABASE ... TO DISK, RESTORE DATABASE ... FROM DISK: copies of the database file ----

    void BackupOrRestore(List<Tok> t, TdsWriter w, byte token)
    {
        int disk = t.FindIndex(x => x.Upper == "DISK");
        if (t[1].Upper != "DATABASE" || disk < 0 || disk + 2 >= t.Count)
            throw new TsqlException(3013, 16, t[0].Upper + " " + t[1].Upper + " is not supported here: only DATABASE to or from DISK.");
        string target = LocalPath(Value(t[disk + 2]));
        bool backup = t[0].Upper == "BACKUP";
        if (backup ? !Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(target))) : !File.Exists(target))
            throw new TsqlException(3201, 16, "Cannot open backup device '" + target + "'. Operating system error " + (backup ? "3(The system cannot find the path specified.)." : "2(The system cannot find the file specified.)."));
        // A backup device holds numbered backup sets: set 1 is the file itself, set n the file "<file>.n"
        // beside it. BACKUP adds the next set (FORMAT or INIT starts over); RESTORE takes WITH FILE = n.
        string Set(int n) => n <= 1 ? target : target + "." + n;
        int set = 1;
        if (backup && t.Any(x => x.Upper is "FORMAT" or "INIT"))
            for (int k = 2; File.Exists(Set(k)); k++) File.Delete(Set(k));
        else if (backup)
            while (File.Exists(Set(set))) set++;
        else if (t.FindIndex(x => x.Upper == "FILE") is int at && at > 0 && at + 2 < t.Count && t[at + 1].Is("="))
            set = int.TryParse(Value(t[at + 2]), out int position) ? position : 1;
        if (!backup && !File.Exists(Set(set)))
            throw new TsqlException(3013, 16, "Cannot find file ID " + set + " on device '" + target + "'. RESTORE DATABASE is terminating abnormally.");
        target = Set(set);
        var other = new SqliteConnectionStringBuilder { DataSource = target, Pooling = false, Mode = backup ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadOnly }.ToString();
        using (var copy = new SqliteConnection(other))
        {
            copy.Open();
            if (backup) conn.BackupDatabase(copy); else copy.BackupDatabase(conn);
        }
        schema = null;
        long pages = Scalar("PRAGMA page_count") is long n ? n : 0;
        w.Error(t[0].Upper == "BACKUP" ? 4035 : 4037, 1, 0, "Processed " + pages + " pages for database '" + file + "', file '" + target + "'.", 1, info: true);
        w.Done(token, 0x01, 0, 0);
    }

    string Value(Tok k) => k.Kind == TokKind.String ? k.Text.Substring(1, k.Text.Length - 2).Replace("''", "'")
        : parameters.TryGetValue(k.Text, out var p) ? Convert.ToString(p.Value) : k.Text;

    object Scalar(string sql, params (string, object)[] args)
    {
        using var cmd = conn.CreateCommand();
        cmd.CommandText = sql;
        cmd.Transaction = tx;
        foreach (var (n, v) in args) cmd.Parameters.AddWithValue(n, v);
        return cmd.ExecuteScalar();
    }

    // ---- stored procedures: sp_spaceused, sp_addrolemember ----

    void Procedure(List<Tok> t, TdsWriter w, byte token)
    {
        string name = t.Count > 1 ? t[1].Name.ToLowerInvariant() : "";
        // sp_addrolemember only answers DONE here, and no role membership changes, unlike SQL
        // Server. Every other procedure name except sp_spaceused gets error 2812.
        if (name == "sp_addrolemember") { w.Done(token, 0x01, 0, 0); return; }
        if (name != "sp_spaceused")
            throw new TsqlException(2812, 16, "Could not find stored procedure '" + name + "'.");
        string table = Value(t[2]).Trim('[', ']');
        if (Scalar("SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", ("@t", table)) is 0L)
            throw new TsqlException(15009, 16, "The object '" + table + "' does not exist in database '" + file + "' or is invalid for this operation.");
        long rows = (long)Scalar("SELECT count(*) FROM [" + table.Replace("]", "]]") + "]");
        // Sizes: the bytes that the table's values take, and the same for the columns of its indexes.
        string Bytes(IEnumerable<string> cols) => "SELECT ifnull(sum(" + string.Join(" + ", cols.Select(c => "ifnull(length([" + c.Replace("]", "]]") + "]), 0)").DefaultIfEmpty("0")) + "), 0) FROM [" + table.Replace("]", "]]") + "]";
        var names = Tables()[table].Keys;
        long data = Convert.ToInt64(Scalar(Bytes(names)));
        var indexed = new List<string>();
        using (var cmd = conn.CreateCommand())
        {
            cmd.Transaction = tx;
            cmd.CommandText = "SELECT i.name FROM sqlite_master m JOIN pragma_index_list(m.name) l JOIN pragma_index_info(l.name) i WHERE m.type = 'table' AND m.name = @t COLLATE NOCASE";
            cmd.Parameters.AddWithValue("@t", table);
            using var r = cmd.ExecuteReader();
            while (r.Read()) indexed.Add(r.GetString(0));
        }
        long index = indexed.Count == 0 ? 0 : Convert.ToInt64(Scalar(Bytes(indexed)));
        // SQL Server's sp_spaceused counts allocated 8 KB pages. These sizes are the byte lengths
        // of the stored values, rounded up to whole KB, and unused is always "0 KB". For example,
        // 1500 bytes of data shows as 2 KB.
        string Kb(long bytes) => (bytes + 1023) / 1024 + " KB";
        var columns = new[] { "name", "rows", "reserved", "data", "index_size", "unused" }
            .Select(n => new Column { Name = n, Kind = Kind.NVarChar, Length = 128 }).ToList();
        w.ColMetadata(columns);
        w.Row(columns, new object[] { table, rows.ToString(), Kb(data + index), Kb(data), Kb(index), "0 KB" });
        w.Done(TdsWriter.DONEINPROC, 0x11, SelectCmd, 1);
    }

    // ---- errors ----

    class TsqlException : Exception
    {
        public readonly int Number;
        public readonly byte Severity;
        public TsqlException(int number, byte severity, string message) : base(message) { Number = number; Severity = severity; }
    }

    Exception Translate(SqliteException e)
    {
        string m = e.Message;
        Match x;
        if ((x = Regex.Match(m, @"UNIQUE constraint failed: (\w+)\.(\w+)")).Success)
        {
            string table = x.Groups[1].Value;
            var failed = Regex.Matches(m, @"\w+\.(\w+)").Select(g => g.Groups[1].Value).ToList();
            var keys = Tables().TryGetValue(table, out var cols) ? cols.Values.Where(c => c.Key).Select(c => c.Name).ToList() : new List<string>();
            if (failed.Count == keys.Count && failed.All(f => keys.Contains(f, StringComparer.OrdinalIgnoreCase)))
                return new TsqlException(2627, 14, "Violation of PRIMARY KEY constraint 'PK_" + table + "'. Cannot insert duplicate key in object 'dbo." + table + "'.");
            return new TsqlException(2601, 14, "Cannot insert duplicate key row in object 'dbo." + table + "' with unique index on (" + string.Join(", ", failed) + ").");
        }
        if ((x = Regex.Match(m, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success)
            return new TsqlException(515, 16, "Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls.");
        if ((x = Regex.Match(m, @"no such table: ([\w\.]+)")).Success)
            return new TsqlException(208, 16, "Invalid object name '" + x.Groups[1].Value + "'.");
        if ((x = Regex.Match(m, @"(?:no such column|has no column named): ([\w\.]+)")).Success)
            return new TsqlException(207, 16, "Invalid column name '" + x.Groups[1].Value + "'.");
        if ((x = Regex.Match(m, @"duplicate column name: (\w+)")).Success)
            return new TsqlException(2705, 16, "Column names in each table must be unique. Column name '" + x.Groups[1].Value + "' is specified more than once.");
        if ((x = Regex.Match(m, @"table ""?\[?(\w+)\]?""? already exists")).Success)
            return new TsqlException(2714, 16, "There is already an object named '" + x.Groups[1].Value + "' in the database.");
        if ((x = Regex.Match(m, @"Must add values for the following parameters: (@\w+)")).Success)
            return new TsqlException(137, 15, "Must declare the scalar variable \"" + x.Groups[1].Value + "\".");
        if (m.Contains("Conversion failed when converting date"))
            return new TsqlException(241, 16, "Conversion failed when converting date and/or time from character string.");
        if ((x = Regex.Match(m, @"Conversion failed when converting the nvarchar value '.*' to a number\.")).Success)
            return new TsqlException(245, 16, x.Value);
        if (m.Contains("CHECK constraint failed: len_"))
            return new TsqlException(8152, 16, "String or binary data would be truncated.");
        if (m.Contains("FOREIGN KEY constraint failed") || m.Contains("CHECK constraint failed"))
            return new TsqlException(547, 16, "The statement conflicted with a constraint: " + m);
        if ((x = Regex.Match(m, "near \"([^\"]*)\": syntax error")).Success)
            return new TsqlException(102, 15, "Incorrect syntax near '" + x.Groups[1].Value + "'.");
        if (m.Contains("incomplete input"))
            return new TsqlException(102, 15, "Incorrect syntax near the end of the statement.");
        if ((x = Regex.Match(m, "unrecognized token: \"(.*)\"")).Success)
            return new TsqlException(105, 15, "Unclosed quotation mark or bracket near '" + x.Groups[1].Value + "'.");
        if (Regex.IsMatch(m, @"\d+ values for \d+ columns"))
            return new TsqlException(110, 15, "The number of columns in the INSERT statement and of values in the VALUES clause differ.");
        if ((x = Regex.Match(m, @"no such function: (\w+)")).Success)
            return new TsqlException(195, 15, "'" + x.Groups[1].Value + "' is not a recognized built-in function name.");
        if ((x = Regex.Match(m, @"wrong number of arguments to function (\w+)")).Success)
            return new TsqlException(174, 15, "The " + x.Groups[1].Value + " function was given the wrong number of arguments.");
        if (e.SqliteErrorCode is 5 or 6)
            return new TsqlException(1222, 16, "Lock request time out period exceeded.");
        return new TsqlException(50000, 16, m);
    }

    static void WriteError(Exception e, TdsWriter w, string sql)
    {
        var t = e as TsqlException ?? new TsqlException(50000, 16, e.Message);
        Console.Error.WriteLine("error " + t.Number + ": " + t.Message + "\n  in: " + sql);
        w.Error(t.Number, 1, t.Severity, t.Message, 1);
    }
}
