// Stand-in for SQL Server (Express with an attached database file). It answers the TDS protocol
// that System.Data.SqlClient speaks on 127.0.0.1 and runs the statements on SQLite, one SQLite
// file per attached database file. Start: dotnet SqlServer.dll <port> [defaultDbFile] [schema.sql]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Program
{
    public static string DefaultDatabase;
    public static string SchemaFile;
    /// <summary>Passwords set by ALTER LOGIN, asked at each later login; any other login and password is let in.</summary>
    public static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> Passwords = new(StringComparer.OrdinalIgnoreCase);
    static int nextSpid = 51;

    static void Main(string[] args)
    {
        int port = 0;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: SqlServer <port> [defaultDbFile] [schema.sql]");
            Environment.Exit(2);
        }
        DefaultDatabase = args.Length > 1 && args[1] != "" ? Path.GetFullPath(args[1]) : null;
        SchemaFile = args.Length > 2 ? args[2] : FindSchema();
        // The server listens on the loopback address only, so other machines cannot connect,
        // whereas SQL Server can be reached over the network.
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            int spid = Interlocked.Increment(ref nextSpid);
            new Thread(() => new Session(client, spid).Run()) { IsBackground = true }.Start();
        }
    }

    // 001_Ekonomi/Database/Ekonomi.sql, looked for upwards from the program's folder.
    static string FindSchema()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "001_Ekonomi", "Database", "Ekonomi.sql");
            if (File.Exists(path)) return path;
        }
        return null;
    }
}

/// <summary>One client connection: reads TDS messages and answers them.</summary>
class Session
{
    const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly int spid;
    int packetSize = 4096;
    Engine engine;
    string login = "";
    readonly Dictionary<int, string> prepared = new Dictionary<int, string>();

