// Stand-in for SQL Server: reading TDS request data and writing TDS response tokens and values.
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>A parameter of an RPC request, decoded to a .NET value.</summary>
class Param
{
    public string Name;
    public object Value;
    public byte TdsType;
}

/// <summary>Reads the little-endian fields of a request.</summary>
class TdsReader
{
    readonly byte[] p;
    int pos;
    public TdsReader(byte[] p, int pos) { this.p = p; this.pos = pos; }
    public bool End => pos >= p.Length;
    public byte Peek() => p[pos];
    public byte Byte() => p[pos++];
    public ushort UShort() { pos += 2; return BitConverter.ToUInt16(p, pos - 2); }
    public int Int() { pos += 4; return BitConverter.ToInt32(p, pos - 4); }
    public long Long() { pos += 8; return BitConverter.ToInt64(p, pos - 8); }
    public byte[] Take(int n) { var b = new byte[n]; Array.Copy(p, pos, b, 0, n); pos += n; return b; }
    public string Chars(int n) => Encoding.Unicode.GetString(Take(n * 2));

    // Partially length-prefixed data: total length, then chunks, ending with a chunk of length 0.
    byte[] Plp()
    {
        long total = Long();
        if (total == -1) return null;
        var data = new MemoryStream();
        for (int n = Int(); n > 0; n = Int()) data.Write(Take(n));
        return data.ToArray();
    }

    public Param Parameter()
    {
        var prm = new Param { Name = Chars(Byte()) };
        Byte(); // status flags
        byte t = prm.TdsType = Byte();
        switch (t)
        {
            case 0x1F: return prm;                                   // NULL
            case 0x30: prm.Value = (long)Byte(); return prm;          // tinyint
            case 0x32: prm.Value = Byte() != 0; return prm;           // bit
            case 0x34: prm.Value = (long)BitConverter.ToInt16(Take(2)); return prm;
            case 0x38: prm.Value = (long)Int(); return prm;
            case 0x7F: prm.Value = Long(); return prm;
            case 0x3B: prm.Value = (double)BitConverter.ToSingle(Take(4)); return prm;
            case 0x3E: prm.Value = BitConverter.ToDouble(Take(8)); return prm;
            case 0x3D: prm.Value = DateTimeValue(Take(8)); return prm;
            case 0x3C: prm.Value = MoneyValue(Take(8)); return prm;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
            {
                Byte(); // maximum length
                int n = Byte();
                if (n == 0) return prm;
                byte[] b = Take(n);
                prm.Value = t switch
                {
                    0x26 => n == 1 ? b[0] : n == 2 ? BitConverter.ToInt16(b) : n == 4 ? BitConverter.ToInt32(b) : (object)BitConverter.ToInt64(b),
                    0x68 => b[0] != 0,
                    0x6D => n == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b),
                    0x6E => MoneyValue(b),
                    0x6F => DateTimeValue(b),
                    _ => new Guid(b).ToString(),
                };
                if (prm.Value is byte or short or int) prm.Value = Convert.ToInt64(prm.Value);
                return prm;
            }
            case 0x6A: case 0x6C:
            {
                Byte(); Byte();
                int scale = Byte(), n = Byte();
                if (n == 0) return prm;
                bool positive = Byte() == 1;
                var magnitude = new BigInteger(Take(n - 1), isUnsigned: true);
                decimal d = (decimal)magnitude / (decimal)BigInteger.Pow(10, scale);
                prm.Value = positive ? d : -d;
                return prm;
            }
            case 0x28: { int n = Byte(); if (n > 0) prm.Value = DateValue(Take(3)); return prm; }
            case 0x29: case 0x2A: case 0x2B:
            {
                int scale = Byte(), n = Byte();
                if (n == 0) return prm;
                byte[] b = Take(n);
                int timeLength = t == 0x29 ? n : n - (t == 0x2B ? 5 : 3);
                var tb = new byte[8];
                Array.Copy(b, tb, timeLength);
                long ticks = BitConverter.ToInt64(tb) * (long)Math.Pow(10, 7 - scale);
                prm.Value = t == 0x29 ? TimeSpan.FromTicks(ticks).ToString() : DateValue(b.AsSpan(timeLength, 3).ToArray()).AddTicks(ticks);
                return prm;
            }
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
            {
                ushort max = UShort();
                bool text = t != 0xA5 && t != 0xAD;
                if (text) Take(5); // collation
                byte[] b;
                if (max == 0xFFFF) b = Plp();
                else { ushort n = UShort(); b = n == 0xFFFF ? null : Take(n); }
                prm.Value = b == null ? null : !text ? b : t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
                return prm;
            }
            case 0x22: case 0x23: case 0x63:
            {
                Int();
                if (t != 0x22) Take(5);
                int n = Int();
                byte[] b = n == -1 ? null : Take(n);
                prm.Value = b == null ? null : t == 0x22 ? b : t == 0x63 ? Encoding.Unicode.GetString(b) : Encoding.Latin1.GetString(b);
                return prm;
            }
            // Parameter types missing from this switch, such as xml, sql_variant or table-valued
            // parameters, throw NotSupportedException here, while SQL Server accepts them in an
            // RPC request.
            default: throw new NotSupportedException("TDS parameter type 0x" + t.ToString("X2"));
        }
    }

    static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
    static DateTime DateTimeValue(byte[] b) => b.Length == 4
        ? Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))
        : Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) * 10 / 3.0));
    static DateTime DateValue(byte[] b) => DateTime.MinValue.AddDays(b[0] | b[1] << 8 | b[2] << 16);
    static decimal MoneyValue(byte[] b) => b.Length == 4
        ? BitConverter.ToInt32(b) / 10000m
        : ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
}

