/*
 * Builds the Actions Closed report rows. Each selected FMEA and member pair gets its own action
 * query bounded by FromDate and ToDate, and each kept action becomes a six-cell row in the order
 * of columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>Completed actions whose action date falls in the chosen range, for the chosen FMEAs and members.</summary>
    public class FrmActionClosed : FrmReportBase
    {
        public FrmActionClosed(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmActionClosed";
            Text = "Actions Closed";
            SetSelection(true, true, true);
            columns = new[] { "FMEA No.", "Recommended Action", "Action Taken", "Responsibility", "Completion Date", "RPN" };
            widths = new[] { 0.4, 0.8, 1.9, 1.9, 1.1, 0.9, 0.5 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            // One query runs per FMEA and member pair, so three FMEAs and two members make six
            // calls. Only actions whose CompletionStatus is 0 are kept. Responsibility is the
            // looped member's name, not a value read from the action row.
            foreach (int fmeaId in SelectedFmeas())
                foreach (int userId in SelectedUsers())
                    foreach (DataRow action in Read(c => c.readActionsSpecificUserForActionsClosed(fmeaId, userId, FromDate, ToDate),
                        s => s.readActionsSpecificUserForActionsClosed(fmeaId, userId, FromDate, ToDate)).Rows)
                        if (Convert.ToInt32(action["CompletionStatus"]) == 0)
                            rows.Add(new[] { fmeaNumbers[fmeaId], Field(action, "ReccActionDescription"), Field(action, "ActionTaken"),
                                UserName(userId), DateText(action["ActionDate"]), action["RPN"].ToString() });
        }
    }
}
