// SqlServerStandIn (see Server.cs): the SQLite side. Database runs statements on one SQLite
// connection, one client at a time; TSql turns each T-SQL statement of the application into
// the SQLite form before it runs. Results keep the SQL Server column types the client expects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// Statements reach SQLite through Execute, which gets the SQLite text and lower-cased
    /// parameter names from Translate, binds every name from the caller's values, and reads all
    /// rows before typing any column. Each column takes its type from the declared type through
    /// FromDecl, or from the values it holds through FromValues, and every cell is then converted
    /// to that type. A new or empty database file is filled by running the init scripts inside one
    /// BEGIN/COMMIT, and the file is deleted if any statement fails. Acquire and Release pass a
    /// single owner between sessions under one monitor.
    /// </summary>
    enum ColType { Int, BigInt, Bit, Decimal, Float, DateTime, NVarChar, VarBinary }

    sealed class Column
    {
        public string Name;
        public ColType Type;
        public byte Precision = 18, Scale;
        public bool Max; // nvarchar(max): sent as PLP

        /// <summary>The SQL Server type for a SQLite declared type; null when there is none to go by.</summary>
        public static Column FromDecl(string decl)
        {
            string d = (decl ?? "").ToLowerInvariant();
            if (d == "") return null;
            if (d.Contains("dec") || d.Contains("numeric") || d.Contains("money"))
            {
                var m = Regex.Match(d, @"\((\d+)\s*(?:,\s*(\d+))?\)");
                return new Column
                {
                    Type = ColType.Decimal,
                    Precision = m.Success ? byte.Parse(m.Groups[1].Value) : (byte)(d.Contains("money") ? 19 : 18),
                    Scale = m.Success && m.Groups[2].Success ? byte.Parse(m.Groups[2].Value) : (byte)(d.Contains("money") ? 4 : 0)
                };
            }
            if (d == "integer" || d.StartsWith("bigint")) return new Column { Type = ColType.BigInt };
            if (d.Contains("int")) return new Column { Type = ColType.Int };
            if (d.StartsWith("bit")) return new Column { Type = ColType.Bit };
            if (d.Contains("float") || d.Contains("real") || d.Contains("double")) return new Column { Type = ColType.Float };
            if (d.Contains("date") || d.Contains("time")) return new Column { Type = ColType.DateTime };
            if (d.Contains("char") || d.Contains("text") || d.Contains("clob")) return new Column { Type = ColType.NVarChar };
            if (d.Contains("binary") || d.Contains("image") || d.Contains("blob")) return new Column { Type = ColType.VarBinary };
            return null;
        }

        /// <summary>The type of an expression column, from the values it holds across all rows.</summary>
        public static Column FromValues(List<object[]> rows, int i)
        {
            bool ints = false, big = false, reals = false, texts = false, blobs = false;
            foreach (var row in rows)
            {
                object v = row[i];
                if (v is long) { ints = true; long l = (long)v; big |= l < int.MinValue || l > int.MaxValue; }
                else if (v is double) reals = true;
                else if (v is string) texts = true;
                else if (v is byte[]) blobs = true;
            }
            var t = blobs ? ColType.VarBinary : texts ? ColType.NVarChar : reals ? ColType.Float
                  : ints ? (big ? ColType.BigInt : ColType.Int) : ColType.NVarChar;
            return new Column { Type = t };
        }

        /// <summary>A SQLite value as the .NET value of this column's SQL Server type.</summary>
        public object Convert(object v)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            switch (Type)
            {
                case ColType.Int: return System.Convert.ToInt32(v, inv);
                case ColType.BigInt: return System.Convert.ToInt64(v, inv);
                case ColType.Bit: return v is string ? ((string)v == "1" || ((string)v).Equals("true", StringComparison.OrdinalIgnoreCase)) : System.Convert.ToBoolean(v, inv);
                case ColType.Float: return System.Convert.ToDouble(v, inv);
                case ColType.Decimal: // via the shortest round-trip text: (decimal)double keeps only 15 digits
                    return decimal.Parse(v is double ? ((double)v).ToString("R", inv) : System.Convert.ToString(v, inv), NumberStyles.Float, inv);
                case ColType.DateTime: return v is DateTime ? v : DateTime.Parse(System.Convert.ToString(v, inv), inv);
                case ColType.VarBinary: return v as byte[] ?? Encoding.UTF8.GetBytes(Text(v));
                default: return Text(v);
            }
        }

        static string Text(object v)
        {
            if (v is byte[]) return Encoding.UTF8.GetString((byte[])v);
            if (v is DateTime) return ((DateTime)v).ToString(Database.DateFormat, CultureInfo.InvariantCulture);
            if (v is double) return ((double)v).ToString("R", CultureInfo.InvariantCulture);
            if (v is bool) return (bool)v ? "1" : "0";
            return System.Convert.ToString(v, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>What one statement produced: a result set (Columns set) and/or a row count for DONE.</summary>
    sealed class Result
    {
        public List<Column> Columns;
        public List<object[]> Rows;
        public ushort CurCmd; // 0xC1 select, 0xC3 insert, 0xC4 delete, 0xC5 update; 0 = no count
        public long Count;
    }

    /// <summary>The SQLite database, used by one session at a time; a session inside a transaction keeps it.</summary>
    sealed class Database
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        static readonly TimeSpan LockTimeout = TimeSpan.FromSeconds(60);
        readonly SqliteConnection conn;
        readonly object gate = new object();
        object owner;

        public Database(string file, string[] initScripts)
        {
            bool isNew = !File.Exists(file) || new FileInfo(file).Length == 0; // an empty file holds no database yet
            conn = new SqliteConnection("Data Source=" + file + ";Version=3");
            conn.Open();
            Raw("PRAGMA synchronous=OFF");
            if (!isNew) return;
            string current = null;
            try
            {
                Raw("BEGIN");
                foreach (string script in initScripts)
                    foreach (var stmt in TSql.SplitScript(File.ReadAllText(script, Encoding.UTF8)))
                    {
                        current = script + ": " + TSql.Join(stmt);
                        Execute(stmt, new Dictionary<string, object>());
                    }
                Raw("COMMIT");
            }
            catch (Exception e)
            {
                conn.Close();
                File.Delete(file);
                throw new Exception("init script failed: " + Message(e) + (current != null ? "\n  in " + current : ""), e);
            }
        }

        public void Close() { lock (gate) conn.Close(); }

        /// <summary>Waits until no other session uses the database, then takes it.</summary>
        public void Acquire(object session)
        {
            lock (gate)
            {
                DateTime until = DateTime.UtcNow + LockTimeout;
                while (owner != null && owner != session)
                {
                    TimeSpan left = until - DateTime.UtcNow;
                    // One session holds the whole database and others wait at most 60 seconds
                    // before error 1222, unlike SQL Server, which locks rows or pages and by
                    // default waits without limit.
                    if (left <= TimeSpan.Zero || !Monitor.Wait(gate, left))
                        if (owner != null && owner != session) throw new SqlError("Lock request time out period exceeded.", 1222);
                }
                owner = session;
            }
        }

        /// <summary>Gives the database back unless the session keeps it (open transaction).</summary>
        public void Release(object session, bool keep)
        {
            lock (gate)
                if (owner == session && !keep) { owner = null; Monitor.PulseAll(gate); }
        }

        public void Raw(string sql)
        {
            using (var cmd = conn.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        /// <summary>Translates one T-SQL statement, binds its parameters and runs it on SQLite.</summary>
        public Result Execute(List<Tok> statement, Dictionary<string, object> values)
        {
            List<string> names;
            ushort curCmd;
            string sql = TSql.Translate(statement, out curCmd, out names);
            if (sql == null) return new Result(); // SET option / USE: nothing to do in SQLite
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (string name in names)
                {
                    object v;
                    if (!values.TryGetValue(name, out v)) throw new SqlError("Must declare the scalar variable \"" + name + "\".", 137);
                    cmd.Parameters.Add(new SqliteParameter(name, v));
                }
                using (var r = cmd.ExecuteReader())
                {
                    if (r.FieldCount == 0) return new Result { CurCmd = curCmd, Count = curCmd != 0 ? Math.Max(0, r.RecordsAffected) : 0 };
                    var res = new Result { CurCmd = 0xC1, Columns = new List<Column>(), Rows = new List<object[]>() };
                    var decl = new string[r.FieldCount];
                    for (int i = 0; i < decl.Length; i++) decl[i] = r.GetDataTypeName(i);
                    while (r.Read())
                    {
                        var row = new object[decl.Length];
                        for (int i = 0; i < row.Length; i++) row[i] = r.GetValue(i);
                        res.Rows.Add(row);
                    }
                    for (int i = 0; i < decl.Length; i++)
                    {
                        var c = Column.FromDecl(decl[i]) ?? Column.FromValues(res.Rows, i);
                        c.Name = r.GetName(i) ?? "";
                        foreach (var row in res.Rows)
                        {
                            row[i] = c.Convert(row[i]);
                            c.Max |= row[i] is string && ((string)row[i]).Length > 4000;
                        }
                        res.Columns.Add(c);
                    }
                    res.Count = res.Rows.Count;
                    return res;
                }
            }
        }

        /// <summary>The text for the client: SQLite's own message without Mono's "SQLite error" line.</summary>
        public static string Message(Exception e)
        {
            string m = e.Message;
            int nl = m.IndexOf('\n');
            if (m.StartsWith("SQLite error") && nl >= 0) m = m.Substring(nl + 1).Trim();
            return m;
        }
    }

    /// <summary>A token of T-SQL text: K is 's' string literal, 'q' quoted name, 'n' number, 'i' word, 'p' punctuation;
    /// Sp tells whether blanks or a comment stood before it.</summary>
    sealed class Tok
    {
        public string T; public char K; public bool Sp;
        public Tok Copy() { return new Tok { T = T, K = K, Sp = Sp }; }
        public bool Is(string word) { return K == 'i' && T.Equals(word, StringComparison.OrdinalIgnoreCase); }
        public override string ToString() { return T; }
    }

    /// <summary>Splitting T-SQL into statements and turning each into SQLite SQL.</summary>
    static class TSql
    {
        const string Now = "(strftime('%Y-%m-%d %H:%M:%f','now','localtime'))";

        public static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            bool sp = false;
            for (int i = 0; i < s.Length;)
            {
                char c = s[i], n = i + 1 < s.Length ? s[i + 1] : '\0';
                if (char.IsWhiteSpace(c)) { sp = true; i++; continue; }
                if (c == '-' && n == '-') { while (i < s.Length && s[i] != '\n') i++; sp = true; continue; }
                if (c == '/' && n == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; sp = true; continue; }
                if ((c == 'N' || c == 'n') && n == '\'') { i++; c = '\''; } // N'..' is just '..' in SQLite
                int start = i; char k;
                if (c == '\'')
                {
                    for (i++; i < s.Length; i++)
                        if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else { i++; break; } }
                    k = 's';
                }
                else if (c == '[' || c == '"')
                {
                    int e = s.IndexOf(c == '[' ? ']' : '"', i + 1);
                    i = e < 0 ? s.Length : e + 1; k = 'q';
                }
                else if (char.IsDigit(c) || (c == '.' && char.IsDigit(n)))
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++;
                    k = 'n';
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    k = 'i';
                }
                else { i++; k = 'p'; }
                list.Add(new Tok { T = s.Substring(start, i - start), K = k, Sp = sp });
                sp = false;
            }
            return list;
        }

        static readonly string[] Starters = { "insert", "update", "delete", "create", "drop", "alter" };

        /// <summary>The statements of a batch, split at ';' and, as T-SQL needs no ';', before a word that can
        /// only begin a new statement there (INSERT, CREATE, ... outside parentheses; anything after SET/USE).</summary>
        public static List<List<Tok>> SplitStatements(string sql)
        {
            var result = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            foreach (var t in Lex(sql))
            {
                string w = t.K == 'i' ? t.T.ToLowerInvariant() : "";
                bool afterSet = cur.Count > 1 && (cur[0].Is("set") || cur[0].Is("use")) && (Starters.Contains(w) || w == "select" || w == "set" || w == "use");
                bool starter = cur.Count > 0 && depth == 0 && Starters.Contains(w) && !cur[cur.Count - 1].Is("on") && !cur[0].Is("with");
                if ((t.K == 'p' && t.T == ";") || starter || afterSet)
                {
                    if (cur.Count > 0) result.Add(cur);
                    cur = new List<Tok>(); depth = 0;
                    if (t.T == ";") continue;
                }
                if (t.T == "(") depth++; else if (t.T == ")") depth--;
                cur.Add(t);
            }
            if (cur.Count > 0) result.Add(cur);
            return result;
        }

        /// <summary>The statements of a script: batches end at lines holding only GO.</summary>
        public static List<List<Tok>> SplitScript(string text)
        {
            var result = new List<List<Tok>>();
            var batch = new StringBuilder();
            foreach (string line in text.Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { result.AddRange(SplitStatements(batch.ToString())); batch.Clear(); }
                else batch.Append(line).Append('\n');
            }
            result.AddRange(SplitStatements(batch.ToString()));
            return result;
        }

        public static string Join(List<Tok> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens)
                if (t.T.Length > 0) { if (sb.Length > 0 && t.Sp) sb.Append(' '); sb.Append(t.T); }
            return sb.ToString();
        }

        /// <summary>Index of the ')' matching the '(' at open, or -1.</summary>
        static int Match(List<Tok> t, int open)
        {
            for (int i = open, depth = 0; i < t.Count; i++)
            {
                if (t[i].T == "(" && t[i].K == 'p') depth++;
                else if (t[i].T == ")" && t[i].K == 'p' && --depth == 0) return i;
            }
            return -1;
        }

        /// <summary>The SQLite text of one T-SQL statement (null when SQLite has nothing to do), the kind of
        /// statement for DONE (curCmd) and the parameter names it uses, lower-cased in text and list alike.</summary>
        public static string Translate(List<Tok> statement, out ushort curCmd, out List<string> parameters)
        {
            var t = statement.Select(x => x.Copy()).ToList();
            parameters = new List<string>();
            string first = t[0].T.ToLowerInvariant();
            curCmd = (ushort)(first == "select" || first == "with" ? 0xC1 : first == "insert" ? 0xC3 : first == "update" ? 0xC5 : first == "delete" ? 0xC4 : 0);
            // SET options such as NOCOUNT or IDENTITY_INSERT are dropped here, so they change
            // nothing, unlike SQL Server, where they change the session's behavior.
            if (first == "use" || (first == "set" && t.Count > 2 && t[1].K == 'i' && !t[1].T.StartsWith("@"))) return null;
            bool ddl = first == "create" || first == "alter";

            for (int i = 0; i < t.Count; i++)
            {
                Tok x = t[i], next = i + 1 < t.Count ? t[i + 1] : null;
                string w = x.K == 'i' ? x.T.ToLowerInvariant() : x.K == 'q' ? x.T.Substring(1).TrimEnd(']', '"').ToLowerInvariant() : "";
                bool call = next != null && next.T == "(", typePos = i > 0 && (t[i - 1].K == 'i' || t[i - 1].K == 'q');
                if (w == "dbo" && next != null && next.T == ".")
                {
                    t.RemoveRange(i, 2);
                    if (i < t.Count) t[i].Sp = x.Sp;
                    i--;
                }
                else if (w == "isnull" && call) x.T = "ifnull";
                else if (w == "len" && call) x.T = "length";
                else if (w == "@@identity") x.T = "last_insert_rowid()";
                else if (w == "@@rowcount") x.T = "changes()";
                else if ((w == "getdate" || w == "scope_identity") && call && i + 2 < t.Count && t[i + 2].T == ")")
                {
                    x.T = w == "getdate" ? Now : "last_insert_rowid()";
                    t.RemoveRange(i + 1, 2);
                }
                else if ((w == "year" || w == "month" || w == "day") && call && Match(t, i + 1) > 0)
                {
                    t[Match(t, i + 1)].T = ") as int)";
                    x.T = "cast(strftime('%" + (w == "year" ? "Y" : w == "month" ? "m" : "d") + "'";
                    next.T = ",";
                }
                else if (x.K == 'p' && x.T == "+" && ((i > 0 && t[i - 1].K == 's') || (next != null && next.K == 's'))) x.T = "||";
                else if ((w == "varchar" || w == "nvarchar" || w == "varbinary") && call && i + 3 < t.Count && t[i + 2].Is("max") && t[i + 3].T == ")")
                    t.RemoveRange(i + 1, 3); // (max) is no SQLite type argument
                else if (typePos && (w == "decimal" || w == "numeric" || ((w == "money" || w == "smallmoney") && (ddl || t[i - 1].Is("as")))))
                {
                    // REAL affinity keeps 50.0 from becoming integer 50 (and integer division); the
                    // declared type still says decimal(p,s) for the result metadata.
                    string p = w == "money" ? "19" : w == "smallmoney" ? "10" : "18", s = w.EndsWith("money") ? "4" : "0";
                    int close = call ? Match(t, i + 1) : -1;
                    if (close > 0)
                    {
                        var nums = t.GetRange(i + 2, close - i - 2).Where(a => a.K == 'n').ToList();
                        if (nums.Count > 0) p = nums[0].T;
                        if (nums.Count > 1) s = nums[1].T;
                        t.RemoveRange(i + 1, close - i);
                    }
                    // With REAL affinity the stored values are doubles, so arithmetic on them is
                    // binary floating point, unlike SQL Server's exact decimal.
                    x.T = "decimal_real(" + p + "," + s + ")";
                }
                else if (w == "collate" && next != null)
                {
                    // SQLite's NOCASE folds only ASCII letters, unlike SQL Server's
                    // case-insensitive collations, which also fold other letters.
                    if (next.T.IndexOf("_CI", StringComparison.OrdinalIgnoreCase) >= 0) next.T = "NOCASE";
                    else if (next.T.IndexOf("_CS", StringComparison.OrdinalIgnoreCase) >= 0 || next.T.IndexOf("_BIN", StringComparison.OrdinalIgnoreCase) >= 0) next.T = "BINARY";
                }
                else if (x.K == 'i' && x.T.StartsWith("@") && !x.T.StartsWith("@@"))
                {
                    x.T = w; // parameters match without regard to case
                    if (!parameters.Contains(w)) parameters.Add(w);
                }
                else if (ddl && (w == "clustered" || w == "nonclustered")) { t.RemoveAt(i); i--; }
                else if (ddl && i > 0 && t[i - 1].T == ")" && (w == "on" || w == "textimage_on") && next != null && next.T.Trim('[', ']').Equals("PRIMARY", StringComparison.OrdinalIgnoreCase))
                { t.RemoveRange(i, 2); i--; } // filegroup
                else if (ddl && i > 0 && t[i - 1].T == ")" && w == "with" && call)
                { t.RemoveRange(i, Match(t, i + 1) - i + 1); i--; } // index options
            }
            Top(t);
            if (ddl && t.Count > 2 && t[1].Is("table") && first == "create") CreateTable(t);
            return Join(t);
        }

        /// <summary>select [distinct] top N ... -> select ... limit N, the limit at the end of that select.</summary>
        static void Top(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("distinct") || t[j].Is("all"))) j++;
                if (j + 1 >= t.Count || !t[j].Is("top")) continue;
                bool paren = t[j + 1].T == "(";
                string n = paren ? Join(t.GetRange(j + 2, Match(t, j + 1) - j - 2)) : t[j + 1].T;
                t.RemoveRange(j, paren ? Match(t, j + 1) - j + 1 : 2);
                if (j < t.Count) t[j].Sp = true;
                int end = t.Count;
                for (int m = i + 1, depth = 0; m < t.Count; m++)
                {
                    if (t[m].T == "(") depth++;
                    else if (t[m].T == ")" && depth-- == 0) { end = m; break; }
                }
                t.InsertRange(end, new[] { new Tok { T = "limit", K = 'i', Sp = true }, new Tok { T = n, K = 'n', Sp = true } });
            }
        }

        /// <summary>CREATE TABLE: the IDENTITY column becomes SQLite's INTEGER PRIMARY KEY AUTOINCREMENT (a primary
        /// key on it alone is dropped, one on other columns becomes UNIQUE); text columns compare case-insensitively
        /// as under Chinese_PRC_CI_AS.</summary>
        static void CreateTable(List<Tok> t)
        {
            int open = t.FindIndex(a => a.T == "(");
            int close = open < 0 ? -1 : Match(t, open);
            if (close < 0) return;
            var elems = new List<List<Tok>> { new List<Tok>() };
            for (int i = open + 1, depth = 0; i < close; i++)
            {
                if (t[i].T == "(") depth++;
                else if (t[i].T == ")") depth--;
                if (depth == 0 && t[i].T == ",") elems.Add(new List<Tok>());
                else elems[elems.Count - 1].Add(t[i]);
            }
            Func<Tok, string> name = a => a.T.Trim('[', ']', '"');
            string identity = null;
            foreach (var e in elems)
                if (e.Any(a => a.Is("identity")))
                {
                    identity = name(e[0]);
                    var col = e[0];
                    e.Clear();
                    e.Add(col);
                    e.AddRange("INTEGER PRIMARY KEY AUTOINCREMENT".Split(' ').Select(s => new Tok { T = s, K = 'i', Sp = true }));
                }
            var keep = new List<List<Tok>>();
            foreach (var e in elems)
            {
                bool constraint = e.Count > 0 && (e[0].Is("constraint") || e[0].Is("primary") || e[0].Is("unique") || e[0].Is("foreign") || e[0].Is("check"));
                int pk = e.FindIndex(a => a.Is("primary"));
                if (identity != null && pk >= 0 && !(e.Count > 0 && name(e[0]) == identity))
                {
                    var cols = e.Skip(pk).SkipWhile(a => a.T != "(").Where(a => a.K == 'i' || a.K == 'q').Where(a => !a.Is("asc") && !a.Is("desc")).ToList();
                    if (constraint && cols.Count == 1 && name(cols[0]).Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                    e[pk].T = "UNIQUE";
                    if (pk + 1 < e.Count && e[pk + 1].Is("key")) e.RemoveAt(pk + 1);
                }
                // This gives the same ASCII-only NOCASE comparison to every text column with no
                // COLLATE of its own.
                if (!constraint && e.Count > 1 && Regex.IsMatch(e[1].T, "char|text", RegexOptions.IgnoreCase) && !e.Any(a => a.Is("collate")))
                    e.AddRange(new[] { new Tok { T = "COLLATE", K = 'i', Sp = true }, new Tok { T = "NOCASE", K = 'i', Sp = true } });
                keep.Add(e);
            }
            var body = new List<Tok>();
            for (int i = 0; i < keep.Count; i++)
            {
                if (i > 0) body.Add(new Tok { T = ",", K = 'p' });
                body.AddRange(keep[i]);
            }
            t.RemoveRange(open + 1, close - open - 1);
            t.InsertRange(open + 1, body);
        }
    }
}