/// <summary>The SQL type of a result column, as the client reads it.</summary>
enum Kind { Bit, TinyInt, SmallInt, Int, BigInt, Real, Float, Decimal, Money, DateTime, NVarChar, VarBinary }

class Column
{
    public string Name;
    public Kind Kind;
    public int Length = -1;        // characters or bytes; -1 for (max)
    public byte Precision = 18, Scale;
    public bool Identity, Key;
    public string BaseTable, BaseColumn;

    /// <summary>The column type for a declared SQL type such as "nvarchar(50)" or "decimal(18, 2)".</summary>
    public static Column FromDeclared(string declared)
    {
        if (string.IsNullOrWhiteSpace(declared)) return null;
        string d = declared.ToLowerInvariant().Replace("[", "").Replace("]", "").Trim();
        int paren = d.IndexOf('(');
        string name = (paren < 0 ? d : d.Substring(0, paren)).Trim().Split(' ')[0];
        string[] args = paren < 0 ? Array.Empty<string>() : d.Substring(paren + 1).TrimEnd(')', ' ').Split(',');
        int Arg(int i, int fallback) => i < args.Length && int.TryParse(args[i].Trim(), out int v) ? v : fallback;
        var c = new Column();
        switch (name)
        {
            case "bit": c.Kind = Kind.Bit; break;
            case "tinyint": c.Kind = Kind.TinyInt; break;
            case "smallint": c.Kind = Kind.SmallInt; break;
            case "int": case "integer": c.Kind = Kind.Int; break;
            case "bigint": c.Kind = Kind.BigInt; break;
            case "real": c.Kind = Kind.Real; break;
            // float(n) is always read as float here, whereas SQL Server stores float(1) to
            // float(24) as real.
            case "float": case "double": c.Kind = Kind.Float; break;
            case "decimal": case "numeric": c.Kind = Kind.Decimal; c.Precision = (byte)Arg(0, 18); c.Scale = (byte)Arg(1, 0); break;
            case "money": case "smallmoney": c.Kind = Kind.Money; break;
            // date, smalldatetime and datetime2 all become datetime here, so values are sent with
            // a time part rounded to 1/300 second. SQL Server instead sends each in its own type
            // with its own precision.
            case "datetime": case "smalldatetime": case "datetime2": case "date": c.Kind = Kind.DateTime; break;
            case "nvarchar": case "varchar": case "nchar": case "char": case "sysname": case "time": case "uniqueidentifier":
                // time, uniqueidentifier, char and varchar columns are all described to the client
                // as nvarchar here, with uniqueidentifier as 36 characters. SQL Server sends each
                // in its own type, so a client reads strings where it would read a TimeSpan or
                // Guid.
                c.Kind = Kind.NVarChar; c.Length = name == "uniqueidentifier" ? 36 : Arg(0, paren < 0 ? 30 : -1); break;
            case "text": case "ntext": case "xml": c.Kind = Kind.NVarChar; break;
            case "varbinary": case "binary": c.Kind = Kind.VarBinary; c.Length = Arg(0, paren < 0 ? 30 : -1); break;
            // blob is accepted here although SQL Server has no type of that name.
            case "image": case "blob": c.Kind = Kind.VarBinary; break;
            default: return null;
        }
        // Lengths past 4000 characters or 8000 bytes silently become (max) here, while SQL Server
        // rejects such a declaration with an error.
        if (c.Length > 4000 && c.Kind == Kind.NVarChar || c.Length > 8000) c.Length = -1;
        return c;
    }
}

