using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace AnsurESA615Mini.Tests
{
    /// <summary>
    /// Runs a scenario in a process of its own, started from the tests' exe in the plug-in's
    /// folder layout (run/Ansur/Plugins/Tests) and with no command-line argument, so the window
    /// has all its tabs and starts the host stand-ins four folders up, as the program does.
    /// </summary>
    internal static class HostRun
    {
        public static readonly string RunFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));

        [STAThread]
        private static int Main()
        {
            string[] scenario = Environment.GetEnvironmentVariable("ESA615_TEST_SCENARIO").Split('.');
            try
            {
                typeof(HostRun).Assembly.GetType("AnsurESA615Mini.Tests." + scenario[0]).GetMethod(scenario[1]).Invoke(null, null);
                return 0;
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine(ex.InnerException);
                return 1;
            }
        }

        /// <summary>
        /// Runs "Class.Method" and returns what the host stand-in recorded (its log is emptied first).
        /// </summary>
        public static string Run(string scenario, string host)
        {
            string strLog = Path.Combine(RunFolder, host, host + ".log");
            File.Delete(strLog);
            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnsurESA615Mini.Tests.exe") + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["ESA615_TEST_SCENARIO"] = scenario;
            using (Process p = Process.Start(psi))
            {
                string strErrors = p.StandardError.ReadToEnd();
                Assert.True(p.WaitForExit(180000));
                Assert.True(p.ExitCode == 0, strErrors);
            }
            return File.Exists(strLog) ? File.ReadAllText(strLog) : string.Empty;
        }
    }
}
