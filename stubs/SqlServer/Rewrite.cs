// Stand-in for SQL Server: reading T-SQL into tokens and writing the SQLite form of the T-SQL
// that the program sends (TOP, UPDATE/DELETE TOP, GETDATE, ISNULL, LEN, SCOPE_IDENTITY/@@IDENTITY,
// IDENTITY(1,1), CAST, CONVERT, DATEADD, DATEDIFF, YEAR/MONTH/DAY, COL_LENGTH, SERVERPROPERTY,
// text given to bit, datetime and number columns, + on strings, UPDATE ... FROM,
// INFORMATION_SCHEMA and sys. views, CREATE TABLE and INDEX), and the SQL types of result columns.
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

enum TokKind { Word, Quoted, String, Number, Punct }

record Tok(TokKind Kind, string Text)
{
    public string Upper => Kind == TokKind.Word ? Text.ToUpperInvariant() : "";
    /// <summary>A name without its [brackets] or "quotes".</summary>
    public string Name => Kind == TokKind.Quoted ? Text.Substring(1, Text.Length - 2) : Text;
    public bool Is(string punct) => Kind == TokKind.Punct && Text == punct;
    public bool IsName => Kind == TokKind.Word || Kind == TokKind.Quoted;
}

partial class Engine
{
    class ColumnInfo { public string Name, Declared; public bool Key, Identity; }

    Dictionary<string, Dictionary<string, ColumnInfo>> schema;
    readonly Dictionary<string, (string, string)[]> origins = new Dictionary<string, (string, string)[]>();
    long schemaVersion = -1;

    // ---- tokens ----

