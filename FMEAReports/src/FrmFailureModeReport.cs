/*
 * Ranks the failure modes of the chosen FMEAs. For each failure mode it reads the highest
 * severity, the effects with that severity, and the largest cause RPN. It then sorts all the
 * collected rows together. The FMEA number comes from the base form's fmeaNumbers, and the tree
 * walk comes from FailureModes.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>
    /// The failure modes of the chosen FMEAs, highest severity first, then highest cause RPN, with
    /// the effects that carry that severity.
    /// </summary>
    public class FrmFailureModeReport : FrmReportBase
    {
        public FrmFailureModeReport(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmFailureModeReport";
            Text = "Failure Mode Priority";
            SetSelection(true, false, false);
            columns = new[] { "FMEA No.", "Failure Mode", "Classification", "Severity", "Effect", "Highest RPN" };
            widths = new[] { 0.4, 0.9, 1.8, 0.9, 0.7, 2.0, 0.8 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            foreach (int fmeaId in SelectedFmeas())
                foreach (DataRow fm in FailureModes(fmeaId))
                {
                    int fmId = Convert.ToInt32(fm["FailureModeID"]);
                    int severity = Access ? con.getMaxSeverity(fmId) : sqlcon.getMaxSeverity(fmId);
                    List<string> effects = new List<string>();
                    // A severity of 0 or less means there is nothing to look up, so the Effect
                    // column stays empty.
                    if (severity > 0)
                        foreach (DataRow effect in Read(c => c.getMaxEffectDescription(severity, fmId), s => s.getMaxEffectDescription(severity, fmId)).Rows)
                            effects.Add(Field(effect, "EffectDescription"));
                    int rpn = 0;
                    foreach (DataRow cause in Read(c => c.findRPN(fmId), s => s.findRPN(fmId)).Rows)
                        rpn = Math.Max(rpn, Number(cause["RPN"].ToString()));
                    string classification = fm["Classification"].ToString();
                    // The "- Select -" placeholder is shown as an empty classification. Zero
                    // severity or RPN is also left blank.
                    rows.Add(new[] { fmeaNumbers[fmeaId], Field(fm, "FailureModeDescription"), classification == "- Select -" ? "" : classification,
                        severity > 0 ? severity.ToString() : "", string.Join("; ", effects), rpn > 0 ? rpn.ToString() : "" });
                }
            // Sorts by severity descending and then by RPN descending, with blanks sorting as 0.
            // For example, (8, 120) and (8, 200) and (9, 40) come out as 9/40, 8/200, 8/120.
            // List.Sort is unstable, so full ties may come out in any order.
            rows.Sort((a, b) => Number(b[3]) != Number(a[3]) ? Number(b[3]).CompareTo(Number(a[3])) : Number(b[5]).CompareTo(Number(a[5])));
        }
    }
}