/// <summary>Builds a response: tokens and values, little-endian.</summary>
class TdsWriter
{
    public const byte DONE = 0xFD, DONEPROC = 0xFE, DONEINPROC = 0xFF;
    // Latin1_General, case-insensitive (LCID 1033, sort id 52).
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    readonly MemoryStream m = new MemoryStream();
    int lastDone = -1;

    public int Length => (int)m.Length;
    public byte[] ToArray() => m.ToArray();
    public void Byte(byte b) => m.WriteByte(b);
    public void Bytes(byte[] b) => m.Write(b);
    public void UShort(ushort v) => m.Write(BitConverter.GetBytes(v));
    public void Int(int v) => m.Write(BitConverter.GetBytes(v));
    public void Long(long v) => m.Write(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { UShort((ushort)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    public void Done(byte token, ushort status, ushort command, long rows)
    {
        Byte(token);
        lastDone = Length;
        UShort(status); UShort(command); Long(rows);
    }

    /// <summary>Sets or clears DONE_MORE on the last DONE token written.</summary>
    public void MarkMore(bool more = true)
    {
        if (lastDone < 0) return;
        var buffer = m.GetBuffer();
        buffer[lastDone] = (byte)(more ? buffer[lastDone] | 1 : buffer[lastDone] & ~1);
    }

    public void Error(int number, byte state, byte severity, string message, int line, bool info = false)
    {
        var t = new TdsWriter();
        t.Int(number); t.Byte(state); t.Byte(severity);
        t.UsVarChar(message.Length > 4000 ? message.Substring(0, 4000) : message);
        // The server name is fixed and the procedure name left empty here, unlike SQL Server,
        // which reports its own server name and, inside a procedure, that procedure's name.
        t.BVarChar("SQLSTANDIN"); t.BVarChar(""); t.Int(line);
        Byte(info ? (byte)0xAB : (byte)0xAA);
        UShort((ushort)t.Length);
        Bytes(t.ToArray());
    }

    /// <summary>RETURNVALUE of an int output parameter.</summary>
    public void ReturnValue(string name, int value)
    {
        Byte(0xAC); UShort(0); BVarChar(name); Byte(0x01); Int(0); UShort(0x09);
        Byte(0x26); Byte(4); Byte(4); Int(value);
    }

    public void EnvChange(byte type, string newValue, string oldValue)
    {
        var t = new TdsWriter();
        t.Byte(type); t.BVarChar(newValue); t.BVarChar(oldValue);
        Byte(0xE3); UShort((ushort)t.Length); Bytes(t.ToArray());
    }

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
    {
        Byte(0xE3); UShort((ushort)(3 + newValue.Length + oldValue.Length)); Byte(type);
        Byte((byte)newValue.Length); Bytes(newValue); Byte((byte)oldValue.Length); Bytes(oldValue);
    }

    public void ColMetadata(IList<Column> columns)
    {
        Byte(0x81);
        UShort((ushort)columns.Count);
        foreach (var c in columns)
        {
            Int(0);
            // Every column is reported as nullable here, while SQL Server clears that flag for NOT
            // NULL columns.
            UShort((ushort)(c.Identity ? 0x11 : 0x09)); // nullable; identity, or updatable
            switch (c.Kind)
            {
                case Kind.Bit: Byte(0x68); Byte(1); break;
                case Kind.TinyInt: Byte(0x26); Byte(1); break;
                case Kind.SmallInt: Byte(0x26); Byte(2); break;
                case Kind.Int: Byte(0x26); Byte(4); break;
                case Kind.BigInt: Byte(0x26); Byte(8); break;
                case Kind.Real: Byte(0x6D); Byte(4); break;
                case Kind.Float: Byte(0x6D); Byte(8); break;
                case Kind.Decimal: Byte(0x6A); Byte(17); Byte(c.Precision); Byte(c.Scale); break;
                case Kind.Money: Byte(0x6E); Byte(8); break;
                case Kind.DateTime: Byte(0x6F); Byte(8); break;
                case Kind.NVarChar: Byte(0xE7); UShort(c.Length < 0 ? (ushort)0xFFFF : (ushort)(c.Length * 2)); Bytes(Collation); break;
                case Kind.VarBinary: Byte(0xA5); UShort(c.Length < 0 ? (ushort)0xFFFF : (ushort)c.Length); break;
            }
            BVarChar(c.Name ?? "");
        }
    }

    /// <summary>TABNAME and COLINFO, sent in browse mode so that a command builder knows tables and keys.</summary>
    public void BrowseInfo(IList<Column> columns)
    {
        var tables = columns.Where(c => c.BaseTable != null).Select(c => c.BaseTable).Distinct().ToList();
        var t = new TdsWriter();
        foreach (var name in tables) { t.Byte(1); t.UsVarChar(name); }
        Byte(0xA4); UShort((ushort)t.Length); Bytes(t.ToArray());
        t = new TdsWriter();
        for (int i = 0; i < columns.Count; i++)
        {
            var c = columns[i];
            int table = c.BaseTable == null ? 0 : tables.IndexOf(c.BaseTable) + 1;
            bool renamed = table > 0 && c.BaseColumn != null && c.BaseColumn != c.Name;
            t.Byte((byte)(i + 1)); t.Byte((byte)table);
            t.Byte((byte)((table == 0 ? 0x04 : 0) | (c.Key ? 0x08 : 0) | (renamed ? 0x20 : 0)));
            if (renamed) t.BVarChar(c.BaseColumn);
        }
        Byte(0xA5); UShort((ushort)t.Length); Bytes(t.ToArray());
    }

    public void Row(IList<Column> columns, object[] values)
    {
        Byte(0xD1);
        for (int i = 0; i < columns.Count; i++) Value(columns[i], values[i]);
    }

    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    void Value(Column c, object v)
    {
        if (v is DBNull) v = null;
        try
        {
            switch (c.Kind)
            {
                case Kind.Bit: if (v == null) Byte(0); else { Byte(1); Byte(ToBool(v) ? (byte)1 : (byte)0); } return;
                case Kind.TinyInt: if (v == null) Byte(0); else { Byte(1); Byte((byte)ToLong(v)); } return;
                case Kind.SmallInt: if (v == null) Byte(0); else { Byte(2); UShort((ushort)(short)ToLong(v)); } return;
                case Kind.Int: if (v == null) Byte(0); else { Byte(4); Int(checked((int)ToLong(v))); } return;
                case Kind.BigInt: if (v == null) Byte(0); else { Byte(8); Long(ToLong(v)); } return;
                case Kind.Real: if (v == null) Byte(0); else { Byte(4); Bytes(BitConverter.GetBytes((float)ToDouble(v))); } return;
                case Kind.Float: if (v == null) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes(ToDouble(v))); } return;
                case Kind.Money:
                    if (v == null) { Byte(0); return; }
                    long units = (long)Math.Round(ToDecimal(v) * 10000m);
                    Byte(8); Int((int)(units >> 32)); Int((int)units);
                    return;
                case Kind.Decimal:
                {
                    if (v == null) { Byte(0); return; }
                    decimal d = Math.Round(ToDecimal(v), c.Scale);
                    var magnitude = new BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, c.Scale));
                    var bytes = new byte[16];
                    magnitude.TryWriteBytes(bytes, out _, isUnsigned: true);
                    Byte(17); Byte(d < 0 ? (byte)0 : (byte)1); Bytes(bytes);
                    return;
                }
                case Kind.DateTime:
                {
                    if (v == null) { Byte(0); return; }
                    DateTime t = ToDateTime(v);
                    Byte(8);
                    Int((t.Date - new DateTime(1900, 1, 1)).Days);
                    Int((int)Math.Round(t.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                    return;
                }
                case Kind.NVarChar:
                {
                    byte[] b = v == null ? null : Encoding.Unicode.GetBytes(ToText(v));
                    if (c.Length < 0) Plp(b);
                    else if (b == null) UShort(0xFFFF);
                    else { UShort((ushort)b.Length); Bytes(b); }
                    return;
                }
                case Kind.VarBinary:
                {
                    byte[] b = v == null ? null : v as byte[] ?? Encoding.UTF8.GetBytes(ToText(v));
                    if (c.Length < 0) Plp(b);
                    else if (b == null) UShort(0xFFFF);
                    else { UShort((ushort)b.Length); Bytes(b); }
                    return;
                }
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            throw new InvalidCastException("Conversion failed when converting the value '" + v + "' of column '" + c.Name + "' to " + c.Kind + ".");
        }
    }

    void Plp(byte[] b)
    {
        if (b == null) { Long(-1); return; }
        Long(b.Length);
        if (b.Length > 0) { Int(b.Length); Bytes(b); }
        Int(0);
    }

    public static bool ToBool(object v) => v switch
    {
        long l => l != 0,
        double d => d != 0,
        string s => s.Trim() is "1" || s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase),
        _ => Convert.ToBoolean(v),
    };
    static long ToLong(object v) => v is string s ? (long)decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : v is double d ? (long)Math.Truncate(d) : Convert.ToInt64(v);
    static double ToDouble(object v) => v is string s ? double.Parse(s.Trim(), NumberStyles.Float, Inv) : Convert.ToDouble(v);
    static decimal ToDecimal(object v) => v is string s ? decimal.Parse(s.Trim(), NumberStyles.Float, Inv) : Convert.ToDecimal(v);
    static string ToText(object v) => v switch
    {
        byte[] b => Encoding.UTF8.GetString(b),
        double d => d.ToString("R", Inv),
        _ => Convert.ToString(v, Inv),
    };

    /// <summary>A datetime as stored: SQL Server's datetime counts 1/300 seconds, so .902 is kept as .903.</summary>
    public static string SqlDateTime(DateTime d)
    {
        long units = (long)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
        return d.Date.AddMilliseconds(Math.Round(units * 10 / 3.0)).ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);
    }

    static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyyMMdd", "yyyyMMdd HH:mm:ss.FFF", "yyyy-MM-dd HH:mm" };
    public static bool TryDate(string s, out DateTime t) =>
        DateTime.TryParseExact(s.Trim(), DateFormats, Inv, DateTimeStyles.None, out t) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out t);
    static DateTime ToDateTime(object v)
    {
        if (v is string s) return TryDate(s, out var t) ? t : DateTime.Parse(s, Inv);
        if (v is long or double) return new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v));
        return Convert.ToDateTime(v, Inv);
    }
}
