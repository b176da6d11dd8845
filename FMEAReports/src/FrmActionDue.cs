/*
 * Builds the Actions Due report rows. Each selected FMEA and member pair gets its own action query
 * over FromDate to ToDate, and each kept action becomes a four-cell row in the order of columns.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>Open actions whose target date falls in the chosen range, for the chosen FMEAs and members.</summary>
    public class FrmActionDue : FrmReportBase
    {
        public FrmActionDue(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmActionDue";
            Text = "Actions Due";
            SetSelection(true, true, true);
            columns = new[] { "FMEA No.", "Recommended Action", "Responsibility", "Target Date" };
            widths = new[] { 0.4, 0.9, 3.6, 1.6, 0.9 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            // Only actions whose CompletionStatus is 1 are kept. The Responsibility cell is the
            // looped member's name, not a value read from the action row.
            foreach (int fmeaId in SelectedFmeas())
                foreach (int userId in SelectedUsers())
                    foreach (DataRow action in Read(c => c.readActionsSpecificUserForActionsDue(fmeaId, userId, FromDate, ToDate),
                        s => s.readActionsSpecificUserForActionsDue(fmeaId, userId, FromDate, ToDate)).Rows)
                        if (Convert.ToInt32(action["CompletionStatus"]) == 1)
                            rows.Add(new[] { fmeaNumbers[fmeaId], Field(action, "ReccActionDescription"), UserName(userId), DateText(action["TargetDate"]) });
        }
    }
}
