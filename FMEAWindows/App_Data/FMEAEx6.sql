-- Schema of FMEAEx6.mdb (an SQLite file here, see stubs/DataProviders). The build makes App_Data/FMEAEx6.mdb
-- from this script; the SQL Server stand-in makes each new catalog from it too. Column spellings are the code's own.
-- Texts compare without case (as Jet does); dates are kept as 'yyyy-MM-dd HH:mm:ss'.
-- tblDocumentation is not here: the program creates it at run time.
-- Deleting an FMEA or a row of its tree deletes the rows below it (ON DELETE CASCADE; the stand-in turns foreign keys on).
CREATE TABLE tblFMEAMaster (FmeaID INTEGER PRIMARY KEY AUTOINCREMENT, FmeaNo TEXT COLLATE NOCASE, FmeaDescription TEXT COLLATE NOCASE, FmeaType TEXT COLLATE NOCASE, SystemName TEXT COLLATE NOCASE, FmeaDate DATETIME, KeyDate DATETIME, DesignResponsibility TEXT COLLATE NOCASE, PreparedBy TEXT COLLATE NOCASE, ModelYearProgram TEXT COLLATE NOCASE, FmeaStatus TEXT COLLATE NOCASE);
CREATE TABLE tblFMEAItemMaster (ItemID INTEGER PRIMARY KEY AUTOINCREMENT, FmeaID INTEGER REFERENCES tblFMEAMaster(FmeaID) ON DELETE CASCADE, ItemDescription TEXT COLLATE NOCASE, DisplayOrder INTEGER, ProcessStepID TEXT COLLATE NOCASE);
CREATE TABLE tblItemFunctionMaster (FunctionID INTEGER PRIMARY KEY AUTOINCREMENT, ItemID INTEGER REFERENCES tblFMEAItemMaster(ItemID) ON DELETE CASCADE, FunctionDescription TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblFunctionReqMaster (ReqID INTEGER PRIMARY KEY AUTOINCREMENT, FunctionID INTEGER REFERENCES tblItemFunctionMaster(FunctionID) ON DELETE CASCADE, ReqDescription TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblReqFailureModeMaster (FailureModeID INTEGER PRIMARY KEY AUTOINCREMENT, ReqID INTEGER REFERENCES tblFunctionReqMaster(ReqID) ON DELETE CASCADE, FailureModeDescription TEXT COLLATE NOCASE, DisplayOrder INTEGER, Classification TEXT COLLATE NOCASE);
CREATE TABLE tblFailureModeEffect (EffectID INTEGER PRIMARY KEY AUTOINCREMENT, FailureModeID INTEGER REFERENCES tblReqFailureModeMaster(FailureModeID) ON DELETE CASCADE, EffectDescription TEXT COLLATE NOCASE, EffSeverity INTEGER, DisplayOrder INTEGER);
CREATE TABLE tblFailureModeCause (CauseID INTEGER PRIMARY KEY AUTOINCREMENT, FailureModeID INTEGER REFERENCES tblReqFailureModeMaster(FailureModeID) ON DELETE CASCADE, CauseDescription TEXT COLLATE NOCASE, PrevControl TEXT COLLATE NOCASE, Occurance INTEGER, DetControl TEXT COLLATE NOCASE, Detection INTEGER, RPN INTEGER, DisplayOrder INTEGER);
CREATE TABLE tblCauseAction (ActionID INTEGER PRIMARY KEY AUTOINCREMENT, CauseID INTEGER REFERENCES tblFailureModeCause(CauseID) ON DELETE CASCADE, FmeaID INTEGER, FailureModeID INTEGER, ReccActionDescription TEXT COLLATE NOCASE, ResponsiblePerson INTEGER, TargetDate DATETIME, ActionTaken TEXT COLLATE NOCASE, ActionDate DATETIME, Severity INTEGER, Occurance INTEGER, Detection INTEGER, RPN INTEGER, CompletionStatus INTEGER, DisplayOrder INTEGER);
CREATE TABLE tblRelatedFailureMode (RelatedFMID INTEGER PRIMARY KEY AUTOINCREMENT, FmeaID INTEGER, FailureModeID INTEGER, Narration TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblFMEACoreTeam (FmeaID INTEGER REFERENCES tblFMEAMaster(FmeaID) ON DELETE CASCADE, UserID INTEGER, Role TEXT COLLATE NOCASE);
CREATE TABLE tblFMEAEditPriviledges (FmeaID INTEGER REFERENCES tblFMEAMaster(FmeaID) ON DELETE CASCADE, EditPriviledge INTEGER);
CREATE TABLE tblFMEAAttachments (FmeaID INTEGER REFERENCES tblFMEAMaster(FmeaID) ON DELETE CASCADE, FileName TEXT COLLATE NOCASE, Narration TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblFailureModeAttachments (FmeaID INTEGER, FailureModeID INTEGER, FileName TEXT COLLATE NOCASE, Narration TEXT COLLATE NOCASE, AttachDate DATETIME, DisplayOrder INTEGER);
CREATE TABLE tblFMEATags (TagID INTEGER PRIMARY KEY AUTOINCREMENT, TagName TEXT COLLATE NOCASE);
CREATE TABLE tblFMEATagValues (FmeaID INTEGER, TagID INTEGER, TagValue TEXT COLLATE NOCASE);
CREATE TABLE tblFMEAPartIndex (PartID INTEGER, FmeaID INTEGER);
CREATE TABLE tblPartMaster (PartID INTEGER PRIMARY KEY AUTOINCREMENT, PartNo TEXT COLLATE NOCASE, PartName TEXT COLLATE NOCASE, PartDescription TEXT COLLATE NOCASE);
CREATE TABLE tblAuditTrail (UserID INTEGER, FmeaID INTEGER, AuditDate DATETIME, AuditActionEvent INTEGER);
CREATE TABLE tblCurrentSessionNotes (FMEAID INTEGER, CurrentDate DATETIME, Notes TEXT COLLATE NOCASE);
CREATE TABLE tblFMEASessionNotes (FMEAID INTEGER, FMEADate DATETIME, Notes TEXT COLLATE NOCASE);
CREATE TABLE tblAnalysisTool (FmeaID INTEGER, Name TEXT COLLATE NOCASE, AnalysisType TEXT COLLATE NOCASE, Data TEXT COLLATE NOCASE);
CREATE TABLE tblUserMaster (UserID INTEGER PRIMARY KEY AUTOINCREMENT, FirstName TEXT COLLATE NOCASE, MiddleName TEXT COLLATE NOCASE, LastName TEXT COLLATE NOCASE, Email TEXT COLLATE NOCASE, Login TEXT COLLATE NOCASE, Password1 TEXT, DisplayName TEXT COLLATE NOCASE, Priviledge TEXT COLLATE NOCASE);
CREATE TABLE tblEmailSMTPDetails (fldHost TEXT COLLATE NOCASE, fldPort INTEGER, fldUserName TEXT COLLATE NOCASE, fldPassword TEXT COLLATE NOCASE, fldFromMail TEXT COLLATE NOCASE, fldDisplayName TEXT COLLATE NOCASE, fldSSL BOOLEAN);
CREATE TABLE tblFileUploadPath (GeneralGuidelineDoc TEXT COLLATE NOCASE, CompanyLogo TEXT COLLATE NOCASE, TemplateManagement TEXT COLLATE NOCASE);
CREATE TABLE tblGuidelineDocs (DocID INTEGER PRIMARY KEY AUTOINCREMENT, FileName TEXT COLLATE NOCASE, Narration TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblTemplates (TemplateID INTEGER PRIMARY KEY AUTOINCREMENT, FileName TEXT COLLATE NOCASE, Narration TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblReportDetails (ReportName TEXT COLLATE NOCASE PRIMARY KEY, DocumentNo TEXT COLLATE NOCASE, RevisionNo TEXT COLLATE NOCASE, RevDate TEXT COLLATE NOCASE);
CREATE TABLE tblLock (ToolID INTEGER, ToolType INTEGER, ToolUserID INTEGER, ToolDateTime DATETIME, ToolUserName TEXT COLLATE NOCASE);
CREATE TABLE tblDSeverityMaster (Rating INTEGER PRIMARY KEY, Effect TEXT COLLATE NOCASE, Criteria TEXT COLLATE NOCASE, checkYN TEXT COLLATE NOCASE);
CREATE TABLE tblDOccurrenceMaster (Rank INTEGER PRIMARY KEY, Likelihood_of_Failure TEXT COLLATE NOCASE, Criteria_Life TEXT COLLATE NOCASE, Criteria_Per_Item TEXT COLLATE NOCASE, checkYN TEXT COLLATE NOCASE);
CREATE TABLE tblDDetectionMaster (Rating INTEGER PRIMARY KEY, Detection TEXT COLLATE NOCASE, Criteria TEXT COLLATE NOCASE, Likelihood_of_Detection TEXT COLLATE NOCASE, checkYN TEXT COLLATE NOCASE);
CREATE TABLE tblPSeverityMaster (Rating INTEGER PRIMARY KEY, Cust_Effect TEXT COLLATE NOCASE, Cust_Criteria TEXT COLLATE NOCASE, Mfg_Effect TEXT COLLATE NOCASE, Mfg_Criteria TEXT COLLATE NOCASE, CheckYN TEXT COLLATE NOCASE);
CREATE TABLE tblPOccurrenceMaster (Rating INTEGER PRIMARY KEY, Probability TEXT COLLATE NOCASE, FailureRate TEXT COLLATE NOCASE, checkYN TEXT COLLATE NOCASE);
CREATE TABLE tblPDetectionMaster (Rating INTEGER PRIMARY KEY, Detection TEXT COLLATE NOCASE, Criteria TEXT COLLATE NOCASE, Likelihood_of_Detection TEXT COLLATE NOCASE, checkYN TEXT COLLATE NOCASE);
CREATE TABLE tblSevClass (SevClassID INTEGER PRIMARY KEY, Classification TEXT COLLATE NOCASE);
CREATE TABLE tblCPMaster (CPID INTEGER PRIMARY KEY AUTOINCREMENT, CPNumber TEXT COLLATE NOCASE, CPType TEXT COLLATE NOCASE, PartNumber TEXT COLLATE NOCASE, PartName TEXT COLLATE NOCASE, Organization TEXT COLLATE NOCASE, OrgCode TEXT COLLATE NOCASE, KeyContact TEXT COLLATE NOCASE, OrgApprovalDate DATETIME, OriginalDate DATETIME, RevisionDate DATETIME, EnggApprovalDate DATETIME, QualityApprovalDate DATETIME, OtherApprovalDate DATETIME, UserID INTEGER, Priviledge INTEGER);
CREATE TABLE tblControlPlan (CPID INTEGER, PartProcNo TEXT COLLATE NOCASE, ProcOperDesc TEXT COLLATE NOCASE, Machine TEXT COLLATE NOCASE, ChartNo TEXT COLLATE NOCASE, CharProduct TEXT COLLATE NOCASE, CharProcess TEXT COLLATE NOCASE, SplCharClass TEXT COLLATE NOCASE, SpecTolerance TEXT COLLATE NOCASE, MeasTechnique TEXT COLLATE NOCASE, SampleSize TEXT COLLATE NOCASE, SampleFrequency TEXT COLLATE NOCASE, ControlMethod TEXT COLLATE NOCASE, ReactionPlan TEXT COLLATE NOCASE, RowOrder INTEGER);
CREATE TABLE tblCPCoreTeam (CPID INTEGER, UserID INTEGER, Role TEXT COLLATE NOCASE);
CREATE TABLE tblCPLinkage (CPID INTEGER, FMEAID INTEGER);
CREATE TABLE tblCPProdLinkage (CPID INTEGER, RowNumber INTEGER, ReqID INTEGER, FMEAID INTEGER);
CREATE TABLE tblCPProcLinkage (CPID INTEGER, RowNumber INTEGER, CauseID INTEGER, FMEAID INTEGER);
CREATE TABLE tblPFCMaster (PFCID INTEGER PRIMARY KEY AUTOINCREMENT, PFCName TEXT COLLATE NOCASE, Department TEXT COLLATE NOCASE, ProductDesc TEXT COLLATE NOCASE, Priviledge INTEGER, PFCDate DATETIME, UserID INTEGER, PFCDispID TEXT COLLATE NOCASE);
CREATE TABLE tblPFC (PFCID INTEGER, ProcessNum TEXT COLLATE NOCASE, SrcVariation TEXT COLLATE NOCASE, SymbolCode INTEGER, Deliveralble TEXT COLLATE NOCASE, RowOrder INTEGER, ProcessStepName TEXT COLLATE NOCASE);
CREATE TABLE tblPFCLinkage (PFCID INTEGER, RowNumber INTEGER, ReqID INTEGER, FMEAID INTEGER);
CREATE TABLE tblPDiagramMaster (PID INTEGER PRIMARY KEY AUTOINCREMENT, PDiagramName TEXT COLLATE NOCASE, PDiagramImage BLOB, Creator INTEGER, Priviledge INTEGER, UserID INTEGER);
CREATE TABLE tblPDiagram (PDRecordID INTEGER PRIMARY KEY AUTOINCREMENT, PID INTEGER, FactorType TEXT COLLATE NOCASE, Category TEXT COLLATE NOCASE, Description TEXT COLLATE NOCASE, DisplayOrder INTEGER);
CREATE TABLE tblPDLinkage (PID INTEGER, PDRecordID INTEGER, FMID INTEGER, FMEAID INTEGER);
CREATE TABLE tblFEBMaster (FEBID INTEGER PRIMARY KEY AUTOINCREMENT, Type INTEGER, Name TEXT COLLATE NOCASE, Data TEXT COLLATE NOCASE, Creater INTEGER, Priviledge INTEGER, UserID INTEGER);
CREATE TABLE tblFEBLinkage (FEBID INTEGER, FMEAID INTEGER);
CREATE TABLE tblDFMEALinkage (FMEAID INTEGER, CauseID INTEGER, FMID INTEGER, PFMEAID INTEGER);
-- Rows the program reads but never adds. The scale texts are plain wording written for this project.
INSERT INTO tblUserMaster(FirstName, MiddleName, LastName, Email, Login, Password1, DisplayName, Priviledge)
 VALUES ('System', '', 'Administrator', '', 'symphony', 'symphony', 'Administrator', 'Administrator');
INSERT INTO tblReportDetails(ReportName, DocumentNo, RevisionNo, RevDate) VALUES
 ('FMEA Design','','',''), ('FMEA Process','','',''), ('Control Plan (CP)','','',''), ('Process Flow Chart (PFC)','','',''),
 ('P-Diagram','','',''), ('Fault Tree Analysis (FTA)','','',''), ('Event Tree Analysis (ETA)','','',''),
 ('Audit Trail - FMEA Visit History','','',''), ('Audit Trail - Member Login History','','',''),
 ('Audit Trail - Unvisited FMEAs','','',''), ('Audit Trail - Inactive Logins','','','');
INSERT INTO tblFileUploadPath(GeneralGuidelineDoc, CompanyLogo, TemplateManagement) VALUES ('', '', '');
INSERT INTO tblDSeverityMaster(Rating, Effect, Criteria, checkYN) VALUES
 (10, 'Unsafe, no warning', 'Puts the user at risk or breaks a law, and gives no warning first', 'true'),
 (9, 'Unsafe, with warning', 'Puts the user at risk or breaks a law, after a warning', 'true'),
 (8, 'Main function lost', 'The product no longer does its main job', 'true'),
 (7, 'Main function weakened', 'The product does its main job, but poorly', 'true'),
 (6, 'Other function lost', 'A secondary feature stops working', 'true'),
 (5, 'Other function weakened', 'A secondary feature works, but poorly', 'true'),
 (4, 'Nuisance, most notice', 'Looks or sounds wrong; nearly every user notices', 'true'),
 (3, 'Nuisance, many notice', 'Looks or sounds wrong; about half of users notice', 'true'),
 (2, 'Nuisance, few notice', 'Looks or sounds wrong; only careful users notice', 'true'),
 (1, 'None', 'No effect anyone can notice', 'true');
INSERT INTO tblDOccurrenceMaster(Rank, Likelihood_of_Failure, Criteria_Life, Criteria_Per_Item, checkYN) VALUES
 (10, 'Very high', 'A new design with nothing to compare it with', '1 in 10 or more', 'true'),
 (9, 'High', 'Failure is certain in the new use or conditions', '1 in 20', 'true'),
 (8, 'High', 'Failure is likely in the new use or conditions', '1 in 50', 'true'),
 (7, 'High', 'Failure is possible in the new use or conditions', '1 in 100', 'true'),
 (6, 'Medium', 'Similar designs or tests fail often', '1 in 500', 'true'),
 (5, 'Medium', 'Similar designs or tests fail now and then', '1 in 2,000', 'true'),
 (4, 'Medium', 'Similar designs or tests fail seldom', '1 in 10,000', 'true'),
 (3, 'Low', 'Nearly the same design fails only in rare cases', '1 in 100,000', 'true'),
 (2, 'Low', 'Nearly the same design has shown no failures', '1 in 1,000,000', 'true'),
 (1, 'Very low', 'Prevention rules the failure out', 'Ruled out by prevention', 'true');
INSERT INTO tblDDetectionMaster(Rating, Detection, Criteria, Likelihood_of_Detection, checkYN) VALUES
 (10, 'No chance to detect', 'No check in the design work, or none planned', 'Almost impossible', 'true'),
 (9, 'Unlikely at any stage', 'Checks exist but are weak', 'Very remote', 'true'),
 (8, 'After design freeze', 'Pass/fail tests after the design is frozen', 'Remote', 'true'),
 (7, 'After design freeze', 'Tests to failure after the design is frozen', 'Very low', 'true'),
 (6, 'After design freeze', 'Wear-out tests after the design is frozen', 'Low', 'true'),
 (5, 'Before design freeze', 'Pass/fail tests before the design is frozen', 'Medium', 'true'),
 (4, 'Before design freeze', 'Tests to failure before the design is frozen', 'Fairly high', 'true'),
 (3, 'Before design freeze', 'Wear-out tests before the design is frozen', 'High', 'true'),
 (2, 'By analysis', 'Analysis proven to find the failure', 'Very high', 'true'),
 (1, 'Not needed', 'The design makes the failure impossible', 'Almost certain', 'true');
INSERT INTO tblPSeverityMaster(Rating, Cust_Effect, Cust_Criteria, Mfg_Effect, Mfg_Criteria, CheckYN) VALUES
 (10, 'Unsafe, no warning', 'Puts the user at risk or breaks a law, with no warning', 'Unsafe, no warning', 'May hurt the operator with no warning', 'true'),
 (9, 'Unsafe, with warning', 'Puts the user at risk or breaks a law, after a warning', 'Unsafe, with warning', 'May hurt the operator after a warning', 'true'),
 (8, 'Main function lost', 'The product no longer does its main job', 'Major stop', 'All output may be scrapped; the line stops', 'true'),
 (7, 'Main function weakened', 'The product does its main job, but poorly', 'Serious upset', 'Part of the output may be scrapped', 'true'),
 (6, 'Other function lost', 'A secondary feature stops working', 'Medium upset', 'All output may be reworked off the line', 'true'),
 (5, 'Other function weakened', 'A secondary feature works, but poorly', 'Medium upset', 'Part of the output may be reworked off the line', 'true'),
 (4, 'Nuisance, most notice', 'Looks or sounds wrong; nearly every user notices', 'Medium upset', 'All output may be reworked at the station', 'true'),
 (3, 'Nuisance, many notice', 'Looks or sounds wrong; about half of users notice', 'Medium upset', 'Part of the output may be reworked at the station', 'true'),
 (2, 'Nuisance, few notice', 'Looks or sounds wrong; only careful users notice', 'Small upset', 'A slight bother to the process or operator', 'true'),
 (1, 'None', 'No effect anyone can notice', 'None', 'No effect anyone can notice', 'true');
INSERT INTO tblPOccurrenceMaster(Rating, Probability, FailureRate, checkYN) VALUES
 (10, 'Very high', '1 in 10 or more', 'true'), (9, 'High', '1 in 20', 'true'), (8, 'High', '1 in 50', 'true'),
 (7, 'High', '1 in 100', 'true'), (6, 'Medium', '1 in 500', 'true'), (5, 'Medium', '1 in 2,000', 'true'),
 (4, 'Medium', '1 in 10,000', 'true'), (3, 'Low', '1 in 100,000', 'true'), (2, 'Low', '1 in 1,000,000', 'true'),
 (1, 'Very low', 'Ruled out by prevention', 'true');
INSERT INTO tblPDetectionMaster(Rating, Detection, Criteria, Likelihood_of_Detection, checkYN) VALUES
 (10, 'No chance to detect', 'No process check, or none planned', 'Almost impossible', 'true'),
 (9, 'Unlikely at any stage', 'Only random checks', 'Very remote', 'true'),
 (8, 'After the process', 'The operator looks, feels or listens after the process', 'Remote', 'true'),
 (7, 'At the station', 'The operator checks at the station, or a go/no-go gauge afterwards', 'Very low', 'true'),
 (6, 'After the process', 'Measured by the operator afterwards, or gauged at the station', 'Low', 'true'),
 (5, 'At the station', 'Measured or checked automatically at the station', 'Medium', 'true'),
 (4, 'After the process', 'Automatic checks afterwards hold back the bad part', 'Fairly high', 'true'),
 (3, 'At the station', 'Automatic checks at the station hold back the bad part', 'High', 'true'),
 (2, 'Cause found first', 'Automatic checks stop the bad part being made', 'Very high', 'true'),
 (1, 'Not needed', 'Fixture, machine or part design rules the error out', 'Almost certain', 'true');
