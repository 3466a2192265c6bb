// SqlServerStandIn — a stand-in for Microsoft SQL Server.
//
// SQL Server cannot be had on this machine, so this small program takes its place for the
// application and its tests. It speaks only the subset of the TDS protocol (7.4) that the
// managed System.Data.SqlClient of Mono uses: PRELOGIN (no encryption), LOGIN7, SQL batches,
// RPC sp_executesql with typed parameters, transaction-manager requests and attention. Every
// statement it receives is turned from T-SQL into SQLite SQL (see Sql.cs) and run on SQLite
// (Debian's libsqlite3 through Mono.Data.Sqlite), which does all the real work; the results
// are sent back as TDS tokens. It is no database engine of its own and gives no canned answers.
//
// Start:   mono SqlServerStandIn.exe --port N --db FILE [--init script.sql ...]
//          (the init scripts run only when FILE does not exist yet)
// In-process: var s = SqlServerStandIn.Server.Start(port, dbFile, scripts...); ... s.Stop();
// Client:  Data Source=127.0.0.1,N;Initial Catalog=EVBEVO;User ID=sa;Password=sa
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>The listening server: accepts TDS clients on 127.0.0.1 and serves each on its own thread.</summary>
    public sealed class Server : IDisposable
    {
        readonly TcpListener listener;
        readonly Thread acceptThread;
        readonly List<Session> sessions = new List<Session>();
        volatile bool stopping;
        int nextSpid = 51;
        internal readonly Database Db;

        /// <summary>The TCP port the server listens on (useful when started with port 0).</summary>
        public int Port { get; private set; }

        Server(int port, string dbFile, string[] initScripts)
        {
            Db = new Database(dbFile, initScripts);
            // Listens only on the loopback address, so only local clients can connect, whereas SQL
            // Server accepts connections on the network addresses it is configured for.
            listener = new TcpListener(IPAddress.Loopback, port);
            try { listener.Start(); }
            catch { Db.Close(); throw; }
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "tds-accept" };
            acceptThread.Start();
        }

        /// <summary>Opens (or creates, running the init scripts) the SQLite file and starts listening.</summary>
        public static Server Start(int port, string dbFile, params string[] initScripts)
        {
            return new Server(port, dbFile, initScripts ?? new string[0]);
        }

        /// <summary>Stops listening, drops every client connection and closes the database.</summary>
        public void Stop()
        {
            if (stopping) return;
            stopping = true;
            listener.Stop();
            List<Session> all;
            lock (sessions) all = new List<Session>(sessions);
            foreach (var s in all) s.Close();
            acceptThread.Join(2000);
            foreach (var s in all) s.Thread.Join(2000);
            Db.Close();
        }

        public void Dispose() { Stop(); }

        void AcceptLoop()
        {
            while (!stopping)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { if (stopping) return; continue; }
                client.NoDelay = true;
                var s = new Session(this, client, Interlocked.Increment(ref nextSpid));
                lock (sessions) sessions.Add(s);
                s.Thread.Start();
            }
        }

        internal void Forget(Session s) { lock (sessions) sessions.Remove(s); }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            int port = 1433; string db = null; var init = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i];
                if (a == "--port" && i + 1 < args.Length) port = int.Parse(args[++i], CultureInfo.InvariantCulture);
                else if (a == "--db" && i + 1 < args.Length) db = args[++i];
                else if (a == "--init") { while (i + 1 < args.Length && !args[i + 1].StartsWith("--")) init.Add(args[++i]); }
                else { db = null; break; }
            }
            if (db == null)
            {
                Console.Error.WriteLine("usage: mono SqlServerStandIn.exe --port N --db FILE [--init script.sql ...]");
                return 2;
            }
            try
            {
                var server = Server.Start(port, db, init.ToArray());
                Console.WriteLine("SqlServerStandIn listening on 127.0.0.1:" + server.Port + ", database " + Path.GetFullPath(db));
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("SqlServerStandIn: " + e.Message);
                return 1;
            }
        }
    }

    /// <summary>An error that goes back to the client as a TDS ERROR token.</summary>
    sealed class SqlError : Exception
    {
        public readonly int Number;
        public SqlError(string message, int number = 50000) : base(message) { Number = number; }
    }

    /// <summary>One client connection: reads TDS messages, answers them.</summary>
    sealed class Session
    {
        // Packet types and token bytes used below (MS-TDS).
        const byte PktBatch = 1, PktReply = 4, PktRpc = 3, PktAttention = 6, PktLogin7 = 0x10, PktTm = 14, PktPrelogin = 0x12;
        const ushort DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
        const byte TokDone = 0xFD, TokDoneProc = 0xFE, TokDoneInProc = 0xFF;
        /// <summary>
        /// Every text column and the login's collation change use this one collation, while SQL
        /// Server takes each column's collation from the column and database.
        /// </summary>
        internal static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS: LCID 0x0804, CI/KI/WI, sort id 0
        internal static readonly Encoding Gbk = Encoding.GetEncoding(936);
        static long lastTxn;

        readonly Server server;
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly int spid;
        readonly Database db;
        internal readonly Thread Thread;
        int packetSize = 4096;
        byte packetId;
        long txn; // descriptor of the open transaction, 0 when none

        public Session(Server server, TcpClient client, int spid)
        {
            this.server = server; this.client = client; this.spid = spid;
            db = server.Db; stream = client.GetStream();
            Thread = new Thread(Run) { IsBackground = true, Name = "tds-" + spid };
        }

        public void Close() { try { client.Close(); } catch (Exception) { } }

        void Run()
        {
            try
            {
                byte type, status;
                byte[] msg;
                while ((msg = ReadMessage(out type, out status)) != null)
                {
                    var w = new Buf();
                    // On the reset-connection flag this only rolls back an open transaction, while
                    // SQL Server also resets the rest of the session, such as temporary tables and
                    // SET options.
                    if ((status & 0x08) != 0 && txn != 0) RollbackQuietly(); // reset-connection flag
                    switch (type)
                    {
                        case PktPrelogin: Prelogin(w); break;
                        case PktLogin7: Login(w, msg); break;
                        case PktBatch: Batch(w, msg); break;
                        case PktRpc: Rpc(w, msg); break;
                        case PktTm: TransactionManager(w, msg); break;
                        // Attention only gets a DONE with the attention bit. Each request is
                        // answered in full before the next message is read, so nothing is
                        // cancelled, while SQL Server stops the request that is running.
                        case PktAttention: Done(w, TokDone, DoneAttn, 0, 0); break;
                        default: Error(w, "TDS packet type " + type + " is not supported by the stand-in"); Done(w, TokDone, DoneError, 0, 0); break;
                    }
                    Send(w);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            catch (Exception e) { Console.Error.WriteLine("SqlServerStandIn: session " + spid + ": " + e); }
            finally
            {
                if (txn != 0) RollbackQuietly();
                db.Release(this, false);
                Close();
                server.Forget(this);
            }
        }

        // ---------------------------------------------------------------- packets

        byte[] ReadMessage(out byte type, out byte status)
        {
            var body = new MemoryStream();
            type = status = 0;
            var header = new byte[8];
            for (bool first = true; ; first = false)
            {
                if (!ReadFully(header, 8)) return null;
                int len = (header[2] << 8) | header[3];
                if (first) { type = header[0]; status = header[1]; }
                var data = new byte[Math.Max(0, len - 8)];
                if (!ReadFully(data, data.Length)) return null;
                body.Write(data, 0, data.Length);
                if ((header[1] & 1) != 0) return body.ToArray();
            }
        }

        bool ReadFully(byte[] b, int n)
        {
            for (int off = 0; off < n;)
            {
                int k = stream.Read(b, off, n - off);
                if (k <= 0) return false;
                off += k;
            }
            return true;
        }

        /// <summary>Sends a reply, split into packets of the negotiated size; EOM only on the last.</summary>
        void Send(Buf w)
        {
            byte[] data = w.ToArray();
            int max = packetSize - 8, off = 0;
            var pkt = new byte[packetSize];
            do
            {
                int n = Math.Min(max, data.Length - off);
                bool last = off + n >= data.Length;
                pkt[0] = PktReply; pkt[1] = (byte)(last ? 1 : 0);
                pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8);
                pkt[4] = (byte)(spid >> 8); pkt[5] = (byte)spid;
                pkt[6] = ++packetId; pkt[7] = 0;
                Buffer.BlockCopy(data, off, pkt, 8, n);
                stream.Write(pkt, 0, n + 8);
                off += n;
            } while (off < data.Length);
        }

        // ---------------------------------------------------------------- login

        void Prelogin(Buf w)
        {
            // Options: VERSION, ENCRYPTION, INSTOPT, THREADID, MARS; then their data.
            byte[] opts = { 0, 1, 2, 3, 4 };
            int[] lens = { 6, 1, 1, 0, 1 };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                w.U8(opts[i]); w.U8((byte)(off >> 8)); w.U8((byte)off); w.U8(0); w.U8((byte)lens[i]);
                off += lens[i];
            }
            w.U8(0xFF);
            // Unlike SQL Server, which reports its own build and can encrypt the connection, this
            // always sends one fixed version and declines encryption.
            w.Bytes(new byte[] { 11, 0, 0x08, 0x34, 0, 0 }); // version 11.0.2100
            w.U8(2);   // ENCRYPT_NOT_SUP: the client stays on plain TCP
            w.U8(0);   // instance name accepted
            w.U8(0);   // no MARS
        }

        void Login(Buf w, byte[] msg)
        {
            // No user name or password is read, so every LOGIN7 succeeds, whereas SQL Server
            // rejects a login with wrong credentials.
            var r = new Rd(msg);
            r.P = 8; int requested = r.I32();
            packetSize = Math.Max(512, Math.Min(32767, requested == 0 ? 4096 : requested));
            r.P = 68; int dbOff = r.U16(), dbLen = r.U16();
            // The requested database is echoed back without any check that it exists, while SQL
            // Server fails the login for an unknown database.
            string dbName = dbLen > 0 ? Encoding.Unicode.GetString(msg, dbOff, dbLen * 2) : "master";

            EnvChange(w, 1, dbName, "master");
            w.Token(0xE3, b => { b.U8(7); b.U8(5); b.Bytes(Collation); b.U8(0); });
            EnvChange(w, 4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            w.Token(0xAD, b =>
            {
                b.U8(1);                                    // interface: T-SQL
                // Always answers TDS 7.4 whatever version the client asked for, while SQL Server
                // answers with the version it agrees on with the client.
                b.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
                b.BVarChar("Microsoft SQL Server");
                b.Bytes(new byte[] { 11, 0, 0x08, 0x34 });
            });
            Done(w, TokDone, 0, 0, 0);
        }

        void EnvChange(Buf w, byte type, string newValue, string oldValue)
        {
            w.Token(0xE3, b => { b.U8(type); b.BVarChar(newValue); b.BVarChar(oldValue); });
        }

        // ---------------------------------------------------------------- requests

        /// <summary>Skips ALL_HEADERS and checks its transaction descriptor against this session's.</summary>
        void AllHeaders(Rd r)
        {
            int start = r.P, total = r.I32();
            while (r.P < start + total)
            {
                int at = r.P, len = r.I32(), htype = r.U16();
                if (htype == 2)
                {
                    long d = r.I64();
                    if (d != 0 && d != txn) throw new SqlError("The transaction descriptor of the request does not match an open transaction of this connection.", 3910);
                }
                r.P = at + len;
            }
            r.P = start + total;
        }

        void Batch(Buf w, byte[] msg)
        {
            var r = new Rd(msg);
            try { AllHeaders(r); }
            catch (SqlError e) { Error(w, e.Message, e.Number); Done(w, TokDone, DoneError, 0, 0); return; }
            RunStatements(w, Encoding.Unicode.GetString(msg, r.P, msg.Length - r.P), new Dictionary<string, object>(), false);
        }

        void Rpc(Buf w, byte[] msg)
        {
            var r = new Rd(msg);
            try { AllHeaders(r); }
            catch (SqlError e) { Error(w, e.Message, e.Number); Done(w, TokDoneProc, DoneError, 0, 0); return; }
            while (r.P < msg.Length)
            {
                int nameLen = r.U16();
                string proc = nameLen == 0xFFFF ? "#" + r.U16() : r.Ucs2(nameLen);
                r.U16(); // option flags
                string stmt = null; bool ok;
                var pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                int index = 0;
                try
                {
                    while (r.P < msg.Length && msg[r.P] != 0x80 && msg[r.P] != 0xFF && msg[r.P] != 0xFE)
                    {
                        string name = r.Ucs2(r.U8());
                        r.U8(); // status flags
                        object value = ParamValue(r);
                        if (name == "" ? index == 0 : name.Equals("@stmt", StringComparison.OrdinalIgnoreCase)) stmt = value as string;
                        else if (name != "" && !name.Equals("@params", StringComparison.OrdinalIgnoreCase)) pars[name.ToLowerInvariant()] = value;
                        index++;
                    }
                    // Only sp_executesql is run, by name or as procedure id 10, while SQL Server
                    // runs any stored procedure the login may execute.
                    if (proc != "#10" && !proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) && !proc.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase))
                        throw new SqlError("Could not find stored procedure '" + proc + "'. The stand-in only runs sp_executesql.", 2812);
                    if (stmt == null) throw new SqlError("sp_executesql needs a @stmt of nvarchar or ntext type.", 214);
                    ok = RunStatements(w, stmt, pars, true);
                }
                catch (SqlError e) { Error(w, e.Message, e.Number); Done(w, TokDoneInProc, DoneError | DoneMore, 0, 0); ok = false; r.P = msg.Length; }
                bool more = r.P < msg.Length;
                w.U8(0x79); w.I32(ok ? 0 : -6); // RETURNSTATUS
                Done(w, TokDoneProc, (ushort)((ok ? 0 : DoneError) | (more ? DoneMore : 0)), 0, 0);
                if (more) r.P++; // batch separator
            }
        }

        /// <summary>Runs every statement of a batch or @stmt, each with its own result; stops at the first error.</summary>
        bool RunStatements(Buf w, string sql, Dictionary<string, object> pars, bool inProc)
        {
            byte doneTok = inProc ? TokDoneInProc : TokDone;
            var statements = TSql.SplitStatements(sql);
            if (statements.Count == 0) { if (!inProc) Done(w, TokDone, 0, 0, 0); return true; }
            try { db.Acquire(this); }
            catch (SqlError e) { Error(w, e.Message, e.Number); Done(w, doneTok, (ushort)(DoneError | (inProc ? DoneMore : 0)), 0, 0); return false; }
            try
            {
                for (int i = 0; i < statements.Count; i++)
                {
                    bool more = inProc || i < statements.Count - 1;
                    var piece = new Buf(); // written only when the whole statement succeeded
                    try
                    {
                        var res = db.Execute(statements[i], pars);
                        if (res.Columns != null) WriteRows(piece, res);
                        ushort status = (ushort)((more ? DoneMore : 0) | (res.CurCmd != 0 ? DoneCount : 0));
                        Done(piece, doneTok, status, res.CurCmd, res.Count);
                        w.Append(piece);
                    }
                    catch (Exception e)
                    {
                        string text = e is SqlError ? e.Message : Database.Message(e);
                        Console.Error.WriteLine("SqlServerStandIn: error: " + text + "\n  in: " + TSql.Join(statements[i]));
                        Error(w, text, e is SqlError ? ((SqlError)e).Number : 50000);
                        Done(w, doneTok, (ushort)(DoneError | (inProc ? DoneMore : 0)), 0, 0);
                        // The rest of the batch is dropped after the first failing statement,
                        // while SQL Server goes on with the next statement after many
                        // statement-level errors.
                        return false;
                    }
                }
                return true;
            }
            finally { db.Release(this, txn != 0); }
        }

        // ---------------------------------------------------------------- transactions

        void TransactionManager(Buf w, byte[] msg)
        {
            var r = new Rd(msg);
            try
            {
                AllHeaders(r);
                // Only begin, commit, rollback and save requests are handled, while SQL Server
                // also serves the distributed-transaction requests of the transaction manager.
                int request = r.U16();
                if (request == 5) { r.U8(); TmName(r); Begin(w); }                          // TM_BEGIN_XACT
                else if (request == 7 || request == 8)                                      // TM_COMMIT_XACT / TM_ROLLBACK_XACT
                {
                    string name = TmName(r);
                    int flags = r.P < msg.Length ? r.U8() : 0;
                    if (txn == 0) throw new SqlError("The " + (request == 7 ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.", request == 7 ? 3902 : 3903);
                    if (request == 8 && name != "") db.Raw("ROLLBACK TO \"" + name.Replace("\"", "\"\"") + "\"");
                    else
                    {
                        db.Raw(request == 7 ? "COMMIT" : "ROLLBACK");
                        w.Token(0xE3, b => { b.U8((byte)(request == 7 ? 9 : 10)); b.U8(0); b.U8(8); b.I64(txn); });
                        txn = 0;
                        db.Release(this, false);
                        if ((flags & 1) != 0) { r.U8(); TmName(r); Begin(w); } // and begin a new one
                    }
                }
                else if (request == 9) { if (txn == 0) throw new SqlError("No transaction is active.", 628); db.Raw("SAVEPOINT \"" + TmName(r).Replace("\"", "\"\"") + "\""); }
                else throw new SqlError("Transaction manager request " + request + " is not supported by the stand-in.");
                Done(w, TokDone, 0, 0, 0);
            }
            catch (Exception e)
            {
                Error(w, e is SqlError ? e.Message : Database.Message(e), e is SqlError ? ((SqlError)e).Number : 50000);
                Done(w, TokDone, DoneError, 0, 0);
            }
        }

        static string TmName(Rd r) { return Encoding.Unicode.GetString(r.Bytes(r.U8())); } // length in bytes here

        void Begin(Buf w)
        {
            if (txn != 0) throw new SqlError("The connection already has an open transaction.", 3902);
            db.Acquire(this);
            try { db.Raw("BEGIN"); }
            catch { db.Release(this, false); throw; }
            txn = Interlocked.Increment(ref lastTxn);
            w.Token(0xE3, b => { b.U8(8); b.U8(8); b.I64(txn); b.U8(0); });
        }

        void RollbackQuietly()
        {
            try { db.Raw("ROLLBACK"); } catch (Exception) { }
            txn = 0;
            db.Release(this, false);
        }

        // ---------------------------------------------------------------- parameter values

        /// <summary>Reads TYPE_INFO and value of one RPC parameter; returns the value as SQLite stores it
        /// (long, double, string, byte[] or DBNull).</summary>
        static object ParamValue(Rd r)
        {
            byte t = r.U8();
            int len;
            switch (t)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6F: case 0x6E: // INTN, BITN, FLTN, DATETIMN, MONEYN
                    r.U8(); len = r.U8();
                    if (len == 0) return DBNull.Value;
                    return FixedValue(t, len, r);
                case 0x30: case 0x32: return FixedValue(0x26, 1, r); // INT1, BIT
                case 0x34: return FixedValue(0x26, 2, r);
                case 0x38: return FixedValue(0x26, 4, r);
                case 0x7F: return FixedValue(0x26, 8, r);
                case 0x3B: return FixedValue(0x6D, 4, r);
                case 0x3E: return FixedValue(0x6D, 8, r);
                case 0x3D: return FixedValue(0x6F, 8, r);
                case 0x6A: case 0x6C: // DECIMALN, NUMERICN
                {
                    r.U8(); byte prec = r.U8(), scale = r.U8();
                    len = r.U8();
                    if (len == 0) return DBNull.Value;
                    bool positive = r.U8() == 1;
                    var bits = new int[4];
                    for (int i = 0; i < (len - 1) / 4; i++) bits[i] = r.I32();
                    // Decimal and numeric parameters are turned into double here, so digits beyond
                    // double precision are lost, while SQL Server keeps them as exact decimals.
                    return new SqlDecimal(prec, scale, positive, bits).ToDouble();
                }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD: // (n)(var)char, (var)binary
                {
                    int max = r.U16();
                    bool text = t != 0xA5 && t != 0xAD;
                    if (text) r.Bytes(5); // collation
                    byte[] data = max == 0xFFFF ? r.Plp() : ShortBytes(r);
                    if (data == null) return DBNull.Value;
                    if (!text) return data;
                    return (t == 0xE7 || t == 0xEF ? Encoding.Unicode : Gbk).GetString(data);
                }
                case 0x22: case 0x23: case 0x63: // IMAGE, TEXT, NTEXT
                {
                    r.I32();
                    if (t != 0x22) r.Bytes(5);
                    len = r.I32();
                    if (len < 0) return DBNull.Value;
                    byte[] data = r.Bytes(len);
                    return t == 0x22 ? (object)data : (t == 0x63 ? Encoding.Unicode : Gbk).GetString(data);
                }
                default:
                    throw new SqlError("Parameter data type 0x" + t.ToString("X2") + " is not supported by the stand-in.");
            }
        }

        static byte[] ShortBytes(Rd r)
        {
            int len = r.U16();
            return len == 0xFFFF ? null : r.Bytes(len);
        }

        static object FixedValue(byte t, int len, Rd r)
        {
            switch (t)
            {
                case 0x26: case 0x68:
                    return len == 1 ? r.U8() : len == 2 ? (short)r.U16() : len == 4 ? (long)r.I32() : r.I64();
                case 0x6D:
                    return len == 4 ? (double)BitConverter.ToSingle(r.Bytes(4), 0) : BitConverter.ToDouble(r.Bytes(8), 0);
                case 0x6E:
                    return (double)(len == 4 ? r.I32() : ((long)r.I32() << 32) | (uint)r.I32()) / 10000.0;
                default: // DATETIMN: days since 1900 + 1/300 s, or smalldatetime: days + minutes
                {
                    DateTime d = len == 4
                        ? new DateTime(1900, 1, 1).AddDays(r.U16()).AddMinutes(r.U16())
                        : new DateTime(1900, 1, 1).AddDays(r.I32()).AddMilliseconds(Math.Round((uint)r.I32() * 10 / 3.0));
                    return d.ToString(Database.DateFormat, CultureInfo.InvariantCulture);
                }
            }
        }

        // ---------------------------------------------------------------- reply tokens

        static void WriteRows(Buf w, Result res)
        {
            w.U8(0x81); w.U16(res.Columns.Count); // COLMETADATA
            foreach (var c in res.Columns)
            {
                w.I32(0); w.U16(1); // user type, flags: nullable
                switch (c.Type)
                {
                    case ColType.Int: w.U8(0x26); w.U8(4); break;
                    case ColType.BigInt: w.U8(0x26); w.U8(8); break;
                    case ColType.Bit: w.U8(0x68); w.U8(1); break;
                    case ColType.Float: w.U8(0x6D); w.U8(8); break;
                    case ColType.DateTime: w.U8(0x6F); w.U8(8); break;
                    case ColType.Decimal: w.U8(0x6A); w.U8(17); w.U8(c.Precision); w.U8(c.Scale); break;
                    // Non-max text columns are always described as 8000 bytes long, not with the
                    // declared length that SQL Server reports.
                    case ColType.NVarChar: w.U8(0xE7); w.U16(c.Max ? 0xFFFF : 8000); w.Bytes(Collation); break;
                    case ColType.VarBinary: w.U8(0xA5); w.U16(0xFFFF); break;
                }
                w.BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
            foreach (var row in res.Rows)
            {
                w.U8(0xD1); // ROW
                for (int i = 0; i < row.Length; i++) WriteValue(w, res.Columns[i], row[i]);
            }
        }

        /// <summary>Writes one value already converted by Database.Convert to the column's .NET type.</summary>
        static void WriteValue(Buf w, Column c, object v)
        {
            bool isNull = v == null || v is DBNull;
            if (isNull && c.Type != ColType.NVarChar && c.Type != ColType.VarBinary) { w.U8(0); return; }
            switch (c.Type)
            {
                case ColType.Int: w.U8(4); w.I32((int)v); break;
                case ColType.BigInt: w.U8(8); w.I64((long)v); break;
                case ColType.Bit: w.U8(1); w.U8((byte)((bool)v ? 1 : 0)); break;
                case ColType.Float: w.U8(8); w.Bytes(BitConverter.GetBytes((double)v)); break;
                case ColType.DateTime:
                {
                    var d = (DateTime)v;
                    int days = (int)(d.Date - new DateTime(1900, 1, 1)).TotalDays;
                    long ticks = (long)Math.Round(d.TimeOfDay.Ticks / 10000.0 * 0.3);
                    if (ticks >= 25920000) { days++; ticks = 0; }
                    w.U8(8); w.I32(days); w.I32((int)ticks);
                    break;
                }
                case ColType.Decimal:
                {
                    var sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal((decimal)v), 38, c.Scale);
                    w.U8(17); w.U8((byte)(sd.IsPositive ? 1 : 0));
                    foreach (int part in sd.Data) w.I32(part);
                    break;
                }
                case ColType.NVarChar:
                case ColType.VarBinary:
                {
                    byte[] data = isNull ? null : c.Type == ColType.NVarChar ? Encoding.Unicode.GetBytes((string)v) : (byte[])v;
                    if (c.Type == ColType.NVarChar && !c.Max) { w.U16(data == null ? 0xFFFF : data.Length); if (data != null) w.Bytes(data); }
                    else w.Plp(data);
                    break;
                }
            }
        }

        static void Done(Buf w, byte token, ushort status, ushort curCmd, long count)
        {
            w.U8(token); w.U16(status); w.U16(curCmd); w.I64(count);
        }

        static void Error(Buf w, string message, int number = 50000)
        {
            w.Token(0xAA, b =>
            {
                // Every error is sent with class 16, state 1 and this program's name as server,
                // while SQL Server sends each error's own severity and state and its own server
                // name.
                b.I32(number); b.U8(1); b.U8(16); // state 1, class 16
                b.U16(message.Length); b.Bytes(Encoding.Unicode.GetBytes(message));
                b.BVarChar("SqlServerStandIn"); b.BVarChar(""); b.I32(1);
            });
        }
    }

    /// <summary>Little-endian writer of TDS token streams.</summary>
    sealed class Buf
    {
        readonly MemoryStream ms = new MemoryStream();
        public void U8(byte b) { ms.WriteByte(b); }
        public void U16(int v) { U8((byte)v); U8((byte)(v >> 8)); }
        public void I32(int v) { U16(v & 0xFFFF); U16((v >> 16) & 0xFFFF); }
        public void I64(long v) { I32((int)v); I32((int)(v >> 32)); }
        public void Bytes(byte[] b) { ms.Write(b, 0, b.Length); }
        public void BVarChar(string s) { U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void Append(Buf other) { other.ms.WriteTo(ms); }
        public byte[] ToArray() { return ms.ToArray(); }

        /// <summary>PLP value: total length, one chunk, terminator; or the PLP null.</summary>
        public void Plp(byte[] data)
        {
            if (data == null) { I64(-1); return; }
            I64(data.Length);
            if (data.Length > 0) { I32(data.Length); Bytes(data); }
            I32(0);
        }

        /// <summary>A token with a USHORT length before its body.</summary>
        public void Token(byte token, Action<Buf> body)
        {
            var b = new Buf();
            body(b);
            U8(token); U16((int)b.ms.Length); Append(b);
        }
    }

    /// <summary>Little-endian reader over a reassembled TDS message.</summary>
    sealed class Rd
    {
        readonly byte[] b;
        public int P;
        public Rd(byte[] b) { this.b = b; }
        public byte U8() { Need(1); return b[P++]; }
        public int U16() { Need(2); int v = b[P] | (b[P + 1] << 8); P += 2; return v; }
        public int I32() { Need(4); int v = BitConverter.ToInt32(b, P); P += 4; return v; }
        public long I64() { Need(8); long v = BitConverter.ToInt64(b, P); P += 8; return v; }
        public byte[] Bytes(int n) { Need(n); var r = new byte[n]; Buffer.BlockCopy(b, P, r, 0, n); P += n; return r; }
        public string Ucs2(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }
        void Need(int n) { if (n < 0 || P + n > b.Length) throw new SqlError("Malformed TDS request."); }

        /// <summary>Reads a PLP value: total length (or PLP null), then chunks up to a zero terminator.</summary>
        public byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Bytes(n), 0, n);
            return ms.ToArray();
        }
    }
}
