namespace AnsurESA615Mini
{
    partial class MainScreen
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainScreen));
            this.tabESA615MiniPlugIn = new System.Windows.Forms.TabControl();
            this.tabtestresults = new System.Windows.Forms.TabPage();
            this.grpPrintTR = new System.Windows.Forms.GroupBox();
            this.lblBrowseTRFile = new System.Windows.Forms.Label();
            this.lblPrintTittle = new System.Windows.Forms.Label();
            this.txtPrintTittle = new System.Windows.Forms.TextBox();
            this.txtPrintFileName = new System.Windows.Forms.TextBox();
            this.btnBrowseFile = new System.Windows.Forms.Button();
            this.grpConvertTR = new System.Windows.Forms.GroupBox();
            this.cmbForDTAandCSVconverion = new System.Windows.Forms.ComboBox();
            this.btnConvert = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnPrintTR = new System.Windows.Forms.Button();
            this.grptestResults = new System.Windows.Forms.GroupBox();
            this.picbaZIG = new System.Windows.Forms.PictureBox();
            this.DisconnectMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disconnectToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.picTRConnected = new System.Windows.Forms.PictureBox();
            this.lblconnectmsg02 = new System.Windows.Forms.Label();
            this.btndeleteTR = new System.Windows.Forms.Button();
            this.llbRefreshTR = new System.Windows.Forms.LinkLabel();
            this.chkslaTR = new System.Windows.Forms.CheckBox();
            this.lvwtestResName = new System.Windows.Forms.ListView();
            this.btnPLTR = new System.Windows.Forms.Button();
            this.GrpGetTR = new System.Windows.Forms.GroupBox();
            this.btnGetTR = new System.Windows.Forms.Button();
            this.chkMTRFormat = new System.Windows.Forms.CheckBox();
            this.tabtestseq = new System.Windows.Forms.TabPage();
            this.grpsendTS = new System.Windows.Forms.GroupBox();
            this.lblSeqStandard = new System.Windows.Forms.Label();
            this.cboSeqStandard = new System.Windows.Forms.ComboBox();
            this.btnuploadTS = new System.Windows.Forms.Button();
            this.grptestmodeTS = new System.Windows.Forms.GroupBox();
            this.rdosemiTS = new System.Windows.Forms.RadioButton();
            this.rdoautoTS = new System.Windows.Forms.RadioButton();
            this.grptestspeedTS = new System.Windows.Forms.GroupBox();
            this.rdonormalTS = new System.Windows.Forms.RadioButton();
            this.rdorapidTS = new System.Windows.Forms.RadioButton();
            this.btnBrowseTS = new System.Windows.Forms.Button();
            this.lbltestseq1 = new System.Windows.Forms.Label();
            this.txtTS = new System.Windows.Forms.TextBox();
            this.grptestseq = new System.Windows.Forms.GroupBox();
            this.picbbZIG = new System.Windows.Forms.PictureBox();
            this.btnPLTS = new System.Windows.Forms.Button();
            this.btndeleteTS = new System.Windows.Forms.Button();
            this.lblconnectmsg03 = new System.Windows.Forms.Label();
            this.lvwtestseqName = new System.Windows.Forms.ListView();
            this.llbRefreshTS = new System.Windows.Forms.LinkLabel();
            this.chkslaTS = new System.Windows.Forms.CheckBox();
            this.picTSConnected = new System.Windows.Forms.PictureBox();
            this.btngetTS = new System.Windows.Forms.Button();
            this.btnprintTS = new System.Windows.Forms.Button();
            this.btnmodifyTS = new System.Windows.Forms.Button();
            this.btncreateTS = new System.Windows.Forms.Button();
            this.btnplayTS = new System.Windows.Forms.Button();
            this.tabJoborder = new System.Windows.Forms.TabPage();
            this.grpSendJO = new System.Windows.Forms.GroupBox();
            this.lblJobStandard = new System.Windows.Forms.Label();
            this.cboJobStandard = new System.Windows.Forms.ComboBox();
            this.grptestmodeJO = new System.Windows.Forms.GroupBox();
            this.rdoJboStep = new System.Windows.Forms.RadioButton();
            this.rdoJboAuto = new System.Windows.Forms.RadioButton();
            this.grptestspeedJO = new System.Windows.Forms.GroupBox();
            this.rdoJboNormal = new System.Windows.Forms.RadioButton();
            this.rdoJboRapid = new System.Windows.Forms.RadioButton();
            this.btnUploadJO = new System.Windows.Forms.Button();
            this.btnBrowseJO = new System.Windows.Forms.Button();
            this.labelJO1 = new System.Windows.Forms.Label();
            this.txtJO1 = new System.Windows.Forms.TextBox();
            this.grpJOF = new System.Windows.Forms.GroupBox();
            this.picbcZIG = new System.Windows.Forms.PictureBox();
            this.lblconnectmsg01 = new System.Windows.Forms.Label();
            this.btnPLJO = new System.Windows.Forms.Button();
            this.btnPrintJO = new System.Windows.Forms.Button();
            this.btnDeleteJO = new System.Windows.Forms.Button();
            this.lvwJOName = new System.Windows.Forms.ListView();
            this.llbRefJO = new System.Windows.Forms.LinkLabel();
            this.chkslaJO = new System.Windows.Forms.CheckBox();
            this.picJOConnected = new System.Windows.Forms.PictureBox();
            this.tabUploadFW = new System.Windows.Forms.TabPage();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disconnectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.disconnectToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.prnDoc = new System.Drawing.Printing.PrintDocument();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.txtSelFileName = new System.Windows.Forms.TextBox();
            this.btnDownloadData = new System.Windows.Forms.Button();
            this.lblSelectedFileName = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnBrowsePrintFile = new System.Windows.Forms.Button();
            this.txtSelPrintFileName = new System.Windows.Forms.TextBox();
            this.lblPrintFileName = new System.Windows.Forms.Label();
            this.btnDeleteData = new System.Windows.Forms.Button();
            this.lblClickDelete = new System.Windows.Forms.Label();
            this.tabESA615MiniPlugIn.SuspendLayout();
            this.tabtestresults.SuspendLayout();
            this.grpPrintTR.SuspendLayout();
            this.grpConvertTR.SuspendLayout();
            this.grptestResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbaZIG)).BeginInit();
            this.DisconnectMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTRConnected)).BeginInit();
            this.GrpGetTR.SuspendLayout();
            this.tabtestseq.SuspendLayout();
            this.grpsendTS.SuspendLayout();
            this.grptestmodeTS.SuspendLayout();
            this.grptestspeedTS.SuspendLayout();
            this.grptestseq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbbZIG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTSConnected)).BeginInit();
            this.tabJoborder.SuspendLayout();
            this.grpSendJO.SuspendLayout();
            this.grptestmodeJO.SuspendLayout();
            this.grptestspeedJO.SuspendLayout();
            this.grpJOF.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbcZIG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picJOConnected)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabESA615MiniPlugIn
            // 
            this.tabESA615MiniPlugIn.Controls.Add(this.tabtestresults);
            this.tabESA615MiniPlugIn.Controls.Add(this.tabtestseq);
            this.tabESA615MiniPlugIn.Controls.Add(this.tabJoborder);
            this.tabESA615MiniPlugIn.Controls.Add(this.tabUploadFW);
            this.tabESA615MiniPlugIn.Location = new System.Drawing.Point(-3, 0);
            this.tabESA615MiniPlugIn.Name = "tabESA615MiniPlugIn";
            this.tabESA615MiniPlugIn.SelectedIndex = 0;
            this.tabESA615MiniPlugIn.ShowToolTips = true;
            this.tabESA615MiniPlugIn.Size = new System.Drawing.Size(564, 386);
            this.tabESA615MiniPlugIn.TabIndex = 0;
            this.tabESA615MiniPlugIn.SelectedIndexChanged += new System.EventHandler(this.tabESA615MiniPlugIn_SelectedIndexChanged);
            this.tabESA615MiniPlugIn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabESA615MiniPlugIn_KeyDown);
            // 
            // tabtestresults
            // 
            this.tabtestresults.Controls.Add(this.grpPrintTR);
            this.tabtestresults.Controls.Add(this.grptestResults);
            this.tabtestresults.Location = new System.Drawing.Point(4, 22);
            this.tabtestresults.Name = "tabtestresults";
            this.tabtestresults.Padding = new System.Windows.Forms.Padding(3);
            this.tabtestresults.Size = new System.Drawing.Size(556, 360);
            this.tabtestresults.TabIndex = 1;
            this.tabtestresults.Text = "22080::Test Result";
            this.tabtestresults.UseVisualStyleBackColor = true;
            // 
            // grpPrintTR
            // 
            this.grpPrintTR.Controls.Add(this.lblBrowseTRFile);
            this.grpPrintTR.Controls.Add(this.lblPrintTittle);
            this.grpPrintTR.Controls.Add(this.txtPrintTittle);
            this.grpPrintTR.Controls.Add(this.txtPrintFileName);
            this.grpPrintTR.Controls.Add(this.btnBrowseFile);
            this.grpPrintTR.Controls.Add(this.grpConvertTR);
            this.grpPrintTR.Controls.Add(this.btnPrintTR);
            this.grpPrintTR.Location = new System.Drawing.Point(6, 232);
            this.grpPrintTR.Name = "grpPrintTR";
            this.grpPrintTR.Size = new System.Drawing.Size(544, 122);
            this.grpPrintTR.TabIndex = 12;
            this.grpPrintTR.TabStop = false;
            this.grpPrintTR.Text = "22088::Print Result";
            // 
            // lblBrowseTRFile
            // 
            this.lblBrowseTRFile.AutoSize = true;
            this.lblBrowseTRFile.Location = new System.Drawing.Point(4, 71);
            this.lblBrowseTRFile.Name = "lblBrowseTRFile";
            this.lblBrowseTRFile.Size = new System.Drawing.Size(239, 13);
            this.lblBrowseTRFile.TabIndex = 15;
            this.lblBrowseTRFile.Text = "22092::Browse for Test Result File (*.csv or *.dta)";
            // 
            // lblPrintTittle
            // 
            this.lblPrintTittle.AutoSize = true;
            this.lblPrintTittle.Location = new System.Drawing.Point(3, 18);
            this.lblPrintTittle.Name = "lblPrintTittle";
            this.lblPrintTittle.Size = new System.Drawing.Size(87, 13);
            this.lblPrintTittle.TabIndex = 14;
            this.lblPrintTittle.Text = "22089::Print Title";
            // 
            // txtPrintTittle
            // 
            this.txtPrintTittle.BackColor = System.Drawing.Color.White;
            this.txtPrintTittle.Enabled = false;
            this.txtPrintTittle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtPrintTittle.Location = new System.Drawing.Point(6, 33);
            this.txtPrintTittle.Name = "txtPrintTittle";
            this.txtPrintTittle.Size = new System.Drawing.Size(224, 20);
            this.txtPrintTittle.TabIndex = 13;
            this.txtPrintTittle.WordWrap = false;
            this.txtPrintTittle.TextChanged += new System.EventHandler(this.txtPrintTittle_TextChanged);
            // 
            // txtPrintFileName
            // 
            this.txtPrintFileName.BackColor = System.Drawing.Color.White;
            this.txtPrintFileName.Location = new System.Drawing.Point(6, 86);
            this.txtPrintFileName.Name = "txtPrintFileName";
            this.txtPrintFileName.ReadOnly = true;
            this.txtPrintFileName.Size = new System.Drawing.Size(424, 20);
            this.txtPrintFileName.TabIndex = 12;
            this.txtPrintFileName.TextChanged += new System.EventHandler(this.txtPrintFileName_TextChanged);
            this.txtPrintFileName.TextAlignChanged += new System.EventHandler(this.txtPrintFileName_TextAlignChanged);
            // 
            // btnBrowseFile
            // 
            this.btnBrowseFile.Location = new System.Drawing.Point(438, 84);
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseFile.TabIndex = 11;
            this.btnBrowseFile.Text = "...";
            this.btnBrowseFile.UseVisualStyleBackColor = true;
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // grpConvertTR
            // 
            this.grpConvertTR.Controls.Add(this.cmbForDTAandCSVconverion);
            this.grpConvertTR.Controls.Add(this.btnConvert);
            this.grpConvertTR.Controls.Add(this.label3);
            this.grpConvertTR.Location = new System.Drawing.Point(240, 11);
            this.grpConvertTR.Name = "grpConvertTR";
            this.grpConvertTR.Size = new System.Drawing.Size(300, 57);
            this.grpConvertTR.TabIndex = 10;
            this.grpConvertTR.TabStop = false;
            this.grpConvertTR.Text = "22090:: Convert *.csv or *.dta";
            // 
            // cmbForDTAandCSVconverion
            // 
            this.cmbForDTAandCSVconverion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbForDTAandCSVconverion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbForDTAandCSVconverion.FormattingEnabled = true;
            this.cmbForDTAandCSVconverion.Location = new System.Drawing.Point(6, 22);
            this.cmbForDTAandCSVconverion.Name = "cmbForDTAandCSVconverion";
            this.cmbForDTAandCSVconverion.Size = new System.Drawing.Size(216, 21);
            this.cmbForDTAandCSVconverion.TabIndex = 14;
            // 
            // btnConvert
            // 
            this.btnConvert.Location = new System.Drawing.Point(227, 21);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(71, 23);
            this.btnConvert.TabIndex = 12;
            this.btnConvert.Text = "22091::&Convert";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            this.btnConvert.MouseHover += new System.EventHandler(this.btnConvert_MouseHover);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 13;
            // 
            // btnPrintTR
            // 
            this.btnPrintTR.Location = new System.Drawing.Point(467, 84);
            this.btnPrintTR.Name = "btnPrintTR";
            this.btnPrintTR.Size = new System.Drawing.Size(71, 23);
            this.btnPrintTR.TabIndex = 3;
            this.btnPrintTR.Text = "22093::&Print";
            this.btnPrintTR.UseVisualStyleBackColor = true;
            this.btnPrintTR.Click += new System.EventHandler(this.btnPrintTR_Click);
            // 
            // grptestResults
            // 
            this.grptestResults.Controls.Add(this.picbaZIG);
            this.grptestResults.Controls.Add(this.picTRConnected);
            this.grptestResults.Controls.Add(this.lblconnectmsg02);
            this.grptestResults.Controls.Add(this.btndeleteTR);
            this.grptestResults.Controls.Add(this.llbRefreshTR);
            this.grptestResults.Controls.Add(this.chkslaTR);
            this.grptestResults.Controls.Add(this.lvwtestResName);
            this.grptestResults.Controls.Add(this.btnPLTR);
            this.grptestResults.Controls.Add(this.GrpGetTR);
            this.grptestResults.Location = new System.Drawing.Point(6, 6);
            this.grptestResults.Name = "grptestResults";
            this.grptestResults.Size = new System.Drawing.Size(544, 220);
            this.grptestResults.TabIndex = 0;
            this.grptestResults.TabStop = false;
            this.grptestResults.Text = "22080::Test Result";
            // 
            // picbaZIG
            // 
            this.picbaZIG.ContextMenuStrip = this.DisconnectMenu;
            this.picbaZIG.Image = ((System.Drawing.Image)(resources.GetObject("picbaZIG.Image")));
            this.picbaZIG.Location = new System.Drawing.Point(516, 16);
            this.picbaZIG.Name = "picbaZIG";
            this.picbaZIG.Size = new System.Drawing.Size(21, 16);
            this.picbaZIG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picbaZIG.TabIndex = 43;
            this.picbaZIG.TabStop = false;
            this.picbaZIG.Visible = false;
            // 
            // DisconnectMenu
            // 
            this.DisconnectMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectToolStripMenuItem3});
            this.DisconnectMenu.Name = "DisconnectMenu";
            this.DisconnectMenu.Size = new System.Drawing.Size(195, 26);
            this.DisconnectMenu.Text = "Disconnect instrument";
            this.DisconnectMenu.Click += new System.EventHandler(DisconnectMenu_Click);
            // 
            // disconnectToolStripMenuItem3
            // 
            this.disconnectToolStripMenuItem3.Name = "disconnectToolStripMenuItem3";
            this.disconnectToolStripMenuItem3.Size = new System.Drawing.Size(194, 22);
            this.disconnectToolStripMenuItem3.Text = "Disconnect instrument";
            this.disconnectToolStripMenuItem3.Click += new System.EventHandler(DisconnectMenu_Click);
            // 
            // picTRConnected
            // 
            this.picTRConnected.Image = ((System.Drawing.Image)(resources.GetObject("picTRConnected.Image")));
            this.picTRConnected.Location = new System.Drawing.Point(514, 15);
            this.picTRConnected.Name = "picTRConnected";
            this.picTRConnected.Size = new System.Drawing.Size(22, 18);
            this.picTRConnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picTRConnected.TabIndex = 8;
            this.picTRConnected.TabStop = false;
            // 
            // lblconnectmsg02
            // 
            this.lblconnectmsg02.AutoSize = true;
            this.lblconnectmsg02.BackColor = System.Drawing.Color.Cornsilk;
            this.lblconnectmsg02.Location = new System.Drawing.Point(88, 98);
            this.lblconnectmsg02.Name = "lblconnectmsg02";
            this.lblconnectmsg02.Size = new System.Drawing.Size(394, 13);
            this.lblconnectmsg02.TabIndex = 6;
            this.lblconnectmsg02.Text = "22083::Please check ESA615 is connected and powered ON, and click \'Refresh\'.";
            // 
            // btndeleteTR
            // 
            this.btndeleteTR.Location = new System.Drawing.Point(391, 190);
            this.btndeleteTR.Name = "btndeleteTR";
            this.btndeleteTR.Size = new System.Drawing.Size(71, 23);
            this.btndeleteTR.TabIndex = 0;
            this.btndeleteTR.Text = "22086::&Delete";
            this.btndeleteTR.UseVisualStyleBackColor = true;
            this.btndeleteTR.Click += new System.EventHandler(this.btndeleteTR_Click);
            // 
            // llbRefreshTR
            // 
            this.llbRefreshTR.AutoSize = true;
            this.llbRefreshTR.Location = new System.Drawing.Point(495, 16);
            this.llbRefreshTR.Name = "llbRefreshTR";
            this.llbRefreshTR.Size = new System.Drawing.Size(80, 13);
            this.llbRefreshTR.TabIndex = 5;
            this.llbRefreshTR.TabStop = true;
            this.llbRefreshTR.Text = "22082::&Refresh";
            this.llbRefreshTR.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbRefreshTR_LinkClicked);
            // 
            // chkslaTR
            // 
            this.chkslaTR.AutoSize = true;
            this.chkslaTR.Location = new System.Drawing.Point(10, 17);
            this.chkslaTR.Name = "chkslaTR";
            this.chkslaTR.Size = new System.Drawing.Size(106, 17);
            this.chkslaTR.TabIndex = 4;
            this.chkslaTR.Text = "22081::Select &All";
            this.chkslaTR.UseVisualStyleBackColor = true;
            this.chkslaTR.Visible = false;
            this.chkslaTR.CheckedChanged += new System.EventHandler(this.chkslaTR_CheckedChanged);
            // 
            // lvwtestResName
            // 
            this.lvwtestResName.BackColor = System.Drawing.SystemColors.Window;
            this.lvwtestResName.CheckBoxes = true;
            this.lvwtestResName.Location = new System.Drawing.Point(6, 34);
            this.lvwtestResName.Name = "lvwtestResName";
            this.lvwtestResName.Size = new System.Drawing.Size(532, 146);
            this.lvwtestResName.TabIndex = 3;
            this.lvwtestResName.TabStop = false;
            this.lvwtestResName.UseCompatibleStateImageBehavior = false;
            this.lvwtestResName.View = System.Windows.Forms.View.List;
            this.lvwtestResName.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwtestResName_ItemChecked);
            this.lvwtestResName.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwtestResName_ItemSelectionChanged);
            // 
            // btnPLTR
            // 
            this.btnPLTR.Location = new System.Drawing.Point(467, 190);
            this.btnPLTR.Name = "btnPLTR";
            this.btnPLTR.Size = new System.Drawing.Size(71, 23);
            this.btnPLTR.TabIndex = 2;
            this.btnPLTR.Text = "22087::Print &List";
            this.btnPLTR.UseVisualStyleBackColor = true;
            this.btnPLTR.Click += new System.EventHandler(this.btnPLTR_Click);
            // 
            // GrpGetTR
            // 
            this.GrpGetTR.Controls.Add(this.btnGetTR);
            this.GrpGetTR.Controls.Add(this.chkMTRFormat);
            this.GrpGetTR.Location = new System.Drawing.Point(163, 177);
            this.GrpGetTR.Name = "GrpGetTR";
            this.GrpGetTR.Size = new System.Drawing.Size(224, 40);
            this.GrpGetTR.TabIndex = 0;
            this.GrpGetTR.TabStop = false;
            // 
            // btnGetTR
            // 
            this.btnGetTR.Location = new System.Drawing.Point(151, 13);
            this.btnGetTR.Name = "btnGetTR";
            this.btnGetTR.Size = new System.Drawing.Size(71, 23);
            this.btnGetTR.TabIndex = 4;
            this.btnGetTR.Text = "22085::&Get From...";
            this.btnGetTR.UseVisualStyleBackColor = true;
            this.btnGetTR.Click += new System.EventHandler(this.btnGetTR_Click);
            // 
            // chkMTRFormat
            // 
            this.chkMTRFormat.AutoSize = true;
            this.chkMTRFormat.Location = new System.Drawing.Point(13, 16);
            this.chkMTRFormat.Name = "chkMTRFormat";
            this.chkMTRFormat.Size = new System.Drawing.Size(152, 17);
            this.chkMTRFormat.TabIndex = 5;
            this.chkMTRFormat.Text = "22084::Also in MTR format";
            this.chkMTRFormat.UseVisualStyleBackColor = true;
            // 
            // tabtestseq
            // 
            this.tabtestseq.Controls.Add(this.grpsendTS);
            this.tabtestseq.Controls.Add(this.grptestseq);
            this.tabtestseq.Location = new System.Drawing.Point(4, 22);
            this.tabtestseq.Name = "tabtestseq";
            this.tabtestseq.Padding = new System.Windows.Forms.Padding(3);
            this.tabtestseq.Size = new System.Drawing.Size(556, 360);
            this.tabtestseq.TabIndex = 2;
            this.tabtestseq.Text = "22094::Test Sequence";
            this.tabtestseq.UseVisualStyleBackColor = true;
            // 
            // grpsendTS
            // 
            this.grpsendTS.Controls.Add(this.lblSeqStandard);
            this.grpsendTS.Controls.Add(this.cboSeqStandard);
            this.grpsendTS.Controls.Add(this.btnuploadTS);
            this.grpsendTS.Controls.Add(this.grptestmodeTS);
            this.grpsendTS.Controls.Add(this.grptestspeedTS);
            this.grpsendTS.Controls.Add(this.btnBrowseTS);
            this.grpsendTS.Controls.Add(this.lbltestseq1);
            this.grpsendTS.Controls.Add(this.txtTS);
            this.grpsendTS.Location = new System.Drawing.Point(6, 232);
            this.grpsendTS.Name = "grpsendTS";
            this.grpsendTS.Size = new System.Drawing.Size(544, 122);
            this.grpsendTS.TabIndex = 0;
            this.grpsendTS.TabStop = false;
            this.grpsendTS.Text = "22098::Send To ESA615";
            // 
            // lblSeqStandard
            // 
            this.lblSeqStandard.AutoSize = true;
            this.lblSeqStandard.Location = new System.Drawing.Point(389, 22);
            this.lblSeqStandard.Name = "lblSeqStandard";
            this.lblSeqStandard.Size = new System.Drawing.Size(86, 13);
            this.lblSeqStandard.TabIndex = 14;
            this.lblSeqStandard.Text = "27188::Standard";
            // 
            // cboSeqStandard
            // 
            this.cboSeqStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSeqStandard.FormattingEnabled = true;
            this.cboSeqStandard.Location = new System.Drawing.Point(391, 36);
            this.cboSeqStandard.Name = "cboSeqStandard";
            this.cboSeqStandard.Size = new System.Drawing.Size(145, 21);
            this.cboSeqStandard.TabIndex = 13;
            // 
            // btnuploadTS
            // 
            this.btnuploadTS.Location = new System.Drawing.Point(467, 84);
            this.btnuploadTS.Name = "btnuploadTS";
            this.btnuploadTS.Size = new System.Drawing.Size(71, 23);
            this.btnuploadTS.TabIndex = 0;
            this.btnuploadTS.Text = "22106::&Send To...";
            this.btnuploadTS.UseVisualStyleBackColor = true;
            this.btnuploadTS.Click += new System.EventHandler(this.btnuploadTS_Click);
            // 
            // grptestmodeTS
            // 
            this.grptestmodeTS.Controls.Add(this.rdosemiTS);
            this.grptestmodeTS.Controls.Add(this.rdoautoTS);
            this.grptestmodeTS.Location = new System.Drawing.Point(160, 22);
            this.grptestmodeTS.Name = "grptestmodeTS";
            this.grptestmodeTS.Size = new System.Drawing.Size(225, 37);
            this.grptestmodeTS.TabIndex = 0;
            this.grptestmodeTS.TabStop = false;
            this.grptestmodeTS.Text = "22102::Test Mode";
            // 
            // rdosemiTS
            // 
            this.rdosemiTS.Location = new System.Drawing.Point(90, 14);
            this.rdosemiTS.Name = "rdosemiTS";
            this.rdosemiTS.Size = new System.Drawing.Size(134, 20);
            this.rdosemiTS.TabIndex = 16;
            this.rdosemiTS.TabStop = true;
            this.rdosemiTS.Text = "22104::Manual (Step-by-step)";
            this.rdosemiTS.UseVisualStyleBackColor = true;
            // 
            // rdoautoTS
            // 
            this.rdoautoTS.Checked = true;
            this.rdoautoTS.Location = new System.Drawing.Point(8, 14);
            this.rdoautoTS.Name = "rdoautoTS";
            this.rdoautoTS.Size = new System.Drawing.Size(76, 20);
            this.rdoautoTS.TabIndex = 15;
            this.rdoautoTS.TabStop = true;
            this.rdoautoTS.Text = "22103::Automatic";
            this.rdoautoTS.UseVisualStyleBackColor = true;
            // 
            // grptestspeedTS
            // 
            this.grptestspeedTS.Controls.Add(this.rdonormalTS);
            this.grptestspeedTS.Controls.Add(this.rdorapidTS);
            this.grptestspeedTS.Location = new System.Drawing.Point(6, 22);
            this.grptestspeedTS.Name = "grptestspeedTS";
            this.grptestspeedTS.Size = new System.Drawing.Size(148, 37);
            this.grptestspeedTS.TabIndex = 12;
            this.grptestspeedTS.TabStop = false;
            this.grptestspeedTS.Text = "22099::Test Speed";
            // 
            // rdonormalTS
            // 
            this.rdonormalTS.Checked = true;
            this.rdonormalTS.Location = new System.Drawing.Point(10, 14);
            this.rdonormalTS.Name = "rdonormalTS";
            this.rdonormalTS.Size = new System.Drawing.Size(76, 20);
            this.rdonormalTS.TabIndex = 14;
            this.rdonormalTS.TabStop = true;
            this.rdonormalTS.Text = "22100::Normal";
            this.rdonormalTS.UseVisualStyleBackColor = true;
            // 
            // rdorapidTS
            // 
            this.rdorapidTS.Location = new System.Drawing.Point(86, 14);
            this.rdorapidTS.Name = "rdorapidTS";
            this.rdorapidTS.Size = new System.Drawing.Size(76, 20);
            this.rdorapidTS.TabIndex = 13;
            this.rdorapidTS.Text = "22101::Rapid";
            this.rdorapidTS.UseVisualStyleBackColor = true;
            // 
            // btnBrowseTS
            // 
            this.btnBrowseTS.Location = new System.Drawing.Point(438, 84);
            this.btnBrowseTS.Name = "btnBrowseTS";
            this.btnBrowseTS.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseTS.TabIndex = 11;
            this.btnBrowseTS.Text = "...";
            this.btnBrowseTS.UseVisualStyleBackColor = true;
            this.btnBrowseTS.Click += new System.EventHandler(this.btnBrowseTS_Click);
            // 
            // lbltestseq1
            // 
            this.lbltestseq1.AutoSize = true;
            this.lbltestseq1.Location = new System.Drawing.Point(4, 71);
            this.lbltestseq1.Name = "lbltestseq1";
            this.lbltestseq1.Size = new System.Drawing.Size(218, 13);
            this.lbltestseq1.TabIndex = 10;
            this.lbltestseq1.Text = "22105::Browse for Test Sequence File (*.mtt)";
            // 
            // txtTS
            // 
            this.txtTS.BackColor = System.Drawing.Color.White;
            this.txtTS.Location = new System.Drawing.Point(6, 86);
            this.txtTS.Name = "txtTS";
            this.txtTS.ReadOnly = true;
            this.txtTS.Size = new System.Drawing.Size(424, 20);
            this.txtTS.TabIndex = 9;
            // 
            // grptestseq
            // 
            this.grptestseq.Controls.Add(this.picbbZIG);
            this.grptestseq.Controls.Add(this.picTSConnected);
            this.grptestseq.Controls.Add(this.btnPLTS);
            this.grptestseq.Controls.Add(this.btndeleteTS);
            this.grptestseq.Controls.Add(this.lblconnectmsg03);
            this.grptestseq.Controls.Add(this.lvwtestseqName);
            this.grptestseq.Controls.Add(this.llbRefreshTS);
            this.grptestseq.Controls.Add(this.chkslaTS);
            this.grptestseq.Controls.Add(this.btngetTS);
            this.grptestseq.Controls.Add(this.btnprintTS);
            this.grptestseq.Controls.Add(this.btnmodifyTS);
            this.grptestseq.Controls.Add(this.btncreateTS);
            this.grptestseq.Controls.Add(this.btnplayTS);
            this.grptestseq.Location = new System.Drawing.Point(6, 6);
            this.grptestseq.Name = "grptestseq";
            this.grptestseq.Size = new System.Drawing.Size(544, 220);
            this.grptestseq.TabIndex = 0;
            this.grptestseq.TabStop = false;
            this.grptestseq.Text = "22094::Test Sequence ";
            // 
            // picbbZIG
            // 
            this.picbbZIG.ContextMenuStrip = this.DisconnectMenu;
            this.picbbZIG.Image = ((System.Drawing.Image)(resources.GetObject("picbbZIG.Image")));
            this.picbbZIG.Location = new System.Drawing.Point(515, 15);
            this.picbbZIG.Name = "picbbZIG";
            this.picbbZIG.Size = new System.Drawing.Size(21, 16);
            this.picbbZIG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picbbZIG.TabIndex = 43;
            this.picbbZIG.TabStop = false;
            this.picbbZIG.Visible = false;
            // 
            // btnPLTS
            // 
            this.btnPLTS.Location = new System.Drawing.Point(467, 190);
            this.btnPLTS.Name = "btnPLTS";
            this.btnPLTS.Size = new System.Drawing.Size(71, 23);
            this.btnPLTS.TabIndex = 14;
            this.btnPLTS.Text = "22087::Print &List";
            this.btnPLTS.UseVisualStyleBackColor = true;
            this.btnPLTS.Click += new System.EventHandler(this.btnPLTS_Click);
            // 
            // btndeleteTS
            // 
            this.btndeleteTS.Location = new System.Drawing.Point(391, 190);
            this.btndeleteTS.Name = "btndeleteTS";
            this.btndeleteTS.Size = new System.Drawing.Size(71, 23);
            this.btndeleteTS.TabIndex = 5;
            this.btndeleteTS.Text = "22086::&Delete";
            this.btndeleteTS.UseVisualStyleBackColor = true;
            this.btndeleteTS.Click += new System.EventHandler(this.btndeleteTS_Click);
            // 
            // lblconnectmsg03
            // 
            this.lblconnectmsg03.AutoSize = true;
            this.lblconnectmsg03.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblconnectmsg03.Location = new System.Drawing.Point(88, 98);
            this.lblconnectmsg03.Name = "lblconnectmsg03";
            this.lblconnectmsg03.Size = new System.Drawing.Size(394, 13);
            this.lblconnectmsg03.TabIndex = 13;
            this.lblconnectmsg03.Text = "22083::Please check ESA615 is connected and powered ON, and click \'Refresh\'.";
            // 
            // lvwtestseqName
            // 
            this.lvwtestseqName.BackColor = System.Drawing.SystemColors.Window;
            this.lvwtestseqName.CheckBoxes = true;
            this.lvwtestseqName.Location = new System.Drawing.Point(6, 34);
            this.lvwtestseqName.Name = "lvwtestseqName";
            this.lvwtestseqName.Size = new System.Drawing.Size(532, 146);
            this.lvwtestseqName.TabIndex = 9;
            this.lvwtestseqName.TabStop = false;
            this.lvwtestseqName.UseCompatibleStateImageBehavior = false;
            this.lvwtestseqName.View = System.Windows.Forms.View.List;
            this.lvwtestseqName.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwtestseqName_ItemChecked);
            this.lvwtestseqName.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwtestseqName_ItemSelectionChanged);
            // 
            // llbRefreshTS
            // 
            this.llbRefreshTS.AutoSize = true;
            this.llbRefreshTS.Location = new System.Drawing.Point(495, 16);
            this.llbRefreshTS.Name = "llbRefreshTS";
            this.llbRefreshTS.Size = new System.Drawing.Size(80, 13);
            this.llbRefreshTS.TabIndex = 8;
            this.llbRefreshTS.TabStop = true;
            this.llbRefreshTS.Text = "22082::&Refresh";
            this.llbRefreshTS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbRefreshTS_LinkClicked);
            // 
            // chkslaTS
            // 
            this.chkslaTS.AutoSize = true;
            this.chkslaTS.Location = new System.Drawing.Point(10, 17);
            this.chkslaTS.Name = "chkslaTS";
            this.chkslaTS.Size = new System.Drawing.Size(106, 17);
            this.chkslaTS.TabIndex = 7;
            this.chkslaTS.Text = "22081::Select &All";
            this.chkslaTS.UseVisualStyleBackColor = true;
            this.chkslaTS.Visible = false;
            this.chkslaTS.CheckedChanged += new System.EventHandler(this.chkslaTS_CheckedChanged);
            // 
            // picTSConnected
            // 
            this.picTSConnected.Image = ((System.Drawing.Image)(resources.GetObject("picTSConnected.Image")));
            this.picTSConnected.Location = new System.Drawing.Point(514, 15);
            this.picTSConnected.Name = "picTSConnected";
            this.picTSConnected.Size = new System.Drawing.Size(22, 18);
            this.picTSConnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picTSConnected.TabIndex = 15;
            this.picTSConnected.TabStop = false;
            // 
            // btngetTS
            // 
            this.btngetTS.Location = new System.Drawing.Point(237, 190);
            this.btngetTS.Name = "btngetTS";
            this.btngetTS.Size = new System.Drawing.Size(71, 23);
            this.btngetTS.TabIndex = 4;
            this.btngetTS.Text = "22085::&Get From...";
            this.btngetTS.UseVisualStyleBackColor = true;
            this.btngetTS.Click += new System.EventHandler(this.btngetTS_Click);
            // 
            // btnprintTS
            // 
            this.btnprintTS.Location = new System.Drawing.Point(314, 190);
            this.btnprintTS.Name = "btnprintTS";
            this.btnprintTS.Size = new System.Drawing.Size(71, 23);
            this.btnprintTS.TabIndex = 6;
            this.btnprintTS.Text = "22093::&Print";
            this.btnprintTS.UseVisualStyleBackColor = true;
            this.btnprintTS.Click += new System.EventHandler(this.btnprintTS_Click);
            // 
            // btnmodifyTS
            // 
            this.btnmodifyTS.Location = new System.Drawing.Point(160, 190);
            this.btnmodifyTS.Name = "btnmodifyTS";
            this.btnmodifyTS.Size = new System.Drawing.Size(71, 23);
            this.btnmodifyTS.TabIndex = 3;
            this.btnmodifyTS.Text = "22097::&Modify";
            this.btnmodifyTS.UseVisualStyleBackColor = true;
            this.btnmodifyTS.Click += new System.EventHandler(this.btnmodifyTS_Click);
            // 
            // btncreateTS
            // 
            this.btncreateTS.Location = new System.Drawing.Point(83, 190);
            this.btncreateTS.Name = "btncreateTS";
            this.btncreateTS.Size = new System.Drawing.Size(71, 23);
            this.btncreateTS.TabIndex = 2;
            this.btncreateTS.Text = "22096::&Create";
            this.btncreateTS.UseVisualStyleBackColor = true;
            this.btncreateTS.Click += new System.EventHandler(this.btncreateTS_Click);
            // 
            // btnplayTS
            // 
            this.btnplayTS.Location = new System.Drawing.Point(6, 190);
            this.btnplayTS.Name = "btnplayTS";
            this.btnplayTS.Size = new System.Drawing.Size(71, 23);
            this.btnplayTS.TabIndex = 1;
            this.btnplayTS.Text = "22095::&Play";
            this.btnplayTS.UseVisualStyleBackColor = true;
            this.btnplayTS.Click += new System.EventHandler(this.btnplayTS_Click);
            // 
            // tabJoborder
            // 
            this.tabJoborder.Controls.Add(this.grpSendJO);
            this.tabJoborder.Controls.Add(this.grpJOF);
            this.tabJoborder.Location = new System.Drawing.Point(4, 22);
            this.tabJoborder.Name = "tabJoborder";
            this.tabJoborder.Padding = new System.Windows.Forms.Padding(3);
            this.tabJoborder.Size = new System.Drawing.Size(556, 360);
            this.tabJoborder.TabIndex = 0;
            this.tabJoborder.Text = "22107::Job Order";
            this.tabJoborder.UseVisualStyleBackColor = true;
            // 
            // grpSendJO
            // 
            this.grpSendJO.Controls.Add(this.lblJobStandard);
            this.grpSendJO.Controls.Add(this.cboJobStandard);
            this.grpSendJO.Controls.Add(this.grptestmodeJO);
            this.grpSendJO.Controls.Add(this.grptestspeedJO);
            this.grpSendJO.Controls.Add(this.btnUploadJO);
            this.grpSendJO.Controls.Add(this.btnBrowseJO);
            this.grpSendJO.Controls.Add(this.labelJO1);
            this.grpSendJO.Controls.Add(this.txtJO1);
            this.grpSendJO.Location = new System.Drawing.Point(6, 232);
            this.grpSendJO.Name = "grpSendJO";
            this.grpSendJO.Size = new System.Drawing.Size(544, 122);
            this.grpSendJO.TabIndex = 1;
            this.grpSendJO.TabStop = false;
            this.grpSendJO.Text = "22098::Send To ESA615";
            // 
            // lblJobStandard
            // 
            this.lblJobStandard.AutoSize = true;
            this.lblJobStandard.Location = new System.Drawing.Point(389, 22);
            this.lblJobStandard.Name = "lblJobStandard";
            this.lblJobStandard.Size = new System.Drawing.Size(86, 13);
            this.lblJobStandard.TabIndex = 16;
            this.lblJobStandard.Text = "27188::Standard";
            this.lblJobStandard.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // cboJobStandard
            // 
            this.cboJobStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboJobStandard.FormattingEnabled = true;
            this.cboJobStandard.Location = new System.Drawing.Point(391, 36);
            this.cboJobStandard.Name = "cboJobStandard";
            this.cboJobStandard.Size = new System.Drawing.Size(145, 21);
            this.cboJobStandard.TabIndex = 15;
            // 
            // grptestmodeJO
            // 
            this.grptestmodeJO.Controls.Add(this.rdoJboStep);
            this.grptestmodeJO.Controls.Add(this.rdoJboAuto);
            this.grptestmodeJO.Location = new System.Drawing.Point(160, 22);
            this.grptestmodeJO.Name = "grptestmodeJO";
            this.grptestmodeJO.Size = new System.Drawing.Size(225, 37);
            this.grptestmodeJO.TabIndex = 13;
            this.grptestmodeJO.TabStop = false;
            this.grptestmodeJO.Text = "22102::Test Mode";
            // 
            // rdoJboStep
            // 
            this.rdoJboStep.Location = new System.Drawing.Point(90, 14);
            this.rdoJboStep.Name = "rdoJboStep";
            this.rdoJboStep.Size = new System.Drawing.Size(134, 20);
            this.rdoJboStep.TabIndex = 16;
            this.rdoJboStep.TabStop = true;
            this.rdoJboStep.Text = "22104::Manual (Step-by-step)";
            this.rdoJboStep.UseVisualStyleBackColor = true;
            // 
            // rdoJboAuto
            // 
            this.rdoJboAuto.Checked = true;
            this.rdoJboAuto.Location = new System.Drawing.Point(8, 14);
            this.rdoJboAuto.Name = "rdoJboAuto";
            this.rdoJboAuto.Size = new System.Drawing.Size(76, 20);
            this.rdoJboAuto.TabIndex = 15;
            this.rdoJboAuto.TabStop = true;
            this.rdoJboAuto.Text = "22103::Automatic";
            this.rdoJboAuto.UseVisualStyleBackColor = true;
            // 
            // grptestspeedJO
            // 
            this.grptestspeedJO.Controls.Add(this.rdoJboNormal);
            this.grptestspeedJO.Controls.Add(this.rdoJboRapid);
            this.grptestspeedJO.Location = new System.Drawing.Point(6, 22);
            this.grptestspeedJO.Name = "grptestspeedJO";
            this.grptestspeedJO.Size = new System.Drawing.Size(148, 37);
            this.grptestspeedJO.TabIndex = 14;
            this.grptestspeedJO.TabStop = false;
            this.grptestspeedJO.Text = "22099::Test Speed";
            // 
            // rdoJboNormal
            // 
            this.rdoJboNormal.Checked = true;
            this.rdoJboNormal.Location = new System.Drawing.Point(10, 14);
            this.rdoJboNormal.Name = "rdoJboNormal";
            this.rdoJboNormal.Size = new System.Drawing.Size(76, 20);
            this.rdoJboNormal.TabIndex = 14;
            this.rdoJboNormal.TabStop = true;
            this.rdoJboNormal.Text = "22100::Normal";
            this.rdoJboNormal.UseVisualStyleBackColor = true;
            // 
            // rdoJboRapid
            // 
            this.rdoJboRapid.Location = new System.Drawing.Point(86, 14);
            this.rdoJboRapid.Name = "rdoJboRapid";
            this.rdoJboRapid.Size = new System.Drawing.Size(76, 20);
            this.rdoJboRapid.TabIndex = 13;
            this.rdoJboRapid.Text = "22101::Rapid";
            this.rdoJboRapid.UseVisualStyleBackColor = true;
            // 
            // btnUploadJO
            // 
            this.btnUploadJO.Location = new System.Drawing.Point(467, 84);
            this.btnUploadJO.Name = "btnUploadJO";
            this.btnUploadJO.Size = new System.Drawing.Size(71, 23);
            this.btnUploadJO.TabIndex = 3;
            this.btnUploadJO.Text = "22106::&Send To...";
            this.btnUploadJO.UseVisualStyleBackColor = true;
            this.btnUploadJO.Click += new System.EventHandler(this.btnUploadJO_Click);
            // 
            // btnBrowseJO
            // 
            this.btnBrowseJO.Location = new System.Drawing.Point(438, 84);
            this.btnBrowseJO.Name = "btnBrowseJO";
            this.btnBrowseJO.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseJO.TabIndex = 2;
            this.btnBrowseJO.Text = "...";
            this.btnBrowseJO.UseVisualStyleBackColor = true;
            this.btnBrowseJO.Click += new System.EventHandler(this.btnBrowseJO_Click);
            // 
            // labelJO1
            // 
            this.labelJO1.AutoSize = true;
            this.labelJO1.Location = new System.Drawing.Point(4, 71);
            this.labelJO1.Name = "labelJO1";
            this.labelJO1.Size = new System.Drawing.Size(193, 13);
            this.labelJO1.TabIndex = 1;
            this.labelJO1.Text = "22108::Browse for Job Order File (*.mjo)";
            // 
            // txtJO1
            // 
            this.txtJO1.BackColor = System.Drawing.Color.White;
            this.txtJO1.Location = new System.Drawing.Point(6, 86);
            this.txtJO1.Name = "txtJO1";
            this.txtJO1.ReadOnly = true;
            this.txtJO1.Size = new System.Drawing.Size(424, 20);
            this.txtJO1.TabIndex = 0;
            this.txtJO1.TextChanged += new System.EventHandler(this.txtJO1_TextChanged);
            // 
            // grpJOF
            // 
            this.grpJOF.Controls.Add(this.picbcZIG);
            this.grpJOF.Controls.Add(this.picJOConnected);
            this.grpJOF.Controls.Add(this.lblconnectmsg01);
            this.grpJOF.Controls.Add(this.btnPLJO);
            this.grpJOF.Controls.Add(this.btnPrintJO);
            this.grpJOF.Controls.Add(this.btnDeleteJO);
            this.grpJOF.Controls.Add(this.lvwJOName);
            this.grpJOF.Controls.Add(this.llbRefJO);
            this.grpJOF.Controls.Add(this.chkslaJO);
            this.grpJOF.Location = new System.Drawing.Point(6, 6);
            this.grpJOF.Name = "grpJOF";
            this.grpJOF.Size = new System.Drawing.Size(544, 220);
            this.grpJOF.TabIndex = 0;
            this.grpJOF.TabStop = false;
            this.grpJOF.Text = "22107::Job Order";
            // 
            // picbcZIG
            // 
            this.picbcZIG.ContextMenuStrip = this.DisconnectMenu;
            this.picbcZIG.Image = ((System.Drawing.Image)(resources.GetObject("picbcZIG.Image")));
            this.picbcZIG.Location = new System.Drawing.Point(515, 17);
            this.picbcZIG.Name = "picbcZIG";
            this.picbcZIG.Size = new System.Drawing.Size(21, 16);
            this.picbcZIG.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picbcZIG.TabIndex = 43;
            this.picbcZIG.TabStop = false;
            this.picbcZIG.Visible = false;
            // 
            // lblconnectmsg01
            // 
            this.lblconnectmsg01.AutoSize = true;
            this.lblconnectmsg01.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblconnectmsg01.Location = new System.Drawing.Point(88, 98);
            this.lblconnectmsg01.Name = "lblconnectmsg01";
            this.lblconnectmsg01.Size = new System.Drawing.Size(394, 13);
            this.lblconnectmsg01.TabIndex = 6;
            this.lblconnectmsg01.Text = "22083::Please check ESA615 is connected and powered ON, and click \'Refresh\'.";
            // 
            // btnPLJO
            // 
            this.btnPLJO.Location = new System.Drawing.Point(467, 190);
            this.btnPLJO.Name = "btnPLJO";
            this.btnPLJO.Size = new System.Drawing.Size(71, 23);
            this.btnPLJO.TabIndex = 5;
            this.btnPLJO.Text = "22087::Print &List";
            this.btnPLJO.UseVisualStyleBackColor = true;
            this.btnPLJO.Click += new System.EventHandler(this.btnPLJO_Click);
            // 
            // btnPrintJO
            // 
            this.btnPrintJO.Location = new System.Drawing.Point(314, 190);
            this.btnPrintJO.Name = "btnPrintJO";
            this.btnPrintJO.Size = new System.Drawing.Size(71, 23);
            this.btnPrintJO.TabIndex = 4;
            this.btnPrintJO.Text = "22093::&Print";
            this.btnPrintJO.UseVisualStyleBackColor = true;
            this.btnPrintJO.Click += new System.EventHandler(this.btnPrintJO_Click);
            // 
            // btnDeleteJO
            // 
            this.btnDeleteJO.Location = new System.Drawing.Point(391, 190);
            this.btnDeleteJO.Name = "btnDeleteJO";
            this.btnDeleteJO.Size = new System.Drawing.Size(71, 23);
            this.btnDeleteJO.TabIndex = 3;
            this.btnDeleteJO.Text = "22086::&Delete";
            this.btnDeleteJO.UseVisualStyleBackColor = true;
            this.btnDeleteJO.Click += new System.EventHandler(this.btnDeleteJO_Click);
            // 
            // lvwJOName
            // 
            this.lvwJOName.BackColor = System.Drawing.SystemColors.Window;
            this.lvwJOName.CheckBoxes = true;
            this.lvwJOName.Location = new System.Drawing.Point(6, 34);
            this.lvwJOName.Name = "lvwJOName";
            this.lvwJOName.Size = new System.Drawing.Size(532, 146);
            this.lvwJOName.TabIndex = 2;
            this.lvwJOName.TabStop = false;
            this.lvwJOName.UseCompatibleStateImageBehavior = false;
            this.lvwJOName.View = System.Windows.Forms.View.List;
            this.lvwJOName.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvwJOName_ItemChecked);
            this.lvwJOName.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvwJOName_ItemSelectionChanged);
            // 
            // llbRefJO
            // 
            this.llbRefJO.AutoSize = true;
            this.llbRefJO.Location = new System.Drawing.Point(495, 16);
            this.llbRefJO.Name = "llbRefJO";
            this.llbRefJO.Size = new System.Drawing.Size(80, 13);
            this.llbRefJO.TabIndex = 1;
            this.llbRefJO.TabStop = true;
            this.llbRefJO.Text = "22082::&Refresh";
            this.llbRefJO.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbRefJO_LinkClicked);
            // 
            // chkslaJO
            // 
            this.chkslaJO.AutoSize = true;
            this.chkslaJO.Location = new System.Drawing.Point(10, 17);
            this.chkslaJO.Name = "chkslaJO";
            this.chkslaJO.Size = new System.Drawing.Size(106, 17);
            this.chkslaJO.TabIndex = 0;
            this.chkslaJO.Text = "22081::Select &All";
            this.chkslaJO.UseVisualStyleBackColor = true;
            this.chkslaJO.Visible = false;
            this.chkslaJO.CheckedChanged += new System.EventHandler(this.chkSelectJO_CheckedChanged);
            // 
            // picJOConnected
            // 
            this.picJOConnected.Image = ((System.Drawing.Image)(resources.GetObject("picJOConnected.Image")));
            this.picJOConnected.InitialImage = null;
            this.picJOConnected.Location = new System.Drawing.Point(514, 15);
            this.picJOConnected.Name = "picJOConnected";
            this.picJOConnected.Size = new System.Drawing.Size(22, 18);
            this.picJOConnected.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picJOConnected.TabIndex = 7;
            this.picJOConnected.TabStop = false;
            // 
            // tabUploadFW
            // 
            this.tabUploadFW.Location = new System.Drawing.Point(4, 22);
            this.tabUploadFW.Name = "tabUploadFW";
            this.tabUploadFW.Padding = new System.Windows.Forms.Padding(3);
            this.tabUploadFW.Size = new System.Drawing.Size(556, 360);
            this.tabUploadFW.TabIndex = 4;
            this.tabUploadFW.Text = "27186::Update Firmware";
            this.tabUploadFW.UseVisualStyleBackColor = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(134, 26);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectToolStripMenuItem1});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(134, 26);
            // 
            // disconnectToolStripMenuItem1
            // 
            this.disconnectToolStripMenuItem1.Name = "disconnectToolStripMenuItem1";
            this.disconnectToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem1.Text = "Disconnect";
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disconnectToolStripMenuItem2});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(134, 26);
            // 
            // disconnectToolStripMenuItem2
            // 
            this.disconnectToolStripMenuItem2.Name = "disconnectToolStripMenuItem2";
            this.disconnectToolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem2.Text = "Disconnect";
            // 
            // m_imageListTreeView
            // 
            this.m_imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_imageListTreeView.ImageStream")));
            this.m_imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.m_imageListTreeView.Images.SetKeyName(0, "");
            this.m_imageListTreeView.Images.SetKeyName(1, "");
            this.m_imageListTreeView.Images.SetKeyName(2, "");
            this.m_imageListTreeView.Images.SetKeyName(3, "");
            this.m_imageListTreeView.Images.SetKeyName(4, "");
            this.m_imageListTreeView.Images.SetKeyName(5, "");
            this.m_imageListTreeView.Images.SetKeyName(6, "");
            this.m_imageListTreeView.Images.SetKeyName(7, "");
            this.m_imageListTreeView.Images.SetKeyName(8, "");
            // 
            // prnDoc
            // 
            this.prnDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.prnDoc_PrintPage);
            this.prnDoc.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.prnDoc_EndPrint);
            this.prnDoc.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.prnDoc_BeginPrint);
            // 
            // txtSelFileName
            // 
            this.txtSelFileName.Location = new System.Drawing.Point(6, 43);
            this.txtSelFileName.Name = "txtSelFileName";
            this.txtSelFileName.Size = new System.Drawing.Size(357, 20);
            this.txtSelFileName.TabIndex = 0;
            // 
            // btnDownloadData
            // 
            this.btnDownloadData.Location = new System.Drawing.Point(372, 41);
            this.btnDownloadData.Name = "btnDownloadData";
            this.btnDownloadData.Size = new System.Drawing.Size(75, 23);
            this.btnDownloadData.TabIndex = 1;
            this.btnDownloadData.Text = "22205::&Get Results";
            this.btnDownloadData.UseVisualStyleBackColor = true;
            // 
            // lblSelectedFileName
            // 
            this.lblSelectedFileName.AutoSize = true;
            this.lblSelectedFileName.Location = new System.Drawing.Point(6, 27);
            this.lblSelectedFileName.Name = "lblSelectedFileName";
            this.lblSelectedFileName.Size = new System.Drawing.Size(218, 13);
            this.lblSelectedFileName.TabIndex = 16;
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(372, 44);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "22093::&Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            // 
            // btnBrowsePrintFile
            // 
            this.btnBrowsePrintFile.Location = new System.Drawing.Point(344, 44);
            this.btnBrowsePrintFile.Name = "btnBrowsePrintFile";
            this.btnBrowsePrintFile.Size = new System.Drawing.Size(24, 23);
            this.btnBrowsePrintFile.TabIndex = 3;
            this.btnBrowsePrintFile.Text = "...";
            this.btnBrowsePrintFile.UseVisualStyleBackColor = true;
            // 
            // txtSelPrintFileName
            // 
            this.txtSelPrintFileName.BackColor = System.Drawing.Color.White;
            this.txtSelPrintFileName.Location = new System.Drawing.Point(6, 45);
            this.txtSelPrintFileName.Name = "txtSelPrintFileName";
            this.txtSelPrintFileName.ReadOnly = true;
            this.txtSelPrintFileName.Size = new System.Drawing.Size(329, 20);
            this.txtSelPrintFileName.TabIndex = 2;
            this.txtSelPrintFileName.TabStop = false;
            // 
            // lblPrintFileName
            // 
            this.lblPrintFileName.AutoSize = true;
            this.lblPrintFileName.Location = new System.Drawing.Point(6, 29);
            this.lblPrintFileName.Name = "lblPrintFileName";
            this.lblPrintFileName.Size = new System.Drawing.Size(231, 13);
            this.lblPrintFileName.TabIndex = 19;
            // 
            // btnDeleteData
            // 
            this.btnDeleteData.Location = new System.Drawing.Point(372, 34);
            this.btnDeleteData.Name = "btnDeleteData";
            this.btnDeleteData.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteData.TabIndex = 5;
            this.btnDeleteData.Text = "22427::&Delete";
            this.btnDeleteData.UseVisualStyleBackColor = true;
            // 
            // lblClickDelete
            // 
            this.lblClickDelete.AutoSize = true;
            this.lblClickDelete.Location = new System.Drawing.Point(6, 39);
            this.lblClickDelete.Name = "lblClickDelete";
            this.lblClickDelete.Size = new System.Drawing.Size(292, 13);
            this.lblClickDelete.TabIndex = 6;
            // 
            // MainScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 382);
            this.Controls.Add(this.tabESA615MiniPlugIn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainScreen";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.MainScreen_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainScreen_FormClosing);
            this.tabESA615MiniPlugIn.ResumeLayout(false);
            this.tabtestresults.ResumeLayout(false);
            this.grpPrintTR.ResumeLayout(false);
            this.grpPrintTR.PerformLayout();
            this.grpConvertTR.ResumeLayout(false);
            this.grpConvertTR.PerformLayout();
            this.grptestResults.ResumeLayout(false);
            this.grptestResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbaZIG)).EndInit();
            this.DisconnectMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picTRConnected)).EndInit();
            this.GrpGetTR.ResumeLayout(false);
            this.GrpGetTR.PerformLayout();
            this.tabtestseq.ResumeLayout(false);
            this.grpsendTS.ResumeLayout(false);
            this.grpsendTS.PerformLayout();
            this.grptestmodeTS.ResumeLayout(false);
            this.grptestspeedTS.ResumeLayout(false);
            this.grptestseq.ResumeLayout(false);
            this.grptestseq.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbbZIG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTSConnected)).EndInit();
            this.tabJoborder.ResumeLayout(false);
            this.grpSendJO.ResumeLayout(false);
            this.grpSendJO.PerformLayout();
            this.grptestmodeJO.ResumeLayout(false);
            this.grptestspeedJO.ResumeLayout(false);
            this.grpJOF.ResumeLayout(false);
            this.grpJOF.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbcZIG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picJOConnected)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabESA615MiniPlugIn;
        private System.Windows.Forms.TabPage tabtestresults;
        private System.Windows.Forms.GroupBox grpPrintTR;
        private System.Windows.Forms.Label lblBrowseTRFile;
        private System.Windows.Forms.Label lblPrintTittle;
        private System.Windows.Forms.TextBox txtPrintTittle;
        private System.Windows.Forms.TextBox txtPrintFileName;
        private System.Windows.Forms.Button btnBrowseFile;
        private System.Windows.Forms.GroupBox grpConvertTR;
        private System.Windows.Forms.ComboBox cmbForDTAandCSVconverion;
        private System.Windows.Forms.Button btnConvert;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnPrintTR;
        private System.Windows.Forms.GroupBox grptestResults;
        private System.Windows.Forms.PictureBox picbaZIG;
        private System.Windows.Forms.ContextMenuStrip DisconnectMenu;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem3;
        private System.Windows.Forms.PictureBox picTRConnected;
        private System.Windows.Forms.Label lblconnectmsg02;
        private System.Windows.Forms.Button btndeleteTR;
        private System.Windows.Forms.LinkLabel llbRefreshTR;
        private System.Windows.Forms.CheckBox chkslaTR;
        private System.Windows.Forms.ListView lvwtestResName;
        private System.Windows.Forms.Button btnPLTR;
        private System.Windows.Forms.GroupBox GrpGetTR;
        private System.Windows.Forms.Button btnGetTR;
        private System.Windows.Forms.CheckBox chkMTRFormat;
        private System.Windows.Forms.TabPage tabtestseq;
        private System.Windows.Forms.GroupBox grpsendTS;
        private System.Windows.Forms.Label lblSeqStandard;
        private System.Windows.Forms.ComboBox cboSeqStandard;
        private System.Windows.Forms.Button btnuploadTS;
        private System.Windows.Forms.GroupBox grptestmodeTS;
        private System.Windows.Forms.RadioButton rdosemiTS;
        private System.Windows.Forms.RadioButton rdoautoTS;
        private System.Windows.Forms.GroupBox grptestspeedTS;
        private System.Windows.Forms.RadioButton rdonormalTS;
        private System.Windows.Forms.RadioButton rdorapidTS;
        private System.Windows.Forms.Button btnBrowseTS;
        private System.Windows.Forms.Label lbltestseq1;
        private System.Windows.Forms.TextBox txtTS;
        private System.Windows.Forms.GroupBox grptestseq;
        private System.Windows.Forms.PictureBox picbbZIG;
        private System.Windows.Forms.Button btnPLTS;
        private System.Windows.Forms.Button btndeleteTS;
        private System.Windows.Forms.Label lblconnectmsg03;
        private System.Windows.Forms.ListView lvwtestseqName;
        private System.Windows.Forms.LinkLabel llbRefreshTS;
        private System.Windows.Forms.CheckBox chkslaTS;
        private System.Windows.Forms.PictureBox picTSConnected;
        private System.Windows.Forms.Button btngetTS;
        private System.Windows.Forms.Button btnprintTS;
        private System.Windows.Forms.Button btnmodifyTS;
        private System.Windows.Forms.Button btncreateTS;
        private System.Windows.Forms.Button btnplayTS;
        private System.Windows.Forms.TabPage tabJoborder;
        private System.Windows.Forms.GroupBox grpSendJO;
        private System.Windows.Forms.Label lblJobStandard;
        private System.Windows.Forms.ComboBox cboJobStandard;
        private System.Windows.Forms.GroupBox grptestmodeJO;
        private System.Windows.Forms.RadioButton rdoJboStep;
        private System.Windows.Forms.RadioButton rdoJboAuto;
        private System.Windows.Forms.GroupBox grptestspeedJO;
        private System.Windows.Forms.RadioButton rdoJboNormal;
        private System.Windows.Forms.RadioButton rdoJboRapid;
        private System.Windows.Forms.Button btnUploadJO;
        private System.Windows.Forms.Button btnBrowseJO;
        private System.Windows.Forms.Label labelJO1;
        private System.Windows.Forms.TextBox txtJO1;
        private System.Windows.Forms.GroupBox grpJOF;
        private System.Windows.Forms.PictureBox picbcZIG;
        private System.Windows.Forms.Label lblconnectmsg01;
        private System.Windows.Forms.Button btnPLJO;
        private System.Windows.Forms.Button btnPrintJO;
        private System.Windows.Forms.Button btnDeleteJO;
        private System.Windows.Forms.ListView lvwJOName;
        private System.Windows.Forms.LinkLabel llbRefJO;
        private System.Windows.Forms.CheckBox chkslaJO;
        private System.Windows.Forms.PictureBox picJOConnected;
        private System.Windows.Forms.TabPage tabUploadFW;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem2;
        private System.Windows.Forms.ImageList m_imageListTreeView;
        private System.Drawing.Printing.PrintDocument prnDoc;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox txtSelFileName;
        private System.Windows.Forms.Button btnDownloadData;
        private System.Windows.Forms.Label lblSelectedFileName;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnBrowsePrintFile;
        private System.Windows.Forms.TextBox txtSelPrintFileName;
        private System.Windows.Forms.Label lblPrintFileName;
        private System.Windows.Forms.Button btnDeleteData;
        private System.Windows.Forms.Label lblClickDelete;
    }
}