    static List<Tok> Lex(string s)
    {
        var list = new List<Tok>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i], next = i + 1 < s.Length ? s[i + 1] : '\0';
            int start = i;
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && next == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
            if (c == '/' && next == '*') { int end = s.IndexOf("*/", i + 2); i = end < 0 ? s.Length : end + 2; continue; }
            if (c == '\'' || (c == 'N' || c == 'n') && next == '\'')
            {
                if (c != '\'') start = ++i;
                for (i++; i < s.Length; i++)
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else { i++; break; } }
                list.Add(new Tok(TokKind.String, s.Substring(start, i - start)));
            }
            else if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                // A closing ] or " always ends the name here, so [a]]b] ends after "a". SQL Server
                // reads ]] inside brackets as one ] that is part of the name.
                for (i++; i < s.Length && s[i] != close; i++) { }
                i = Math.Min(i + 1, s.Length);
                list.Add(new Tok(TokKind.Quoted, s.Substring(start, i - start)));
            }
            else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
            {
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '@' or '#' or '$')) i++;
                list.Add(new Tok(TokKind.Word, s.Substring(start, i - start)));
            }
            else if (char.IsDigit(c) || c == '.' && char.IsDigit(next))
            {
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || (s[i] is 'e' or 'E') && i + 1 < s.Length && (char.IsDigit(s[i + 1]) || s[i + 1] == '-'))) i++;
                list.Add(new Tok(TokKind.Number, s.Substring(start, i - start)));
            }
            else
            {
                string two = s.Substring(i, Math.Min(2, s.Length - i));
                int n = two is "<=" or ">=" or "<>" or "!=" or "||" ? 2 : 1;
                list.Add(new Tok(TokKind.Punct, s.Substring(i, n)));
                i += n;
            }
        }
        // dbo.Name is Name: SQLite has one schema.
        for (int k = list.Count - 2; k >= 0; k--)
            if (list[k].IsName && list[k].Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && list[k + 1].Is("."))
                list.RemoveRange(k, 2);
        return list;
    }

    /// <summary>Statements of a batch, split at semicolons outside brackets.</summary>
    static List<List<Tok>> Split(List<Tok> t)
    {
        var result = new List<List<Tok>>();
        foreach (var (from, to) in Items(t, 0, t.Count, ";"))
        {
            // SET option ON|OFF needs no semicolon before or after it.
            int start = from;
            for (int i = from; i + 2 < to; i++)
                if (t[i].Upper == "SET" && t[i + 2].Upper is "ON" or "OFF")
                {
                    if (i > start) result.Add(t.GetRange(start, i - start));
                    result.Add(t.GetRange(i, 3));
                    start = i + 3;
                    i += 2;
                }
            if (to > start) result.Add(t.GetRange(start, to - start));
        }
        return result;
    }

    /// <summary>Ranges between separators at bracket depth 0.</summary>
    static List<(int, int)> Items(List<Tok> t, int from, int to, string separator = ",")
    {
        var items = new List<(int, int)>();
        int depth = 0, start = from;
        for (int i = from; i < to; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")")) depth--;
            else if (depth == 0 && t[i].Is(separator)) { items.Add((start, i)); start = i + 1; }
        }
        items.Add((start, to));
        return items;
    }

    static int Close(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")") && --depth == 0) return i;
        }
        return t.Count - 1;
    }

    static int IndexAtDepth0(List<Tok> t, int from, int to, string upper)
    {
        int depth = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].Is("(")) depth++;
            else if (t[i].Is(")")) depth--;
            else if (depth == 0 && t[i].Upper == upper) return i;
        }
        return -1;
    }

    // ---- T-SQL to SQLite ----

    const string Now = "tsql_dt(strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))";

    /// <summary>The SQLite text of tokens from..to; each bracketed group is its own scope for TOP.</summary>
    string Emit(List<Tok> t, int from, int to)
    {
        var sb = new List<string>();
        string limit = null;
        for (int i = from; i < to; i++)
        {
            var k = t[i];
            bool call = i + 1 < to && t[i + 1].Is("(");
            if (k.Is("("))
            {
                int close = Math.Min(Close(t, i), to);
                sb.Add("(" + Emit(t, i + 1, close) + ")");
                i = close;
            }
            else if (k.Kind == TokKind.Word && call && Function(k.Upper, t, i + 2, Math.Min(Close(t, i + 1), to)) is string f)
            {
                sb.Add(f);
                i = Math.Min(Close(t, i + 1), to);
            }
            else if (k.Upper == "SELECT")
            {
                sb.Add("SELECT");
                if (i + 1 < to && t[i + 1].Upper is "DISTINCT" or "ALL") sb.Add(t[++i].Text);
                if (i + 1 < to && t[i + 1].Upper == "TOP")
                {
                    i += 2;
                    if (t[i].Is("(")) { int close = Close(t, i); limit = Emit(t, i + 1, close); i = close; }
                    else limit = Emit(t, i, i + 1);
                    // TOP n PERCENT is read as TOP n here, a LIMIT of n rows. SQL Server returns
                    // that percentage of the rows instead.
                    if (i + 1 < to && t[i + 1].Upper == "PERCENT") i++;
                }
            }
            else if (k.Upper is "@@IDENTITY") sb.Add("last_insert_rowid()");
            else if (k.Upper is "CURRENT_TIMESTAMP") sb.Add(Now);
            else if (k.Upper is "@@VERSION") sb.Add("'Microsoft SQL Server stand-in on SQLite " + SqliteVersion + "'");
            else if ((k.Kind == TokKind.String || k.Text.StartsWith("@")) && TypedValue(k, ComparedTo(t, from, i)) is string typed) sb.Add(typed);
            else if (DateLiteral(t, from, to, i) is string date) sb.Add(date);
            else if (k.Kind == TokKind.Word && k.Text.StartsWith("@") && parameters.TryGetValue(k.Text, out var p)) sb.Add(p.Name);
            else if (k.IsName && i + 2 < to && t[i + 1].Is(".") && View(k.Name, t[i + 2].Name) is string view) { sb.Add(view); i += 2; }
            else if (k.Upper == "WITH" && call && t[i + 2].Upper is "NOLOCK" or "ROWLOCK" or "UPDLOCK" or "READPAST") i = Close(t, i + 1);
            else if (k.Is("+") && (i > from && t[i - 1].Kind == TokKind.String || i + 1 < to && t[i + 1].Kind == TokKind.String)) sb.Add("||");
            else sb.Add(k.Text);
        }
        if (limit != null) sb.Add("LIMIT " + limit);
        return string.Join(" ", sb);
    }

    string SqliteVersion => conn.ServerVersion;

    // ---- values given to bit and datetime columns ----

    /// <summary>The declared type of the column in "[table.]column op value", or in "([table.]column + x) op value"
    /// (+ - * / keep the column's type), when i is at the value.</summary>
    string ComparedTo(List<Tok> t, int from, int i)
    {
        if (i - 2 < from || t[i - 1].Kind != TokKind.Punct || !(t[i - 1].Text is "=" or "<>" or "!=" or "<" or ">" or "<=" or ">=")) return null;
        int at = i - 2;
        if (t[at].Is(")"))
        {
            int open = at, depth = 0;
            for (; open >= from; open--) if (t[open].Is(")")) depth++; else if (t[open].Is("(") && --depth == 0) break;
            at = open + 2 < i && t[open + 2].Is(".") ? open + 3 : open + 1;
            if (open < from || at + 1 >= i || !(t[at + 1].Kind == TokKind.Punct && t[at + 1].Text is "+" or "-" or "*" or "/")) return null;
        }
        if (!t[at].IsName) return null;
        string table = at - 2 >= from && t[at - 1].Is(".") ? t[at - 2].Name : null;
        string type = DeclaredType(table, t[at].Name, t);
        return type == "bit" && !(t[i - 1].Text is "=" or "<>" or "!=") ? null : type;
    }

    /// <summary>A column's declared type name: in the table named, else in the tables that the
    /// statement names (or any table) when they agree on it.</summary>
    string DeclaredType(string table, string column, List<Tok> statement = null)
    {
        var tables = Tables();
        string Type(Dictionary<string, ColumnInfo> cols) => cols.TryGetValue(column, out var c) ? c.Declared.ToLowerInvariant().Split('(')[0].Trim() : null;
        if (table != null && tables.TryGetValue(table, out var own)) return Type(own);
        var named = statement?.Where(x => x.IsName && tables.ContainsKey(x.Name)).Select(x => tables[x.Name]).Distinct().ToList();
        var types = (named?.Count > 0 ? named : tables.Values.ToList()).Select(Type).Where(x => x != null).Distinct().ToList();
        return types.Count == 1 ? types[0] : null;
    }

    /// <summary>SQL Server reads 'True'/'False' (and '') given to a bit column as 1/0 (here literally, or
    /// through tsql_bit for a parameter), text given to a datetime column as a date (tsql_dt
    /// writes it in the one form that compares right), and text given to a number column as a
    /// number, '' as 0 (tsql_num).</summary>
    string TypedValue(Tok k, string type)
    {
        string value = k.Kind == TokKind.Word && parameters.TryGetValue(k.Text, out var p) ? p.Name : k.Text;
        if (type == "bit")
            return k.Kind == TokKind.Word ? "tsql_bit(" + value + ")"
                : value.Equals("'True'", StringComparison.OrdinalIgnoreCase) ? "1" : value.Equals("'False'", StringComparison.OrdinalIgnoreCase) || value == "''" ? "0" : value;
        if (type is "datetime" or "smalldatetime" or "datetime2" or "date") return "tsql_dt(" + value + ")";
        return type is "int" or "integer" or "bigint" or "smallint" or "tinyint" or "decimal" or "numeric" or "money" or "smallmoney" or "float" or "real"
            ? "tsql_num(" + value + ")" : null;
    }

    static readonly Regex DateText = new Regex(@"^'\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d+)?)?)?'$");

    /// <summary>'2024-01-31' compared with an expression (such as DATEADD(...)) reads as a datetime.</summary>
    string DateLiteral(List<Tok> t, int from, int to, int i)
    {
        static bool Op(Tok x) => x.Kind == TokKind.Punct && x.Text is "=" or "<>" or "!=" or "<" or ">" or "<=" or ">=";
        if (t[i].Kind != TokKind.String || !DateText.IsMatch(t[i].Text) || !(i > from && Op(t[i - 1]) || i + 1 < to && Op(t[i + 1]))) return null;
        if (ComparedTo(t, from, i) is string type && !type.Contains("date")) return null;
        return TdsWriter.TryDate(t[i].Text.Trim('\''), out var d) ? "'" + TdsWriter.SqlDateTime(d) + "'" : null;
    }

    /// <summary>INSERT INTO T (a, b) VALUES (x, y): values given to T's bit and datetime columns.</summary>
    List<Tok> FixInsert(List<Tok> t)
    {
        int into = t.FindIndex(x => x.Upper == "INTO"), open = t.FindIndex(x => x.Is("("));
        int values = IndexAtDepth0(t, 0, t.Count, "VALUES");
        if (into < 0 || open != into + 2 || values < 0 || values + 1 >= t.Count || !t[values + 1].Is("(")) return t;
        t = new List<Tok>(t);
        var names = Items(t, open + 1, Close(t, open));
        var given = Items(t, values + 2, Close(t, values + 1));
        for (int n = Math.Min(names.Count, given.Count) - 1; n >= 0; n--)
        {
            var (a, b) = given[n];
            if (b - a == 1 && (t[a].Kind == TokKind.String || t[a].Text.StartsWith("@")) && TypedValue(t[a], DeclaredType(t[into + 1].Name, t[names[n].Item1].Name)) is string typed)
                t[a] = new Tok(TokKind.Number, typed);
        }
        return t;
    }

    /// <summary>T-SQL functions that SQLite names or computes otherwise; null keeps the call as it is.</summary>
    string Function(string name, List<Tok> t, int from, int to)
    {
        var args = Items(t, from, to);
        string Arg(int n) => n < args.Count ? Emit(t, args[n].Item1, args[n].Item2) : "NULL";
        switch (name)
        {
            case "ISNULL": return "ifnull(" + Arg(0) + ", " + Arg(1) + ")";
            // length() counts characters of text and bytes of blobs. So LEN here keeps trailing
            // spaces, which SQL Server's LEN ignores. DATALENGTH of nvarchar text gives characters
            // here, not SQL Server's 2 bytes per character.
            case "LEN": case "DATALENGTH": return "length(" + Arg(0) + ")";
            case "GETDATE": case "SYSDATETIME": return Now;
            case "SCOPE_IDENTITY": return "last_insert_rowid()";
            case "DB_NAME": return "'" + file.Replace("'", "''") + "'";
            case "SERVERPROPERTY":
                return Arg(0).ToLowerInvariant() switch { "'productversion'" => "'13.0.5000.0'", "'edition'" => "'Express Edition (64-bit)'", _ => "NULL" };
            case "COL_LENGTH":
            {
                // Bytes that the column holds at most: -1 for (max), NULL for no such column.
                ColumnInfo info = null;
                if (Tables().TryGetValue(Arg(0).Trim('\'', '[', ']'), out var cols)) cols.TryGetValue(Arg(1).Trim('\'', '[', ']'), out info);
                var c = Column.FromDeclared(info?.Declared);
                if (c == null) return "NULL";
                bool unicode = info.Declared.StartsWith("n", StringComparison.OrdinalIgnoreCase);
                // Every decimal column gives 9 here. SQL Server's COL_LENGTH for decimal and
                // numeric depends on the precision: 5, 9, 13 or 17 bytes.
                return (c.Kind switch
                {
                    Kind.NVarChar or Kind.VarBinary => c.Length < 0 ? -1 : unicode ? c.Length * 2 : c.Length,
                    Kind.Bit or Kind.TinyInt => 1, Kind.SmallInt => 2, Kind.Int or Kind.Real => 4, Kind.Decimal => 9, _ => 8,
                }).ToString();
            }
            case "YEAR": return "CAST(strftime('%Y', " + Arg(0) + ") AS INTEGER)";
            case "MONTH": return "CAST(strftime('%m', " + Arg(0) + ") AS INTEGER)";
            case "DAY": return "CAST(strftime('%d', " + Arg(0) + ") AS INTEGER)";
            case "DATEADD":
            {
                string part = t[args[0].Item1].Name.ToLowerInvariant(), n = Arg(1);
                // Date parts not listed here, such as quarter, dayofyear or millisecond, add days.
                // SQL Server adds quarters (3 months) or milliseconds for them.
                string unit = part switch
                {
                    "year" or "yy" or "yyyy" => "years", "month" or "mm" or "m" => "months", "week" or "wk" or "ww" => "weeks",
                    "hour" or "hh" => "hours", "minute" or "mi" or "n" => "minutes", "second" or "ss" or "s" => "seconds", _ => "days",
                };
                if (unit == "weeks") { unit = "days"; n = "(" + n + ") * 7"; }
                // Months and years end on the month's last day where the day is past it, as in SQL Server ('floor').
                bool months = unit is "years" or "months";
                if (months) n = "CAST(" + n + " AS INTEGER)";
                return "tsql_dt(strftime('%Y-%m-%d %H:%M:%f', " + Arg(2) + ", (" + n + ") || ' " + unit + "'" + (months ? ", 'floor'" : "") + "))";
            }
            case "DATEDIFF":
            {
                string part = t[args[0].Item1].Name.ToLowerInvariant(), a = Arg(1), b = Arg(2);
                // Only year and month are counted as SQL Server counts them. Every other part
                // counts whole days here, so DATEDIFF(hour, a, b) of a and b one day apart gives
                // 1, where SQL Server gives 24.
                return part switch
                {
                    "year" or "yy" or "yyyy" => $"(CAST(strftime('%Y', {b}) AS INTEGER) - CAST(strftime('%Y', {a}) AS INTEGER))",
                    "month" or "mm" or "m" => $"((CAST(strftime('%Y', {b}) AS INTEGER) - CAST(strftime('%Y', {a}) AS INTEGER)) * 12 + CAST(strftime('%m', {b}) AS INTEGER) - CAST(strftime('%m', {a}) AS INTEGER))",
                    _ => $"CAST(julianday(date({b})) - julianday(date({a})) AS INTEGER)",
                };
            }
            case "CAST":
            {
                int at = IndexAtDepth0(t, from, to, "AS");
                return at < 0 ? null : Cast(t, from, at, t[at + 1].Name);
            }
            case "CONVERT":
                return args.Count < 2 ? null : Cast(t, args[1].Item1, args[1].Item2, t[args[0].Item1].Name);
        }
        return null;
    }

    string Cast(List<Tok> t, int from, int to, string type)
    {
        string value = Emit(t, from, to);
        switch (type.ToLowerInvariant())
        {
            case "varbinary": case "binary": case "image":
                // nvarchar data becomes its UTF-16 bytes, as in SQL Server; varchar data its single bytes.
                bool unicode = to - from == 1 && parameters.TryGetValue(t[from].Text, out var p) && p.TdsType is 0xE7 or 0xEF or 0x63;
                return unicode ? "tsql_nbin(" + value + ")" : "CAST(" + value + " AS BLOB)";
            // SQLite's CAST turns text that is not a number into 0, where SQL Server raises a
            // conversion error. A cast to bit keeps the number itself, so CAST(5 AS bit) gives 5
            // here and 1 in SQL Server.
            case "int": case "bigint": case "smallint": case "tinyint": case "bit": return "CAST(" + value + " AS INTEGER)";
            // The result is a floating-point value with no precision or scale applied. CAST(1.234
            // AS decimal(5,2)) gives 1.234 here, while SQL Server gives the exact 1.23.
            case "float": case "real": case "decimal": case "numeric": case "money": return "CAST(" + value + " AS REAL)";
            case "date": return "date(" + value + ")";
            case "time": return "time(" + value + ")";
            case "datetime": case "smalldatetime": case "datetime2": return "strftime('%Y-%m-%d %H:%M:%f', " + value + ")";
            // The length of a text type is not applied: CAST('abcdef' AS varchar(3)) keeps all six
            // characters here, while SQL Server cuts the value to 'abc'.
            default: return "CAST(" + value + " AS TEXT)";
        }
    }

    /// <summary>INFORMATION_SCHEMA and sys. views of tables and columns, over sqlite_master.</summary>
    string View(string owner, string name)
    {
        const string tables = "sqlite_master m WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%'";
        const string columns = "sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%'";
        const string typeName = "lower(substr(p.type, 1, instr(p.type || '(', '(') - 1))";
        switch (owner.ToLowerInvariant() + "." + name.ToLowerInvariant())
        {
            case "information_schema.tables":
                // TABLE_CATALOG is always 'master' here. SQL Server gives the name of the database
                // that holds the table.
                return "(SELECT 'master' AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, 'BASE TABLE' AS TABLE_TYPE FROM " + tables + ")";
            case "information_schema.columns":
                return "(SELECT 'dbo' AS TABLE_SCHEMA, m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid + 1 AS ORDINAL_POSITION, " + typeName + " AS DATA_TYPE, " +
                    "CASE WHEN instr(p.type, '(') > 0 THEN CAST(substr(p.type, instr(p.type, '(') + 1) AS INTEGER) END AS CHARACTER_MAXIMUM_LENGTH, " +
                    "CASE p.\"notnull\" WHEN 0 THEN 'YES' ELSE 'NO' END AS IS_NULLABLE, p.dflt_value AS COLUMN_DEFAULT FROM " + columns + ")";
            case "sys.tables": case "sys.objects":
                return "(SELECT m.name AS name, m.rowid AS object_id, 'U' AS type FROM " + tables + ")";
            case "sys.columns":
                return "(SELECT m.rowid AS object_id, p.name AS name, p.cid + 1 AS column_id, " + typeName + " AS type_name FROM " + columns + ")";
            case "sys.server_principals": case "sys.sql_logins":
                return "(SELECT '" + login.Replace("'", "''") + "' AS name, '" + file.Replace("'", "''") + "' AS default_database_name)";
            case "sys.databases":
                return "(SELECT '" + file.Replace("'", "''") + "' AS name, 1 AS database_id)";
        }
        return null;
    }

    /// <summary>UPDATE TOP (n) T SET ... WHERE w, DELETE TOP (n) FROM T WHERE w: the first n rows that w finds.</summary>
    static List<Tok> FixTop(List<Tok> t)
    {
        if (t.Count < 4 || t[1].Upper != "TOP" || !t[2].Is("(")) return t;
        int close = Close(t, 2);
        var limit = t.GetRange(3, close - 3);
        t = t.Take(1).Concat(t.Skip(close + 1)).ToList();
        int tableAt = t[1].Upper == "FROM" ? 2 : 1, where = IndexAtDepth0(t, 0, t.Count, "WHERE");
        var condition = where < 0 ? new List<Tok>() : t.GetRange(where, t.Count - where);
        if (where >= 0) t.RemoveRange(where, t.Count - where);
        t.AddRange(Lex("WHERE rowid IN (SELECT rowid FROM " + t[tableAt].Text));
        t.AddRange(condition);
        t.Add(new Tok(TokKind.Word, "LIMIT"));
        t.AddRange(limit);
        t.Add(new Tok(TokKind.Punct, ")"));
        return t;
    }

    /// <summary>UPDATE T SET T.a = x FROM T, U WHERE ...: SQLite names the target once and sets bare columns.</summary>
    static List<Tok> FixUpdate(List<Tok> t)
    {
        t = FixTop(t);
        if (t.Count < 2) return t;
        t = new List<Tok>(t);
        string target = t[1].Name;
        int set = IndexAtDepth0(t, 2, t.Count, "SET");
        if (set < 0) return t;
        int fromAt = IndexAtDepth0(t, set, t.Count, "FROM");
        if (fromAt >= 0)
        {
            int where = IndexAtDepth0(t, fromAt, t.Count, "WHERE");
            if (where < 0) where = t.Count;
            var kept = Items(t, fromAt + 1, where)
                .Where(r => !(r.Item2 - r.Item1 == 1 && t[r.Item1].Name.Equals(target, StringComparison.OrdinalIgnoreCase)))
                .Select(r => t.GetRange(r.Item1, r.Item2 - r.Item1)).ToList();
            var replacement = new List<Tok>();
            if (kept.Count > 0) replacement.Add(t[fromAt]);
            for (int i = 0; i < kept.Count; i++) { if (i > 0) replacement.Add(new Tok(TokKind.Punct, ",")); replacement.AddRange(kept[i]); }
            t.RemoveRange(fromAt, where - fromAt);
            t.InsertRange(fromAt, replacement);
            fromAt = kept.Count > 0 ? fromAt : -1;
        }
        int end = fromAt >= 0 ? fromAt : IndexAtDepth0(t, set, t.Count, "WHERE");
        if (end < 0) end = t.Count;
        foreach (var (from, _) in Items(t, set + 1, end).AsEnumerable().Reverse())
            if (from + 2 < t.Count && t[from].IsName && t[from + 1].Is(".") && t[from + 2].IsName)
                t.RemoveRange(from, 2);
        return t;
    }

    // ---- CREATE TABLE, ALTER TABLE ADD, CREATE INDEX ----

    static readonly HashSet<string> TextTypes = new(StringComparer.OrdinalIgnoreCase) { "nvarchar", "varchar", "nchar", "char", "text", "ntext", "sysname", "xml", "uniqueidentifier" };

    /// <summary>A column definition in SQLite's form: bare type name, (max) as (-1), IDENTITY as an
    /// autoincrementing integer key, case-insensitive text.</summary>
    List<Tok> ColumnDefinition(List<Tok> def, out bool identity)
    {
        var result = new List<Tok> { def[0] };
        identity = false;
        int i = 1;
        string type = def.Count > 1 ? def[1].Name : "";
        var typeTokens = new List<Tok>();
        if (def.Count > 1 && def[1].IsName && !(def[1].Upper is "NOT" or "NULL" or "DEFAULT" or "CONSTRAINT" or "PRIMARY" or "IDENTITY"))
        {
            typeTokens.Add(new Tok(TokKind.Word, type));
            i = 2;
            if (i < def.Count && def[i].Is("("))
            {
                int close = Close(def, i);
                for (int k = i; k <= close; k++)
                    typeTokens.Add(def[k].Upper == "MAX" ? new Tok(TokKind.Number, "-1") : def[k]);
                i = close + 1;
            }
        }
        var rest = new List<Tok>();
        bool collate = false;
        for (; i < def.Count; i++)
        {
            if (def[i].Upper == "IDENTITY")
            {
                identity = true;
                if (i + 1 < def.Count && def[i + 1].Is("(")) i = Close(def, i + 1);
            }
            else if (def[i].Upper is "CLUSTERED" or "NONCLUSTERED" or "ROWGUIDCOL" or "SPARSE") { }
            else if (def[i].Is("-") && i > 0 && def[i - 1].Upper == "DEFAULT" && i + 1 < def.Count && def[i + 1].Kind == TokKind.Number) rest.Add(new Tok(TokKind.Number, "-" + def[++i].Text));
            else if (def[i].Upper == "COLLATE") { collate = true; rest.Add(def[i]); rest.Add(new Tok(TokKind.Word, "NOCASE")); i++; }
            else rest.Add(def[i]);
        }
        if (identity)
        {
            // SQLite's autoincrementing key is "integer"; the constraint's name keeps the declared type.
            result.AddRange(Lex("integer CONSTRAINT [tsql_" + (type == "" ? "int" : type) + "] PRIMARY KEY AUTOINCREMENT"));
            for (int k = 0; k + 1 < rest.Count; k++)
                if (rest[k].Upper == "PRIMARY" && rest[k + 1].Upper == "KEY") { rest.RemoveRange(k, 2); break; }
        }
        else result.AddRange(typeTokens);
        // SQL Server refuses text longer than the column: error 8152.
        int length = typeTokens.Count == 4 && int.TryParse(typeTokens[2].Text, out int n) ? n : 0;
        if (length > 0 && (TextTypes.Contains(type) || type is "varbinary" or "binary"))
            rest.AddRange(Lex("CONSTRAINT [len_" + def[0].Name + "] CHECK (length(" + def[0].Text + ") <= " + length + ")"));
        // Defaults in the form that the column's values take.
        string kind = type.ToLowerInvariant();
        if (kind == "bit" || kind.Contains("date"))
            rest = rest.Select(x => x.Kind != TokKind.String ? x : kind == "bit" ? new Tok(TokKind.Number, TypedValue(x, "bit"))
                : TdsWriter.TryDate(x.Text.Trim('\''), out var d) ? new Tok(TokKind.String, "'" + TdsWriter.SqlDateTime(d) + "'") : x).ToList();
        result.AddRange(rest);
        // Every text column compares without case here, because any COLLATE given is written as
        // NOCASE (above) and text without one gets NOCASE. So a column that SQL Server would
        // compare with a case-sensitive collation ignores case here.
        if (!collate && !identity && TextTypes.Contains(type)) result.AddRange(Lex("COLLATE NOCASE"));
        return result;
    }

    List<Tok> CreateTable(List<Tok> t)
    {
        int open = t.FindIndex(x => x.Is("("));
        if (open < 0) return t;
        int close = Close(t, open);
        var definitions = new List<List<Tok>>();
        string identityColumn = null;
        foreach (var (from, to) in Items(t, open + 1, close))
        {
            var def = t.GetRange(from, to - from);
            if (def.Count == 0) continue;
            if (def[0].Upper is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK")
            {
                int with = def.FindIndex(x => x.Upper is "WITH" or "ON");
                if (with >= 0) def = def.GetRange(0, with);
                def.RemoveAll(x => x.Upper is "CLUSTERED" or "NONCLUSTERED");
                definitions.Add(def);
            }
            else
            {
                // A computed column, name AS (column), has the type of the column it names, as SQL
                // Server types it; SQLite compares its values by that declared type.
                if (def.Count > 3 && def[1].Upper == "AS" && def[2].Is("("))
                {
                    var source = Items(t, open + 1, close).Select(r => t.GetRange(r.Item1, r.Item2 - r.Item1)).FirstOrDefault(d => d.Count > 1 && d[0].IsName && d[0].Name.Equals(def[3].Name, StringComparison.OrdinalIgnoreCase));
                    if (source != null) def.Insert(1, source[1]);
                }
                def = ColumnDefinition(def, out bool identity);
                if (identity) identityColumn = def[0].Name;
                definitions.Add(def);
            }
        }
        // The identity column is the table's key already.
        if (identityColumn != null)
            definitions.RemoveAll(d =>
            {
                int key = d.FindIndex(x => x.Upper == "PRIMARY");
                if (key < 0 || d[0].Upper != "CONSTRAINT" && d[0].Upper != "PRIMARY") return false;
                var names = d.Skip(key).Where(x => x.IsName && x.Upper is not ("PRIMARY" or "KEY" or "ASC" or "DESC")).ToList();
                return names.Count == 1 && names[0].Name.Equals(identityColumn, StringComparison.OrdinalIgnoreCase);
            });
        var result = t.GetRange(0, open + 1);
        for (int i = 0; i < definitions.Count; i++)
        {
            if (i > 0) result.Add(new Tok(TokKind.Punct, ","));
            result.AddRange(definitions[i]);
        }
        result.Add(new Tok(TokKind.Punct, ")"));
        return result;
    }

    /// <summary>CREATE [UNIQUE] [NON]CLUSTERED INDEX name ON table (columns) WITH (...) ON [PRIMARY].</summary>
    static List<Tok> CreateIndex(List<Tok> t)
    {
        if (!t.Any(x => x.Upper == "INDEX")) return t;
        var result = t.Where(x => x.Upper is not ("CLUSTERED" or "NONCLUSTERED")).ToList();
        int open = result.FindIndex(x => x.Is("("));
        // Everything after the column list is dropped, including INCLUDE and a filtered index's
        // WHERE. A filtered UNIQUE index therefore checks every row here, while SQL Server checks
        // only the rows that match the filter.
        return open < 0 ? result : result.GetRange(0, Close(result, open) + 1);
    }

    // ---- result column types ----

    Dictionary<string, Dictionary<string, ColumnInfo>> Tables()
    {
        long version = (long)Scalar("PRAGMA schema_version");
        if (schema != null && version == schemaVersion) return schema;
        var tables = new Dictionary<string, Dictionary<string, ColumnInfo>>(StringComparer.OrdinalIgnoreCase);
        using var cmd = conn.CreateCommand();
        cmd.Transaction = tx;
        cmd.CommandText = "SELECT m.name, p.name, p.type, p.pk, m.sql FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table'";
        using (var r = cmd.ExecuteReader())
            while (r.Read())
            {
                if (!tables.TryGetValue(r.GetString(0), out var columns))
                    tables[r.GetString(0)] = columns = new Dictionary<string, ColumnInfo>(StringComparer.OrdinalIgnoreCase);
                var c = columns[r.GetString(1)] = new ColumnInfo { Name = r.GetString(1), Declared = r.GetString(2), Key = r.GetInt64(3) > 0 };
                var identity = Regex.Match(r.GetString(4), @"\b" + Regex.Escape(c.Name) + @"\]?\s+integer\s+CONSTRAINT\s+\[tsql_(\w+)\]\s+PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                if (identity.Success) { c.Identity = true; c.Declared = identity.Groups[1].Value; }
            }
        schemaVersion = version;
        return schema = tables;
    }

    ColumnInfo Lookup(string table, string column)
    {
        var tables = Tables();
        if (table != null) return tables.TryGetValue(table, out var cols) && cols.TryGetValue(column, out var c) ? c : null;
        var found = tables.Values.Select(cols => cols.TryGetValue(column, out var c) ? c : null).Where(c => c != null).ToList();
        return found.Count > 0 && found.All(c => c.Declared.Equals(found[0].Declared, StringComparison.OrdinalIgnoreCase)) ? found[0] : null;
    }

    /// <summary>Each result column's SQL type: the declared type of the table column it comes from,
    /// else the type that the select list's expression has in SQL Server, else one fitting its values.</summary>
    List<Column> Describe(SqliteDataReader reader, List<Tok> t, List<object[]> rows)
    {
        // The table column behind each result column, asked of SQLite once per statement text and schema.
        Tables();
        string key = schemaVersion + ":" + reader.FieldCount + ":" + string.Join(" ", t.Select(x => x.Text));
        if (!origins.TryGetValue(key, out var origin))
        {
            System.Data.DataTable info = null;
            try { info = reader.GetSchemaTable(); } catch (Exception) { }
            origin = Enumerable.Range(0, reader.FieldCount).Select(i => (info?.Rows[i]["BaseTableName"] as string, info?.Rows[i]["BaseColumnName"] as string)).ToArray();
            if (origins.Count > 2000) origins.Clear();
            origins[key] = origin;
        }
        var items = SelectList(t, reader.FieldCount);
        var columns = new List<Column>();
        for (int i = 0; i < reader.FieldCount; i++)
        {
            var (baseTable, baseColumn) = origin[i];
            var source = string.IsNullOrEmpty(baseTable) || string.IsNullOrEmpty(baseColumn) ? null : Lookup(baseTable, baseColumn);
            var c = Column.FromDeclared(source?.Declared) ?? (items != null ? Expression(t, items[i]) : null) ?? Infer(rows, i);
            c.Name = reader.GetName(i);
            if (source != null)
            {
                c.BaseTable = baseTable; c.BaseColumn = source.Name; c.Key = source.Key; c.Identity = source.Identity;
            }
            columns.Add(c);
        }
        return columns;
    }

    /// <summary>The token ranges of the outer SELECT's list, when it has one item a column.</summary>
    static List<(int, int)> SelectList(List<Tok> t, int count)
    {
        int select = IndexAtDepth0(t, 0, t.Count, "SELECT");
        if (select < 0) return null;
        int from = IndexAtDepth0(t, select, t.Count, "FROM");
        int start = select + 1;
        if (start < t.Count && t[start].Upper is "DISTINCT" or "ALL") start++;
        if (start < t.Count && t[start].Upper == "TOP") start += t[start + 1].Is("(") ? Close(t, start + 1) - start + 1 : 2;
        var items = Items(t, start, from < 0 ? t.Count : from);
        return items.Count == count && !items.Any(r => t.Skip(r.Item1).Take(r.Item2 - r.Item1).Any(x => x.Is("*") && !t[r.Item1].Upper.StartsWith("COUNT"))) ? items : null;
    }

    Column Expression(List<Tok> t, (int from, int to) item)
    {
        var k = t[item.from];
        string fn = item.from + 1 < item.to && t[item.from + 1].Is("(") ? k.Upper : null;
        if (fn is "COUNT") return new Column { Kind = Kind.Int };
        if (fn is "COUNT_BIG") return new Column { Kind = Kind.BigInt };
        if (fn is "SCOPE_IDENTITY" || k.Upper == "@@IDENTITY") return new Column { Kind = Kind.Decimal, Precision = 38 };
        if (fn is "CAST") { int at = IndexAtDepth0(t, item.from + 2, item.to, "AS"); return at < 0 ? null : Column.FromDeclared(t[at + 1].Name + TypeArgs(t, at + 2)); }
        if (fn is "CONVERT") return Column.FromDeclared(t[item.from + 2].Name + TypeArgs(t, item.from + 3));
        if (fn is "GETDATE" or "DATEADD") return new Column { Kind = Kind.DateTime };
        if (fn is "YEAR" or "MONTH" or "DAY" or "LEN" or "DATEDIFF") return new Column { Kind = Kind.Int };
        int at0 = fn != null ? item.from + 2 : item.from;
        if (fn != null && !(fn is "MAX" or "MIN" or "SUM" or "AVG" or "ISNULL" or "COALESCE" or "ABS" or "ROUND")) return null;
        if (at0 >= item.to || !t[at0].IsName) return null;
        bool qualified = at0 + 2 < item.to && t[at0 + 1].Is(".");
        var source = qualified ? Lookup(t[at0].Name, t[at0 + 2].Name) : Lookup(null, t[at0].Name);
        var c = Column.FromDeclared(source?.Declared);
        // Sums and averages of whole numbers take their size from the values.
        return c != null && fn is "SUM" or "AVG" && c.Kind is Kind.Int or Kind.BigInt or Kind.SmallInt or Kind.TinyInt or Kind.Bit ? null : c;
    }

    static string TypeArgs(List<Tok> t, int at) =>
        at < t.Count && t[at].Is("(") ? "(" + string.Join("", t.Skip(at + 1).Take(Close(t, at) - at - 1).Select(x => x.Text)) + ")" : "";

    static Column Infer(List<object[]> rows, int i)
    {
        var values = rows.Select(r => r[i]).Where(v => v != null && v is not DBNull).ToList();
        if (values.Count == 0) return new Column { Kind = Kind.Int };
        if (values.All(v => v is long))
            return new Column { Kind = values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? Kind.Int : Kind.BigInt };
        if (values.All(v => v is long or double)) return new Column { Kind = Kind.Float };
        if (values.Any(v => v is byte[])) return new Column { Kind = Kind.VarBinary };
        if (values.All(v => v is string s && s.Length >= 10 && s[4] == '-' && TdsWriter.TryDate(s, out _))) return new Column { Kind = Kind.DateTime };
        return new Column { Kind = Kind.NVarChar };
    }
}
