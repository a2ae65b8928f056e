/*
 * Collects a user ID and accepts it only when the trimmed text is found in Form1's UserList, and
 * Enter in the box runs the same check as OK. An accepted ID is stored in Form1.UserID, and the
 * shared WaitDialog is shown before DialogResult becomes OK, so it is already on screen when the
 * caller resumes. EXIT sets Cancel, and a refused ID leaves the form open with a message.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace CS_Scale_Check_MC3100_WCF
{
    public class InputUserForm : Form
    {
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox TbxUserID;
        internal System.Windows.Forms.Button BtnOK;
        internal System.Windows.Forms.Button BtnExit;

        public InputUserForm()
            : base()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.TbxUserID = new System.Windows.Forms.TextBox();
            this.BtnOK = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(4, 8);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(50, 18);
            this.Label1.Text = "User ID:";
            // 
            // TbxUserID
            // 
            this.TbxUserID.Location = new System.Drawing.Point(56, 5);
            this.TbxUserID.Name = "TbxUserID";
            this.TbxUserID.Size = new System.Drawing.Size(180, 23);
            this.TbxUserID.TabIndex = 0;
            this.TbxUserID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbxUserID_KeyDown);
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
            // InputUserForm
            // 
            this.ClientSize = new System.Drawing.Size(244, 66);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.TbxUserID);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.BtnExit);
            this.Name = "InputUserForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Input User ID";
            this.ResumeLayout(false);
        }

        private void BtnOK_Click(System.Object sender, System.EventArgs e)
        {
            string UserID = TbxUserID.Text.Trim();
            // Input of only spaces trims to empty and counts as missing.
            if (UserID.Length == 0)
            {
                Interaction.MsgBox("Please input User ID.");
                TbxUserID.Focus();
                return;
            }
            // Form1 filled UserList from the service just before this form was shown.
            if (!My.MyProject.Forms.Form1.UserList.Contains(UserID))
            {
                Interaction.MsgBox("User ID [" + UserID + "] Not Found.");
                TbxUserID.SelectAll();
                TbxUserID.Focus();
                return;
            }
            My.MyProject.Forms.Form1.UserID = UserID;
            My.MyProject.Forms.WaitDialog.Show();
            // Refresh paints the wait dialog now, before the caller goes on working on this
            // thread.
            My.MyProject.Forms.WaitDialog.Refresh();
            this.DialogResult = DialogResult.OK;
        }

        private void TbxUserID_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                BtnOK_Click(sender, e);
            }
        }

        private void BtnExit_Click(System.Object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
