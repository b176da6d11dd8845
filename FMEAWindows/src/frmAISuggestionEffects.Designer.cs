namespace FMEAWindows
{
    partial class frmAISuggestionEffects
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_failure = new System.Windows.Forms.Label();
            this.txt_prompt = new System.Windows.Forms.TextBox();
            this.txt_suggestions = new System.Windows.Forms.TextBox();
            this.btn_close = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_failure
            // 
            this.lbl_failure.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_failure.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lbl_failure.Name = "lbl_failure";
            this.lbl_failure.Size = new System.Drawing.Size(480, 24);
            this.lbl_failure.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txt_prompt
            // 
            this.txt_prompt.Dock = System.Windows.Forms.DockStyle.Top;
            this.txt_prompt.Multiline = true;
            this.txt_prompt.Name = "txt_prompt";
            this.txt_prompt.ReadOnly = true;
            this.txt_prompt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_prompt.Size = new System.Drawing.Size(480, 80);
            this.txt_prompt.TabIndex = 0;
            // 
            // txt_suggestions
            // 
            this.txt_suggestions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txt_suggestions.Multiline = true;
            this.txt_suggestions.Name = "txt_suggestions";
            this.txt_suggestions.ReadOnly = true;
            this.txt_suggestions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_suggestions.TabIndex = 2;
            // 
            // btn_close
            // 
            this.btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_close.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(480, 28);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "&Close";
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // frmAISuggestionEffects
            // 
            this.CancelButton = this.btn_close;
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.txt_suggestions);
            this.Controls.Add(this.txt_prompt);
            this.Controls.Add(this.lbl_failure);
            this.Controls.Add(this.btn_close);
            this.Name = "frmAISuggestionEffects";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AI Suggestions - Effects";
            this.Load += new System.EventHandler(this.frmAISuggestionEffects_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_failure;
        private System.Windows.Forms.TextBox txt_prompt;
        private System.Windows.Forms.TextBox txt_suggestions;
        private System.Windows.Forms.Button btn_close;
    }
}
