// Stand-in: the shared core of the Access (Jet/OleDb) and SQL Server (SqlClient) stand-ins. Every command runs
// on SQLite through Mono.Data.Sqlite; results are read whole into memory, so several readers can stay open
// while other commands write.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace DataProviders
{
    public static class SqliteStandIn
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Makes an SQLite database file from a plain SQL script (and optional extra statements).</summary>
        public static void CreateFromScript(string dbFile, string scriptFile, string extraSql = "")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(dbFile)));
            using (var con = new SqliteConnection("Data Source=" + dbFile))
            {
                con.Open();
                Exec(con, File.ReadAllText(scriptFile) + "\n" + extraSql);
            }
        }

        /// <summary>Windows-style path from a connection string made usable here (backslashes to slashes).</summary>
        public static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Trim().Replace('\\', '/') : path.Trim();
        }

        /// <summary>Key=value pairs of a connection string, keys without case.</summary>
        public static string Part(string connectionString, string key)
        {
            foreach (string pair in (connectionString ?? "").Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && string.Equals(pair.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return pair.Substring(eq + 1).Trim();
            }
            return "";
        }

        internal static void Exec(SqliteConnection con, string sql, params object[] args)
        {
            using (SqliteCommand cmd = Command(con, sql, args))
                cmd.ExecuteNonQuery();
        }

        internal static DataTable Query(SqliteConnection con, string sql, params object[] args)
        {
            int affected;
            using (SqliteCommand cmd = Command(con, sql, args))
                return Buffer(cmd, out affected);
        }

        static SqliteCommand Command(SqliteConnection con, string sql, object[] args)
        {
            SqliteCommand cmd = con.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.Add(new SqliteParameter("@a" + i, args[i]));
            return cmd;
        }

        /// <summary>Creation and change dates of a table, kept by the stand-in in table StandInTableDates.</summary>
        public static DateTime[] TableDates(string dbFile, string table)
        {
            using (var con = new SqliteConnection("Data Source=" + dbFile))
            {
                con.Open();
                DataTable t = Query(con, "SELECT DateCreated, DateModified FROM StandInTableDates WHERE TableName = @a0", table);
                if (t.Rows.Count == 0)
                    throw new ArgumentException("Item cannot be found in the collection: " + table);
                return new[] { (DateTime)t.Rows[0][0], (DateTime)t.Rows[0][1] };
            }
        }

        // ---- SQL text: the Jet and T-SQL forms that SQLite lacks ----

        static readonly string[][] Rewrites =
        {
            new[] { @"^\s*DELETE\s+\*\s+FROM\b", "DELETE FROM" },
            new[] { @"^\s*IF\s+EXISTS\s*\((.*)\)\s*SELECT\s+1\s+ELSE\s+SELECT\s+0\s*$", "SELECT EXISTS($1)" },
            new[] { @"\bINFORMATION_SCHEMA\.TABLES\b", "(SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table')" },
            new[] { @"\bvarbinary\s*\(\s*max\s*\)", "BLOB" },
            new[] { @"(\W\d+)(and|or)\b", "$1 $2" },
        };

        static string Translate(string sql)
        {
            foreach (string[] r in Rewrites)
                sql = Regex.Replace(sql, r[0], r[1], RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return sql;
        }

        /// <summary>
        /// Runs one command: translates the text, binds the parameters (by position for OleDb, by name for
        /// SqlClient), keeps the table dates for CREATE/ALTER TABLE, and returns the rows read.
        /// </summary>
        internal static DataTable Run(StandInConnection connection, string text, IEnumerable<StandInParameter> parameters, bool byName, out int affected)
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            SqliteConnection con = connection.Sqlite;
            string sql = Translate(text ?? "");
            List<StandInParameter> ps = parameters.ToList();
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = Bind(sql, ps, byName, cmd, connection.DateColumns);
                Match ddl = Regex.Match(sql, @"^\s*(CREATE|ALTER)\s+TABLE\s+\[?(\w+)\]?(.*\bDROP\s+COLUMN\b)?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                // SQLite cannot drop the only column of a table: give the table a spare column first.
                if (ddl.Groups[3].Success && Query(con, "SELECT name FROM pragma_table_info(@a0)", ddl.Groups[2].Value).Rows.Count == 1)
                    Exec(con, "ALTER TABLE [" + ddl.Groups[2].Value + "] ADD StandInKeep integer");
                DataTable result = Buffer(cmd, out affected);
                if (ddl.Success)
                {
                    Exec(con, "CREATE TABLE IF NOT EXISTS StandInTableDates(TableName TEXT PRIMARY KEY COLLATE NOCASE, DateCreated DATETIME, DateModified DATETIME)");
                    Exec(con, "INSERT INTO StandInTableDates VALUES(@a0, @a1, @a1) ON CONFLICT(TableName) DO UPDATE SET DateModified = excluded.DateModified"
                        + (ddl.Groups[1].Value.ToUpperInvariant() == "CREATE" ? ", DateCreated = excluded.DateCreated" : ""),
                        ddl.Groups[2].Value, ToText(DateTime.Now));
                    connection.DateColumns = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Replaces each placeholder (@name or ?) outside string literals by @pN and binds its value. A text
        /// or date value bound to a date column (or as a date type) is stored in the one canonical form.
        /// </summary>
        static string Bind(string sql, List<StandInParameter> ps, bool byName, SqliteCommand cmd, HashSet<string> dateColumns)
        {
            Match insert = Regex.Match(sql, @"^\s*INSERT\s+INTO\s+[^(]+\(([^)]*)\)\s*VALUES\s*\(", RegexOptions.IgnoreCase);
            string[] insertColumns = insert.Success ? insert.Groups[1].Value.Split(',').Select(c => c.Trim().Trim('[', ']')).ToArray() : new string[0];
            var sb = new StringBuilder();
            int n = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                {
                    int end = i + 1;
                    while (end < sql.Length && !(sql[end] == '\'' && (end + 1 == sql.Length || sql[end + 1] != '\'')))
                        end += sql[end] == '\'' ? 2 : 1;
                    sb.Append(sql, i, Math.Min(end + 1, sql.Length) - i);
                    i = end;
                    continue;
                }
                if (c != '?' && !(c == '@' && i + 1 < sql.Length && (char.IsLetterOrDigit(sql[i + 1]) || sql[i + 1] == '_')))
                {
                    sb.Append(c);
                    continue;
                }
                int j = i + 1;
                while (c == '@' && j < sql.Length && (char.IsLetterOrDigit(sql[j]) || sql[j] == '_'))
                    j++;
                string name = sql.Substring(i, j - i).TrimStart('@');
                StandInParameter p = byName
                    ? ps.FirstOrDefault(x => string.Equals((x.ParameterName ?? "").TrimStart('@'), name, StringComparison.OrdinalIgnoreCase))
                    : (n < ps.Count ? ps[n] : null);
                if (p == null)
                    throw new InvalidOperationException(byName ? "Must declare the scalar variable \"@" + name + "\"." : "No value given for one or more required parameters.");
                // The column the value goes to: "col = ?", "col <= ?" ..., or its place in an INSERT list.
                Match before = Regex.Match(sb.ToString(), @"\[?(\w+)\]?\s*(=|<>|<=|>=|<|>)\s*$");
                string column = before.Success ? before.Groups[1].Value : null;
                if (column == null && insert.Success && i > insert.Length)
                {
                    int k = sql.Substring(insert.Length, i - insert.Length).Count(ch => ch == ',');
                    column = k < insertColumns.Length ? insertColumns[k] : null;
                }
                bool dateColumn = column != null && dateColumns.Contains(column);
                cmd.Parameters.Add(new SqliteParameter("@p" + n, p.Convert(dateColumn)));
                sb.Append("@p" + n);
                n++;
                i = j - 1;
            }
            return sb.ToString();
        }

        internal static string ToText(DateTime d)
        {
            return d.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Text as a date the way the program writes it (its own culture), else ISO and yyyy/MM/dd.</summary>
        internal static object ParseDate(string s)
        {
            DateTime d;
            if (DateTime.TryParseExact(s, new[] { DateFormat, "yyyy-MM-dd", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
                return d;
            return s;
        }

        // ---- reading ----

        internal static bool IsDateType(string declared)
        {
            return declared.IndexOf("DATE", StringComparison.OrdinalIgnoreCase) >= 0 || declared.IndexOf("TIME", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>A cell as stored; Mono.Data.Sqlite's typed reads fail when a value does not fit the declared type.</summary>
        static object Raw(SqliteDataReader r, int i, bool date)
        {
            if (r.IsDBNull(i))
                return DBNull.Value;
            try { return date ? ParseDate(r.GetString(i)) : r.GetValue(i); }
            catch (InvalidCastException) { }
            catch (FormatException) { }
            try { return r.GetString(i); }
            catch (InvalidCastException) { return r.GetDouble(i); }
        }

        /// <summary>
        /// Reads every row: dates as DateTime, whole numbers as Int32 (Jet Long) when they fit, names as the
        /// bare column names. A column whose values do not share one type is typed object.
        /// </summary>
        internal static DataTable Buffer(SqliteCommand cmd, out int affected)
        {
            var table = new DataTable();
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                var rows = new List<object[]>();
                string[] declared = new string[r.FieldCount];
                bool[] dates = new bool[r.FieldCount];
                for (int i = 0; i < r.FieldCount; i++)
                    dates[i] = IsDateType(declared[i] = r.GetDataTypeName(i) ?? "");
                while (r.Read())
                {
                    object[] row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        object v = Raw(r, i, dates[i]);
                        DateTime d;
                        if (v is long && (long)v >= int.MinValue && (long)v <= int.MaxValue)
                            v = (int)(long)v;
                        // An expression such as MAX(AuditDate) has no declared type: a date in the stored form is a date.
                        else if (v is string && declared[i] == "" && DateTime.TryParseExact((string)v, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out d))
                            v = d;
                        row[i] = v;
                    }
                    rows.Add(row);
                }
                for (int i = 0; i < r.FieldCount; i++)
                {
                    Type[] types = rows.Where(x => x[i] != DBNull.Value).Select(x => x[i].GetType()).Distinct().ToArray();
                    Type type = types.Length == 1 ? types[0] : types.Length > 1 ? typeof(object) : dates[i] ? typeof(DateTime) : r.GetFieldType(i);
                    if (type == typeof(long))
                        type = typeof(int);
                    string name = r.GetName(i);
                    for (int k = 1; table.Columns.Contains(name); k++)
                        name = r.GetName(i) + k;
                    table.Columns.Add(name, type);
                }
                foreach (object[] row in rows)
                    table.Rows.Add(row);
                r.Close();
                affected = r.RecordsAffected;
            }
            table.AcceptChanges();
            return table;
        }
    }

    /// <summary>A connection to one SQLite file; the OleDb and SqlClient stand-ins differ only in how they find it.</summary>
    public abstract class StandInConnection : IDisposable
    {
        internal SqliteConnection Sqlite;
        HashSet<string> dateColumns;

        protected abstract string FilePath();

        public ConnectionState State
        {
            get { return Sqlite != null && Sqlite.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            string path = FilePath();
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            Sqlite = new SqliteConnection("Data Source=" + path);
            // A connection the program leaves open is closed by its handle's own finalizer: Mono.Data.Sqlite's connection
            // finalizer closes that handle once more, and the second close crashes the process.
            GC.SuppressFinalize(Sqlite);
            Sqlite.Open();
            // SQLite keeps the schema's ON DELETE CASCADE only on a connection that asks for it.
            SqliteStandIn.Exec(Sqlite, "PRAGMA foreign_keys = ON");
        }

        public void Close()
        {
            if (Sqlite != null)
                Sqlite.Close();
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>Names of the columns declared as dates in any table.</summary>
        internal HashSet<string> DateColumns
        {
            get
            {
                if (dateColumns == null)
                {
                    dateColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                    foreach (DataRow row in SqliteStandIn.Query(Sqlite, "SELECT p.name, p.type FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table'").Rows)
                        if (SqliteStandIn.IsDateType(row[1].ToString()))
                            dateColumns.Add(row[0].ToString());
                }
                return dateColumns;
            }
            set { dateColumns = value; }
        }

        /// <summary>"Tables" (TABLE_NAME) or "Columns" (TABLE_NAME, COLUMN_NAME, DATA_TYPE); restriction 2 is the table name.</summary>
        public DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            string table = restrictionValues != null && restrictionValues.Length > 2 ? restrictionValues[2] : null;
            string sql = "SELECT m.name AS TABLE_NAME" + (collectionName.Equals("Columns", StringComparison.OrdinalIgnoreCase)
                ? ", p.name AS COLUMN_NAME, p.type AS DATA_TYPE FROM sqlite_master m, pragma_table_info(m.name) p" : " FROM sqlite_master m")
                + " WHERE m.type = 'table' AND m.name NOT LIKE 'sqlite%' AND m.name NOT LIKE 'StandIn%'"
                + (table == null ? "" : " AND m.name = @a0 COLLATE NOCASE");
            return table == null ? SqliteStandIn.Query(Sqlite, sql) : SqliteStandIn.Query(Sqlite, sql, table);
        }
    }

    public abstract class StandInTransaction : IDisposable
    {
        readonly StandInConnection connection;
        bool done;

        protected StandInTransaction(StandInConnection connection)
        {
            this.connection = connection;
            SqliteStandIn.Exec(connection.Sqlite, "BEGIN");
        }

        public void Commit() { End("COMMIT"); }
        public void Rollback() { End("ROLLBACK"); }
        public void Dispose() { if (!done) End("ROLLBACK"); }

        void End(string sql)
        {
            if (done)
                throw new InvalidOperationException("This transaction has completed; it is no longer usable.");
            done = true;
            SqliteStandIn.Exec(connection.Sqlite, sql);
        }
    }

    public abstract class StandInParameter
    {
        public string ParameterName { get; set; }
        public object Value { get; set; }
        protected abstract DbType Kind { get; }

        /// <summary>The value as SQLite should store it, turned to the declared type first.</summary>
        internal object Convert(bool dateColumn)
        {
            object v = Value ?? DBNull.Value;
            if (v == DBNull.Value)
                return v;
            if (Kind == DbType.DateTime || dateColumn || v is DateTime)
            {
                if (v is string && ((string)v).Trim() == "")
                    return DBNull.Value;
                object d = v is string ? SqliteStandIn.ParseDate((string)v) : v;
                return d is DateTime ? SqliteStandIn.ToText((DateTime)d) : d.ToString();
            }
            if (Kind == DbType.Int32 && v is string)
                return System.Convert.ToInt32(v);
            if (Kind == DbType.Boolean)
                return System.Convert.ToBoolean(v) ? 1 : 0;
            return v;
        }
    }

    /// <summary>A command: text, connection, parameters; runs through SqliteStandIn.Run.</summary>
    public abstract class StandInCommand : IDisposable
    {
        public string CommandText { get; set; }
        protected abstract StandInConnection Con { get; }
        protected abstract IEnumerable<StandInParameter> Params { get; }
        protected abstract bool ByName { get; }

        protected DataTable Run()
        {
            int affected;
            return SqliteStandIn.Run(Con, CommandText, Params, ByName, out affected);
        }

        public int ExecuteNonQuery()
        {
            int affected;
            SqliteStandIn.Run(Con, CommandText, Params, ByName, out affected);
            return affected;
        }

        /// <summary>First column of the first row; null when there is no row, DBNull for a NULL.</summary>
        public object ExecuteScalar()
        {
            DataTable t = Run();
            return t.Rows.Count > 0 && t.Columns.Count > 0 ? t.Rows[0][0] : null;
        }

        public void Dispose() { }
    }

    /// <summary>A reader over rows already read; names are found without regard to case.</summary>
    public abstract class StandInReader : DbDataReader
    {
        readonly DataTableReader r;

        protected StandInReader(DataTable table) { r = table.CreateDataReader(); }

        public override object this[int ordinal] => r[ordinal];
        public override object this[string name] => r[GetOrdinal(name)];
        public override int Depth => 0;
        public override int FieldCount => r.FieldCount;
        public override bool HasRows => r.HasRows;
        public override bool IsClosed => r.IsClosed;
        public override int RecordsAffected => -1;
        public override bool GetBoolean(int ordinal) => System.Convert.ToBoolean(r[ordinal]);
        public override byte GetByte(int ordinal) => System.Convert.ToByte(r[ordinal]);
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        public override char GetChar(int ordinal) => r.GetChar(ordinal);
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        public override string GetDataTypeName(int ordinal) => r.GetDataTypeName(ordinal);
        public override DateTime GetDateTime(int ordinal) => System.Convert.ToDateTime(r[ordinal]);
        public override decimal GetDecimal(int ordinal) => System.Convert.ToDecimal(r[ordinal]);
        public override double GetDouble(int ordinal) => System.Convert.ToDouble(r[ordinal]);
        public override System.Collections.IEnumerator GetEnumerator() => new DbEnumerator(this);
        public override Type GetFieldType(int ordinal) => r.GetFieldType(ordinal);
        public override float GetFloat(int ordinal) => System.Convert.ToSingle(r[ordinal]);
        public override Guid GetGuid(int ordinal) => r.GetGuid(ordinal);
        public override short GetInt16(int ordinal) => System.Convert.ToInt16(r[ordinal]);
        public override int GetInt32(int ordinal) => System.Convert.ToInt32(r[ordinal]);
        public override long GetInt64(int ordinal) => System.Convert.ToInt64(r[ordinal]);
        public override string GetName(int ordinal) => r.GetName(ordinal);
        public override string GetString(int ordinal) => r.GetString(ordinal);
        public override object GetValue(int ordinal) => r.GetValue(ordinal);
        public override int GetValues(object[] values) => r.GetValues(values);
        public override bool IsDBNull(int ordinal) => r.IsDBNull(ordinal);
        public override bool NextResult() => false;
        public override bool Read() => r.Read();
        public override void Close() => r.Close();
        public override DataTable GetSchemaTable() => r.GetSchemaTable();

        public override int GetOrdinal(string name)
        {
            for (int i = 0; i < r.FieldCount; i++)
                if (string.Equals(r.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                    return i;
            throw new IndexOutOfRangeException(name);
        }
    }
}
