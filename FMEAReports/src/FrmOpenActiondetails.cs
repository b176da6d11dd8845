/*
 * Lists the active recommended actions of the chosen FMEAs. It walks each FMEA's failure modes
 * through FailureModes and keeps only the actions whose responsible person is among the selected
 * members. It runs one cause query per action kept.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>The open actions of the chosen FMEAs, failure mode by failure mode, for the chosen members.</summary>
    public class FrmOpenActiondetails : FrmReportBase
    {
        public FrmOpenActiondetails(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmOpenActiondetails";
            Text = "Open Action Details";
            SetSelection(true, true, false);
            columns = new[] { "FMEA No.", "Failure Mode", "Cause", "Recommended Action", "Responsibility", "Target Date" };
            widths = new[] { 0.4, 0.8, 1.4, 1.4, 1.7, 1.1, 0.8 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            // With "(All)" this holds every member loaded on form load. An action whose
            // ResponsiblePerson is not among them is skipped even then.
            List<int> users = new List<int>(SelectedUsers());
            foreach (int fmeaId in SelectedFmeas())
                foreach (DataRow fm in FailureModes(fmeaId))
                {
                    int fmId = Convert.ToInt32(fm["FailureModeID"]);
                    foreach (DataRow action in Read(c => c.readActiveActions(fmId), s => s.readActiveActions(fmId)).Rows)
                    {
                        if (!users.Contains(Convert.ToInt32(action["ResponsiblePerson"])))
                            continue;
                        int causeId = Convert.ToInt32(action["CauseID"]);
                        // When the cause is not found, the Cause column is left empty instead of
                        // failing.
                        DataTable cause = Read(c => c.readFMCause(causeId), s => s.readFMCause(causeId));
                        rows.Add(new[] { fmeaNumbers[fmeaId], Field(fm, "FailureModeDescription"),
                            cause.Rows.Count > 0 ? Field(cause.Rows[0], "CauseDescription") : "", Field(action, "ReccActionDescription"),
                            UserName(action["ResponsiblePerson"]), DateText(action["TargetDate"]) });
                    }
                }
        }
    }
}
