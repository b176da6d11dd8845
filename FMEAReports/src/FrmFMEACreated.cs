/*
 * Lists each FMEA the data layer returns for the chosen From–To dates, one row per FMEA. The base
 * form's date selection, Show button and table report do the rest; only the date pickers are
 * shown.
 */
using System.Collections.Generic;
using System.Data;

namespace FMEAReports
{
    /// <summary>The released FMEAs whose FMEA date falls in the chosen range.</summary>
    public class FrmFMEACreated : FrmReportBase
    {
        public FrmFMEACreated(bool IsCloud) : base(IsCloud)
        {
            Name = "FrmFMEACreated";
            Text = "FMEAs Created";
            SetSelection(false, false, true);
            columns = new[] { "FMEA No.", "Description", "System", "Type", "FMEA Date", "Prepared By" };
            // Seven widths, one more than the six headings: the first is for the Sr.No. column
            // that the base adds.
            widths = new[] { 0.4, 0.9, 2.2, 1.3, 0.7, 0.9, 1.2 };
        }

        protected override void ReadRows(List<string[]> rows)
        {
            foreach (DataRow fmea in Read(c => c.readFMEABtwnDate(FromDate, ToDate), s => s.readFMEABtwnDate(FromDate, ToDate)).Rows)
            {
                // The type codes "D" and "P" are spelled out, and any other code is shown as
                // stored.
                string type = fmea["FmeaType"].ToString();
                rows.Add(new[] { fmea["FmeaNo"].ToString(), Field(fmea, "FmeaDescription"), Field(fmea, "SystemName"),
                    type == "D" ? "Design" : type == "P" ? "Process" : type, DateText(fmea["FmeaDate"]), Field(fmea, "PreparedBy") });
            }
        }
    }
}
