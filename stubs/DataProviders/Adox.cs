// Stand-in for the ADODB and ADOX COM libraries, for the one thing the data layer asks of them: the creation and
// change dates of a table. The Access stand-in (DataProviders.SqliteStandIn) records those dates in the SQLite
// file whenever it runs CREATE TABLE or ALTER TABLE.
using System;
using DataProviders;

namespace ADODB
{
    public interface Connection
    {
        void Open(string ConnectionString, string UserID, string Password, int Options);
        void Close();
    }

    public class ConnectionClass : Connection
    {
        internal string DataSource;

        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            DataSource = SqliteStandIn.LocalPath(SqliteStandIn.Part(ConnectionString, "Data Source"));
            if (!System.IO.File.Exists(DataSource))
                throw new System.IO.FileNotFoundException("Could not find file '" + DataSource + "'.", DataSource);
        }

        public void Close() { DataSource = null; }
    }
}

namespace ADOX
{
    public interface _Catalog
    {
        object ActiveConnection { get; set; }
        Tables Tables { get; }
    }

    public interface Catalog : _Catalog { }

    public class CatalogClass : Catalog
    {
        public object ActiveConnection { get; set; }
        public Tables Tables => new Tables(((ADODB.ConnectionClass)ActiveConnection).DataSource);
    }

    public class Tables
    {
        readonly string file;

        internal Tables(string file) { this.file = file; }

        public Table this[string name] => new TableClass(SqliteStandIn.TableDates(file, name));
    }

    public interface _Table
    {
        object DateCreated { get; }
        object DateModified { get; }
    }

    public interface Table : _Table { }

    class TableClass : Table
    {
        readonly DateTime[] dates;

        public TableClass(DateTime[] dates) { this.dates = dates; }

        public object DateCreated => dates[0];
        public object DateModified => dates[1];
    }
}
