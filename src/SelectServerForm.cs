/*
 * Edits Form1.DBServer. Load fills the box with its current value, and OK stores the trimmed text
 * back, even when it is empty, and shows the shared WaitDialog before returning OK. EXIT returns
 * Cancel and changes nothing.
 */
using System;
using System.Windows.Forms;

namespace CS_Scale_Check_MC3100_WCF
{
    public class SelectServerForm : Form
    {
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox TbxServer;
        internal System.Windows.Forms.Button BtnOK;
        internal System.Windows.Forms.Button BtnExit;

        public SelectServerForm()
            : base()
        {
            this.Load += new System.EventHandler(this.SelectServerForm_Load);
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.TbxServer = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(4, 8);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(50, 18);
            this.Label1.Text = "Server:";
            // 
            // TbxServer
            // 
            this.TbxServer.Location = new System.Drawing.Point(56, 5);
            this.TbxServer.Name = "TbxServer";
            this.TbxServer.Size = new System.Drawing.Size(180, 23);
            this.TbxServer.TabIndex = 0;
            // 
            // BtnOK
            // 
            this.BtnOK.ForeColor = System.Drawing.Color.Blue;
            this.BtnOK.Location = new System.Drawing.Point(56, 36);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(80, 22);
            this.BtnOK.TabIndex = 1;
            this.BtnOK.Text = "OK";
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.ForeColor = System.Drawing.Color.DarkRed;
            this.BtnExit.Location = new System.Drawing.Point(156, 36);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(80, 22);
            this.BtnExit.TabIndex = 2;
            this.BtnExit.Text = "EXIT";
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // SelectServerForm
            // 
            this.ClientSize = new System.Drawing.Size(244, 66);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TbxServer);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnExit);
            this.Name = "SelectServerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select Server";
            this.ResumeLayout(false);
        }

        private void SelectServerForm_Load(System.Object sender, System.EventArgs e)
        {
            TbxServer.Text = My.MyProject.Forms.Form1.DBServer;
        }

        private void BtnOK_Click(System.Object sender, System.EventArgs e)
        {
            My.MyProject.Forms.Form1.DBServer = TbxServer.Text.Trim();
            // Form1_Load loads the user list next and closes this wait dialog.
            My.MyProject.Forms.WaitDialog.Show();
            // Refresh paints the dialog at once instead of waiting for the message queue to go
            // idle.
            My.MyProject.Forms.WaitDialog.Refresh();
            this.DialogResult = DialogResult.OK;
        }

        private void BtnExit_Click(System.Object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
