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
        private readonly bool _boolOption;     // not used by the callers (always false)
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
            // Translated one by one: TranslateCtrls would also descend into pnlRows and pass the
            // sequence names through the dictionary. "&OK" has no key and stays as it is.
            this.Text = Caption(this.Text);
            this.lblName.Text = Caption(this.lblName.Text);
            this.lblFileName.Text = Caption(this.lblFileName.Text);
            this.btnCancel.Text = Caption(this.btnCancel.Text);
        }

        /// <summary>Translated text, or the English part of the key when no translation comes back.</summary>
        private static string Caption(string key)
        {
            string text = GTranslate2.Translate(key);
            if (string.IsNullOrEmpty(text))
            {
                int pos = key.IndexOf("::", StringComparison.Ordinal);
                text = pos >= 0 ? key.Substring(pos + 2) : key;
            }
            return text;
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
                    msg = Caption(ESA615Msg.LIDG_BLANK_NAME);
                else if (txt.Text.IndexOfAny(InvalidChars) >= 0)
                    msg = Caption(ESA615Msg.LIDG_FILENAME_INVALID);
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
            this.pnlRows.Size = new Size(455, Math.Min(Math.Max(_listNames.Count, 1), 10) * 28);
            this.pnlRows.TabIndex = 0;
            // One row per name: the sequence name and its editable file name. The rows are added
            // here, before ResumeLayout, so that they are auto-scaled together with the form.
            for (int i = 0; i < _listNames.Count; i++)
            {
                Label lbl = new Label();
                lbl.AutoEllipsis = true;
                lbl.Location = new Point(0, i * 28 + 3);
                lbl.Size = new Size(170, 20);
                lbl.Text = _listNames[i];
                TextBox txt = new TextBox();
                txt.Location = new Point(180, i * 28);
                txt.MaxLength = 50;
                txt.Size = new Size(250, 20);
                txt.TabIndex = i;
                txt.Text = _listNames[i];
                this.pnlRows.Controls.Add(lbl);
                this.pnlRows.Controls.Add(txt);
                _textBoxes.Add(txt);
            }
            //
            // btnOK
            //
            this.btnOK.Location = new Point(311, this.pnlRows.Bottom + 12);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 100;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            //
            // btnCancel
            //
            this.btnCancel.Location = new Point(392, this.pnlRows.Bottom + 12);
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
            this.ClientSize = new Size(479, this.pnlRows.Bottom + 47);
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
