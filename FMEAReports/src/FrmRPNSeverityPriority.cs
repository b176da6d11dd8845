/*
 * Lists every cause of the chosen FMEAs with its RPN and the highest severity of its failure mode.
 * It then orders the whole list so the most urgent causes come first.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>The causes of the chosen FMEAs, highest RPN first, then highest severity of their failure mode.</summary>
    public class FrmRPNSeverityPriority : FrmReportBase
    {
        public FrmRPNSeverityPriority(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmRPNSeverityPriority";
            Text = "RPN/Severity Priority";
            SetSelection(true, false, false);
            columns = new[] { "FMEA No.", "Failure Mode", "Cause", "Severity", "RPN" };
            widths = new[] { 0.4, 0.9, 2.1, 2.3, 0.7, 0.7 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            foreach (int fmeaId in SelectedFmeas())
                foreach (DataRow fm in FailureModes(fmeaId))
                {
                    int fmId = Convert.ToInt32(fm["FailureModeID"]);
                    // Severity is read once per failure mode and shared by all of its causes.
                    int severity = Access ? con.getMaxSeverity(fmId) : sqlcon.getMaxSeverity(fmId);
                    foreach (DataRow cause in Read(c => c.SortRPN(fmId), s => s.SortRPN(fmId)).Rows)
                        rows.Add(new[] { fmeaNumbers[fmeaId], Field(fm, "FailureModeDescription"), Field(cause, "CauseDescription"),
                            severity > 0 ? severity.ToString() : "", cause["RPN"].ToString() });
                }
            // Column 4 is RPN and column 3 is severity, since the row arrays exclude Sr.No. The
            // rows sort by RPN descending and then by severity descending. For example, (7, 200)
            // and (9, 200) order as 9 before 7, and both come before any RPN of 150.
            rows.Sort((a, b) => Number(b[4]) != Number(a[4]) ? Number(b[4]).CompareTo(Number(a[4])) : Number(b[3]).CompareTo(Number(a[3])));
        }
    }
}