    public Session(TcpClient client, int spid)
    {
        this.client = client;
        this.spid = spid;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, payload) = ReadMessage();
                if (payload == null) break;
                if ((status & 0x08) != 0 && engine != null) engine.ResetConnection();
                var w = new TdsWriter();
                try
                {
                    switch (type)
                    {
                        case PreLogin: WritePreLogin(w); break;
                        case Login7: DoLogin(payload, w); break;
                        case SqlBatch:
                            engine.RunBatch(Encoding.Unicode.GetString(payload, SkipHeaders(payload), payload.Length - SkipHeaders(payload)), null, w, false);
                            break;
                        case Rpc: DoRpc(payload, w); break;
                        case TransactionManager: engine.TransactionRequest(payload, SkipHeaders(payload), w); break;
                        case Attention: w.Done(TdsWriter.DONE, 0x20, 0, 0); break;
                        // Message types other than the six handled, such as bulk load, are
                        // answered with an error in this stub, whereas SQL Server accepts them.
                        default: throw new NotSupportedException("TDS message type " + type + " is not supported.");
                    }
                }
                catch (Exception e) when (e is not IOException && e is not SocketException)
                {
                    // A request that can't be read or run is answered with an error; the connection stays.
                    Console.Error.WriteLine("session " + spid + ": " + e);
                    w = new TdsWriter();
                    // Every failed request is reported as error 50000 with the exception's text,
                    // whereas SQL Server gives each error its own number and state.
                    w.Error(50000, 1, 16, e.Message, 0);
                    w.Done(TdsWriter.DONE, 0x02, 0, 0);
                }
                WriteMessage(w.ToArray());
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session " + spid + ": " + e); }
        finally
        {
            engine?.Dispose();
            client.Close();
        }
    }

    (byte, byte, byte[]) ReadMessage()
    {
        var data = new MemoryStream();
        byte type = 0, status;
        var header = new byte[8];
        do
        {
            if (!ReadFully(header, 8)) return (0, 0, null);
            type = header[0];
            status = header[1];
            int length = (header[2] << 8) | header[3];
            var body = new byte[length - 8];
            if (!ReadFully(body, body.Length)) return (0, 0, null);
            data.Write(body);
        } while ((status & 0x01) == 0);
        return (type, status, data.ToArray());
    }

    bool ReadFully(byte[] buffer, int count)
    {
        for (int read = 0; read < count;)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    void WriteMessage(byte[] data)
    {
        int chunk = packetSize - 8, offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(chunk, data.Length - offset);
            bool last = offset + n >= data.Length;
            var packet = new byte[n + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((n + 8) >> 8);
            packet[3] = (byte)(n + 8);
            packet[4] = (byte)(spid >> 8);
            packet[5] = (byte)spid;
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, n);
            stream.Write(packet);
            offset += n;
        } while (offset < data.Length);
    }

    // ALL_HEADERS (transaction descriptor, notifications) come first in batches, RPCs and transaction requests.
    static int SkipHeaders(byte[] p) => p.Length >= 4 ? BitConverter.ToInt32(p, 0) : 0;

    static void WritePreLogin(TdsWriter w)
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, MARS: 4 options of 5 bytes, then the terminator.
        byte[] version = { 13, 0, 0x13, 0x88, 0, 0 };
        int offset = 4 * 5 + 1;
        void Option(byte token, int length) { w.Byte(token); w.Byte((byte)(offset >> 8)); w.Byte((byte)offset); w.Byte(0); w.Byte((byte)length); offset += length; }
        Option(0, 6); Option(1, 1); Option(2, 1); Option(4, 1);
        w.Byte(0xFF);
        w.Bytes(version);
        w.Byte(2);
        w.Byte(0);
        w.Byte(0);
    }

    void DoLogin(byte[] p, TdsWriter w)
    {
        uint tdsVersion = BitConverter.ToUInt32(p, 4);
        int requestedSize = BitConverter.ToInt32(p, 8);
        string Field(int at) => Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
        login = Field(40);
        // The password comes with each byte XORed with 0xA5 after its two halves were swapped.
        var sent = p.Skip(BitConverter.ToUInt16(p, 44)).Take(BitConverter.ToUInt16(p, 46) * 2).Select(b => (byte)((b ^ 0xA5) << 4 | (b ^ 0xA5) >> 4)).ToArray();
        // A login with no password set by ALTER LOGIN gets in whatever password it sends, whereas
        // SQL Server checks the password of every SQL login.
        if (Program.Passwords.TryGetValue(login, out var password) && password != Encoding.Unicode.GetString(sent))
        {
            w.Error(18456, 1, 14, "Login failed for user '" + login + "'.", 0);
            w.Done(TdsWriter.DONE, 0x02, 0, 0);
            return;
        }
        string attach = Field(82);
        string file = attach != "" ? attach : Program.DefaultDatabase;
        if (file == null)
        {
            w.Error(4060, 1, 11, "Cannot open database requested by the login: no AttachDbFilename and no default database file. The login failed.", 0);
            w.Done(TdsWriter.DONE, 0x02, 0, 0);
            return;
        }
        try
        {
            engine = new Engine(file, login, Program.SchemaFile) { Password = Encoding.Unicode.GetString(sent) };
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("open " + file + ": " + e.Message);
            w.Error(5120, 101, 16, "Unable to open the physical file \"" + file + "\": " + e.Message, 0);
            w.Done(TdsWriter.DONE, 0x02, 0, 0);
            return;
        }
        if (requestedSize >= 512 && requestedSize <= 32767) packetSize = requestedSize;
        w.EnvChange(1, engine.DatabaseName, "master");
        w.EnvChangeBytes(7, TdsWriter.Collation, Array.Empty<byte>());
        w.EnvChange(2, "us_english", "");
        // LOGINACK: interface SQL, the client's TDS version (sent high byte first), program name and version.
        var ack = new TdsWriter();
        ack.Byte(1);
        ack.Byte((byte)(tdsVersion >> 24)); ack.Byte((byte)(tdsVersion >> 16)); ack.Byte((byte)(tdsVersion >> 8)); ack.Byte((byte)tdsVersion);
        ack.BVarChar("Microsoft SQL Server");
        ack.Bytes(new byte[] { 13, 0, 0x13, 0x88 });
        w.Byte(0xAD);
        w.UShort((ushort)ack.Length);
        w.Bytes(ack.ToArray());
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(TdsWriter.DONE, 0, 0, 0);
    }

    // RPC requests: sp_executesql (procedure id 10 or by name) with the statement, the parameter
    // declarations and the parameters; several requests may follow one another.
    void DoRpc(byte[] p, TdsWriter w)
    {
        var r = new TdsReader(p, SkipHeaders(p));
        while (!r.End)
        {
            ushort nameLength = r.UShort();
            string name = nameLength == 0xFFFF ? "#" + r.UShort() : r.Chars(nameLength);
            r.UShort(); // option flags
            var parameters = new List<Param>();
            while (!r.End && r.Peek() != 0xFF && r.Peek() != 0x80)
                parameters.Add(r.Parameter());
            bool executeSql = name == "#10" || name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase);
            if (executeSql && parameters.Count > 0)
            {
                string text = Convert.ToString(parameters[0].Value);
                engine.RunBatch(text, parameters.Skip(2).ToList(), w, true);
            }
            else if (name == "#13" && parameters.Count >= 3)
            {
                // sp_prepexec (SqlCommand.Prepare): the statement gets a handle, returned as an output value.
                int handle = prepared.Count + 1;
                prepared[handle] = Convert.ToString(parameters[2].Value);
                engine.RunBatch(prepared[handle], parameters.Skip(3).ToList(), w, true, () => w.ReturnValue(parameters[0].Name, handle));
            }
            else if (name == "#12" && parameters.Count >= 1 && prepared.TryGetValue(Convert.ToInt32(parameters[0].Value), out string statement))
                engine.RunBatch(statement, parameters.Skip(1).ToList(), w, true); // sp_execute
            else if (name == "#15")
                engine.RunBatch("", null, w, true); // sp_unprepare
            else if (name.StartsWith("#"))
            {
                // Any other procedure id, such as sp_prepare, fails with error 2812 in this stub,
                // whereas SQL Server runs these system procedures.
                w.Error(2812, 62, 16, "Could not find stored procedure with id " + name.Substring(1) + ".", 1);
                w.Done(TdsWriter.DONEPROC, 0x02, 0, 0);
            }
            else
            {
                // A stored procedure called by name runs as EXEC name @p1, @p2, ...
                string call = "EXEC " + name + " " + string.Join(", ", parameters.Select(x => x.Name));
                engine.RunBatch(call, parameters, w, true);
            }
            if (!r.End) { r.Byte(); w.MarkMore(); }
        }
    }
}
