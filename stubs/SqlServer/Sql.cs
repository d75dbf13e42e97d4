// Stand-in for Microsoft SQL Server (not the real product): the T-SQL that the program sends,
// run statement by statement; queries are rewritten for SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn
{
    enum TokKind { Ident, QIdent, Var, Str, Num, Hex, Op, Table }

    class Tok
    {
        public TokKind Kind;
        public string Text;
        public string Db;
        // Where the token starts in the lexed text
        public int Pos;
        public Tok(TokKind kind, string text) { Kind = kind; Text = text; }
        public bool Is(string word) { return (Kind == TokKind.Ident || Kind == TokKind.Op) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public override string ToString() { return Text; }
    }

    static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0, from = 0, placed = 0;
            while (i < s.Length)
            {
                // Each pass adds at most one token, which starts where the pass did
                if (toks.Count > placed) toks[placed++].Pos = from;
                from = i;
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < s.Length && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? s.Length : e + 2; continue; }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= s.Length) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (s[i] == '\'')
                        {
                            if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        sb.Append(s[i++]);
                    }
                    toks.Add(new Tok(TokKind.Str, sb.ToString()));
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    int e = s.IndexOf(close, i + 1);
                    // The first closing character ends the name in this stub, unlike SQL Server,
                    // which reads ]] inside brackets as one ].
                    toks.Add(new Tok(TokKind.QIdent, s.Substring(i + 1, e - i - 1)));
                    i = e + 1;
                    continue;
                }
                if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X'))
                {
                    int st = i;
                    i += 2;
                    while (i < s.Length && Uri.IsHexDigit(s[i])) i++;
                    toks.Add(new Tok(TokKind.Hex, s.Substring(st + 2, i - st - 2)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    toks.Add(new Tok(TokKind.Num, s.Substring(st, i - st)));
                    continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    int st = i;
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '@' || s[i] == '#' || s[i] == '$')) i++;
                    string word = s.Substring(st, i - st);
                    toks.Add(new Tok(word[0] == '@' ? TokKind.Var : TokKind.Ident, word));
                    continue;
                }
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "::") { toks.Add(new Tok(TokKind.Op, two)); i += 2; continue; }
                toks.Add(new Tok(TokKind.Op, c.ToString()));
                i++;
            }
            if (toks.Count > placed) toks[placed].Pos = from;
            return toks;
        }
    }

    /// <summary>
    /// Where results, errors and done tokens of one request go, and the events it raises.
    /// </summary>
    interface IRequest
    {
        Session Session { get; }
        void Result(List<Column> columns, List<object[]> rows);
        void Count(int rows);
        void StatementDone(string text, List<string> tables, bool success, DateTime start);
        void Stream(int traceId);
    }

    /// <summary>
    /// Runs a batch: control statements here, queries through SQLite.
    /// </summary>
    class Interpreter
    {
        static readonly HashSet<string> StatementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "DECLARE", "SET", "IF", "EXEC", "EXECUTE", "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "USE" };

        readonly IRequest _req;
        readonly Dictionary<string, object> _vars;
        public bool Streaming;

        public Interpreter(IRequest req, Dictionary<string, object> vars)
        {
            _req = req;
            _vars = vars;
        }

        public void Run(string text)
        {
            List<Tok> toks = Lexer.Lex(text);
            int pos = 0;
            while (pos < toks.Count && !Streaming)
            {
                if (toks[pos].Is(";")) { pos++; continue; }
                int end = StatementEnd(toks, pos);
                Execute(toks, pos, end, text);
                pos = end;
            }
        }

        static int Matching(List<Tok> toks, int open)
        {
            int depth = 0;
            for (int i = open; i < toks.Count; i++)
            {
                if (toks[i].Is("(")) depth++;
                else if (toks[i].Is(")") && --depth == 0) return i;
            }
            throw new SqlError(102, "Incorrect syntax: missing ')'.");
        }

        /// <summary>
        /// Where the statement at start ends: the next statement word outside parentheses; an IF
        /// takes its condition and the statement after it.
        /// </summary>
        static int StatementEnd(List<Tok> toks, int start)
        {
            if (toks[start].Is("IF"))
            {
                int cond = NextStatement(toks, start + 1);
                return StatementEnd(toks, cond);
            }
            return NextStatement(toks, start + 1);
        }

        static int NextStatement(List<Tok> toks, int from)
        {
            int depth = 0;
            for (int i = from; i < toks.Count; i++)
            {
                if (toks[i].Is("(")) depth++;
                else if (toks[i].Is(")")) depth--;
                else if (depth == 0 && (toks[i].Is(";") || (toks[i].Kind == TokKind.Ident && StatementWords.Contains(toks[i].Text))))
                    return i;
            }
            return toks.Count;
        }

        static string Name(Tok t) { return t.Text; }

        void Execute(List<Tok> toks, int start, int end, string text)
        {
            Tok first = toks[start];
            string word = first.Text.ToUpperInvariant();
            DateTime began = DateTime.Now;
            List<string> tables = new List<string>();
            // The statement as it was sent
            string stmtText = text.Substring(toks[start].Pos, (end < toks.Count ? toks[end].Pos : text.Length) - toks[start].Pos).Trim();
            try
            {
                switch (word)
                {
                    case "DECLARE":
                        for (int i = start + 1; i < end; i++)
                            if (toks[i].Kind == TokKind.Var && (i == start + 1 || toks[i - 1].Is(",")))
                                _vars[toks[i].Text.ToLowerInvariant()] = null;
                        return;
                    case "SET":
                        if (toks[start + 1].Kind != TokKind.Var) return;
                        object value = Eval(toks, start + 3, end);
                        _vars[toks[start + 1].Text.ToLowerInvariant()] = value is string ? Values.NormalizeDate((string)value) : value;
                        return;
                    case "IF":
                        {
                            int condEnd = NextStatement(toks, start + 1);
                            if (Condition(toks, start + 1, condEnd))
                                Execute(toks, condEnd, end, text);
                            return;
                        }
                    case "EXEC":
                    case "EXECUTE":
                        Exec(toks, start + 1, end);
                        return;
                    case "USE":
                        // USE does not check that the database exists in this stub; SQL Server
                        // fails with error 911.
                        _req.Session.Database = Name(toks[start + 1]);
                        return;
                    case "CREATE":
                        if (toks[start + 1].Is("DATABASE")) Store.CreateDatabase(Name(toks[start + 2]));
                        else if (toks[start + 1].Is("TABLE")) CreateTable(toks, start + 2, end, tables);
                        else if (toks[start + 1].Is("LOGIN")) Login(toks, start, end, true);
                        else throw new SqlError(156, "Incorrect syntax near the keyword 'CREATE'.");
                        break;
                    case "ALTER":
                        if (!toks[start + 1].Is("LOGIN")) throw new SqlError(156, "Incorrect syntax near the keyword 'ALTER'.");
                        Login(toks, start, end, false);
                        break;
                    case "DROP":
                        {
                            List<Tok> t = Qualify(toks, start + 2, end, tables);
                            Tok table = t[0];
                            lock (Store.Lock)
                            {
                                Store.NonQuery("DROP TABLE " + Render1(table), null);
                                Store.NonQuery("DELETE FROM \"" + Store.Schema(table.Db) + "\".sysobjects WHERE name = @n", new Dictionary<string, object> { { "@n", table.Text } });
                            }
                            break;
                        }
                    case "SELECT":
                    case "INSERT":
                    case "UPDATE":
                    case "DELETE":
                        Query(toks, start, end, tables);
                        break;
                    default:
                        throw new SqlError(102, "Incorrect syntax near '" + first.Text + "'.");
                }
                _req.StatementDone(stmtText, tables, true, began);
            }
            catch (Exception ex)
            {
                // SQLite errors other than a missing table surface as 50000 with SQLite's own
                // message, not SQL Server's number and text.
                SqlError error = ex as SqlError ?? new SqlError(ex.Message.Contains("no such table") ? 208 : 50000, ex.Message);
                if (!error.Reported) _req.StatementDone(stmtText, tables, false, began);
                error.Reported = true;
                throw error;
            }
        }

        /// <summary>
        /// A value: literals, variables, char(n), parentheses, and + as concatenation or sum.
        /// </summary>
        object Eval(List<Tok> toks, int start, int end)
        {
            object result = null;
            bool firstTerm = true;
            int i = start;
            while (i < end)
            {
                bool negative = false;
                if (toks[i].Is("-")) { negative = true; i++; }
                object term;
                Tok t = toks[i];
                if (t.Is("("))
                {
                    int close = Matching(toks, i);
                    term = Eval(toks, i + 1, close);
                    i = close + 1;
                }
                else if (t.Is("char") && i + 1 < end && toks[i + 1].Is("("))
                {
                    int close = Matching(toks, i + 1);
                    term = ((char)Convert.ToInt32(Eval(toks, i + 2, close))).ToString();
                    i = close + 1;
                }
                else
                {
                    term = Literal(t);
                    i++;
                }
                if (negative) term = -Convert.ToDecimal(term);
                // A string mixed with a number is concatenated in this stub: '1' + 2 gives '12'.
                // SQL Server converts the string to a number and gives 3, or fails for non-numeric
                // text.
                if (firstTerm) result = term;
                else if (result == null || term == null) result = null;
                else if (result is string || term is string) result = Values.ToText(result) + Values.ToText(term);
                else result = Convert.ToDecimal(result) + Convert.ToDecimal(term);
                firstTerm = false;
                if (i < end && toks[i].Is("+")) i++;
                else if (i < end && !toks[i].Is("-")) break;
            }
            // A whole decimal becomes a long and any other a double in this stub: 1.5 + 1.5 gives
            // 3 as a long. SQL Server keeps the numeric type and gives 3.0.
            if (result is decimal) result = (decimal)result == decimal.Truncate((decimal)result) ? (object)(long)(decimal)result : (double)(decimal)result;
            return result;
        }

        object Literal(Tok t)
        {
            switch (t.Kind)
            {
                case TokKind.Str: return t.Text;
                case TokKind.Num: return t.Text.Contains(".") ? (object)double.Parse(t.Text, CultureInfo.InvariantCulture) : long.Parse(t.Text);
                case TokKind.Hex:
                    {
                        byte[] b = new byte[t.Text.Length / 2];
                        for (int i = 0; i < b.Length; i++) b[i] = Convert.ToByte(t.Text.Substring(i * 2, 2), 16);
                        return b;
                    }
                case TokKind.Var:
                    {
                        if (t.Text.Equals("@@version", StringComparison.OrdinalIgnoreCase)) return Session.Version;
                        object v;
                        if (!_vars.TryGetValue(t.Text.ToLowerInvariant(), out v)) throw new SqlError(137, "Must declare the scalar variable \"" + t.Text + "\".");
                        return v;
                    }
            }
            if (t.Is("NULL")) return null;
            throw new SqlError(102, "Incorrect syntax near '" + t.Text + "'.");
        }

        bool Condition(List<Tok> toks, int start, int end)
        {
            while (toks[start].Is("(") && Matching(toks, start) == end - 1) { start++; end--; }
            if (toks[start].Is("NOT")) return !Condition(toks, start + 1, end);
            if (toks[start].Is("EXISTS"))
            {
                int close = Matching(toks, start + 1);
                List<Tok> sub = toks.GetRange(start + 2, close - start - 2);
                return Select(sub, 0, sub.Count, new List<string>()).Count > 0;
            }
            List<Tok> test = Lexer.Lex("SELECT CASE WHEN 1=1 THEN 1 ELSE 0 END");
            test.InsertRange(3, toks.GetRange(start, end - start));
            test.RemoveRange(3 + end - start, 3);
            return Convert.ToInt32(Select(test, 0, test.Count, new List<string>())[0][0]) == 1;
        }

        List<List<Tok>> Args(List<Tok> toks, int start, int end)
        {
            List<List<Tok>> args = new List<List<Tok>>();
            int depth = 0, from = start;
            for (int i = start; i <= end; i++)
            {
                if (i == end || (depth == 0 && toks[i].Is(",")))
                {
                    if (i > from) args.Add(toks.GetRange(from, i - from));
                    from = i + 1;
                }
                else if (toks[i].Is("(")) depth++;
                else if (toks[i].Is(")")) depth--;
            }
            return args;
        }

        void Exec(List<Tok> toks, int start, int end)
        {
            string proc = toks[start].Text.ToLowerInvariant();
            if (proc.StartsWith("master..") || proc.StartsWith("dbo.")) proc = proc.Substring(proc.LastIndexOf('.') + 1);
            List<object> values = new List<object>();
            string outVar = null;
            foreach (List<Tok> arg in Args(toks, start + 1, end))
            {
                int n = arg.Count;
                if (n > 1 && (arg[n - 1].Is("OUTPUT") || arg[n - 1].Is("OUT")))
                {
                    if (outVar == null) outVar = arg[0].Text.ToLowerInvariant();
                    n--;
                }
                values.Add(Eval(arg, 0, n));
            }
            Call(proc, values, null, outVar);
        }

        /// <summary>
        /// A stored procedure by name, with positional values and, from an RPC, named ones.
        /// </summary>
        public void Call(string proc, List<object> values, Dictionary<string, object> named, string outVar)
        {
            // Only these procedures exist in this stub; SQL Server also gives 2812 for a name it
            // does not know.
            switch (proc)
            {
                case "sp_executesql":
                    {
                        if (values.Count == 0) throw new SqlError(201, "Procedure expects parameter '@statement'.");
                        Dictionary<string, object> inner = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        if (values.Count > 1 && values[1] != null)
                        {
                            List<Tok> decl = Lexer.Lex(Values.ToText(values[1]));
                            int index = 2;
                            foreach (List<Tok> d in Args(decl, 0, decl.Count))
                            {
                                string name = d[0].Text.ToLowerInvariant();
                                string type = Render(d, 1, d.Count);
                                object v = null;
                                if (named != null && named.ContainsKey(name)) v = named[name];
                                else if (index < values.Count) v = values[index];
                                index++;
                                inner[name] = Values.Coerce(v, type);
                            }
                        }
                        new Interpreter(_req, inner).Run(Values.ToText(values[0]));
                        return;
                    }
                case "sp_trace_create":
                    {
                        // Every argument except the output id is ignored in this stub, unlike SQL
                        // Server, whose sp_trace_create takes options, a file, a maximum size and
                        // a stop time.
                        int id = Traces.Create();
                        if (outVar != null) _vars[outVar] = (long)id;
                        return;
                    }
                case "sp_trace_setevent":
                    Traces.Get(Int(values, 0)).SetEvent(Int(values, 1), Int(values, 2), Int(values, 3) != 0);
                    return;
                case "sp_trace_setfilter":
                    Traces.Get(Int(values, 0)).SetFilter(Int(values, 1), Int(values, 2), Int(values, 3), values[4]);
                    return;
                case "sp_trace_setstatus":
                    Traces.SetStatus(Int(values, 0), Int(values, 1));
                    return;
                case "sp_trace_getdata":
                    Traces.Get(Int(values, 0));
                    Streaming = true;
                    _req.Stream(Int(values, 0));
                    return;
            }
            throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
        }

        static int Int(List<object> values, int i)
        {
            if (i >= values.Count || values[i] == null) throw new SqlError(214, "Procedure expects parameter " + (i + 1) + ".");
            return Convert.ToInt32(values[i]);
        }

        void Login(List<Tok> toks, int start, int end, bool create)
        {
            string name = Name(toks[start + 2]);
            int pw = -1;
            for (int i = start; i < end - 2; i++)
                if (toks[i].Is("PASSWORD") && toks[i + 1].Is("=")) { pw = i + 2; break; }
            if (pw < 0) throw new SqlError(102, "Incorrect syntax near '" + name + "'.");
            string password = Values.ToText(Literal(toks[pw]));
            // CREATE LOGIN on an existing name overwrites its password in this stub, while SQL
            // Server fails with error 15025. Only PASSWORD is read from either statement.
            if (create) Session.AddLogin(name, password);
            else Session.ChangePassword(name, password);
            Dictionary<int, object> cols = _req.Session.EventColumns(DateTime.Now);
            cols[Cols.TargetLoginName] = name;
            cols[Cols.TextData] = Render(toks, start, end);
            cols[Cols.EventSubClass] = 1;
            cols[Cols.Success] = 1;
            Traces.Raise(create ? 104 : 107, cols);
        }

        /// <summary>
        /// db..table, db.owner.table and [db]..[table] become one table token; db..sysobjects and
        /// master..sysdatabases included. (NOLOCK) goes.
        /// </summary>
        List<Tok> Qualify(List<Tok> toks, int start, int end, List<string> tables)
        {
            List<Tok> r = new List<Tok>();
            for (int i = start; i < end; i++)
            {
                Tok t = toks[i];
                if ((t.Kind == TokKind.Ident || t.Kind == TokKind.QIdent) && i + 3 < end && toks[i + 1].Is("."))
                {
                    int j = i + 2;
                    if (toks[j].Is(".")) j++;
                    else if (i + 4 < end && toks[j + 1].Is(".") && (toks[j].Kind == TokKind.Ident || toks[j].Kind == TokKind.QIdent)) j += 2;
                    else { r.Add(t); continue; }
                    Tok table = new Tok(TokKind.Table, toks[j].Text);
                    table.Db = t.Text;
                    r.Add(table);
                    if (!toks[j].Text.StartsWith("sys", StringComparison.OrdinalIgnoreCase)) tables.Add(table.Text);
                    i = j;
                    continue;
                }
                if (t.Is("(") && i + 2 < end && toks[i + 1].Is("NOLOCK") && toks[i + 2].Is(")")) { i += 2; continue; }
                r.Add(t);
            }
            return r;
        }

        void CreateTable(List<Tok> toks, int start, int end, List<string> tables)
        {
            List<Tok> q = Qualify(toks, start, end, tables);
            Tok table = q[0];
            if (table.Kind != TokKind.Table) { table = new Tok(TokKind.Table, table.Text); table.Db = _req.Session.Database; tables.Add(table.Text); }
            int open = 1, close = Matching(q, open);
            List<string> defs = new List<string>();
            List<string> keys = new List<string>();
            foreach (List<Tok> def in Args(q, open + 1, close))
            {
                int pk = def.FindIndex(x => x.Is("PRIMARY"));
                List<Tok> col = pk >= 0 ? def.GetRange(0, pk) : def;
                if (pk >= 0)
                {
                    int keyOpen = def.FindIndex(pk, x => x.Is("("));
                    if (keyOpen >= 0) keys.Add("PRIMARY KEY (" + Render(def, keyOpen + 1, Matching(def, keyOpen)) + ")");
                    else col = def;
                }
                if (col.Count == 0) continue;
                StringBuilder sb = new StringBuilder("\"" + col[0].Text + "\" ");
                bool identity = col.Exists(x => x.Is("IDENTITY"));
                string type = col[1].Text + ((col.Count > 2 && col[2].Is("(")) ? "(" + Render(col, 3, Matching(col, 2)) + ")" : "");
                sb.Append(identity ? "INTEGER" : type);
                for (int i = 2; i < col.Count; i++)
                {
                    if (col[i].Is("IDENTITY") || (col[i].Is("(") && i == 2)) { i = Matching(col, i + (col[i].Is("(") ? 0 : 1)); continue; }
                    if (col[i].Is("COLLATE")) { if (col[i + 1].Text.Contains("_CI_")) sb.Append(" COLLATE NOCASE"); i++; continue; }
                    // Any DEFAULT becomes the current local time in this stub, whatever expression
                    // the statement gives, while SQL Server keeps the given expression.
                    if (col[i].Is("DEFAULT")) { sb.Append(" DEFAULT (strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'))"); i = col[i + 1].Is("(") ? Matching(col, i + 1) : i + 1; continue; }
                    if (col[i].Is("CLUSTERED") || col[i].Is("NONCLUSTERED")) continue;
                    if (col[i].Is("ON")) break;
                    sb.Append(" " + col[i].Text);
                }
                defs.Add(sb.ToString());
            }
            defs.AddRange(keys);
            lock (Store.Lock)
            {
                string schema = Store.Schema(table.Db);
                Store.NonQuery("CREATE TABLE \"" + schema + "\".\"" + table.Text + "\" (" + string.Join(", ", defs) + ")", null);
                Store.NonQuery("INSERT INTO \"" + schema + "\".sysobjects (name, xtype) VALUES (@n, 'U')", new Dictionary<string, object> { { "@n", table.Text } });
            }
        }

        void Query(List<Tok> toks, int start, int end, List<string> tables)
        {
            if (toks[start].Is("SELECT"))
            {
                List<KeyValuePair<string, string>> cols = new List<KeyValuePair<string, string>>();
                List<object[]> rows = Select(toks, start, end, tables, cols);
                _req.Result(Columns(cols, rows), rows);
            }
            else
            {
                Dictionary<string, object> p;
                string sql = Translate(toks, start, end, tables, out p);
                _req.Count(Store.NonQuery(sql, p));
            }
        }

        List<object[]> Select(List<Tok> toks, int start, int end, List<string> tables, List<KeyValuePair<string, string>> cols = null)
        {
            Dictionary<string, object> p;
            string sql = Translate(toks, start, end, tables, out p);
            return Store.Query(sql, p, cols);
        }

        /// <summary>
        /// The TDS types of a result: from the declared column types, else from the values.
        /// </summary>
        static List<Column> Columns(List<KeyValuePair<string, string>> cols, List<object[]> rows)
        {
            List<Column> result = new List<Column>();
            for (int i = 0; i < cols.Count; i++)
            {
                string decl = cols[i].Value.ToLowerInvariant();
                ColType type;
                if (decl.Contains("bigint")) type = ColType.BigInt;
                else if (decl.Contains("smallint")) type = ColType.SmallInt;
                else if (decl.Contains("int") || decl.Contains("bit")) type = ColType.Int;
                else if (decl.Contains("date") || decl.Contains("time")) type = ColType.DateTime;
                else if (decl.Contains("char") || decl.Contains("text")) type = ColType.NVarChar;
                else if (decl.Contains("binary") || decl.Contains("image") || decl.Contains("blob")) type = ColType.VarBinary;
                else if (decl.Contains("float") || decl.Contains("real") || decl.Contains("decimal") || decl.Contains("numeric")) type = ColType.Float;
                else
                {
                    type = ColType.NVarChar;
                    bool any = false, allInt = true, allLong = true, allDouble = true;
                    foreach (object[] row in rows)
                    {
                        object v = row[i];
                        if (v == null || v is DBNull) continue;
                        if (!any && v is DateTime) { type = ColType.DateTime; break; }
                        if (!any && v is byte[]) { type = ColType.VarBinary; break; }
                        any = true;
                        bool isLong = v is long || v is int || v is short || v is byte;
                        allLong &= isLong;
                        allInt &= isLong && Convert.ToInt64(v) >= int.MinValue && Convert.ToInt64(v) <= int.MaxValue;
                        allDouble &= isLong || v is double || v is float || v is decimal;
                    }
                    if (any && type == ColType.NVarChar)
                        type = allInt ? ColType.Int : allLong ? ColType.BigInt : allDouble ? ColType.Float : ColType.NVarChar;
                }
                result.Add(new Column(cols[i].Key, type));
            }
            return result;
        }

        /// <summary>
        /// The statement in SQLite's dialect; variables become parameters.
        /// </summary>
        string Translate(List<Tok> toks, int start, int end, List<string> tables, out Dictionary<string, object> parameters)
        {
            List<Tok> t = Qualify(toks, start, end, tables);
            parameters = new Dictionary<string, object>();
            string limit = null;
            for (int i = 0; i < t.Count; i++)
            {
                Tok k = t[i];
                if (k.Is("::") && i + 4 < t.Count && t[i + 1].Is("fn_trace_getfilterinfo"))
                {
                    int close = Matching(t, i + 2);
                    int id = Convert.ToInt32(Eval(t, i + 3, close));
                    lock (Store.Lock) Traces.FilterInfoTable(id);
                    t.RemoveRange(i, close - i + 1);
                    t.Insert(i, new Tok(TokKind.Ident, "temp.fn_trace_getfilterinfo"));
                }
                else if (i == 1 && k.Is("TOP") && t[0].Is("SELECT"))
                {
                    limit = t[i + 1].Text;
                    t.RemoveRange(i, 2);
                    i--;
                }
                else if (k.Is("isnull")) k.Text = "ifnull";
                else if (k.Is("getdate") && i + 4 < t.Count && t[i + 3].Is("-"))
                {
                    t.RemoveRange(i, 4);
                    t.InsertRange(i, Lexer.Lex("tsql_adddays(getdate(), -1 *"));
                    int st = i + 9, en = st + 1;
                    if (t[st].Is("(")) en = Matching(t, st) + 1;
                    t.Insert(en, new Tok(TokKind.Op, ")"));
                }
                else if ((k.Is("convert") || k.Is("cast") || k.Is("datepart")) && i + 1 < t.Count && t[i + 1].Is("("))
                {
                    int close = Matching(t, i + 1);
                    if (k.Is("datepart"))
                    {
                        k.Text = "tsql_datepart";
                        t[i + 2] = new Tok(TokKind.Str, t[i + 2].Text);
                        continue;
                    }
                    List<List<Tok>> args = Args(t, i + 2, close);
                    List<Tok> value, type, style = Lexer.Lex("NULL");
                    if (k.Is("cast"))
                    {
                        List<Tok> inner = args[0];
                        int asAt = inner.FindLastIndex(x => x.Is("AS"));
                        value = inner.GetRange(0, asAt);
                        type = inner.GetRange(asAt + 1, inner.Count - asAt - 1);
                    }
                    else
                    {
                        type = args[0];
                        value = args[1];
                        if (args.Count > 2) style = args[2];
                    }
                    List<Tok> call = Lexer.Lex("tsql_cast(");
                    call.AddRange(value);
                    call.Add(new Tok(TokKind.Op, ","));
                    call.Add(new Tok(TokKind.Str, Render(type, 0, type.Count)));
                    call.Add(new Tok(TokKind.Op, ","));
                    call.AddRange(style);
                    call.Add(new Tok(TokKind.Op, ")"));
                    t.RemoveRange(i, close - i + 1);
                    t.InsertRange(i, call);
                    i += 1;
                }
            }
            if (t.Count > 0 && t[0].Is("SELECT")) AliasesToAs(t);
            StringBuilder sb = new StringBuilder();
            foreach (Tok k in t)
            {
                switch (k.Kind)
                {
                    case TokKind.Var:
                        if (k.Text.Equals("@@version", StringComparison.OrdinalIgnoreCase)) { sb.Append(Quote(Session.Version)); break; }
                        object v = Literal(k);
                        string name = "@" + k.Text.Substring(1).ToLowerInvariant();
                        parameters[name] = v is string ? Values.NormalizeDate((string)v) : v;
                        sb.Append(name);
                        break;
                    case TokKind.Table:
                        sb.Append("\"" + Store.Schema(k.Db) + "\".\"" + k.Text + "\"");
                        break;
                    default:
                        sb.Append(Render1(k));
                        break;
                }
                sb.Append(' ');
            }
            if (limit != null) sb.Append(" LIMIT " + limit);
            return sb.ToString();
        }

        /// <summary>
        /// In a select list, name = expr becomes expr AS name.
        /// </summary>
        static void AliasesToAs(List<Tok> t)
        {
            int depth = 0, itemStart = 1;
            for (int i = 1; i <= t.Count; i++)
            {
                bool atEnd = i == t.Count || (depth == 0 && t[i].Is("FROM"));
                if (i < t.Count && t[i].Is("(")) depth++;
                else if (i < t.Count && t[i].Is(")")) depth--;
                if (atEnd || (depth == 0 && t[i].Is(",")))
                {
                    if (i - itemStart > 2 && t[itemStart + 1].Is("=") && (t[itemStart].Kind == TokKind.Ident || t[itemStart].Kind == TokKind.QIdent))
                    {
                        Tok alias = t[itemStart];
                        t.RemoveRange(itemStart, 2);
                        i -= 2;
                        t.Insert(i, new Tok(TokKind.Ident, "AS"));
                        t.Insert(i + 1, new Tok(TokKind.QIdent, alias.Text));
                        i += 2;
                    }
                    itemStart = i + 1;
                    if (atEnd) break;
                }
            }
        }

        static string Quote(string s) { return "'" + s.Replace("'", "''") + "'"; }

        static string Render1(Tok k)
        {
            switch (k.Kind)
            {
                case TokKind.Str: return Quote(Values.NormalizeDate(k.Text));
                case TokKind.QIdent: return "\"" + k.Text + "\"";
                case TokKind.Hex: return "X'" + k.Text + "'";
                case TokKind.Table: return "\"" + Store.Schema(k.Db) + "\".\"" + k.Text + "\"";
            }
            return k.Text;
        }

        public static string Render(List<Tok> toks, int start, int end)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = start; i < end; i++)
            {
                if (sb.Length > 0) sb.Append(' ');
                Tok k = toks[i];
                sb.Append(k.Kind == TokKind.Str ? Quote(k.Text) : k.Kind == TokKind.QIdent ? "[" + k.Text + "]" : k.Kind == TokKind.Hex ? "0x" + k.Text : k.Kind == TokKind.Table ? k.Db + ".." + k.Text : k.Text);
            }
            return sb.ToString();
        }
    }
}
