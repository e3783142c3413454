using System;
using System.IO;

namespace AnsurESA615Mini.Framework
{
    /// <summary>
    /// The plug-in's data log (ESA615MiniDataLog.txt beside the program). Its callers write to it
    /// only while monitoring is on (ESA615MonitorData = 1). The file is opened again by the next
    /// write after Dispose.
    /// </summary>
    public class LOGData : IDisposable
    {
        private readonly string _strLogPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "ESA615MiniDataLog.txt");

        private StreamWriter _swWriter;

        /// <summary>
        /// Writes one time-stamped line.
        /// </summary>
        public void WriteLog(string strData)
        {
            Write(DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff") + strData);
        }

        /// <summary>
        /// Writes one line as it is, for the header of a session.
        /// </summary>
        public void WriteHeader(string strHeader)
        {
            Write(strHeader);
        }

        private void Write(string strLine)
        {
            lock (this)
            {
                try
                {
                    if (_swWriter == null)
                    {
                        _swWriter = new StreamWriter(_strLogPath, true);
                        _swWriter.AutoFlush = true;
                    }
                    _swWriter.WriteLine(strLine);
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                if (_swWriter != null)
                {
                    _swWriter.Dispose();
                    _swWriter = null;
                }
            }
        }
    }
}
