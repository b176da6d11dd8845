using System;
using System.IO;
using AccessModule;

namespace FMEA.Tests
{
    /// <summary>
    /// A class whose tests read whole lists (reports, the home page) starts on a fresh database, so rows other
    /// classes wrote do not change what it reads.
    /// </summary>
    public class FreshDatabase
    {
        public FreshDatabase()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "FMEAEx6.sql");
            string mdb = DataProviders.SqliteStandIn.LocalPath(AccessDB.getDBPath(false));
            File.Delete(mdb);
            DataProviders.SqliteStandIn.CreateFromScript(mdb, script);
            var ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
            ini.IniWriteValue("serverdetails", "datasource", Path.Combine(Path.GetTempPath(), "fmea-sql-" + Guid.NewGuid().ToString("N")));
        }
    }
}
