// Stand-in for System.Data.SqlClient over SQL Server: each catalog is an SQLite file on this machine,
// <Data Source>/<Initial Catalog>.db when Data Source is a folder path, else under the user's local data
// folder (SqlServerStandIn/<Data Source>/<Initial Catalog>.db). A new catalog is made from
// App_Data/FMEAEx6.sql beside the program, plus the two tables only the SQL Server build keeps.
// Parameters are bound by name, as SqlClient does.
using System.Collections.Generic;
using System.Data;
using System.IO;
using DataProviders;

namespace System.Data.SqlClient
{
    public sealed class SqlConnection : StandInConnection
    {
        readonly string connectionString;

        /// <summary>
        /// The string is only stored here and is read when the file path is needed, unlike
        /// SqlClient, whose constructor parses it at once and throws on an unknown keyword.
        /// </summary>
        public SqlConnection(string connectionString) { this.connectionString = connectionString; }

        protected override string FilePath()
        {
            if (connectionString == null)
                throw new InvalidOperationException("The ConnectionString property has not been initialized.");
            string server = SqliteStandIn.Part(connectionString, "Data Source");
            string catalog = SqliteStandIn.Part(connectionString, "Initial Catalog");
            string folder = Path.IsPathRooted(SqliteStandIn.LocalPath(server)) ? SqliteStandIn.LocalPath(server)
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SqlServerStandIn", Safe(server == "" ? "(local)" : server));
            string file = Path.Combine(folder, Safe(catalog == "" ? "master" : catalog) + ".db");
            if (!File.Exists(file))
                SqliteStandIn.CreateFromScript(file, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "FMEAEx6.sql"),
                    "CREATE TABLE tblCompanylogo(fldType TEXT COLLATE NOCASE, fldName TEXT COLLATE NOCASE, fldvalue BLOB);"
                    + "CREATE TABLE tblFilePaths(fldname TEXT COLLATE NOCASE, fldvalue TEXT COLLATE NOCASE);");
            return file;
        }

        static string Safe(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name.Replace('\\', '_');
        }

        public SqlTransaction BeginTransaction() { return new SqlTransaction(this); }
    }

    public sealed class SqlTransaction : StandInTransaction
    {
        internal SqlTransaction(SqlConnection connection) : base(connection) { }
    }

    public sealed class SqlCommand : StandInCommand
    {
        public SqlCommand(string cmdText, SqlConnection connection) { CommandText = cmdText; Connection = connection; }

        public SqlConnection Connection { get; set; }
        public SqlTransaction Transaction { get; set; }
        public SqlParameterCollection Parameters { get; } = new SqlParameterCollection();
        protected override StandInConnection Con => Connection;
        protected override IEnumerable<StandInParameter> Params => Parameters;
        protected override bool ByName => true;

        public SqlDataReader ExecuteReader() { return new SqlDataReader(Run()); }
    }

    public sealed class SqlParameter : StandInParameter
    {
        readonly SqlDbType type;

        public SqlParameter(string name, SqlDbType dataType) { ParameterName = name; type = dataType; }

        protected override DbType Kind =>
            type == SqlDbType.DateTime || type == SqlDbType.Date || type == SqlDbType.SmallDateTime ? DbType.DateTime
            : type == SqlDbType.Int || type == SqlDbType.SmallInt ? DbType.Int32
            : type == SqlDbType.Bit ? DbType.Boolean : DbType.Object;
    }

    public sealed class SqlParameterCollection : List<SqlParameter>
    {
        public SqlParameter Add(string name, SqlDbType dataType)
        {
            var p = new SqlParameter(name, dataType);
            Add(p);
            return p;
        }

        /// <summary>
        /// The size argument is ignored in this stub, unlike SqlClient, where this overload also
        /// sets the parameter's Size.
        /// </summary>
        public SqlParameter Add(string name, SqlDbType dataType, int size) { return Add(name, dataType); }

        public SqlParameter AddWithValue(string name, object value)
        {
            // Every parameter added this way is typed Variant in this stub, unlike SqlClient,
            // which infers the SqlDbType from the value's runtime type.
            var p = new SqlParameter(name, SqlDbType.Variant) { Value = value };
            Add(p);
            return p;
        }
    }

    public sealed class SqlDataReader : StandInReader
    {
        internal SqlDataReader(DataTable rows) : base(rows) { }
    }

    /// <summary>Kept by the data layer but never filled; holds its command.</summary>
    public sealed class SqlDataAdapter : IDisposable
    {
        public SqlDataAdapter(SqlCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlCommand SelectCommand { get; set; }
        public void Dispose() { }
    }
}
