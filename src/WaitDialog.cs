/*
 * A fixed "Please wait..." window with no control box, so the person can't close it; other forms
 * show it.
 */
using System;
using System.Windows.Forms;

namespace CS_Scale_Check_MC3100_WCF
{
    public class WaitDialog : Form
    {
        internal System.Windows.Forms.Label Label1;

        public WaitDialog()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label1.Name = "Label1";
            this.Label1.Text = "Please wait...";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitDialog
            // 
            this.ClientSize = new System.Drawing.Size(160, 50);
            this.ControlBox = false;
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Please wait...";
            this.ResumeLayout(false);
        }
    }
}
