/*
 * Builds and runs SQL Server commands for the admin-settings screens: guideline documents,
 * templates, file-path settings, the process and design rating master tables, report headers,
 * audit-trail purging, custom FMEA tags and their values, and a few FMEA, user and action lookups.
 * Every method first opens the shared connection `con` if it is closed. Methods that return a
 * `SqlCommand` only build the command, and the caller must execute it. Methods that return a
 * `SqlDataReader` run the query at once, store the reader in the shared `readDtls` field and
 * return it. On one connection, that reader must be closed before the next command runs, unless
 * multiple active result sets are enabled.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace SqlModule
{
    public partial class SqlDBModule
    {
        /// <summary>
        /// Turns a column name into a bracketed SQL Server identifier by doubling every closing
        /// bracket, so the name can only ever be one identifier. For example, `File]Name` becomes
        /// `[File]]Name]`. A null name becomes `[]`.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Builds, but does not run, a delete for one guideline document matched by both id and
        /// file name. The id is an int, so it is written into the SQL text as digits, while the
        /// file name goes in as a parameter. If either value does not match, no rows are deleted.
        /// </summary>
        public SqlCommand deleteGuidelineDocs(int DocID, string FileName)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE FROM tblGuidelineDocs WHERE DocID = " + DocID + " AND FileName = @FileName", con);
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;
            return cmd;
        }

        /// <summary>
        /// Runs the search at once and returns an open reader, which also stays in `readDtls`.
        /// `searchIn` names the column to search and is bracket-quoted first. `searchstr` goes to
        /// `LIKE` unchanged, so the caller supplies any wildcards. For example, `%spec%` finds the
        /// text anywhere, while `spec` alone matches only the whole value.
        /// </summary>
        public SqlDataReader searchGuidelienDocs(string searchIn, string searchstr)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblGuidelineDocs WHERE " + QuoteIdentifier(searchIn) + " LIKE @searchstring", con);
            cmd.Parameters.Add("@searchstring", SqlDbType.NVarChar).Value = searchstr;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns an open reader over every template row in table order. The caller owns the
        /// reader and must close it before `con` runs another command.
        /// </summary>
        public SqlDataReader readTemplateDtls()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblTemplates", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

       /// <summary>
       /// Builds, but does not run, an insert of one template row. `TemplateID` is not supplied, so
       /// it must come from the table itself.
       /// </summary>
       public SqlCommand insertTemplate(string FileName, string Narration, int DispOrd)
        {
            if(con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblTemplates(FileName, Narration, DisplayOrder) VALUES(@FileName, @Narration, @DisplayOrder)", con);
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;
            cmd.Parameters.Add("@Narration", SqlDbType.NVarChar).Value = Narration;
            cmd.Parameters.Add("@DisplayOrder", SqlDbType.Int).Value = DispOrd;
            return cmd;
        }

        /// <summary>
        /// Builds a delete that removes a template only when both the id and the file name match,
        /// so a stale file name leaves the row in place.
        /// </summary>
        public SqlCommand deleteTemplate(int TemplateID, string FileName)
        {
            if(con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE FROM tblTemplates WHERE TemplateID = " + TemplateID + " AND FileName = @FileName", con);
            cmd.Parameters.Add("@FileName", SqlDbType.NVarChar).Value = FileName;
            return cmd;
        }

        /// <summary>
        /// Does the same as the guideline search, but on `tblTemplates`. The column is
        /// bracket-quoted, and the `LIKE` pattern is passed through unchanged, so the caller adds
        /// `%` or `_` as needed.
        /// </summary>
        public SqlDataReader searchTemplate(string searchIn, string searchstr)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblTemplates WHERE " + QuoteIdentifier(searchIn) + " LIKE @searchstring", con);
            cmd.Parameters.Add("@searchstring", SqlDbType.NVarChar).Value = searchstr;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an insert of one file-path settings row. Callers can use `countFileUploadPath` to
        /// tell whether a row already exists before choosing this or the update.
        /// </summary>
        public SqlCommand insertFileUploadPath(string GeneralGuidelineDoc, string CompanyLogo)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFileUploadPath(GeneralGuidelineDoc, CompanyLogo) VALUES(@GeneralGuidelineDoc, @CompanyLogo)", con);
            cmd.Parameters.Add("@GeneralGuidelineDoc", SqlDbType.NVarChar).Value = GeneralGuidelineDoc;
            cmd.Parameters.Add("@CompanyLogo", SqlDbType.NVarChar).Value = CompanyLogo;
            return cmd;
        }

        /// <summary>
        /// The update has no WHERE clause, so when run it writes both paths into every row of
        /// `tblFileUploadPath`. That matches a table meant to hold a single settings row.
        /// </summary>
        public SqlCommand updateFileUploadPath(string GeneralGuidelineDoc, string CompanyLogo)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblFileUploadPath SET GeneralGuidelineDoc = @GeneralGuidelineDoc, CompanyLogo = @CompanyLogo", con);
            cmd.Parameters.Add("@GeneralGuidelineDoc", SqlDbType.NVarChar).Value = GeneralGuidelineDoc;
            cmd.Parameters.Add("@CompanyLogo", SqlDbType.NVarChar).Value = CompanyLogo;
            return cmd;
        }

        /// <summary>
        /// Runs the count at once. `COUNT(GeneralGuidelineDoc)` counts only rows whose value is not
        /// NULL, so a row inserted with a NULL guideline path counts as 0.
        /// </summary>
        public Int32 countFileUploadPath()
        {
            if(con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT COUNT(GeneralGuidelineDoc) FROM tblFileUploadPath", con);
            Int32 count = Convert.ToInt32(cmd.ExecuteScalar());
            return count;
        }

        /// <summary>
        /// Returns an open reader over the file-path settings row or rows. The caller reads the
        /// columns by name or ordinal and then closes the reader.
        /// </summary>
        public SqlDataReader readFileUploadPath()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFileUploadPath", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// This and the next three readers each return every row of one rating master table,
        /// ordered however the server returns them, since there is no ORDER BY.
        /// </summary>
        public SqlDataReader readProcessSeverity()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblPSeverityMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readCASev()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblSevClass", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readProcessOccurrence()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblPOccurrenceMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readProcessDetection()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblPDetectionMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an update of one process-severity row chosen by its `Rating`. The int rating is
        /// written into the SQL text, and the five text fields are parameters. If no row has that
        /// rating, running the command affects 0 rows and inserts nothing.
        /// </summary>
        public SqlCommand updateProcessSeverity(string Cust_Effect, string Cust_Criteria, string Mfg_Effect, string Mfg_Criteria, string CheckYN, int Rating)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblPSeverityMaster SET Cust_Effect = @Cust_Effect, Cust_Criteria = @Cust_Criteria, Mfg_Effect = @Mfg_Effect, Mfg_Criteria = @Mfg_Criteria, CheckYN =  @CheckYN WHERE Rating = "+Rating,con);
            cmd.Parameters.Add("@Cust_Effect", SqlDbType.NVarChar).Value = Cust_Effect;
            cmd.Parameters.Add("@Cust_Criteria", SqlDbType.NVarChar).Value = Cust_Criteria;
            cmd.Parameters.Add("@Mfg_Effect", SqlDbType.NVarChar).Value = Mfg_Effect;
            cmd.Parameters.Add("@Mfg_Criteria", SqlDbType.NVarChar).Value = Mfg_Criteria;
            cmd.Parameters.Add("@CheckYN", SqlDbType.NVarChar).Value = CheckYN;
            return cmd;
        }

        /// <summary>
        /// Builds an update of one process-occurrence row matched on `Rating`. It sets probability,
        /// failure rate and the check flag, all as NVarChar text.
        /// </summary>
        public SqlCommand updateProcessOccurrence(string Probability, string FailureRate, string checkYN, int Rating)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblPOccurrenceMaster SET Probability = @Probability, FailureRate = @FailureRate, checkYN = @checkYN WHERE Rating = " + Rating, con);
            cmd.Parameters.Add("@Probability", SqlDbType.NVarChar).Value = Probability;
            cmd.Parameters.Add("@FailureRate", SqlDbType.NVarChar).Value = FailureRate;
            cmd.Parameters.Add("@checkYN", SqlDbType.NVarChar).Value = checkYN;
            return cmd;
        }

        /// <summary>
        /// Builds an update of one process-detection row matched on `Rating`. The descriptive text
        /// and the check flag are passed as parameters.
        /// </summary>
        public SqlCommand updateProcessDetection(string Detection, string Criteria, string Likelihood_of_Detection, string checkYN, int Rating)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblPDetectionMaster SET Detection = @Detection, Criteria = @Criteria, Likelihood_of_Detection = @Likelihood_of_Detection, checkYN = @checkYN WHERE Rating = " + Rating, con);
            cmd.Parameters.Add("@Detection", SqlDbType.NVarChar).Value = Detection;
            cmd.Parameters.Add("@Criteria", SqlDbType.NVarChar).Value = Criteria;
            cmd.Parameters.Add("@Likelihood_of_Detection", SqlDbType.NVarChar).Value = Likelihood_of_Detection;
            cmd.Parameters.Add("@checkYN", SqlDbType.NVarChar).Value = checkYN;
            return cmd;
        }

        /// <summary>
        /// This and the next two readers return every row of the design severity, occurrence and
        /// detection masters. They are the design counterparts of the process readers above.
        /// </summary>
        public SqlDataReader readDesignSeverity()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblDSeverityMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readDesignOccurrence()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblDOccurrenceMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        public SqlDataReader readDesignDetection()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblDDetectionMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an update of one design-severity row. Unlike the process variants, the rating is
        /// also sent as an Int parameter rather than written into the SQL text.
        /// </summary>
        public SqlCommand updateDesignSeverity(string Effect, string Criteria, string checkYN, int Rating)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblDSeverityMaster SET Effect = @Effect, Criteria = @Criteria, checkYN = @checkYN WHERE Rating = @Rating", con);
            cmd.Parameters.Add("@Effect", SqlDbType.NVarChar).Value = Effect;
            cmd.Parameters.Add("@Criteria", SqlDbType.NVarChar).Value = Criteria;
            cmd.Parameters.Add("@checkYN", SqlDbType.NVarChar).Value = checkYN;
            cmd.Parameters.Add("@Rating", SqlDbType.Int).Value = Rating;
            return cmd;
        }

        /// <summary>
        /// Builds an update of one design-occurrence row. The key column here is `Rank`, not
        /// `Rating`. `Rank` is bracket-free because SQL Server accepts it as a column name in this
        /// position.
        /// </summary>
        public SqlCommand updateDesignOccurrence(string Likelihood_of_Failure, string Criteria_Life, string Criteria_Per_Item, string checkYN, int Rank)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblDOccurrenceMaster SET Likelihood_of_Failure = @Likelihood_of_Failure, Criteria_Life = @Criteria_Life, Criteria_Per_Item = @Criteria_Per_Item, checkYN = @checkYN WHERE Rank = @Rank", con);
            cmd.Parameters.Add("@Likelihood_of_Failure", SqlDbType.NVarChar).Value = Likelihood_of_Failure;
            cmd.Parameters.Add("@Criteria_Life", SqlDbType.NVarChar).Value = Criteria_Life;
            cmd.Parameters.Add("@Criteria_Per_Item", SqlDbType.NVarChar).Value = Criteria_Per_Item;
            cmd.Parameters.Add("@checkYN", SqlDbType.NVarChar).Value = checkYN;
            cmd.Parameters.Add("@Rank", SqlDbType.NVarChar).Value = Rank;
            return cmd;
        }

        public SqlCommand updateDesignDetection(string Detection, string Criteria, string Likelihood_of_Detection, string checkYN, int Rating)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblDDetectionMaster SET Detection = @Detection, Criteria = @Criteria, Likelihood_of_Detection = @Likelihood_of_Detection, checkYN = @checkYN WHERE Rating = @Rating", con);
            cmd.Parameters.Add("@Detection", SqlDbType.NVarChar).Value = Detection;
            cmd.Parameters.Add("@Criteria", SqlDbType.NVarChar).Value = Criteria;
            cmd.Parameters.Add("@Likelihood_of_Detection", SqlDbType.NVarChar).Value = Likelihood_of_Detection;
            cmd.Parameters.Add("@checkYN", SqlDbType.NVarChar).Value = checkYN;
            cmd.Parameters.Add("@Rating", SqlDbType.Int).Value = Rating;
            return cmd;
        }

        /// <summary>
        /// Returns an open reader over every report-details row. The string overload below narrows
        /// this to one report.
        /// </summary>
        public SqlDataReader readReportDetails()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblReportDetails", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the rows for one report name, compared with `=`, so the match follows the
        /// column's collation for case. The result is empty when the name is not found.
        /// </summary>
        public SqlDataReader readReportDetails(string ReportName)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblReportDetails WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@ReportName", SqlDbType.NVarChar).Value = ReportName;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an update of the document number, revision number and revision date of the report
        /// named `ReportName`. `RevDate` is sent as text, so its format is whatever the caller
        /// passes.
        /// </summary>
        public SqlCommand updateReportDetails(string DocumentNo, string RevNo, string RevDate, string ReportName)
        {
            if(con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblReportDetails SET DocumentNo = @DocumentNo, RevisionNo = @RevisionNo, RevDate = @RevDate WHERE ReportName = @ReportName", con);
            cmd.Parameters.Add("@DocumentNo", SqlDbType.NVarChar).Value = DocumentNo;
            cmd.Parameters.Add("@RevisionNo", SqlDbType.NVarChar).Value = RevNo;
            cmd.Parameters.Add("@RevDate", SqlDbType.NVarChar).Value = RevDate;
            cmd.Parameters.Add("@ReportName", SqlDbType.NVarChar).Value = ReportName;
            return cmd;
        }

        /// <summary>
        /// `purgeDate.Date` drops the time of day, and the strict `&lt;` keeps the whole purge day.
        /// For example, a purge time of 14:30 on some day deletes only entries before that day's
        /// midnight, and every entry from that day stays.
        /// </summary>
        public SqlCommand deleteAuditTrail(DateTime purgeDate)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE FROM tblAuditTrail WHERE AuditDate < @purgeDate", con);
            cmd.Parameters.Add("@purgeDate", SqlDbType.DateTime).Value = purgeDate.Date;
            return cmd;
        }

        /// <summary>
        /// Returns an open reader over all custom-field tag definitions. Values for a given FMEA
        /// are kept apart in `tblFMEATagValues` and keyed by `TagID`.
        /// </summary>
        public SqlDataReader readCustomFieldsDetails()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFMEATags", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Builds an insert of a new tag with only its name. `TagID` must come from the table, and
        /// duplicate names are not checked here.
        /// </summary>
        public SqlCommand insertCustomFieldsDetails(string TagName)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFMEATags(TagName) VALUES(@TagName)", con);
            cmd.Parameters.Add("@TagName", SqlDbType.NVarChar).Value = TagName;
            return cmd;
        }

        /// <summary>
        /// Builds a rename of the tag with the given `TagID`. If the id is unknown, running the
        /// command affects 0 rows.
        /// </summary>
        public SqlCommand updateCustomFieldsDetails(string TagName, int TagID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("UPDATE tblFMEATags SET TagName = @TagName WHERE TagID = " + TagID, con);
            cmd.Parameters.Add("@TagName", SqlDbType.NVarChar).Value = TagName;
            return cmd;
        }

        /// <summary>
        /// Builds a delete of the tag definition only. Rows in `tblFMEATagValues` that use this
        /// `TagID` are not touched by this command.
        /// </summary>
        public SqlCommand deleteCustomField(int TagID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE FROM tblFMEATags WHERE TagID = " + TagID, con);
            return cmd;
        }

        /// <summary>
        /// Returns each distinct value ever stored for the tag across all FMEAs. Callers can use
        /// it, for example, to fill a pick-list.
        /// </summary>
        public SqlDataReader readTagValuesDetails(int TagID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT DISTINCT(TagValue) FROM tblFMEATagValues WHERE TagID = " + TagID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns every tag-value row stored for one FMEA, covering all its tags.
        /// </summary>
        public SqlDataReader readTagValuesDetailsForFmea(int FmeaID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFMEATagValues WHERE FmeaID = " + FmeaID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the tag value as a string, with "" standing for no value. When no row matches,
        /// `ExecuteScalar` yields null, which is not `DBNull.Value`, and `Convert.ToString` turns
        /// null into "". A NULL column is `DBNull.Value` and skips the assignment, so it also gives
        /// "". If several rows match, the first row's value is used.
        /// </summary>
        public string readTagValuesDetailsForFmeatag(int FmeaID, int Tagid)
        {
            if (con.State == ConnectionState.Closed) 
                con.Open();
            SqlCommand cmd = new SqlCommand("SELECT TagValue FROM tblFMEATagValues WHERE FmeaID = " + FmeaID + " and TagID = " + Tagid, con);
          
            string s = "";
            if (cmd.ExecuteScalar() != DBNull.Value)
                s = Convert.ToString(cmd.ExecuteScalar());
            return s;
        }

        /// <summary>
        /// Builds an insert of one value for one tag on one FMEA. Callers that rewrite all values
        /// can first run `deleteCustomFieldValues` for the FMEA to avoid duplicate rows.
        /// </summary>
        public SqlCommand insertCustomFieldValues(int FmeaID, int TagID, string TagValue)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFMEATagValues(FmeaID, TagID, TagValue) VALUES(@FmeaID, @TagID, @TagValue)", con);
            cmd.Parameters.Add("@FmeaID", SqlDbType.Int).Value = FmeaID;
            cmd.Parameters.Add("@TagID", SqlDbType.Int).Value = TagID;
            cmd.Parameters.Add("@TagValue", SqlDbType.NVarChar).Value = TagValue;
            return cmd;
        }

        /// <summary>
        /// Builds an insert of a name and path pair into `tblFilePaths`. It does not replace an
        /// existing row with the same `fldname`, so callers can run `deletecommondatapool` first to
        /// keep one row per name.
        /// </summary>
        public SqlCommand insertcommondatapool(string name,string path)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFilePaths(fldname,fldvalue) VALUES(@fldname,@fldvalue)", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            cmd.Parameters.Add("@fldvalue", SqlDbType.NVarChar).Value = path;
            return cmd;
        }

        /// <summary>
        /// Uses the same SQL as `insertcommondatapool`. The logo path is just another
        /// `fldname`/`fldvalue` pair in `tblFilePaths`, told apart only by the name the caller
        /// passes.
        /// </summary>
        public SqlCommand insertcompanylogo(string name, string path)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("INSERT INTO tblFilePaths(fldname,fldvalue) VALUES(@fldname,@fldvalue)", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            cmd.Parameters.Add("@fldvalue", SqlDbType.NVarChar).Value = path;
            return cmd;
        }

        /// <summary>
        /// Builds a delete of every custom-field value stored for the FMEA, across all tags.
        /// </summary>
        public SqlCommand deleteCustomFieldValues(int FmeaID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE FROM tblFMEATagValues WHERE FmeaID = " + FmeaID, con);
            return cmd;
        }
        /// <summary>
        /// Builds a delete of every `tblFilePaths` row whose `fldname` equals the name, so
        /// duplicates are removed as well.
        /// </summary>
        public SqlCommand deletecommondatapool(string  name)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE  FROM tblFilePaths where fldname = @fldname", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            return cmd;
        }

        /// <summary>
        /// Returns the `fldvalue` of the first matching row. `Convert.ToString` maps both "no row"
        /// (null) and a NULL column (`DBNull`) to "", so callers cannot tell them apart.
        /// </summary>
        public string getcommondatapool(string name)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("select fldvalue from tblFilePaths where fldname = @fldname", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            string s= Convert.ToString(cmd.ExecuteScalar());
            return s;
        }
        /// <summary>
        /// Runs the same lookup as `getcommondatapool` on the same table. It returns "" when the
        /// name has no stored value.
        /// </summary>
        public string getcompanylogo(string name)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("select fldvalue from tblFilePaths where fldname = @fldname", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            string s = Convert.ToString(cmd.ExecuteScalar());
            return s;
        }
        /// <summary>
        /// Builds a delete of every `tblFilePaths` row with this name. It uses the same SQL as
        /// `deletecommondatapool`.
        /// </summary>
        public SqlCommand deletecompanylogo(string name)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("DELETE  FROM tblFilePaths where fldname = @fldname", con);
            cmd.Parameters.Add("@fldname", SqlDbType.NVarChar).Value = name;
            return cmd;
        }

        /// <summary>
        /// Returns one `FmeaID` row for each core-team membership of the user. The result can hold
        /// repeats if the user is listed more than once for an FMEA.
        /// </summary>
        public SqlDataReader searchFMEAId(int userId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaID FROM tblFMEACoreTeam WHERE UserID = " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns all columns of the master row for one FMEA id, or an empty reader if the id is
        /// unknown.
        /// </summary>
        public SqlDataReader searchFMEADescription(int FMEAId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFMEAMaster WHERE FmeaID = " + FMEAId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Reads the open actions (`CompletionStatus=1`) on one cause that are assigned to the
        /// given user. The SQL text is built by joining the two ints with the literal fragments.
        /// </summary>
        public SqlDataReader searchActiveAction(int CauseId, int userId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE CauseID = "+ CauseId + "and CompletionStatus=1 and ResponsiblePerson=" + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the display names of every user except the given one. Callers can use it, for
        /// example, to list possible assignees.
        /// </summary>
        public SqlDataReader searchOtherUsers(int userId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID <> " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the display name of the single user with this id, or no rows if the id is
        /// unknown.
        /// </summary>
        public SqlDataReader searchUsers(int userId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT DisplayName FROM tblUserMaster WHERE UserID = " + userId, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;     
        }

        /// <summary>
        /// Finds user ids by exact display name. If display names are not unique, more than one id
        /// can come back, and the caller reads them in server order.
        /// </summary>
        public SqlDataReader searchOtherUserId(string userName)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT UserID FROM tblUserMaster WHERE DisplayName = @DisplayName", con);
            cmd.Parameters.Add("@DisplayName", SqlDbType.NVarChar).Value = userName;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the summary columns for every FMEA whatever its status. `searchReleaseFMEA`
        /// returns the same columns filtered to released FMEAs.
        /// </summary>
        public SqlDataReader searchFMEA()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaID,FmeaNo,FmeaDescription,SystemName,FmeaType FROM tblFMEAMaster", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }
        /// <summary>
        /// The status is matched against the literal text `Released`, so rows with any other status
        /// value, or a differently spelled one, are left out.
        /// </summary>
        public SqlDataReader searchReleaseFMEA()
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaID, FmeaNo, FmeaDescription, SystemName, FmeaType FROM tblFMEAMaster WHERE FmeaStatus = 'Released'", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the open actions for one cause within one failure mode. `readActiveActions`
        /// drops the cause filter.
        /// </summary>
        public SqlDataReader readActiveActions1(int FMID, int causeId)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FailureModeID = " + FMID + " AND CauseID = " + causeId + " AND CompletionStatus = 1", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns all columns of one user's master row, or no rows if the id is unknown.
        /// </summary>
        public SqlDataReader readUserDetails(int UserID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblUserMaster WHERE UserID = " + UserID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the id of the first FMEA with this number. When no FMEA matches, `ExecuteScalar`
        /// yields null and `Convert.ToInt32(null)` gives 0, so 0 means "not found".
        /// </summary>
        public Int32 GetFmeaID(string Fmeanumber)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT FmeaID FROM tblFMEAMaster WHERE FmeaNo = @FmeaNo", con);
            cmd.Parameters.Add("@FmeaNo", SqlDbType.NVarChar).Value = Fmeanumber;
            Int32 FmeaID = Convert.ToInt32(cmd.ExecuteScalar());
            return FmeaID;
        }

        /// <summary>
        /// Returns every open action (`CompletionStatus = 1`) across all causes of one failure
        /// mode.
        /// </summary>
        public SqlDataReader readActiveActions(int FMID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FailureModeID = " + FMID + " AND CompletionStatus = 1", con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the effect rows of a failure mode whose severity equals `EffSeverity`. The
        /// caller passes the highest severity it already knows, so more than one effect can come
        /// back on a tie.
        /// </summary>
        public SqlDataReader getMaxEffectDescription(int EffSeverity, int FailureModeID)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblFailureModeEffect WHERE EffSeverity = " + EffSeverity + " AND FailureModeID = " + FailureModeID, con);
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

        /// <summary>
        /// Returns the user's actions on one FMEA whose target date is strictly before
        /// `CurrentDate`. The full time is compared, with no truncation to the day, so passing a
        /// time such as 09:00 counts a target of 08:00 that same day as overdue. The query does not
        /// filter on `CompletionStatus`.
        /// </summary>
        public SqlDataReader FindActionsOverdue(int FmeaID, int userId,DateTime CurrentDate)
        {
            if (con.State == ConnectionState.Closed) con.Open();
            SqlCommand cmd = new SqlCommand("SELECT * FROM tblCauseAction WHERE FmeaID = " + FmeaID + " AND ResponsiblePerson = " + userId + " AND TargetDate < @tardate",con);
            cmd.Parameters.Add("@tardate", SqlDbType.DateTime).Value = CurrentDate;
            readDtls = cmd.ExecuteReader();
            return readDtls;
        }

    }


}
