using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace AnsurESA615Mini.Tests
{
    /// <summary>
    /// The plug-in's main window in the test process, on instrument stand-ins in fresh folders,
    /// with its private members reached by name. Message boxes and modal dialogs shown while it
    /// works are answered by a timer, and their texts are kept.
    /// </summary>
    internal class PlugInWindow : IDisposable
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;

        public readonly MainScreen Form;
        public readonly string[] Instruments;
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;

        /// <summary>
        /// Run on each modal window other than a message box (e.g. the instrument choice); it
        /// returns true once it has closed the window.
        /// </summary>
        public Func<Form, bool> OnDialog = f => false;

        private readonly Timer _tmrAnswer = new Timer();

        static PlugInWindow()
        {
            // The name maps OnApplicationStart fills; the rest of it needs the host's layout,
            // which the program's own start tests cover.
            typeof(Framework.Application).GetMethod("InitializeTestElementNames", Members).Invoke(null, null);
            typeof(Framework.Application).GetMethod("LoadReportDictionary", Members).Invoke(null, null);
        }

        /// <summary>
        /// Makes one instrument folder per name with the given files, and opens the window.
        /// </summary>
        public PlugInWindow(string[] instruments, Func<Form, bool> onDialog = null, params string[] files)
        {
            Instruments = new string[instruments.Length];
            for (int i = 0; i < instruments.Length; i++)
            {
                Instruments[i] = Path.Combine(Path.GetTempPath(), "esa615-tests", Guid.NewGuid().ToString("N").Substring(0, 6), instruments[i]);
                Directory.CreateDirectory(Instruments[i]);
            }
            foreach (string file in files)
                File.WriteAllText(Path.Combine(Instruments[0], file), "<HEADER>\nNAME=" + file + "\n<\\HEADER>\n<BODY>\n<\\BODY>\n");
            Environment.SetEnvironmentVariable("ESA615_SIM_DIRS", string.Join(";", Instruments));
            if (onDialog != null)
                OnDialog = onDialog;
            _tmrAnswer.Interval = 150;
            _tmrAnswer.Tick += AnswerDialogs;
            _tmrAnswer.Start();
            Form = new MainScreen();
            Form.Show();
            Application.DoEvents();
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
            {
                if (f == Form || !f.Visible)
                    continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", Members).GetValue(f));
                    Button[] buttons = (Button[])f.GetType().GetField("buttons", Members).GetValue(f);
                    Button answer = Array.Find(buttons, b => b != null && b.DialogResult == Answer) ?? Array.Find(buttons, b => b != null);
                    answer.PerformClick();
                }
                else
                {
                    OnDialog(f);
                }
            }
        }

        /// <summary>
        /// Answers the Open dialog as a user does: types the text (a path, or several quoted
        /// names) into its file name box and presses Open; presses Cancel when it refused them.
        /// </summary>
        public static Func<Form, bool> OpenFile(string text)
        {
            Form shown = null;
            return f =>
            {
                if (f.GetType().Name != "DialogForm")
                    return false;
                string strButton = f == shown ? "Cancel" : "Open";
                shown = f;
                foreach (Control c in f.Controls)
                {
                    if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
                        c.Text = text;
                }
                foreach (Control c in f.Controls)
                {
                    // Clicked after this tick, so that a box the dialog shows is answered on a later one.
                    if (c is Button && c.Text == strButton)
                        f.BeginInvoke((MethodInvoker)((Button)c).PerformClick);
                }
                return true;
            };
        }

        public object Call(string method, params object[] args)
        {
            try
            {
                return typeof(MainScreen).GetMethod(method, Members).Invoke(Form, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public T Get<T>(string field)
        {
            FieldInfo fi = typeof(MainScreen).GetField(field, Members);
            return (T)fi.GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(MainScreen).GetField(field, Members).SetValue(Form, value);
        }

        public List<string> Names(string listView)
        {
            List<string> names = new List<string>();
            foreach (ListViewItem item in Get<ListView>(listView).Items)
                names.Add(item.Text);
            return names;
        }

        public void CheckAll(string listView)
        {
            foreach (ListViewItem item in Get<ListView>(listView).Items)
                item.Checked = true;
        }

        public void Dispose()
        {
            _tmrAnswer.Stop();
            Form.Dispose();
            Environment.SetEnvironmentVariable("ESA615_SIM_DIRS", null);
        }
    }
}
