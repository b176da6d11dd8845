/*
 * Builds the Actions Overdue report rows from one query per selected FMEA and member. The query is
 * given today's date instead of a date range. Each row adds how many days its target date lies
 * behind today.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>Open actions whose target date has passed, for the chosen FMEAs and members.</summary>
    public class FrmActionOverdue : FrmReportBase
    {
        public FrmActionOverdue(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmActionOverdue";
            Text = "Actions Overdue";
            SetSelection(true, true, false);
            columns = new[] { "FMEA No.", "Recommended Action", "Responsibility", "Target Date", "Days Overdue" };
            widths = new[] { 0.4, 0.9, 3.0, 1.4, 0.9, 0.9 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            // Today is read once, so every query and every Days Overdue cell use the same date.
            DateTime today = DateTime.Today;
            foreach (int fmeaId in SelectedFmeas())
                foreach (int userId in SelectedUsers())
                    foreach (DataRow action in Read(c => c.FindActionsOverdue(fmeaId, userId, today), s => s.FindActionsOverdue(fmeaId, userId, today)).Rows)
                    {
                        string target = DateText(action["TargetDate"]);
                        // Actions whose CompletionStatus isn't 1, or whose target date formats as
                        // empty, are skipped. Days Overdue subtracts the target's date part from
                        // today, so a target a week back gives 7.
                        if (Convert.ToInt32(action["CompletionStatus"]) != 1 || target == "")
                            continue;
                        rows.Add(new[] { fmeaNumbers[fmeaId], Field(action, "ReccActionDescription"), UserName(userId), target,
                            (today - Convert.ToDateTime(action["TargetDate"]).Date).Days.ToString() });
                    }
        }
    }
}
