using System;
using System.IO;
using System.Windows.Forms;

namespace SingleInstance
{
    /// <summary>
    /// Keeps the plug-in to one running copy, with a lock held on a file in the temp folder for as
    /// long as the first copy runs, and hides or shows its window around the host programs.
    /// </summary>
    public static class SingleApplication
    {
        private static FileStream _fsLock;

        /// <summary>
        /// True for the first running copy; false while another copy holds the lock.
        /// </summary>
        public static bool Run()
        {
            try
            {
                _fsLock = new FileStream(Path.Combine(Path.GetTempPath(), "ESA615MiniPlugIn.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                _fsLock.Lock(0, 1);
                return true;
            }
            catch (IOException)
            {
                if (_fsLock != null)
                {
                    _fsLock.Dispose();
                    _fsLock = null;
                }
                return false;
            }
        }

        public static void ShowMyWindow(IntPtr hWnd, bool show)
        {
            Control ctlWindow = Control.FromHandle(hWnd);
            if (ctlWindow != null)
            {
                ctlWindow.Visible = show;
            }
        }
    }
}
