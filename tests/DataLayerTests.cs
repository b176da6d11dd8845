/*
 * Exercises AccessDB and SqlDBModule directly with the arguments the forms pass, writing rows and
 * reading them back by column name, by ordinal and through DataTable.Load. DataLayerFixture runs
 * once for the "data layer" collection. It builds a fresh database from the schema script and
 * writes the SQL server details into the ini before any test in the collection runs. AdminTests
 * belongs to the same collection, so these classes never run in parallel with it and see each
 * other's rows; each test therefore makes its own FMEA with a distinct number. New ids are read
 * right after each insert through the readNew…ID methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using AccessModule;
using SqlModule;
using Xunit;

// The data layer through AccessDB and SqlDBModule, called the way the forms call them. The provider types are
// never named here (they exist in System.Data too): readers and commands are held with var.
namespace FMEAWindows.Tests
{
    /// <summary>
    /// A fresh FMEAEx6.mdb made from the schema script at the path AccessDB builds (App_Data with backslashes), and
    /// FMEAEx6.ini [serverdetails] naming a fresh SQL Server catalog in a temp folder.
    /// </summary>
    public class DataLayerFixture : IDisposable
    {
        /// <summary>
        /// The data source written to the ini; the SQL catalog file is created inside it.
        /// </summary>
        public readonly string ServerFolder = Path.Combine(Path.GetTempPath(), "fmea-sql-" + Guid.NewGuid().ToString("N"));

        public DataLayerFixture()
        {
            string appData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            string script = Path.Combine(appData, "FMEAEx6.sql");
            // When the script is not beside the binaries, parent folders are searched up to one
            // holding FMEAWindows/App_Data/FMEAEx6.sql, and the script is copied in.
            if (!File.Exists(script))
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "FMEAWindows", "App_Data", "FMEAEx6.sql")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/', '\\'));
                Directory.CreateDirectory(appData);
                File.Copy(Path.Combine(dir, "FMEAWindows", "App_Data", "FMEAEx6.sql"), script);
            }
            // Where AccessDB will look (under xunit on Mono, BaseDirectory has no trailing slash).
            string mdb = DataProviders.SqliteStandIn.LocalPath(AccessDB.getDBPath(false));
            // An old file is removed first, so each run starts from the schema script.
            if (File.Exists(mdb))
                File.Delete(mdb);
            DataProviders.SqliteStandIn.CreateFromScript(mdb, script);

            var ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");
            ini.IniWriteValue("serverdetails", "datasource", ServerFolder);
            ini.IniWriteValue("serverdetails", "catalog", "FMEATest");
            ini.IniWriteValue("serverdetails", "userid", "sa");
            // The password is stored in the encoded form SqlDBModule's own base64Encode produces.
            ini.IniWriteValue("serverdetails", "password", SqlDBModule.base64Encode("secret"));
        }

        public void Dispose()
        {
            // Only the server folder is removed; the database file is replaced at the next start
            // instead.
            if (Directory.Exists(ServerFolder))
                Directory.Delete(ServerFolder, true);
        }
    }

    /// <summary>
    /// Binds DataLayerFixture to the collection name that the test classes here and AdminTests use.
    /// </summary>
    [CollectionDefinition("data layer")]
    public class DataLayerCollection : ICollectionFixture<DataLayerFixture> { }

    [Collection("data layer")]
    public class AccessDataLayerTests
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test has its own AccessDB object.
        /// </summary>
        readonly AccessDB con = new AccessDB();

        int NewFmea(string number)
        {
            // The FMEA date carries seconds, so read-back shows whether the time of day survives.
            con.insertHeaderDetails(number, "Pump " + number, "Design FMEA", "Cooling", new DateTime(2024, 3, 5, 9, 30, 15), new DateTime(2024, 6, 1),
                "Design team", "A. Writer", "MY2025", "Not Released").ExecuteNonQuery();
            return con.readNewFmeaID();
        }

        /// <summary>A failure mode in a new tree of the FMEA (a cause or action needs its parent rows).</summary>
        int NewFm(int fmea)
        {
            // Each parent is inserted and its id read back right away. The next insert depends on
            // that id, so the order cannot change.
            con.insertNewItem(fmea, "Casing", 1, "").ExecuteNonQuery();
            con.insertNewFunc(con.readNewItemID(), "Hold water", 1).ExecuteNonQuery();
            con.insertNewReq(con.readNewFuncID(), "No leak", 1).ExecuteNonQuery();
            con.insertNewFM(con.readNewReqID(), "Leak", 1, "Major").ExecuteNonQuery();
            return con.readNewFMID();
        }

        /// <summary>
        /// Drains the reader and closes it, so the next command runs on a free connection.
        /// </summary>
        static List<string> Column(IDataReader dr, string column)
        {
            var values = new List<string>();
            while (dr.Read())
                values.Add(dr[column].ToString());
            dr.Close();
            return values;
        }

        [Fact]
        public void HeaderIsWrittenAndReadBackByNameAndOrdinal()
        {
            int id = NewFmea("F-100");
            var dr = con.readSelectedFMEADetails(id);
            Assert.True(dr.Read());
            Assert.Equal("F-100", dr["fmeano"]);
            // Column 3 holds the FMEA type as its letter, "D" for a Design FMEA.
            Assert.Equal("D", dr.GetValue(3));
            // The time of day, 09:30:15, is kept on the FMEA date.
            Assert.Equal(new DateTime(2024, 3, 5, 9, 30, 15), dr.GetDateTime(5));
            Assert.Equal(new DateTime(2024, 6, 1), dr.GetDateTime(6));
            Assert.IsType<int>(dr["FmeaID"]);
            dr.Close();
            con.CloseConnection();
        }

        [Fact]
        public void TreeIsReadBackInDisplayOrder()
        {
            int fmea = NewFmea("F-200");
            // Items are inserted in reverse display order; the reads below must return them sorted
            // by display order.
            con.insertNewItem(fmea, "Second item", 2, "20").ExecuteNonQuery();
            con.insertNewItem(fmea, "First item", 1, "10").ExecuteNonQuery();
            int item = con.readNewItemID();
            con.insertNewFunc(item, "Move water", 1).ExecuteNonQuery();
            int func = con.readNewFuncID();
            con.insertNewReq(func, "20 l/min", 1).ExecuteNonQuery();
            int req = con.readNewReqID();
            con.insertNewFM(req, "Too little flow", 2, "Major").ExecuteNonQuery();
            con.insertNewFM(req, "No flow", 1, "Critical").ExecuteNonQuery();

            Assert.Equal(new[] { "First item", "Second item" }, Column(con.readItemDetails(fmea), "ItemDescription"));
            Assert.Equal(new[] { "10", "20" }, Column(con.readItemDetails(fmea), "ProcessStepID"));
            Assert.Equal(new[] { "Move water" }, Column(con.readFuncDetails(item), "FunctionDescription"));
            Assert.Equal(new[] { "20 l/min" }, Column(con.readReqDetails(func), "ReqDescription"));
            // Display orders 2 and 1 come back as 1 then 2.
            Assert.Equal(new[] { "No flow", "Too little flow" }, Column(con.readFMDetails(req), "FailureModeDescription"));
            con.CloseConnection();
        }

        [Fact]
        public void CauseRatingsAreUpdatedAndCauseDeleted()
        {
            int fm = NewFm(NewFmea("F-110"));
            con.insertNewCause(fm, "Worn seal", "Inspection", 3, "Leak test", 4, 0, 1).ExecuteNonQuery();
            int cause = con.readNewCauseID(fm);
            // Occurrence 6 and detection 2 with RPN 96 replace the first ratings.
            con.updateCauseDtls("Worn seal", "Inspection", 6, "Leak test", 2, 96, cause, fm).ExecuteNonQuery();
            var dr = con.readCause(fm);
            Assert.True(dr.Read());
            // Parsed from text so the check holds whatever type the ratings come back as.
            Assert.Equal(6, int.Parse(dr["Occurance"].ToString()));
            Assert.Equal(2, int.Parse(dr["Detection"].ToString()));
            Assert.Equal(96, dr["RPN"]);
            dr.Close();

            // Exactly one row is affected by the delete.
            Assert.Equal(1, con.deleteCause(cause, fm).ExecuteNonQuery());
            Assert.Empty(Column(con.readCause(fm), "CauseID"));
            con.CloseConnection();
        }

        [Fact]
        public void DeletedFmeaIsGone()
        {
            int id = NewFmea("F-300");
            Assert.Equal(1, con.deleteFMEA(id).ExecuteNonQuery());
            Assert.False(con.readSelectedFMEADetails(id).Read());
            con.CloseConnection();
        }

        [Fact]
        public void DateTextIsStoredAsADateAndFoundByDateRange()
        {
            int fmea = NewFmea("F-400"), fm = NewFm(fmea);
            var target = new DateTime(2024, 7, 9);
            con.insertNewCause(fm, "Dirt", "", 2, "", 2, 0, 1).ExecuteNonQuery();
            // Target and action dates are passed as short date text; year 1001 checks that an
            // early date still round-trips.
            con.insertNewAction(con.readNewCauseID(fm), fmea, fm, "Add filter", 1, target.ToShortDateString(), "", new DateTime(1001, 1, 1).ToShortDateString(), 5, 2, 2, 20, 1, 1).ExecuteNonQuery();
            var dr = con.readActionFMEA(fmea);
            Assert.True(dr.Read());
            Assert.Equal(target, Convert.ToDateTime(dr["TargetDate"]));
            Assert.Equal(new DateTime(1001, 1, 1), Convert.ToDateTime(dr["ActionDate"]));
            dr.Close();
            // The target date falls in the July range and not in the August one.
            Assert.Single(Column(con.readActionsSpecificUserForActionsDue(fmea, 1, new DateTime(2024, 7, 1), new DateTime(2024, 7, 31)), "ActionID"));
            Assert.Empty(Column(con.readActionsSpecificUserForActionsDue(fmea, 1, new DateTime(2024, 8, 1), new DateTime(2024, 8, 31)), "ActionID"));
            con.CloseConnection();
        }

        [Fact]
        public void DuplicateItemNameIsFoundWithoutCase()
        {
            int fmea = NewFmea("F-500");
            con.insertNewItem(fmea, "Pump Housing", 1, "").ExecuteNonQuery();
            Assert.Equal(1, con.getSameItemCnt(fmea, "PUMP HOUSING"));
            Assert.Equal(0, con.getSameItemCnt(fmea, "Pump cover"));
            con.CloseConnection();
        }

        [Fact]
        public void SeededAdministratorIsReadTheWayTheLoginReadsUsers()
        {
            var dr = con.readUserDetails();
            bool found = false;
            while (dr.Read())
                found |= dr["Login"].ToString() == "symphony" && dr["Password1"].ToString() == "symphony" && dr["Priviledge"].ToString() == "Administrator";
            dr.Close();
            Assert.True(found);
            con.CloseConnection();
        }

        [Fact]
        public void OpenReadersSurviveWritesInBetween()
        {
            int fmea = NewFmea("F-600");
            con.insertNewItem(fmea, "A", 0, "").ExecuteNonQuery();
            con.insertNewItem(fmea, "B", 0, "").ExecuteNonQuery();
            // Two readers are open on the same rows before any write happens.
            var items = con.readItemDetails(fmea);
            var again = con.readItemDetails(fmea);
            int order = 1;
            while (items.Read())
                con.updateItemDisplayOrder(fmea, items["ItemDescription"].ToString(), order++).ExecuteNonQuery();
            // The second reader still yields both rows after the writes.
            Assert.Equal(2, Column(again, "ItemID").Count);
            Assert.Equal(new[] { "1", "2" }, Column(con.readItemDetails(fmea), "DisplayOrder"));
            con.CloseConnection();
        }

        [Fact]
        public void DataTableLoadKeepsColumnTypes()
        {
            int fmea = NewFmea("F-700");
            var table = new DataTable();
            table.Load(con.readSelectedFMEADetails(fmea));
            Assert.Equal(1, table.Rows.Count);
            Assert.Equal(typeof(DateTime), table.Columns["FmeaDate"].DataType);
            Assert.Equal("D", table.Rows[0][3]);
            con.CloseConnection();
        }

        [Fact]
        public void DemoTableIsCreatedThenAlteredWithItsDates()
        {
            // The demo table is absent only in the fresh database the fixture builds.
            Assert.Equal(0, con.checkTableExistance());
            con.createTable().ExecuteNonQuery();
            con.CloseConnection();
            Assert.Equal(1, con.checkTableExistance());
            DateTime created = con.getCreationDate();
            // Created within the last five minutes.
            Assert.True(created <= DateTime.Now && created > DateTime.Now.AddMinutes(-5));
            // Dropping and adding the column twice, the second time without closing between, must
            // work either way.
            con.deleteTableColumn().ExecuteNonQuery();
            con.CloseConnection();
            con.createTableColumn().ExecuteNonQuery();
            con.CloseConnection();
            con.deleteTableColumn().ExecuteNonQuery();
            con.createTableColumn().ExecuteNonQuery();
            // The modified date is never earlier than the creation date.
            Assert.True(con.getModifiedDate() >= created);
            con.CloseConnection();
        }
    }

    [Collection("data layer")]
    public class SqlDataLayerTests
    {
        readonly DataLayerFixture fixture;
        readonly SqlDBModule sqlcon = new SqlDBModule();

        /// <summary>
        /// xUnit injects the collection's single fixture, whose ServerFolder the catalog test
        /// checks.
        /// </summary>
        public SqlDataLayerTests(DataLayerFixture fixture) { this.fixture = fixture; }

        int NewFmea(string number)
        {
            sqlcon.insertHeaderDetails(number, "Valve " + number, "Process FMEA", "Fuel", new DateTime(2024, 2, 29), new DateTime(2024, 12, 31),
                "Process team", "B. Writer", "MY2026", "Released").ExecuteNonQuery();
            return sqlcon.readNewFmeaID();
        }

        /// <summary>A failure mode in a new tree of the FMEA (a cause needs its parent rows).</summary>
        int NewFm(int fmea)
        {
            sqlcon.insertNewItem(fmea, "Body", 1, "").ExecuteNonQuery();
            sqlcon.insertNewFunc(sqlcon.readNewItemID(), "Shut off fuel", 1).ExecuteNonQuery();
            sqlcon.insertNewReq(sqlcon.readNewFuncID(), "No leak", 1).ExecuteNonQuery();
            sqlcon.insertNewFM(sqlcon.readNewReqID(), "Leak", 1, "Major").ExecuteNonQuery();
            return sqlcon.readNewFMID();
        }

        [Fact]
        public void CatalogIsMadeFromTheIniServerDetails()
        {
            // The connection string is built from the ini's catalog value.
            Assert.Contains("Initial Catalog=FMEATest", SqlDBModule.connstring);
            Assert.Equal(1, sqlcon.chk_tblCompanyLogo_Isexists());
            Assert.True(File.Exists(Path.Combine(fixture.ServerFolder, "FMEATest.db")));
        }

        [Fact]
        public void HeaderAndTreeAreReadBack()
        {
            int fmea = NewFmea("S-100");
            var dr = sqlcon.readSelectedFMEADetails(fmea);
            Assert.True(dr.Read());
            // Column 3 holds "P" for a Process FMEA; the date is 29 February 2024, a leap day.
            Assert.Equal("P", dr.GetValue(3));
            Assert.Equal(new DateTime(2024, 2, 29), dr.GetDateTime(5));
            dr.Close();

            sqlcon.insertNewItem(fmea, "Seat", 2, "30").ExecuteNonQuery();
            sqlcon.insertNewItem(fmea, "Stem", 1, "20").ExecuteNonQuery();
            var items = new DataTable();
            items.Load(sqlcon.readItemDetails(fmea));
            // DataTable column lookup ignores case, so both spellings find the column.
            Assert.Equal("Stem", items.Rows[0]["itemdescription"]);
            Assert.Equal("Seat", items.Rows[1]["ItemDescription"]);
            Assert.Equal(1, sqlcon.getSameItemCnt(fmea, "sTEM"));
        }

        [Fact]
        public void CauseRatingsBoundAsTextAreStoredAsNumbers()
        {
            int fm = NewFm(NewFmea("S-110"));
            sqlcon.insertNewCause(fm, "Burr", "Deburring", 2, "Visual", 5, 0, 1).ExecuteNonQuery();
            int cause = sqlcon.readNewCauseID(fm);
            sqlcon.updateCauseDtls("Burr", "Deburring", 7, "Gauge", 3, 168, cause, fm).ExecuteNonQuery();
            var dr = sqlcon.readCause(fm);
            Assert.True(dr.Read());
            // The ratings are compared as an int directly, so they come back as numbers.
            Assert.Equal(7, dr["Occurance"]);
            Assert.Equal("Gauge", dr["DetControl"]);
            dr.Close();
            sqlcon.deleteCause(cause, fm).ExecuteNonQuery();
            Assert.False(sqlcon.readCause(fm).Read());
        }

        [Fact]
        public void LogoBytesRoundTrip()
        {
            // Deleting first leaves at most the one row saved next.
            sqlcon.delete_companylogo("companylogo");
            sqlcon.save_logoDetails("companylogo", "logo.png", new byte[] { 1, 2, 3 });
            var dr = sqlcon.read_LogoDetails("companylogo");
            Assert.True(dr.Read());
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])dr["fldvalue"]);
            dr.Close();
        }

        [Fact]
        public void SeededAdministratorIsReadTheWayTheLoginReadsUsers()
        {
            var users = new DataTable();
            users.Load(sqlcon.readUserDetails());
            // The seeded administrator's login and password are both "symphony", as the login
            // reads them.
            Assert.Contains(users.Rows.Cast<DataRow>(), r => r["Login"].ToString() == "symphony" && r["Password1"].ToString() == "symphony");
        }
    }
}
