using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnsurESA615Mini
{
    /// <summary>
    /// Asks under which file names the downloaded test sequences are saved. One row per name in
    /// the list: the sequence name and an editable file name prefilled with it.
    /// </summary>
    internal class AskFileNames : Form
    {
        #region private variables...
        private static readonly char[] InvalidChars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
        private readonly List<string> _listNames;
        private readonly List<TextBox> _textBoxes = new List<TextBox>();
        private readonly bool _boolOption;     // not used by the callers (always false); kept as given
        private readonly int _intStartIndex;   // row that gets the focus first (callers pass 0)
        private bool _cancelClicked = true;    // closing the window without OK counts as Cancel
        private IContainer components;
        private Label lblName;
        private Label lblFileName;
        private Panel pnlRows;
        private Button btnOK;
        private Button btnCancel;
        #endregion

        #region constructors...
        public AskFileNames(List<string> listNames, bool boolOption, int intStartIndex)
        {
            _listNames = listNames ?? new List<string>();
            _boolOption = boolOption;
            _intStartIndex = intStartIndex;
            InitializeComponent();
            this.Text = GTranslate2.Translate(this.Text); GTranslate2.TranslateCtrls(this.Controls);
            this.btnOK.Text = "&OK";   // no translation key exists for OK
            for (int i = 0; i < _listNames.Count; i++)
            {
                Label lbl = new Label { AutoEllipsis = true, Text = _listNames[i], Location = new Point(0, i * 28 + 3), Size = new Size(170, 20) };
                TextBox txt = new TextBox { Text = _listNames[i], Location = new Point(180, i * 28), Size = new Size(250, 20), MaxLength = 50, TabIndex = i };
                pnlRows.Controls.Add(lbl);
                pnlRows.Controls.Add(txt);
                _textBoxes.Add(txt);
            }
            int rowsHeight = Math.Min(Math.Max(_listNames.Count, 1), 10) * 28;
            pnlRows.Height = rowsHeight;
            btnOK.Top = btnCancel.Top = pnlRows.Bottom + 12;
            this.ClientSize = new Size(this.ClientSize.Width, btnOK.Bottom + 12);
        }
        #endregion

        #region implementation...
        /// <summary>True unless the dialog was closed with OK.</summary>
        internal bool CancelClicked
        {
            get { return _cancelClicked; }
        }

        /// <summary>The file names as edited, in the order of the list given to the constructor.</summary>
        internal string[] GetFileNames()
        {
            string[] names = new string[_textBoxes.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = _textBoxes[i].Text.Trim();
            return names;
        }

        private void AskFileNames_Shown(object sender, EventArgs e)
        {
            if (_intStartIndex >= 0 && _intStartIndex < _textBoxes.Count)
            {
                _textBoxes[_intStartIndex].Focus();
                _textBoxes[_intStartIndex].SelectAll();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            foreach (TextBox txt in _textBoxes)
            {
                string msg = null;
                if (txt.Text.Trim().Length == 0)
                    msg = GTranslate2.Translate("27160::Name cannot be blank");
                else if (txt.Text.IndexOfAny(InvalidChars) >= 0)
                    msg = GTranslate2.Translate("22151::File name cannot contain any of the following characters : \\ / : * ? < > | ");
                if (msg != null)
                {
                    MessageBox.Show(this, msg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt.Focus();
                    txt.SelectAll();
                    return;
                }
            }
            _cancelClicked = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            _cancelClicked = true;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region designer...
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblName = new Label();
            this.lblFileName = new Label();
            this.pnlRows = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            // lblName
            //
            this.lblName.Location = new Point(12, 12);
            this.lblName.Size = new Size(170, 18);
            this.lblName.Text = "27161::Name";
            //
            // lblFileName
            //
            this.lblFileName.Location = new Point(192, 12);
            this.lblFileName.Size = new Size(250, 18);
            this.lblFileName.Text = "27163::File Name";
            //
            // pnlRows
            //
            this.pnlRows.AutoScroll = true;
            this.pnlRows.Location = new Point(12, 34);
            this.pnlRows.Size = new Size(455, 28);
            //
            // btnOK
            //
            this.btnOK.Location = new Point(311, 74);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new Point(392, 74);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 101;
            this.btnCancel.Text = "21053::&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // AskFileNames
            //
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(479, 109);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblFileName);
            this.Controls.Add(this.pnlRows);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AskFileNames";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "22094::Test Sequence";
            this.TopMost = true;
            this.Shown += new EventHandler(this.AskFileNames_Shown);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
