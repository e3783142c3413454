/*
 * Byte codes for a framed protocol over the wireless or Bluetooth link. Each frame type, port
 * number and end-of-frame marker is a single ASCII character. Replies carry a one-byte status from
 * 0x61 to 0x6B, each paired with a text constant named after its hex value. A scan reply reports
 * the ports found as a bit mask.
 */
using System;

namespace AnsurESA615Mini
{
    static class WiFiBTCommands
    {
        /// <summary>
        /// Port numbers are the ASCII digits '0' to '5', so their byte values are 0x30 to 0x35, not
        /// 0 to 5.
        /// </summary>
        public const byte PORT_SCAN_CMD = (byte)'0';

        public const byte PORT_RS232 = (byte)'1';

        public const byte PORT_USB_1 = (byte)'2';

        public const byte PORT_USB_2 = (byte)'3';

        public const byte PORT_USB_3 = (byte)'4';

        public const byte PORT_USB_4 = (byte)'5';

        public const byte FRAME_SCAN = (byte)'S';

        public const byte FRAME_COMMAND = (byte)'C';

        public const byte FRAME_WAIT = (byte)'W';

        public const byte FRAME_FLUSH = (byte)'F';

        /// <summary>
        /// '{' (0x7B) ends frames sent and '}' (0x7D) ends frames received.
        /// </summary>
        public const byte FRAME_EOF_TX = (byte)'{';

        public const byte FRAME_EOF_RX = (byte)'}';

        /// <summary>
        /// The status bytes are ASCII 'a' through 'k', 0x61 to 0x6B. The ERROR_0x strings pair with
        /// them by name only, so turning a byte into its text needs an explicit mapping.
        /// </summary>
        public const byte ERROR_COMM_SUCCESS = (byte)0x61;

        public const byte ERROR_INVALID_FRAME_TYPE = (byte)0x62;

        public const byte ERROR_INVALID_FTI_INDEX = (byte)0x63;

        public const byte ERROR_INVALID_PORT_NUMBER = (byte)0x64;

        public const byte ERROR_INCORRECT_PAYLOAD_LEN = (byte)0x65;

        public const byte ERROR_INCORRECT_EOF = (byte)0x66;

        public const byte ERROR_PROTOCOL_FORMAT_ERR = (byte)0x67;

        public const byte ERROR_FTI_NOT_FOUND = (byte)0x68;

        public const byte ERROR_FTI_NOT_RESPONDING = (byte)0x69;

        public const byte ERROR_UNKNOWN_ERROR = (byte)0x6A;

        public const byte ERROR_COMM_PORT_NOT_SCANNED_DISCONNECTED = (byte)0x6B;

        public const string ERROR_0x61 = "Successful communication";

        public const string ERROR_0x62 = "Invalid Frame Sent";

        public const string ERROR_0x63 = "Invalid FTI Index";

        public const string ERROR_0x64 = "Invalid Port Number";

        public const string ERROR_0x65 = "Incorrect payload length";

        public const string ERROR_0x66 = "Incorrect EOF";

        public const string ERROR_0x67 = "Protocol Format Error";

        public const string ERROR_0x68 = "FTI Not found";

        public const string ERROR_0x69 = "FTI not responding";

        public const string ERROR_0x6A = "Unknown Error";

        public const string ERROR_0x6B = "COM Port not scanned DISCONNECTED";

        /// <summary>
        /// Scan port n takes bit 1 &lt;&lt; (n − 1), from 0x1 to 0x10, so bits can be combined: 0x5
        /// = 0x1 | 0x4 means port 1 and port 3.
        /// </summary>
        public const byte SCAN_TX_RS232_PORT_1 = 0x1;

        public const byte SCAN_TX_USB_PORT_2 = 0x2;

        public const byte SCAN_TX_USB_PORT_3 = 0x4;

        public const byte SCAN_TX_USB_PORT_4 = 0x8;

        public const byte SCAN_TX_USB_PORT_5 = 0x10;

        /// <summary>
        /// A zero mask, with no bit set, stands for no port found.
        /// </summary>
        public const byte SCAN_TX_FTI_NOT_FOUND = 0x0;
    }
}
