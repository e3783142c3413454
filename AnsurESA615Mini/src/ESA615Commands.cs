/*
 * Text commands and reply markers for a line-based instrument link: TX_ strings are sent, RX_
 * strings are matched against replies, and LOG_ prefixes label log entries for serial and wireless
 * traffic.
 */
using System;

namespace AnsurESA615Mini
{
    static class ESA615Commands
    {
        #region SupportedCOmmands
        public const string TX_IDENT = "IDENT";

        public const string TX_ANSURON = "ANSURON";

        public const string TX_ANSUROFF = "ANSUROFF";

        /// <summary>
        /// Commands ending in '=' take their argument written straight after the equals sign, such
        /// as a file name, with no space between.
        /// </summary>
        public const string TX_OPENFILE = "OPENFILE=";

        public const string TX_CLOSEFILE = "CLOSEFILE";

        public const string TX_SENDFILE = "SENDFILE=";

        public const string TX_GETDIR = "GETDIR";

        public const string TX_GETFILE = "GETFILE";

        public const string TX_REMOTE = "REMOTE";

        public const string TX_LOCAL = "LOCAL";

        public const string TX_DELFILE = "DELFILE=";

        public const string TX_SN = "SN";
        #endregion

        public const string TX_FILE_READ = "R";

        public const string TX_FILE_WRITE = "W";

        public const string STRING_COMMA = ",";

        public const string RX_STRING_ASTRIK = "*";

        public const string RX_STRING_EXCLAMATION = "!";

        public const string RX_MODEL = "ESA615";

        /// <summary>
        /// Replies starting with '!' carry a two-digit code: !80 and !81 answer whether a file
        /// exists, and !03 marks a GETFILE error.
        /// </summary>
        public const string RX_FILEEXIST = "!81";

        public const string RX_FILEDOESNOTEXIT = "!80";

        public const string LOG_FILE_WRITE = "  Write Serial Data :: ";

        public const string LOG_FILE_READ = "  Read Serial Data :: ";

        public const string LOG_FILE_WRITE_WIRELESS = "  Write Wireless Data :: ";

        public const string LOG_FILE_READ_WIRELESS = "  Read Wireless Data  :: ";

        public const string LOG_FILE_SCAN_RESPONSE = "  Scan Frame Error Status :: ";

        public const string LOG_TIMEOUT = "  Time Out :: ";

        public const string LOG_EXCEPTION = "  Exception :: ";

        public const string RX_GETFILE_ERROR = "!03";

        /// <summary>
        /// The close markers below hold a literal backslash, so they read &lt;\HEADER&gt; and
        /// &lt;\BODY&gt;, not forward-slash tags.
        /// </summary>
        public const string RX_HEADER = "<HEADER>";

        /// <summary>
        /// The other markers of a file's layout: the header ends, then the body opens and ends.
        /// </summary>
        public const string RX_CLOSE_HEADER = "<\\HEADER>";

        public const string RX_BODY = "<BODY>";

        public const string RX_CLOSE_BODY = "<\\BODY>";

        /// <summary>
        /// Carriage return followed by line feed, two characters in all.
        /// </summary>
        public const string EOC = "\r\n";
    }
}
