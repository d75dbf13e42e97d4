// Stand-in for Microsoft SQL Server (not the real product): databases kept in SQLite files,
// master plus one file per CREATE DATABASE, with the T-SQL functions the program's queries use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Values
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        public static DateTime ToDateTime(object v)
        {
            if (v is DateTime) return (DateTime)v;
            string text = Convert.ToString(v, CultureInfo.InvariantCulture);
            DateTime d;
            // yyyymmdd, the form that every language setting reads alike
            if (DateTime.TryParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        public static string ToText(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString(DateFormat, CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static readonly Regex DateLiteral = new Regex(@"^\d{1,4}[/-]\d{1,2}[/-]\d{1,4}( \d{1,2}:\d{2}(:\d{2}(\.\d+)?)?( ?[AP]M)?)?$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Date text in any of the usual forms becomes the stored form, so dates compare as text;
        /// date text that is no date in month-day-year order is refused, as us_english refuses it.
        /// </summary>
        public static string NormalizeDate(string s)
        {
            if (!DateLiteral.IsMatch(s.Trim())) return s;
            DateTime d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                return d.ToString(DateFormat, CultureInfo.InvariantCulture);
            throw new SqlError(242, "The conversion of a varchar data type to a datetime data type resulted in an out-of-range value.");
        }

        /// <summary>
        /// A value given for a declared T-SQL type, in the form the store keeps.
        /// </summary>
        public static object Coerce(object v, string sqlType)
        {
            if (v == null) return null;
            string t = sqlType.ToLowerInvariant();
            if (t.Contains("date") || t.Contains("time"))
                return ToText(ToDateTime(v));
            if (t.Contains("int") || t.Contains("bit") || t.Contains("decimal") || t.Contains("numeric") || t.Contains("float") || t.Contains("real") || t.Contains("money"))
            {
                if (v is string) v = decimal.Parse((string)v, CultureInfo.InvariantCulture);
                decimal d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                if (d == decimal.Truncate(d)) return (long)d;
                return (double)d;
            }
            if (t.Contains("binary") || t.Contains("image"))
                return v is byte[] ? v : System.Text.Encoding.Unicode.GetBytes(ToText(v));
            if (v is byte[]) return System.Text.Encoding.Unicode.GetString((byte[])v);
            return ToText(v);
        }
    }

    [SqliteFunction(Name = "getdate", Arguments = 0, FuncType = FunctionType.Scalar)]
    class GetDateFunction : SqliteFunction
    {
        /// <summary>
        /// getdate gives text in the stored date form here, while SQL Server's GETDATE gives a
        /// datetime value.
        /// </summary>
        public override object Invoke(object[] args) { return Values.ToText(DateTime.Now); }
    }

    [SqliteFunction(Name = "tsql_adddays", Arguments = 2, FuncType = FunctionType.Scalar)]
    class AddDaysFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return Values.ToText(Values.ToDateTime(args[0]).AddDays(Convert.ToDouble(args[1], CultureInfo.InvariantCulture)));
        }
    }

    [SqliteFunction(Name = "tsql_datepart", Arguments = 2, FuncType = FunctionType.Scalar)]
    class DatePartFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] == null || args[1] is DBNull) return null;
            DateTime d = Values.ToDateTime(args[1]);
            switch (Convert.ToString(args[0]).ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return d.Year;
                case "mm": case "m": case "month": return d.Month;
                case "dd": case "d": case "day": return d.Day;
                case "hh": case "hour": return d.Hour;
                case "mi": case "n": case "minute": return d.Minute;
                case "ss": case "s": case "second": return d.Second;
                // Weekday always counts Sunday as 1 here, whatever the DATEFIRST setting is; in
                // SQL Server the count follows SET DATEFIRST.
                case "dw": case "weekday": return (int)d.DayOfWeek + 1;
            }
            // Only the parts above are known here. SQL Server also takes quarter, dayofyear, week,
            // millisecond and other parts.
            throw new NotSupportedException("datepart " + args[0]);
        }
    }

    /// <summary>
    /// CAST(x AS type) and CONVERT(type, x[, style]): dates and lengths of character types.
    /// </summary>
    [SqliteFunction(Name = "tsql_cast", Arguments = 3, FuncType = FunctionType.Scalar)]
    class CastFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            object v = args[0];
            if (v == null || v is DBNull) return null;
            string type = Convert.ToString(args[1]).ToLowerInvariant().Replace(" ", "");
            int style = (args[2] == null || args[2] is DBNull) ? 0 : Convert.ToInt32(args[2]);
            if (type.Contains("date") || type.Contains("time")) return Values.ToText(Values.ToDateTime(v));
            // A fractional value rounds to even here, so 1.5 gives 2, while SQL Server's CAST to
            // int truncates 1.5 to 1.
            if (type.Contains("int")) return Convert.ToInt64(v, CultureInfo.InvariantCulture);
            // Of CONVERT's styles only 112 is honored here. SQL Server formats dates by many other
            // style numbers as well.
            string s = style == 112 ? Values.ToDateTime(v).ToString("yyyyMMdd") : (v is byte[] ? System.Text.Encoding.Unicode.GetString((byte[])v) : Values.ToText(v));
            Match m = Regex.Match(type, @"char\((\d+)\)");
            if (m.Success && s.Length > int.Parse(m.Groups[1].Value)) s = s.Substring(0, int.Parse(m.Groups[1].Value));
            return s;
        }
    }

    /// <summary>
    /// The SQLite connection that holds every database: master is the main file, each other
    /// database an attached file. Each call holds Lock; a caller holds it too where several
    /// calls belong together.
    /// </summary>
    static class Store
    {
        public static readonly object Lock = new object();
        static SqliteConnection _conn;
        static string _folder;

        public static void Open(string folder)
        {
            _folder = folder;
            Directory.CreateDirectory(folder);
            SqliteFunction.RegisterFunction(typeof(GetDateFunction));
            SqliteFunction.RegisterFunction(typeof(AddDaysFunction));
            SqliteFunction.RegisterFunction(typeof(DatePartFunction));
            SqliteFunction.RegisterFunction(typeof(CastFunction));
            _conn = new SqliteConnection("Data Source=" + Path.Combine(folder, "master.db"));
            _conn.Open();
            NonQuery("CREATE TABLE IF NOT EXISTS sysdatabases (dbid smallint, name TEXT COLLATE NOCASE UNIQUE)", null);
            NonQuery("CREATE TABLE IF NOT EXISTS sysobjects (id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE, xtype TEXT COLLATE NOCASE)", null);
            NonQuery("INSERT OR IGNORE INTO sysdatabases (dbid, name) VALUES (1, 'master')", null);
            foreach (object[] row in Query("SELECT name FROM sysdatabases WHERE dbid > 1", null, null))
                Attach((string)row[0]);
        }

        static void Attach(string name)
        {
            NonQuery("ATTACH DATABASE @file AS \"" + name + "\"", new Dictionary<string, object> { { "@file", Path.Combine(_folder, name + ".db") } });
            NonQuery("CREATE TABLE IF NOT EXISTS \"" + name + "\".sysobjects (id INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE, xtype TEXT COLLATE NOCASE)", null);
        }

        public static bool DatabaseExists(string name)
        {
            return Query("SELECT dbid FROM sysdatabases WHERE name = @n", new Dictionary<string, object> { { "@n", name } }, null).Count > 0;
        }

        public static int DatabaseId(string name)
        {
            List<object[]> rows = Query("SELECT dbid FROM sysdatabases WHERE name = @n", new Dictionary<string, object> { { "@n", name } }, null);
            return rows.Count > 0 ? Convert.ToInt32(rows[0][0]) : 0;
        }

        public static void CreateDatabase(string name)
        {
            if (!Regex.IsMatch(name, @"^\w+$")) throw new SqlError(102, "Incorrect syntax near '" + name + "'.");
            if (DatabaseExists(name)) throw new SqlError(1801, "Database '" + name + "' already exists.");
            NonQuery("INSERT INTO sysdatabases (dbid, name) SELECT MAX(dbid) + 1, @n FROM sysdatabases", new Dictionary<string, object> { { "@n", name } });
            Attach(name);
        }

        /// <summary>
        /// The SQLite schema name of a database: master is the main file.
        /// </summary>
        public static string Schema(string db)
        {
            if (string.Equals(db, "master", StringComparison.OrdinalIgnoreCase)) return "main";
            if (!DatabaseExists(db)) throw new SqlError(911, "Database '" + db + "' does not exist.");
            return db;
        }

        public static int NonQuery(string sql, Dictionary<string, object> parameters)
        {
            lock (Lock)
            {
                using (SqliteCommand cmd = Command(sql, parameters))
                    return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Every row of a query; names and declared types are given back when asked for.
        /// </summary>
        public static List<object[]> Query(string sql, Dictionary<string, object> parameters, List<KeyValuePair<string, string>> columns)
        {
            List<object[]> rows = new List<object[]>();
            lock (Lock)
            {
                using (SqliteCommand cmd = Command(sql, parameters))
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    if (columns != null)
                        for (int i = 0; i < r.FieldCount; i++)
                            columns.Add(new KeyValuePair<string, string>(r.GetName(i), r.GetDataTypeName(i) ?? ""));
                    while (r.Read())
                    {
                        object[] row = new object[r.FieldCount];
                        for (int i = 0; i < r.FieldCount; i++)
                        {
                            try { row[i] = r.GetValue(i); }
                            catch (FormatException) { row[i] = r.GetString(i); }
                        }
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        static SqliteCommand Command(string sql, Dictionary<string, object> parameters)
        {
            SqliteCommand cmd = new SqliteCommand(sql, _conn);
            if (parameters != null)
                foreach (KeyValuePair<string, object> p in parameters)
                    cmd.Parameters.Add(new SqliteParameter(p.Key, p.Value ?? DBNull.Value));
            return cmd;
        }
    }

    /// <summary>
    /// An error that the client receives as a SQL Server error number and message.
    /// </summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public bool Reported;
        public SqlError(int number, string message) : base(message) { Number = number; }
    }
}
