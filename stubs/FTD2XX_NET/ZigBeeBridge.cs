// Stand-in for a ZigBee bridge (a device that can't be had here): an XBee 802.15.4 radio on an
// FTDI USB serial adapter, which reaches ESA615s that carry a radio of their own. The FTDI
// stand-in lists it after the USB instruments when ESA615_SIM_ZIGBEE names the instruments in
// its reach (their folders, separated by ';'); an instrument also attached over USB is the same
// Esa615Instrument. All radios here have the address high part 13A200; an instrument's low part
// is made from its serial number, and the instruments are on PAN ID FBC.
//
// Transparent mode (the power-on state): "+++" written on its own (as the guard times around it
// make it) gets "OK\r" and command mode. Any other data goes over the air, line by line, to the
// instrument whose address DH/DL name, and that instrument answers only while it is paired with
// this bridge: "PAIR = h,l" with the bridge's own address pairs it and gets "*", "UNPAIR" gets
// "*" and unpairs it, every other line is passed to it and its reply comes back.
// Command mode: AT commands ended by '\r' (a '\n' after it is ignored), each answered at once:
// ATSH, ATSL its own address; ATDH, ATDL, ATID, ATMY, ATBD set a register ("OK") or, with no
// value, give it; ATND one record per instrument in reach when on the instruments' PAN ID,
// "MY\rSH\rSL\rDB\rNI\r\r" with NI the instrument's serial number, then "\r"; ATAC, ATWR "OK";
// ATCN "OK" and back to transparent mode; anything else "ERROR". Text is Latin-1.

using System.Collections.Generic;
using System.Globalization;
using System.Text;
using FTD2XX_NET;

namespace Esa615Stub
{
    public class ZigBeeBridge : ISerialDevice
    {
        private const uint AddressHigh = 0x13A200;
        private const uint OwnAddressLow = 0x40A1B2C3;
        private const string InstrumentsPanId = "FBC";

        private readonly object sync = new object();
        private readonly List<Esa615Instrument> inReach;
        private readonly StringBuilder partialLine = new StringBuilder();
        private readonly Dictionary<string, string> registers = new Dictionary<string, string>
        {
            { "DH", "0" }, { "DL", "0" }, { "ID", "3332" }, { "MY", "0" }, { "BD", "3" }
        };
        private bool commandMode;
        private Esa615Instrument paired;

        public ZigBeeBridge(List<Esa615Instrument> instruments)
        {
            inReach = instruments;
        }

        /// <summary>The serial number of the bridge's FTDI chip.</summary>
        public string SerialNumber { get { return "ZB" + OwnAddressLow.ToString("X8"); } }

        public void ResetInput()
        {
            lock (sync) { partialLine.Length = 0; }
        }

        /// <summary>
        /// Takes text as received on the serial line and returns the bridge's reply ("" when
        /// there is none). An unfinished line is kept for the next call.
        /// </summary>
        public string Feed(string text)
        {
            lock (sync)
            {
                if (text == "+++")
                {
                    partialLine.Length = 0;
                    commandMode = true;
                    return "OK\r";
                }
                StringBuilder reply = new StringBuilder();
                foreach (char c in text)
                {
                    if (c != '\r' && c != '\n')
                    {
                        partialLine.Append(c);
                        continue;
                    }
                    string line = partialLine.ToString();
                    partialLine.Length = 0;
                    if (line.Length > 0)
                        reply.Append(commandMode ? Command(line) : OverTheAir(line));
                }
                return reply.ToString();
            }
        }

        private string Command(string line)
        {
            if (!line.StartsWith("AT"))
                return "ERROR\r";
            string name = line.Substring(2, System.Math.Min(2, line.Length - 2));
            string value = line.Length > 4 ? line.Substring(4).Trim() : string.Empty;
            switch (name)
            {
                case "":
                case "AC":
                case "WR":
                    return "OK\r";
                case "CN":
                    commandMode = false;
                    return "OK\r";
                case "SH":
                    return AddressHigh.ToString("X") + "\r";
                case "SL":
                    return OwnAddressLow.ToString("X") + "\r";
                case "ND":
                    return Discover();
            }
            uint number = 0;
            if (!registers.ContainsKey(name) || (value.Length > 0 && !uint.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number)))
                return "ERROR\r";
            if (value.Length == 0)
                return registers[name] + "\r";
            registers[name] = number.ToString("X");
            return "OK\r";
        }

        private string Discover()
        {
            StringBuilder records = new StringBuilder();
            for (int i = 0; registers["ID"] == InstrumentsPanId && i < inReach.Count; i++)
            {
                // The signal gets weaker (DB, in -dBm) the farther down the list.
                records.Append("FFFE\r").Append(AddressHigh.ToString("X")).Append('\r')
                    .Append(AddressLow(inReach[i]).ToString("X")).Append('\r')
                    .Append((0x28 + 6 * i).ToString("X")).Append('\r')
                    .Append(inReach[i].SerialNumber).Append("\r\r");
            }
            return records.Append('\r').ToString();
        }

        private string OverTheAir(string line)
        {
            Esa615Instrument target = inReach.Find(instrument =>
                registers["DH"] == AddressHigh.ToString("X") && registers["DL"] == AddressLow(instrument).ToString("X"));
            if (target == null)
                return string.Empty;
            if (line.StartsWith("PAIR"))
            {
                // The instrument sends from now on to the address given; only this bridge's own
                // address brings its answer back here.
                string[] address = line.Substring(4).Trim().TrimStart('=').Split(',');
                uint high, low;
                bool toThisBridge = address.Length == 2
                    && uint.TryParse(address[0].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out high) && high == AddressHigh
                    && uint.TryParse(address[1].Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out low) && low == OwnAddressLow;
                if (toThisBridge)
                    paired = target;
                else if (paired == target)
                    paired = null;
                return toThisBridge ? "*\r\n" : string.Empty;
            }
            if (target != paired)
                return string.Empty;
            if (line == "UNPAIR")
            {
                paired = null;
                return "*\r\n";
            }
            return target.Feed(line + "\r\n");
        }

        // The low part of an instrument's radio address, made from its serial number (FNV-1a).
        private static uint AddressLow(Esa615Instrument instrument)
        {
            uint hash = 2166136261;
            foreach (char c in instrument.SerialNumber)
            {
                hash ^= c;
                hash *= 16777619;
            }
            return 0x40000000 | (hash & 0x00FFFFFF);
        }
    }
}
