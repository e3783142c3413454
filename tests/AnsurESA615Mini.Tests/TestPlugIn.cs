/*
 * Runs the built program as a separate mono process, sets or clears machine registry values, and
 * polls a condition against a deadline. The assembly attribute makes the tests in this assembly
 * run one at a time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AnsurESA615Mini.Tests
{
    /// <summary>
    /// Starts the built program as a user does, and sets the registry values it reads.
    /// </summary>
    internal static class TestPlugIn
    {
        /// <summary>
        /// Goes up one level from the tests' base directory into its sibling ESA615Mini folder.
        /// </summary>
        public static readonly string ProgramFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "ESA615Mini"));

        public static Process Start(string arguments = "")
        {
            // The exe path is quoted so that a folder name with spaces stays one argument; the
            // extra arguments follow unquoted.
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(ProgramFolder, "AnsurESA615Mini.exe") + "\" " + arguments);
            psi.UseShellExecute = false;
            return Process.Start(psi);
        }

        public static void SetMachineValue(string key, string name, string value)
        {
            using (RegistryKey rk = Registry.LocalMachine.CreateSubKey(key))
            {
                // A null value deletes the name; passing false stops DeleteValue from throwing
                // when the value is absent.
                if (value == null)
                    rk.DeleteValue(name, false);
                else
                    rk.SetValue(name, value);
            }
        }

        /// <summary>
        /// Waits until the condition holds, for at most the given seconds.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked before the deadline, so a condition already true returns
            // true even with zero seconds. Because of the 200 ms sleeps, the wait can run up to
            // one sleep past the deadline.
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(200);
            }
            return true;
        }
    }
}
