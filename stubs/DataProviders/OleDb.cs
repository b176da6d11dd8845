// Stand-in for System.Data.OleDb over the Access (Jet) engine: the .mdb/.dat file named by "Data Source" is an
// SQLite database, reached through DataProviders.SqliteStandIn. Parameters are bound by position, as OleDb does.
using System.Collections.Generic;
using System.Data;
using DataProviders;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : StandInConnection
    {
        readonly string connectionString;

        /// <summary>
        /// The string is only stored here and is read when the file path is needed, unlike
        /// System.Data.OleDb, whose constructor parses it at once and throws on a malformed string.
        /// </summary>
        public OleDbConnection(string connectionString) { this.connectionString = connectionString; }

        protected override string FilePath() { return SqliteStandIn.LocalPath(SqliteStandIn.Part(connectionString, "Data Source")); }

        public OleDbTransaction BeginTransaction() { return new OleDbTransaction(this); }
    }

    public sealed class OleDbTransaction : StandInTransaction
    {
        internal OleDbTransaction(OleDbConnection connection) : base(connection) { }
    }

    public sealed class OleDbCommand : StandInCommand
    {
        public OleDbCommand() { }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; Connection = connection; }

        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();
        protected override StandInConnection Con => Connection;
        protected override IEnumerable<StandInParameter> Params => Parameters;
        protected override bool ByName => false;

        public OleDbDataReader ExecuteReader() { return new OleDbDataReader(Run()); }
    }

    public sealed class OleDbParameter : StandInParameter
    {
        readonly OleDbType type;

        public OleDbParameter(string name, OleDbType dataType) { ParameterName = name; type = dataType; }

        protected override DbType Kind =>
            type == OleDbType.Date || type == OleDbType.DBDate || type == OleDbType.DBTimeStamp ? DbType.DateTime
            : type == OleDbType.Integer || type == OleDbType.SmallInt ? DbType.Int32
            : type == OleDbType.Boolean ? DbType.Boolean : DbType.Object;
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter Add(string name, OleDbType dataType)
        {
            var p = new OleDbParameter(name, dataType);
            Add(p);
            return p;
        }

        /// <summary>
        /// The size argument is ignored in this stub, unlike System.Data.OleDb, where this overload
        /// also sets the parameter's Size.
        /// </summary>
        public OleDbParameter Add(string name, OleDbType dataType, int size) { return Add(name, dataType); }
    }

    public sealed class OleDbDataReader : StandInReader
    {
        internal OleDbDataReader(DataTable rows) : base(rows) { }
    }

    /// <summary>Kept by the data layer but never filled; holds its command.</summary>
    public sealed class OleDbDataAdapter : IDisposable
    {
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbCommand SelectCommand { get; set; }
        public void Dispose() { }
    }
}
