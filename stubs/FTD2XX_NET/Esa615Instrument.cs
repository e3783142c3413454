// Stand-in for the ESA615 instrument (a device), which can't be attached here.
// It answers the serial command protocol the plug-in speaks (IDENT, SN, REMOTE, LOCAL,
// ANSURON/ANSUROFF, GETDIR, DELFILE, OPENFILE, GETFILE, SENDFILE, CLOSEFILE) and keeps its
// "SD card" as the files of one folder. Text is Latin-1: one char per byte.
// Used by the FTDI stand-in (FTDI.cs), its ZigBee bridge (ZigBeeBridge.cs) and the wireless
// adapter stand-in.

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Esa615Stub
{
    public class Esa615Instrument : FTD2XX_NET.ISerialDevice
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly object sync = new object();
        private readonly string folder;
        private readonly StringBuilder partialLine = new StringBuilder();
        private bool remote;

        // The open file: full path, mode 'R' or 'W' ('\0' when none), whether GETFILE already
        // sent the content, and whether the last SENDFILE chunk left a line unfinished.
        private string openPath;
        private char openMode;
        private bool contentSent;
        private bool lineOpen;

        public Esa615Instrument(string folder)
        {
            this.folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(this.folder);
        }

        /// <summary>The folder holding the instrument's files.</summary>
        public string Folder { get { return folder; } }

        /// <summary>The instrument's serial number: the folder's name.</summary>
        public string SerialNumber
        {
            get { return Path.GetFileName(folder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)); }
        }

        public bool IsRemote { get { lock (sync) { return remote; } } }

        /// <summary>Forgets a partly received command line (as when the port is reopened).</summary>
        public void ResetInput()
        {
            lock (sync) { partialLine.Length = 0; }
        }

        /// <summary>
        /// Takes text as received on the serial line and returns the instrument's reply to every
        /// complete line in it ("" when there is none). An unfinished line is kept for the next call.
        /// </summary>
        public string Feed(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            lock (sync)
            {
                StringBuilder reply = new StringBuilder();
                foreach (char c in text)
                {
                    if (c != '\n')
                    {
                        partialLine.Append(c);
                        continue;
                    }
                    string line = partialLine.ToString().TrimEnd('\r');
                    partialLine.Length = 0;
                    if (line.Length > 0)
                        reply.Append(Execute(line));
                }
                return reply.ToString();
            }
        }

        private string Execute(string line)
        {
            int eq = line.IndexOf('=');
            string command = eq < 0 ? line : line.Substring(0, eq);
            string argument = eq < 0 ? null : line.Substring(eq + 1);

            switch (command)
            {
                case "IDENT":
                    if (argument != null) return Line("!03");
                    string ident = Environment.GetEnvironmentVariable("ESA615_SIM_IDENT");
                    return Line(string.IsNullOrEmpty(ident) ? "ESA615" : ident);
                case "SN":
                    return Line(argument != null ? "!03" : SerialNumber);
                case "REMOTE":
                    // ESA615_SIM_BUSY=N: the instrument is busy ("!00") for the next N REMOTEs.
                    int busy;
                    if (int.TryParse(Environment.GetEnvironmentVariable("ESA615_SIM_BUSY"), out busy) && busy > 0)
                    {
                        Environment.SetEnvironmentVariable("ESA615_SIM_BUSY", (busy - 1).ToString());
                        return Line("!00");
                    }
                    remote = true;
                    return Line("*");
                case "LOCAL":
                    CloseFile();
                    remote = false;
                    return Line("*");
                case "ANSURON":
                case "ANSUROFF":
                    return Line("*");
                case "CLOSEFILE":
                    CloseFile();
                    return Line("*");
                case "GETDIR":
                case "DELFILE":
                case "OPENFILE":
                case "GETFILE":
                case "SENDFILE":
                    if (!remote) return Line("!02");
                    try
                    {
                        return FileCommand(command, argument);
                    }
                    catch (IOException) { return Line("!80"); }
                    catch (UnauthorizedAccessException) { return Line("!85"); }
                default:
                    return Line("!01");
            }
        }

        private string FileCommand(string command, string argument)
        {
            switch (command)
            {
                case "GETDIR":
                {
                    List<string> names = new List<string>();
                    foreach (string path in Directory.GetFiles(folder))
                        names.Add(Path.GetFileName(path));
                    names.Sort(StringComparer.Ordinal);
                    StringBuilder listing = new StringBuilder();
                    foreach (string name in names)
                        listing.Append(Line(name));
                    return listing.Append(Line("*")).ToString();
                }
                case "DELFILE":
                {
                    string path = FindFile(argument);
                    if (path == null) return Line("!81");
                    if (openPath != null && string.Equals(openPath, path, StringComparison.Ordinal))
                        CloseFile();
                    File.Delete(path);
                    return Line("*");
                }
                case "OPENFILE":
                {
                    int comma = argument == null ? -1 : argument.LastIndexOf(',');
                    if (comma < 0) return Line("!03");
                    string name = argument.Substring(0, comma);
                    string mode = argument.Substring(comma + 1);
                    if (!IsPlainName(name) || (mode != "R" && mode != "W")) return Line("!03");
                    CloseFile();
                    string path = FindFile(name);
                    if (mode == "R")
                    {
                        if (path == null) return Line("!03");
                    }
                    else
                    {
                        if (path == null) path = Path.Combine(folder, name);
                        File.WriteAllText(path, string.Empty, Latin1);
                    }
                    openPath = path;
                    openMode = mode[0];
                    return Line("*");
                }
                case "GETFILE":
                {
                    if (argument != null || openPath == null || openMode != 'R') return Line("!03");
                    if (contentSent) return Line("*");
                    contentSent = true;
                    string content = File.ReadAllText(openPath, Latin1).Replace("\r\n", "\n");
                    return content + Line("*");
                }
                default: // SENDFILE=hh,data
                {
                    if (openPath == null || openMode != 'W' || argument == null) return Line("!03");
                    int comma = argument.IndexOf(',');
                    int length;
                    if (comma < 1 || !int.TryParse(argument.Substring(0, comma),
                            System.Globalization.NumberStyles.AllowHexSpecifier, null, out length))
                        return Line("!03");
                    string data = argument.Substring(comma + 1);
                    if (data.Length > length) data = data.Substring(0, length);
                    lineOpen = length == 0x64;
                    File.AppendAllText(openPath, lineOpen ? data : data + "\n", Latin1);
                    return Line("*");
                }
            }
        }

        // Closes the open file; a line left unfinished by a 100-character chunk is ended first.
        private void CloseFile()
        {
            if (openPath != null && openMode == 'W' && lineOpen && File.Exists(openPath))
                File.AppendAllText(openPath, "\n", Latin1);
            openPath = null;
            openMode = '\0';
            contentSent = false;
            lineOpen = false;
        }

        // The full path of the file whose name matches (ignoring case), or null.
        private string FindFile(string name)
        {
            if (!IsPlainName(name)) return null;
            foreach (string path in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileName(path), name, StringComparison.OrdinalIgnoreCase))
                    return path;
            }
            return null;
        }

        private static bool IsPlainName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Trim().Length > 0 && name != "." && name != ".."
                && name.IndexOfAny(new[] { '/', '\\', '\0' }) < 0;
        }

        private static string Line(string text)
        {
            return text + "\r\n";
        }
    }
}
