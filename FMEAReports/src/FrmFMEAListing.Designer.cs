using System;
using System.Collections;
using System.Windows.Forms;
using AccessModule;
using SqlModule;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

namespace FMEAReports
{
    /// <summary>
    /// The worksheet of one released FMEA: pick it in the combo and the report is built in the viewer.
    /// </summary>
    public partial class FrmFMEAListing : Form
    {
        public bool IscloudLogin = false;
        AccessDB con;
        SqlDBModule sqlcon = new SqlDBModule();
        private System.ComponentModel.IContainer components = null;
        public static Ini.IniFile ini = new Ini.IniFile(AppDomain.CurrentDomain.BaseDirectory + "FMEAEx6.ini");

        /// <summary>FmeaIDs at the same index as the combo items.</summary>
        ArrayList fmeaidlist;
        int? CurrFMEAId;
        string companyLogo = "";
        StiPage page;
        StiTable stitable;
        /// <summary>
        /// setdatacell takes its cell from the table; this field is only the cell the levels turn
        /// (TextOptions.Angle) after writing a blank RPN, so it must not be null.
        /// </summary>
        StiTableCell dataCell = new StiTableCell();
        int dataindex;
        /// <summary>Rows the table needs, counted before it is built.</summary>
        int Cntrow;
        /// <summary>Texts of the current row's left-hand columns, repeated on the rows a level adds.</summary>
        string fmeatype = "", itemorprocessname = "", function = "", requirement = "", PFM = "", classification = "",
            PEF = "", MaxES = "", PCF = "", CPCP = "", Occ = "", CPCD = "", Det = "", RPN = "";

        public FrmFMEAListing(bool IsCloud)
        {
            InitializeComponent();
            IscloudLogin = IsCloud;
            if (!IscloudLogin)
                con = new AccessDB();
            else
                con = new AccessDB(IscloudLogin);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblSelectFMEA = new System.Windows.Forms.Label();
            this.cmbFMEAListingSelectFMEA = new System.Windows.Forms.ComboBox();
            this.lbl_date = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.btn_Close = new System.Windows.Forms.Button();
            this.flexGridTableView = new FlexCell.Grid();
            this.stiViewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.pnlTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Controls.Add(this.lblSelectFMEA);
            this.pnlTop.Controls.Add(this.cmbFMEAListingSelectFMEA);
            this.pnlTop.Controls.Add(this.lbl_date);
            this.pnlTop.Controls.Add(this.dateTimePicker1);
            this.pnlTop.Controls.Add(this.btn_Close);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(900, 36);
            // 
            // lblSelectFMEA
            // 
            this.lblSelectFMEA.AutoSize = true;
            this.lblSelectFMEA.Location = new System.Drawing.Point(8, 11);
            this.lblSelectFMEA.Name = "lblSelectFMEA";
            this.lblSelectFMEA.Text = "Released FMEA";
            // 
            // cmbFMEAListingSelectFMEA
            // 
            this.cmbFMEAListingSelectFMEA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFMEAListingSelectFMEA.Location = new System.Drawing.Point(100, 8);
            this.cmbFMEAListingSelectFMEA.Name = "cmbFMEAListingSelectFMEA";
            this.cmbFMEAListingSelectFMEA.Size = new System.Drawing.Size(220, 21);
            this.cmbFMEAListingSelectFMEA.SelectedIndexChanged += new System.EventHandler(this.cmbFMEAListingSelectFMEA_SelectedIndexChanged);
            // 
            // lbl_date
            // 
            this.lbl_date.AutoSize = true;
            this.lbl_date.Location = new System.Drawing.Point(340, 11);
            this.lbl_date.Name = "lbl_date";
            // 
            // dateTimePicker1 (only its date is shown, in lbl_date)
            // 
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Visible = false;
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(460, 7);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // flexGridTableView (the load lays out its two header rows; the report is the viewer's)
            // 
            this.flexGridTableView.Cols = 24;
            this.flexGridTableView.Rows = 2;
            this.flexGridTableView.Name = "flexGridTableView";
            this.flexGridTableView.Visible = false;
            // 
            // stiViewerControl
            // 
            this.stiViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stiViewerControl.Name = "stiViewerControl";
            this.stiViewerControl.ProcessExport += new System.EventHandler(this.stiViewerControl_ProcessExport);
            // 
            // FrmFMEAListing
            // 
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.stiViewerControl);
            this.Controls.Add(this.flexGridTableView);
            this.Controls.Add(this.pnlTop);
            this.Name = "FrmFMEAListing";
            this.Text = "FMEA Listing";
            this.Load += new System.EventHandler(this.FrmFMEAListing_Load);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblSelectFMEA;
        private System.Windows.Forms.ComboBox cmbFMEAListingSelectFMEA;
        private System.Windows.Forms.Label lbl_date;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button btn_Close;
        private FlexCell.Grid flexGridTableView;
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl;
    }
}
