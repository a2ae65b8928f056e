/*
 * Runs a handheld scan check of delivery orders (D/Os). The operator loads one or more D/Os, by
 * typing or scanning. The service returns their expected packs into DT_PackNo and the grid. Each
 * scanned pack label is then matched by pack number and compared field by field. Barcode1_OnRead
 * branches on State: "INPUT_DO" loads D/Os, and "INPUT_PACK_NO", set by START CHECK, checks packs.
 * Each matched pack moves from DT_PackNo to DT_Scanned, and an empty DT_PackNo enables SUBMIT,
 * which sends every D/O in DO_Col. Any mismatch or unknown pack restarts the whole check through
 * ClearControl.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Data;
using System.Diagnostics;
using CS_Scale_Check_MC3100_WCF.My;
using CS_Scale_Check_MC3100_WCF.CSWCFService;

namespace CS_Scale_Check_MC3100_WCF
{
    public class Form1 : Form
    {
        /// <summary>
        /// Service proxy used for every server call. Form1_Load sets its Url from DBServer before
        /// the first call, which is the one in GetUserList.
        /// </summary>
        private CS_Scale_Check_MC3100_WCF.CSWCFService.CS_WCF_Service WCFclient = new CS_Scale_Check_MC3100_WCF.CSWCFService.CS_WCF_Service();

        /// <summary>
        /// Holds the packs still expected across all loaded D/Os, keyed on PACK_NO and bound to
        /// DataGrid1. Rows leave as they are checked, so an empty table means every pack is done.
        /// </summary>
        private DataTable DT_PackNo = new System.Data.DataTable();
        /// <summary>
        /// Holds the packs already matched. InitScanDataTable replaces this empty table with a
        /// Clone of DT_PackNo, so it has the same columns and key and Rows.Find works on it.
        /// </summary>
        private DataTable DT_Scanned = new System.Data.DataTable();
        /// <summary>
        /// Host name put into the service Url in Form1_Load, using the value it holds once the
        /// server dialog returns OK.
        /// </summary>
        public string DBServer = "appserver.example";
        public string DBName = "CSMetal_EVDANO";
        public string UserID = "";
        /// <summary>
        /// Receives the ID of each row of the service's user table in GetUserList.
        /// </summary>
        public System.Collections.ArrayList UserList = new ArrayList();
        /// <summary>
        /// Holds either "INPUT_DO", where scans load D/Os, or "INPUT_PACK_NO", where scans check
        /// packs. BtnStartCheck_Click sets the second and ClearControl sets the first.
        /// </summary>
        private string State = "INPUT_DO";
        /// <summary>
        /// Keys of the accepted D/Os (branch plus number) in load order. CheckDOStatus uses it to
        /// refuse a repeat load, and BtnSubmit_Click loops over it.
        /// </summary>
        private List<string> DO_Col = new List<string>();

        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.Button BtnManualCheckOut;
        internal System.Windows.Forms.Label LblSyncOn;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.Label LblTotalItem;
        internal System.Windows.Forms.Label LblScanCount;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label LblUserID;
        internal System.Windows.Forms.Label LblChecker;
        internal System.Windows.Forms.ComboBox CboBranch;
        internal System.Windows.Forms.Button BtnClear;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn6;
        internal System.Windows.Forms.Button BtnSubmit;
        internal System.Windows.Forms.Button BtnStartCheck;
        internal System.Windows.Forms.DataGridTableStyle DataGridTableStyle1;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn1;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn2;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn3;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn4;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn5;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn7;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn8;
        internal System.Windows.Forms.Button BtnList;
        internal System.Windows.Forms.DataGrid DataGrid1;
        internal System.Windows.Forms.TextBox TbxDO;
        internal System.Windows.Forms.Label Label1;
        internal Barcode.Barcode Barcode1;
        internal System.Windows.Forms.DataGridTextBoxColumn DataGridTextBoxColumn9;

        public Form1()
            : base()
        {
            // Load runs the server and user dialogs when the form is first shown; Closed turns off
            // and disposes the scanner and the helper forms.
            this.Closed += new System.EventHandler(this.Form1_Closed);
            this.Load += new System.EventHandler(this.Form1_Load);

            // This call is required by the designer.
            InitializeComponent();

            // Add any initialization after the InitializeComponent() call.

        }

        public static void Main()
        {
            // Runs the Form1 instance held by My.MyProject.Forms as the main window.
            System.Windows.Forms.Application.Run(CS_Scale_Check_MC3100_WCF.My.MyProject.Forms.Form1);
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Each grid column's MappingName matches a column name built in InitScanDataTable. The
        /// scanner is created disabled, and only Form1_Load turns it on.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.BtnManualCheckOut = new System.Windows.Forms.Button();
            this.LblSyncOn = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.LblTotalItem = new System.Windows.Forms.Label();
            this.LblScanCount = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.LblUserID = new System.Windows.Forms.Label();
            this.LblChecker = new System.Windows.Forms.Label();
            this.CboBranch = new System.Windows.Forms.ComboBox();
            this.BtnClear = new System.Windows.Forms.Button();
            this.DataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.BtnSubmit = new System.Windows.Forms.Button();
            this.BtnStartCheck = new System.Windows.Forms.Button();
            this.DataGridTableStyle1 = new System.Windows.Forms.DataGridTableStyle();
            this.DataGridTextBoxColumn1 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn2 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn3 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn4 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.DataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.BtnList = new System.Windows.Forms.Button();
            this.DataGrid1 = new System.Windows.Forms.DataGrid();
            this.TbxDO = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.Barcode1 = new Barcode.Barcode();
            this.DataGridTextBoxColumn9 = new System.Windows.Forms.DataGridTextBoxColumn();
            this.SuspendLayout();
            // 
            // BtnManualCheckOut
            // 
            this.BtnManualCheckOut.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.BtnManualCheckOut.ForeColor = System.Drawing.Color.Chocolate;
            this.BtnManualCheckOut.Location = new System.Drawing.Point(168, 243);
            this.BtnManualCheckOut.Name = "BtnManualCheckOut";
            this.BtnManualCheckOut.Size = new System.Drawing.Size(146, 16);
            this.BtnManualCheckOut.TabIndex = 25;
            this.BtnManualCheckOut.Text = "MANUAL CHECK OUT";
            this.BtnManualCheckOut.Visible = false;
            this.BtnManualCheckOut.Click += new System.EventHandler(this.BtnManualCheckOut_Click);
            // 
            // LblSyncOn
            // 
            this.LblSyncOn.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.LblSyncOn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LblSyncOn.Location = new System.Drawing.Point(253, 260);
            this.LblSyncOn.Name = "LblSyncOn";
            this.LblSyncOn.Size = new System.Drawing.Size(59, 12);
            // 
            // Label3
            // 
            this.Label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.Label3.Location = new System.Drawing.Point(192, 260);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(57, 12);
            this.Label3.Text = "Last Sync:";
            // 
            // LblTotalItem
            // 
            this.LblTotalItem.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LblTotalItem.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LblTotalItem.ForeColor = System.Drawing.Color.Brown;
            this.LblTotalItem.Location = new System.Drawing.Point(135, 245);
            this.LblTotalItem.Name = "LblTotalItem";
            this.LblTotalItem.Size = new System.Drawing.Size(28, 12);
            this.LblTotalItem.Text = "0";
            // 
            // LblScanCount
            // 
            this.LblScanCount.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LblScanCount.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LblScanCount.ForeColor = System.Drawing.Color.Brown;
            this.LblScanCount.Location = new System.Drawing.Point(93, 245);
            this.LblScanCount.Name = "LblScanCount";
            this.LblScanCount.Size = new System.Drawing.Size(28, 12);
            this.LblScanCount.Text = "0";
            this.LblScanCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Label4
            // 
            this.Label4.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.Label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.Label4.Location = new System.Drawing.Point(122, 245);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(10, 15);
            this.Label4.Text = "/";
            // 
            // Label2
            // 
            this.Label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.Label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.Label2.Location = new System.Drawing.Point(4, 245);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(89, 15);
            this.Label2.Text = "Scan Item Count:";
            // 
            // LblUserID
            // 
            this.LblUserID.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LblUserID.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LblUserID.Location = new System.Drawing.Point(53, 260);
            this.LblUserID.Name = "LblUserID";
            this.LblUserID.Size = new System.Drawing.Size(99, 12);
            // 
            // LblChecker
            // 
            this.LblChecker.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.LblChecker.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LblChecker.Location = new System.Drawing.Point(4, 260);
            this.LblChecker.Name = "LblChecker";
            this.LblChecker.Size = new System.Drawing.Size(48, 12);
            this.LblChecker.Text = "Checker:";
            // 
            // CboBranch
            // 
            this.CboBranch.DisplayMember = "TA";
            this.CboBranch.Items.Add("D");
            this.CboBranch.Items.Add("A");
            this.CboBranch.Items.Add("B");
            this.CboBranch.Items.Add("E");
            this.CboBranch.Items.Add("H");
            this.CboBranch.Items.Add("I");
            this.CboBranch.Items.Add("K");
            this.CboBranch.Items.Add("L");
            this.CboBranch.Items.Add("M");
            this.CboBranch.Items.Add("N");
            this.CboBranch.Items.Add("Q");
            this.CboBranch.Items.Add("P");
            this.CboBranch.Items.Add("TA");
            this.CboBranch.Items.Add("TB");
            this.CboBranch.Items.Add("TD");
            this.CboBranch.Items.Add("TI");
            this.CboBranch.Items.Add("TK");
            this.CboBranch.Items.Add("TN");
            this.CboBranch.Items.Add("X");
            this.CboBranch.Items.Add("Y");
            this.CboBranch.Items.Add("Z");
            this.CboBranch.Location = new System.Drawing.Point(49, 3);
            this.CboBranch.Name = "CboBranch";
            this.CboBranch.Size = new System.Drawing.Size(44, 23);
            this.CboBranch.TabIndex = 17;
            // 
            // BtnClear
            // 
            this.BtnClear.ForeColor = System.Drawing.Color.DarkRed;
            this.BtnClear.Location = new System.Drawing.Point(4, 29);
            this.BtnClear.Name = "BtnClear";
            this.BtnClear.Size = new System.Drawing.Size(58, 20);
            this.BtnClear.TabIndex = 22;
            this.BtnClear.Text = "CLEAR";
            this.BtnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // DataGridTextBoxColumn6
            // 
            this.DataGridTextBoxColumn6.Format = "";
            this.DataGridTextBoxColumn6.FormatInfo = null;
            this.DataGridTextBoxColumn6.HeaderText = "#";
            this.DataGridTextBoxColumn6.MappingName = "ITEM";
            this.DataGridTextBoxColumn6.Width = 20;
            // 
            // BtnSubmit
            // 
            this.BtnSubmit.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.BtnSubmit.Enabled = false;
            this.BtnSubmit.ForeColor = System.Drawing.Color.DarkGreen;
            this.BtnSubmit.Location = new System.Drawing.Point(156, 29);
            this.BtnSubmit.Name = "BtnSubmit";
            this.BtnSubmit.Size = new System.Drawing.Size(74, 20);
            this.BtnSubmit.TabIndex = 21;
            this.BtnSubmit.Text = "SUBMIT";
            this.BtnSubmit.Click += new System.EventHandler(this.BtnSubmit_Click);
            // 
            // BtnStartCheck
            // 
            this.BtnStartCheck.Enabled = false;
            this.BtnStartCheck.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.BtnStartCheck.ForeColor = System.Drawing.Color.Blue;
            this.BtnStartCheck.Location = new System.Drawing.Point(234, 29);
            this.BtnStartCheck.Name = "BtnStartCheck";
            this.BtnStartCheck.Size = new System.Drawing.Size(81, 20);
            this.BtnStartCheck.TabIndex = 20;
            this.BtnStartCheck.Text = "START CHECK";
            this.BtnStartCheck.Click += new System.EventHandler(this.BtnStartCheck_Click);
            // 
            // DataGridTableStyle1
            // 
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn6);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn1);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn9);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn2);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn3);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn4);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn5);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn7);
            this.DataGridTableStyle1.GridColumnStyles.Add(this.DataGridTextBoxColumn8);
            // 
            // DataGridTextBoxColumn1
            // 
            this.DataGridTextBoxColumn1.Format = "";
            this.DataGridTextBoxColumn1.FormatInfo = null;
            this.DataGridTextBoxColumn1.HeaderText = "Pack No.";
            this.DataGridTextBoxColumn1.MappingName = "PACK_NO";
            this.DataGridTextBoxColumn1.Width = 80;
            // 
            // DataGridTextBoxColumn2
            // 
            this.DataGridTextBoxColumn2.Format = "";
            this.DataGridTextBoxColumn2.FormatInfo = null;
            this.DataGridTextBoxColumn2.HeaderText = "Size";
            this.DataGridTextBoxColumn2.MappingName = "SIZE";
            this.DataGridTextBoxColumn2.Width = 100;
            // 
            // DataGridTextBoxColumn3
            // 
            this.DataGridTextBoxColumn3.Format = "";
            this.DataGridTextBoxColumn3.FormatInfo = null;
            this.DataGridTextBoxColumn3.HeaderText = "Qty";
            this.DataGridTextBoxColumn3.MappingName = "DO_QTY";
            // 
            // DataGridTextBoxColumn4
            // 
            this.DataGridTextBoxColumn4.Format = "";
            this.DataGridTextBoxColumn4.FormatInfo = null;
            this.DataGridTextBoxColumn4.HeaderText = "Wt";
            this.DataGridTextBoxColumn4.MappingName = "DO_WT";
            // 
            // DataGridTextBoxColumn5
            // 
            this.DataGridTextBoxColumn5.Format = "";
            this.DataGridTextBoxColumn5.FormatInfo = null;
            this.DataGridTextBoxColumn5.HeaderText = "D/O No.";
            this.DataGridTextBoxColumn5.MappingName = "DO_NO";
            this.DataGridTextBoxColumn5.Width = 80;
            // 
            // DataGridTextBoxColumn7
            // 
            this.DataGridTextBoxColumn7.Format = "";
            this.DataGridTextBoxColumn7.FormatInfo = null;
            this.DataGridTextBoxColumn7.HeaderText = "Part No.";
            this.DataGridTextBoxColumn7.MappingName = "PART_NO";
            this.DataGridTextBoxColumn7.Width = 80;
            // 
            // DataGridTextBoxColumn8
            // 
            this.DataGridTextBoxColumn8.Format = "";
            this.DataGridTextBoxColumn8.FormatInfo = null;
            this.DataGridTextBoxColumn8.HeaderText = "Part Name";
            this.DataGridTextBoxColumn8.MappingName = "PART_NAME";
            this.DataGridTextBoxColumn8.Width = 80;
            // 
            // BtnList
            // 
            this.BtnList.ForeColor = System.Drawing.Color.Blue;
            this.BtnList.Location = new System.Drawing.Point(235, 4);
            this.BtnList.Name = "BtnList";
            this.BtnList.Size = new System.Drawing.Size(81, 20);
            this.BtnList.TabIndex = 19;
            this.BtnList.Text = "LIST";
            this.BtnList.Click += new System.EventHandler(this.BtnList_Click);
            // 
            // DataGrid1
            // 
            this.DataGrid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DataGrid1.BackgroundColor = System.Drawing.Color.FromArgb(128, 128, 128);
            this.DataGrid1.Location = new System.Drawing.Point(4, 55);
            this.DataGrid1.Name = "DataGrid1";
            this.DataGrid1.RowHeadersVisible = false;
            this.DataGrid1.Size = new System.Drawing.Size(311, 187);
            this.DataGrid1.TabIndex = 24;
            this.DataGrid1.TableStyles.Add(this.DataGridTableStyle1);
            // 
            // TbxDO
            // 
            this.TbxDO.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.TbxDO.Location = new System.Drawing.Point(94, 3);
            this.TbxDO.Name = "TbxDO";
            this.TbxDO.Size = new System.Drawing.Size(135, 23);
            this.TbxDO.TabIndex = 18;
            this.TbxDO.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbxDO_KeyDown);
            // 
            // Label1
            // 
            this.Label1.Location = new System.Drawing.Point(3, 6);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(55, 18);
            this.Label1.Text = "D/O No.";
            // 
            // Barcode1
            // 
            this.Barcode1.BufferSize = 7905;
            this.Barcode1.DecoderParameters.CODABAR = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.CODABARParams.ClsiEditing = false;
            this.Barcode1.DecoderParameters.CODABARParams.NotisEditing = false;
            this.Barcode1.DecoderParameters.CODABARParams.Redundancy = true;
            this.Barcode1.DecoderParameters.CODE128 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.CODE128Params.EAN128 = true;
            this.Barcode1.DecoderParameters.CODE128Params.ISBT128 = true;
            this.Barcode1.DecoderParameters.CODE128Params.Other128 = true;
            this.Barcode1.DecoderParameters.CODE128Params.Redundancy = false;
            this.Barcode1.DecoderParameters.CODE39 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.CODE39Params.Code32Prefix = false;
            this.Barcode1.DecoderParameters.CODE39Params.Concatenation = false;
            this.Barcode1.DecoderParameters.CODE39Params.ConvertToCode32 = false;
            this.Barcode1.DecoderParameters.CODE39Params.FullAscii = false;
            this.Barcode1.DecoderParameters.CODE39Params.Redundancy = false;
            this.Barcode1.DecoderParameters.CODE39Params.ReportCheckDigit = false;
            this.Barcode1.DecoderParameters.CODE39Params.VerifyCheckDigit = false;
            this.Barcode1.DecoderParameters.CODE93 = Barcode.DisabledEnabled.Default;
            this.Barcode1.DecoderParameters.CODE93Params.Redundancy = false;
            this.Barcode1.DecoderParameters.D2OF5 = Barcode.DisabledEnabled.Disabled;
            this.Barcode1.DecoderParameters.D2OF5Params.Redundancy = true;
            this.Barcode1.DecoderParameters.EAN13 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.EAN8 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.EAN8Params.ConvertToEAN13 = false;
            this.Barcode1.DecoderParameters.I2OF5 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.I2OF5Params.CheckDigitScheme = Symbol.Barcode.I2OF5.CheckDigitSchemes.None;
            this.Barcode1.DecoderParameters.I2OF5Params.ConvertToEAN13 = false;
            this.Barcode1.DecoderParameters.I2OF5Params.Redundancy = true;
            this.Barcode1.DecoderParameters.I2OF5Params.ReportCheckDigit = false;
            this.Barcode1.DecoderParameters.KOREAN_3OF5 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.MSI = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.MSIParams.CheckDigitCount = Symbol.Barcode.MSI.CheckDigitCounts.One;
            this.Barcode1.DecoderParameters.MSIParams.CheckDigitScheme = Symbol.Barcode.MSI.CheckDigitSchemes.Mod_11_10;
            this.Barcode1.DecoderParameters.MSIParams.Redundancy = true;
            this.Barcode1.DecoderParameters.MSIParams.ReportCheckDigit = false;
            this.Barcode1.DecoderParameters.UPCA = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.UPCAParams.Preamble = Symbol.Barcode.UPC.Preambles.System;
            this.Barcode1.DecoderParameters.UPCAParams.ReportCheckDigit = true;
            this.Barcode1.DecoderParameters.UPCE0 = Barcode.DisabledEnabled.Enabled;
            this.Barcode1.DecoderParameters.UPCE0Params.ConvertToUPCA = false;
            this.Barcode1.DecoderParameters.UPCE0Params.Preamble = Symbol.Barcode.UPC.Preambles.None;
            this.Barcode1.DecoderParameters.UPCE0Params.ReportCheckDigit = false;
            this.Barcode1.DeviceName = null;
            this.Barcode1.EnableScanner = false;
            this.Barcode1.ReaderParameters.ReaderSpecific.ContactSpecific.InitialScanTime = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ContactSpecific.PulseDelay = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ContactSpecific.QuietZoneRatio = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.AimDuration = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.AimMode = Barcode.AIM_MODE.AIM_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.AimType = Barcode.AIM_TYPE.AIM_TYPE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.BeamTimer = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.DPMMode = Barcode.DPM_MODE.DPM_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.FocusMode = Barcode.FOCUS_MODE.FOCUS_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.FocusPosition = Barcode.FOCUS_POSITION.FOCUS_POSITION_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.IlluminationMode = Barcode.ILLUMINATION_MODE.ILLUMINATION_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.ImageCaptureTimeout = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.ImageCompressionTimeout = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.Inverse1DMode = Barcode.INVERSE1D_MODE.INVERSE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.LinearSecurityLevel = Barcode.LINEAR_SECURITY_LEVEL.SECURITY_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.PicklistMode = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.PicklistModeEx = Barcode.PICKLIST_MODE.PICKLIST_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.PointerTimer = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.PoorQuality1DMode = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFFeedback = Barcode.VIEWFINDER_FEEDBACK.VIEWFINDER_FEEDBACK_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFFeedbackTime = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFMode = Barcode.VIEWFINDER_MODE.VIEWFINDER_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFPosition.Bottom = 0;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFPosition.Left = 0;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFPosition.Right = 0;
            this.Barcode1.ReaderParameters.ReaderSpecific.ImagerSpecific.VFPosition.Top = 0;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.AimDuration = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.AimMode = Barcode.AIM_MODE.AIM_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.AimType = Barcode.AIM_TYPE.AIM_TYPE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.BeamTimer = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.BidirRedundancy = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.ControlScanLed = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.DBPMode = Barcode.DBP_MODE.DBP_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.KlasseEinsEnable = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.LinearSecurityLevel = Barcode.LINEAR_SECURITY_LEVEL.SECURITY_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.NarrowBeam = Barcode.DisabledEnabled.Default;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.PointerTimer = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.RasterHeight = -1;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.RasterMode = Barcode.RASTER_MODE.RASTER_MODE_DEFAULT;
            this.Barcode1.ReaderParameters.ReaderSpecific.LaserSpecific.ScanLedLogicLevel = Barcode.DisabledEnabled.Default;
            this.Barcode1.ScanParameters.BeepFrequency = 2670;
            this.Barcode1.ScanParameters.BeepTime = 200;
            this.Barcode1.ScanParameters.CodeIdType = Barcode.CodeIdTypes.None;
            this.Barcode1.ScanParameters.LedTime = 3000;
            this.Barcode1.ScanParameters.ScanType = Barcode.ScanTypes.Foreground;
            this.Barcode1.ScanParameters.WaveFile = "";
            this.Barcode1.OnRead += new Barcode.Barcode.ScannerReadEventHandler(this.Barcode1_OnRead);
            // 
            // DataGridTextBoxColumn9
            // 
            this.DataGridTextBoxColumn9.Format = "";
            this.DataGridTextBoxColumn9.FormatInfo = null;
            this.DataGridTextBoxColumn9.HeaderText = "Mat Spec";
            this.DataGridTextBoxColumn9.MappingName = "MAT_SPEC";
            this.DataGridTextBoxColumn9.Width = 100;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(318, 275);
            this.Controls.Add(this.BtnManualCheckOut);
            this.Controls.Add(this.LblSyncOn);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.LblTotalItem);
            this.Controls.Add(this.LblScanCount);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.LblUserID);
            this.Controls.Add(this.LblChecker);
            this.Controls.Add(this.CboBranch);
            this.Controls.Add(this.BtnClear);
            this.Controls.Add(this.BtnSubmit);
            this.Controls.Add(this.BtnStartCheck);
            this.Controls.Add(this.BtnList);
            this.Controls.Add(this.DataGrid1);
            this.Controls.Add(this.TbxDO);
            this.Controls.Add(this.Label1);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "Form1";
            this.Text = "ZALVETIA Scale Check MC3100 WCF";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Sends one D/O to the service. A false result shows the service's ErrMsg, and an
        /// exception shows its message, so the caller just gets false in either case.
        /// </summary>
        private bool Submit(string DoNo, string UserID)
        {
            try
            {
                string ErrMsg = "";
                bool Status = WCFclient.SCALE_CH_Submit(DoNo, UserID, ref ErrMsg);
                if (Status == false)
                {
                    Interaction.MsgBox(ErrMsg);
                }
                return Status;
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
                return false;
            }
        }

        private void GetUserList()
        {
            try
            {
                DataTable DT = WCFclient.GetUser();
                // If the service call throws part way, UserList keeps the IDs added so far, the
                // message is shown, and loading goes on.
                foreach (DataRow oRow in DT.Rows)
                    UserList.Add(oRow["ID"].ToString());
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
            }
        }

        /// <summary>
        /// Must run only once, because adding a column name that already exists throws. Every
        /// column is a string, so the pack checks read quantity and weight back through
        /// Conversion.Val.
        /// </summary>
        private void InitScanDataTable()
        {
            DT_PackNo.Columns.Add("ITEM", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("DO_NO", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("PACK_NO", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("MAT_SPEC", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("SIZE", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("DO_QTY", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("DO_WT", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("PART_NO", System.Type.GetType("System.String"));
            DT_PackNo.Columns.Add("PART_NAME", System.Type.GetType("System.String"));
            // With PACK_NO as the key, a pack number can appear only once across all loaded D/Os,
            // and Rows.Find looks packs up by it.
            System.Data.DataColumn[] PrimaryKeyColumns = new System.Data.DataColumn[] { DT_PackNo.Columns["PACK_NO"] };
            DT_PackNo.PrimaryKey = PrimaryKeyColumns;
            // Clone copies the columns and primary key but no rows.
            DT_Scanned = DT_PackNo.Clone();
        }

        /// <summary>
        /// Accepts only status "OK", and then only for a D/O not yet in DO_Col. Every other status,
        /// known or not, shows its own message and returns false.
        /// </summary>
        private bool CheckDOStatus(string DoNo, string DoStatus)
        {
            if (DoStatus.CompareTo("NG") == 0)
            {
                Interaction.MsgBox("This D/O. is not Check on Loading yet.");
                return false;
            }
            else if (DoStatus.CompareTo("NOT_FOUND") == 0)
            {
                Interaction.MsgBox("Not Found This D/O.");
                return false;
            }
            else if ((DoStatus.CompareTo("AK") == 0) | (DoStatus.CompareTo("NK") == 0))
            {
                Interaction.MsgBox("This D/O. was already Checked by CSP51.");
                return false;
            }
            else if (DoStatus.CompareTo("SCALE_CHECK_OK") == 0)
            {
                Interaction.MsgBox("This D/O. was already Checked.");
                return false;
            }
            else if (DoStatus.CompareTo("OK") == 0)
            {
                // Builds the key from CboBranch.Text plus trimmed TbxDO.Text, the same way
                // BtnList_Click and TbxDO_KeyDown build DoNo, so reloading an accepted D/O is
                // refused here.
                if (DO_Col.IndexOf(CboBranch.Text + TbxDO.Text.Trim()) > -1)
                {
                    Interaction.MsgBox("This D/O. was already added to List.");
                    return false;
                }
            }
            else
            {
                Interaction.MsgBox("Cannot Determine D/O Status.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches the D/O's packs from the service, checks the status, and appends the packs to
        /// DT_PackNo. RowsBefore marks where this D/O's rows begin, so a failure removes only them
        /// and keeps the D/Os loaded earlier.
        /// </summary>
        private bool LoadDO(string DoNo)
        {
            int RowsBefore = DT_PackNo.Rows.Count;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DataTable DT_Dopack = WCFclient.SCALE_CH_GetDoPack(DoNo);
                Cursor.Current = Cursors.Default;

                if (DT_Dopack.Rows.Count > 0)
                {
                    // The status of the first returned row stands for the whole D/O.
                    string DoStatus = DT_Dopack.Rows[0]["DO_STATUS"].ToString();
                    if (CheckDOStatus(DoNo, DoStatus))
                    {
                        foreach (DataRow R in DT_Dopack.Rows)
                        {
                            // ImportRow into a table keyed on PACK_NO throws on a pack number that
                            // is already present; the catch below reports it and removes the rows
                            // of this D/O already added.
                            DT_PackNo.ImportRow(R);
                        }
                        // DO_Col records each accepted D/O, once all its packs are in, so that
                        // CheckDOStatus can refuse a repeat and BtnSubmit_Click can submit each one.
                        DO_Col.Add(DoNo);
                        // Renumbers every row from 1 across all loaded D/Os. For example, a first
                        // D/O of 3 packs and a second of 2 give ITEM 1 to 5.
                        for (int I = 0; I < DT_PackNo.Rows.Count; I++)
                            DT_PackNo.Rows[I]["ITEM"] = I + 1;
                        LblTotalItem.Text = DT_PackNo.Rows.Count.ToString();
                        // Checking can start once at least one D/O has loaded; BtnStartCheck_Click
                        // then locks further loads.
                        BtnStartCheck.Enabled = true;
                        return true;
                    }
                    return false;
                }
                else
                {
                    Interaction.MsgBox("Not Found This D/O.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The service call may have thrown before the cursor was reset above.
                Cursor.Current = Cursors.Default;
                // Trims from the end back to the earlier count: 4 rows before plus 2 imported
                // before a failure leaves the original 4.
                while (DT_PackNo.Rows.Count > RowsBefore)
                    DT_PackNo.Rows.RemoveAt(RowsBefore);
                Interaction.MsgBox(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Looks only at the text before the first ';'. "PACK2D;…" gives "FG2D", "MAT2D;…" gives
        /// "MC2D", and anything else, including text with no ';', gives "unknow".
        /// </summary>
        private string Is2D(string ScanData)
        {
            string Head = ScanData.Split(';')[0];
            if (Head.CompareTo("PACK2D") == 0)
            {
                return "FG2D";
            }
            else if (Head.CompareTo("MAT2D") == 0)
            {
                return "MC2D";
            }
            else
            {
                return "unknow";
            }
        }

        private string IsMcFG(string ScanData)
        {
            // Substring(8, 2) below reads characters 8 and 9, so a shorter string is unknown.
            if (ScanData.Length < 10)
            {
                return "unknow";
            }
            // Returns FG when P, T or S appears in characters 8 and 9, or when the pair is exactly
            // DA, DB, DK, DE or DN. For "00120150P12345", characters 8 and 9 are "P1", so the
            // result is FG.
            if ((ScanData.Substring(8, 2).IndexOf("P") > -1) | (ScanData.Substring(8, 2).IndexOf("T") > -1) | (ScanData.Substring(8, 2).IndexOf("S") > -1) | (ScanData.Substring(8, 2).IndexOf("DA") > -1) | (ScanData.Substring(8, 2).IndexOf("DB") > -1) | (ScanData.Substring(8, 2).IndexOf("DK") > -1) | (ScanData.Substring(8, 2).IndexOf("DE") > -1) | (ScanData.Substring(8, 2).IndexOf("DN") > -1))
            {
                return "FG";
            }

            var MarkChar = "-+=*#$_";
            int Idx1 = ScanData.IndexOfAny(MarkChar.ToCharArray());
            int Idx2 = ScanData.LastIndexOfAny(MarkChar.ToCharArray());
            // Returns MC when marker characters sit at two or more different positions. With one
            // marker or none, the first and last index are equal, so the result is FG.
            if (Idx1 != Idx2)
            {
                return "MC";
            }
            return "FG";
        }

        /// <summary>
        /// The 2D prefixes are tested first, and only a non-2D scan reaches the 1D tests. The
        /// result is "FG2D", "MC2D", "FG", "MC" or "unknow".
        /// </summary>
        private string CheckLabelType(string ScanData)
        {
            string Result = Is2D(ScanData);
            if (Result.CompareTo("unknow") != 0)
            {
                return Result;
            }
            return IsMcFG(ScanData);
        }

        /// <summary>
        /// Returns the form to D/O entry and drops every loaded D/O, pack and count. CLEAR calls
        /// it, and so does each failed pack check, so one bad scan restarts the whole check.
        /// </summary>
        private void ClearControl()
        {
            DO_Col.Clear();
            LblTotalItem.Text = "0";
            LblScanCount.Text = "0";
            BtnSubmit.Enabled = false;
            TbxDO.Text = "";
            TbxDO.Focus();
            State = "INPUT_DO";
            BtnList.Enabled = true;
            CboBranch.Enabled = true;
            TbxDO.Enabled = true;
            BtnStartCheck.Enabled = false;
            DT_PackNo.Clear();
            DT_Scanned.Clear();
        }

        /// <summary>
        /// Beeps, then keeps the grid red while the modal message box is open and turns it white
        /// once the box is dismissed.
        /// </summary>
        private void ShowError(string msg)
        {
            for (int I = 0; I <= 100; I++)
                Interaction.Beep();
            for (int I = 0; I <= 100; I++)
                Interaction.Beep();

            DataGrid1.BackColor = System.Drawing.Color.Red;
            Interaction.MsgBox(msg);
            DataGrid1.BackColor = System.Drawing.Color.White;
        }

        private void Form1_Closed(System.Object sender, System.EventArgs e)
        {
            // Turns the scanner off before disposing it, then disposes the helper forms and this
            // form.
            this.Barcode1.EnableScanner = false;
            this.Barcode1.Dispose();
            My.MyProject.Forms.WaitDialog.Dispose();
            My.MyProject.Forms.SelectServerForm.Dispose();
            My.MyProject.Forms.InputUserForm.Dispose();
            this.Dispose();
        }

        /// <summary>
        /// Order matters here. The Url must be set before GetUserList calls the service, and the
        /// tables must be built and bound before the scanner is enabled, since every read touches
        /// them. Cancelling either dialog, or any exception, closes the form.
        /// </summary>
        private void Form1_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (My.MyProject.Forms.SelectServerForm.ShowDialog() != DialogResult.OK)
                {
                    this.Close();
                    return;
                }

                WCFclient.Url = "http://" + DBServer + "/ZALVETIA%20WCF%20Service/ZALVETIA%20WCF%20Service.svc";
                GetUserList();
                My.MyProject.Forms.WaitDialog.Close();
                if (My.MyProject.Forms.InputUserForm.ShowDialog() != DialogResult.OK)
                {
                    this.Close();
                    return;
                }

                WindowState = FormWindowState.Maximized;
                TbxDO.Focus();
                // Selects the first branch item, "D", as the default.
                CboBranch.SelectedIndex = 0;
                InitScanDataTable();
                DataGrid1.DataSource = DT_PackNo;
                My.MyProject.Forms.WaitDialog.Close();
                LblUserID.Text = UserID;
                LblSyncOn.Text = DateAndTime.Now.ToString("HH:mm:ss");
                Barcode1.EnableScanner = true;
            }
            catch (Exception)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Loads the D/O named by the branch plus the trimmed number; pressing Enter in TbxDO does
        /// the same.
        /// </summary>
        private void BtnList_Click(System.Object sender, System.EventArgs e)
        {
            this.LoadDO(this.CboBranch.Text + this.TbxDO.Text.Trim());
        }

        private void Barcode1_OnRead(System.Object sender, Symbol.Barcode.ReaderData readerData)
        {
            // Ignores any read whose result is not SUCCESS.
            if (readerData.Result == Symbol.Results.SUCCESS)
            {
                string barcodeRead = readerData.Text;
                if (State.CompareTo("INPUT_DO") == 0)
                {
                    // A D/O barcode starts with a branch code of one letter when the second
                    // character is a digit, otherwise two letters. For example "A12345" gives
                    // branch "A" and D/O "12345", and "TB12345" gives "TB" and "12345". IIf
                    // evaluates both branches, so a barcode shorter than two characters, which
                    // would throw there with no catch on this path, is refused first.
                    if (barcodeRead.Length < 2)
                    {
                        Interaction.MsgBox("Not Found This D/O.");
                        return;
                    }
                    string Branch = Conversions.ToString(Interaction.IIf(Information.IsNumeric(barcodeRead.Substring(1, 1)), barcodeRead.Substring(0, 1), barcodeRead.Substring(0, 2)));
                    string DoNo = Conversions.ToString(Interaction.IIf(Information.IsNumeric(barcodeRead.Substring(1, 1)), barcodeRead.Substring(1, barcodeRead.Length - 1), barcodeRead.Substring(2, barcodeRead.Length - 2)));
                    // Text, unlike SelectedItem, also takes a branch that is not in CboBranch, so
                    // LoadDO is called with the branch scanned.
                    CboBranch.Text = Branch;
                    TbxDO.Text = DoNo;
                    LoadDO(CboBranch.Text + DoNo);
                }
                else if (State.CompareTo("INPUT_PACK_NO") == 0)
                {
                    // Unlike the D/O path, this path catches exceptions. A 2D label with too few
                    // fields throws on an index before any table changes, so only the message is
                    // shown.
                    try
                    {
                        string LABEL_FLAG = "";
                        string PackNo = "";
                        int DO_QTY = 0;
                        int DO_WT = 0;
                        string MAT_SPEC = "";
                        string SIZE = "";
                        string PART_NO = "";
                        string PART_NAME = "";
                        string MAT_CODE = "";
                        string MAT_NAME = "";
                        var IsTransfer = false;
                        string LabelType = CheckLabelType(barcodeRead);
                        if (LabelType.CompareTo("FG2D") == 0)
                        {
                            var Field2DBarcode = barcodeRead.Split(';');
                            // A PACK2D label with fewer than 16 fields is read as a transfer
                            // label. It uses other field positions, has no flag or part data, and
                            // IsTransfer later skips the part checks.
                            if (Field2DBarcode.Length < 16)
                            {
                                IsTransfer = true;
                                PackNo = Field2DBarcode[2];
                                MAT_SPEC = Field2DBarcode[5];
                                SIZE = Field2DBarcode[6];
                                // Val reads the leading number, and Math.Round rounds half to even
                                // by default. So "12.6" becomes 13 and "12.5" becomes 12.
                                DO_QTY = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[7])));
                                DO_WT = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[8])));
                            }
                            else
                            {
                                PackNo = Field2DBarcode[1];
                                LABEL_FLAG = Field2DBarcode[2];
                                MAT_SPEC = Field2DBarcode[6];
                                SIZE = Field2DBarcode[7];
                                DO_QTY = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[8])));
                                DO_WT = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[9])));
                                PART_NO = Field2DBarcode[11];
                                PART_NAME = Field2DBarcode[12];
                            }
                        }
                        else if (LabelType.CompareTo("MC2D") == 0)
                        {
                            var Field2DBarcode = barcodeRead.Split(';');
                            PackNo = Field2DBarcode[1];
                            MAT_SPEC = Field2DBarcode[4];
                            SIZE = Field2DBarcode[5];
                            DO_QTY = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[6])));
                            DO_WT = Convert.ToInt32(Math.Round(Conversion.Val(Field2DBarcode[7])));
                            MAT_CODE = Field2DBarcode[9];
                            MAT_NAME = Field2DBarcode[10];
                        }
                        else if ((LabelType.CompareTo("FG") == 0) | (LabelType.CompareTo("MC") == 0))
                        {
                            // On a 1D label, quantity is characters 0 to 3. Weight starts at 4 and
                            // takes 4 characters for FG or 5 for MC. The pack number runs from 8
                            // for FG, or 9 for MC, to the end. For FG "00120150P12345" this gives
                            // quantity 12, weight 150 and pack "P12345".
                            int PackNoStart = LabelType.CompareTo("MC") == 0 ? 9 : 8;
                            int WtLength = LabelType.CompareTo("MC") == 0 ? 5 : 4;
                            PackNo = barcodeRead.Substring(PackNoStart, barcodeRead.Length - PackNoStart);
                            DO_QTY = Convert.ToInt32(Math.Round(Conversion.Val(barcodeRead.Substring(0, 4))));
                            DO_WT = Convert.ToInt32(Math.Round(Conversion.Val(barcodeRead.Substring(4, WtLength))));
                        }
                        else
                        {
                            Interaction.MsgBox("Unknow Label Type.");
                            return;
                        }

                        // A pack already in DT_Scanned is refused with beeps but, unlike a
                        // mismatch, does not reset the check.
                        System.Data.DataRow SDR = DT_Scanned.Rows.Find(PackNo);
                        if (SDR != null)
                        {
                            for (int I = 0; I <= 100; I++)
                                Interaction.Beep();
                            Interaction.MsgBox("Pack No. [" + PackNo + "] was Checked.");
                            return;
                        }

                        System.Data.DataRow DRow = DT_PackNo.Rows.Find(PackNo);
                        if (DRow != null)
                        {
                            string PrefixText = "";
                            // PrefixText only changes the wording of the error messages.
                            if (LabelType.CompareTo("MC") == 0 | LabelType.CompareTo("MC2D") == 0)
                            {
                                PrefixText = "Mat";
                            }
                            else if (LabelType.CompareTo("FG") == 0 | LabelType.CompareTo("FG2D") == 0)
                            {
                                PrefixText = "Pack";
                            }

                            // Label quantity and weight were rounded to whole numbers when parsed,
                            // so the stored values are rounded the same way before comparing.
                            if (Math.Round(Conversion.Val(DRow["DO_QTY"].ToString())) != DO_QTY)
                            {
                                ShowError("This " + PrefixText + " No. [" + PackNo + "] have QTY Mismatch.");
                                ClearControl();
                                return;
                            }
                            if (Math.Round(Conversion.Val(DRow["DO_WT"].ToString())) != DO_WT)
                            {
                                ShowError("This " + PrefixText + " No. [" + PackNo + "] have WT Mismatch.");
                                ClearControl();
                                return;
                            }

                            // Spec and size are read only from 2D labels, so they are compared
                            // only for those.
                            if ((LabelType.CompareTo("FG2D") == 0) | (LabelType.CompareTo("MC2D") == 0))
                            {
                                if (DRow["MAT_SPEC"].ToString().CompareTo(MAT_SPEC) != 0)
                                {
                                    ShowError("This " + PrefixText + " No. [" + PackNo + "] have SPEC Mismatch.");
                                    ClearControl();
                                    return;
                                }

                                if (DRow["SIZE"].ToString().CompareTo(SIZE) != 0)
                                {
                                    ShowError("This " + PrefixText + " No. [" + PackNo + "] have SIZE Mismatch.");
                                    ClearControl();
                                    return;
                                }

                                // Part number and part name are compared only for a non-transfer
                                // FG2D label whose flag field is not "TBC".
                                if (((LabelType.CompareTo("FG2D") == 0) & (LABEL_FLAG.CompareTo("TBC") != 0)) & !IsTransfer)
                                {
                                    if (DRow["PART_NO"].ToString().CompareTo(PART_NO) != 0)
                                    {
                                        ShowError("This " + PrefixText + " No. [" + PackNo + "] have PART-NO Mismatch.");
                                        ClearControl();
                                        return;
                                    }

                                    if (DRow["PART_NAME"].ToString().CompareTo(PART_NAME) != 0)
                                    {
                                        ShowError("This " + PrefixText + " No. [" + PackNo + "] have PART-NAME Mismatch.");
                                        ClearControl();
                                        return;
                                    }
                                }
                            }

                            // The row is copied to DT_Scanned before Delete. AcceptChanges then
                            // removes it from DT_PackNo so Rows.Count falls. The ITEM numbers of
                            // the remaining rows are not renumbered.
                            DT_Scanned.ImportRow(DRow);
                            DRow.Delete();
                            DT_PackNo.AcceptChanges();
                            if (DT_PackNo.Rows.Count == 0)
                            {
                                BtnSubmit.Enabled = true;
                            }
                            LblScanCount.Text = (Conversion.Val(LblScanCount.Text) + 1).ToString();
                        }
                        else
                        {
                            // A pack that is in no loaded D/O resets everything, just as a
                            // mismatch does.
                            ShowError("Pack No. [" + PackNo + "] Not Found in This D/O.\r\nPlease check ALL Pack again.");
                            ClearControl();
                        }
                    }
                    catch (Exception ex)
                    {
                        Interaction.MsgBox(ex.Message);
                    }
                }
            }
        }

        private void BtnClear_Click(System.Object sender, System.EventArgs e)
        {
            // The default button is No, so pressing Enter alone does not clear.
            if (MessageBox.Show("Clear All Data in Table?", "Action Confirmation.", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ClearControl();
            }
        }

        private void TbxDO_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                LoadDO(CboBranch.Text + TbxDO.Text.Trim());
            }
        }

        private void BtnSubmit_Click(System.Object sender, System.EventArgs e)
        {
            string UserId = LblUserID.Text.Trim();
            // Lists each D/O followed by a comma for the confirm box, for example "A123,B456,".
            string AllDoText = "";
            foreach (string Doi in DO_Col)
                AllDoText = AllDoText + Doi + ",";
            if (MessageBox.Show("Submit these D/O?" + "\r\n" + AllDoText, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Submit shows the failure text of a D/O itself; success is told only when all pass.
                bool Submitted = true;
                foreach (string DoNo in DO_Col)
                    Submitted = Submit(DoNo, UserId) & Submitted;
                if (Submitted)
                    Interaction.MsgBox("Submit Successfully.");
                // SUBMIT is disabled whatever the outcome. DO_Col and the tables stay as they are
                // until CLEAR.
                BtnSubmit.Enabled = false;
                BtnClear.Focus();
            }
        }

        /// <summary>
        /// Removes the selected row from DT_PackNo without adding it to DT_Scanned or to the scan
        /// count. An empty table still enables SUBMIT. A CurrentRowIndex of -1 means no row is
        /// selected.
        /// </summary>
        private void BtnManualCheckOut_Click(System.Object sender, System.EventArgs e)
        {
            if (DataGrid1.CurrentRowIndex == -1)
                return;

            if (MessageBox.Show("Are you Sure?", "Action Confirmation.", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                System.Data.DataRow SDR = ((DataTable)DataGrid1.DataSource).Rows[DataGrid1.CurrentRowIndex];
                SDR.Delete();
                DT_PackNo.AcceptChanges();
                if (DT_PackNo.Rows.Count == 0)
                {
                    BtnSubmit.Enabled = true;
                }
            }
        }

        private void BtnStartCheck_Click(System.Object sender, System.EventArgs e)
        {
            // Switches scans to pack checking and locks D/O entry, so no D/O can be added
            // mid-check; only ClearControl unlocks it.
            State = "INPUT_PACK_NO";
            BtnList.Enabled = false;
            CboBranch.Enabled = false;
            TbxDO.Enabled = false;
            BtnStartCheck.Enabled = false;
        }
    }
}
