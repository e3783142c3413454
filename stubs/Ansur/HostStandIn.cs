// Stand-in for the host programs Ansur.exe and AnsurMLC.exe (the test executive and its firmware
// updater), which can't be had here. It records the arguments it was started with, as a line in
// <name>.log beside it and on standard output, and exits.
using System;
using System.IO;
using System.Reflection;

static class HostStandIn
{
    static void Main(string[] args)
    {
        string exe = Assembly.GetExecutingAssembly().Location;
        string line = Path.GetFileName(exe) + " " + string.Join(" ", args);
        File.AppendAllText(Path.ChangeExtension(exe, ".log"), line + Environment.NewLine);
        Console.WriteLine(line);
    }
}
