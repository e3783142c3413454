// Stand-in for the wireless "FTI" adapter (a device that can't be had here): a TCP server on
// 127.0.0.1 with up to five instrument ports ('1'..'5'), each a simulated ESA615
// (Esa615Stub.Esa615Instrument) over one folder. It serves one client at a time.
//
// Frames received (as the wireless library builds them):
//   command  [port][0x43 'C' or 0x41 'A'][len hi][len lo][command bytes][0x7B]
//   flush    [port][0x46 'F'][0x7B]
//   scan     [0x30][0x53][len hi][len lo][cmd][len hi][len lo][expected reply][5 bytes][0x7B]
// Frames sent, each in one write: [port][type][len hi][len lo][0x61][payload][0x7D] with
// len = payload + 1 (an empty frame is 6 bytes). A command gets the instrument's whole reply in
// one frame (up to 65534 bytes; anything longer waits for flush frames). A flush gets what is
// still pending, or an empty frame. A scan gets 30 53 00 02 61 <bitmask> 7D, bit i set when
// port i+1 has a folder. ESC (a command of the single byte 0x1B) clears the port's input line
// and gets an empty frame. Text is Latin-1, one char per byte.

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Esa615Stub;

namespace FtiAdapter
{
    public class FtiAdapterServer
    {
        private const int MaxPayload = 65534;
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        private readonly Esa615Instrument[] instruments = new Esa615Instrument[5];
        private readonly Queue<byte>[] pending = new Queue<byte>[5];
        private readonly TcpListener listener;
        private Thread thread;
        private TcpClient current;
        private volatile bool stopping;

        /// <summary>port 0 picks a free port (see Port after Start). Empty folder entries leave a port unused.</summary>
        public FtiAdapterServer(int port, string[] folders)
        {
            for (int i = 0; i < 5; i++)
            {
                pending[i] = new Queue<byte>();
                if (folders != null && i < folders.Length && !string.IsNullOrWhiteSpace(folders[i]))
                    instruments[i] = new Esa615Instrument(folders[i].Trim());
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>The port listened on (known once Start has run).</summary>
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "FtiAdapterServer" };
            thread.Start();
        }

        public void Stop()
        {
            stopping = true;
            listener.Stop();
            TcpClient client = current;
            if (client != null) client.Close();
            if (thread != null) thread.Join(2000);
        }

        private void Serve()
        {
            while (!stopping)
            {
                try
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        current = client;
                        foreach (Queue<byte> queue in pending) queue.Clear();
                        foreach (Esa615Instrument instrument in instruments)
                            if (instrument != null) instrument.ResetInput();
                        Talk(client.GetStream());
                    }
                }
                catch (SocketException) { }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
                catch (InvalidOperationException) { }
                current = null;
            }
        }

        // Reads frames until the client goes away and answers each one.
        private void Talk(NetworkStream stream)
        {
            List<byte> buffer = new List<byte>();
            byte[] chunk = new byte[4096];
            while (true)
            {
                int n = stream.Read(chunk, 0, chunk.Length);
                if (n <= 0) return;
                for (int i = 0; i < n; i++) buffer.Add(chunk[i]);
                int used;
                while ((used = FrameLength(buffer)) > 0)
                {
                    byte[] frame = buffer.GetRange(0, used).ToArray();
                    buffer.RemoveRange(0, used);
                    byte[] reply = Answer(frame);
                    if (reply != null) stream.Write(reply, 0, reply.Length);
                }
                if (used < 0) // not a frame: drop up to and including the next 0x7B
                {
                    int end = buffer.IndexOf(0x7B);
                    buffer.RemoveRange(0, end < 0 ? buffer.Count : end + 1);
                }
            }
        }

        // Length of the complete frame at the start of the buffer, 0 when more bytes are needed,
        // -1 when the bytes are not a frame.
        private static int FrameLength(List<byte> b)
        {
            if (b.Count < 2) return 0;
            int length;
            if (b[0] == 0x30 && b[1] == 0x53)
            {
                if (b.Count < 4) return 0;
                int at = 4 + (b[2] << 8 | b[3]);
                if (b.Count < at + 2) return 0;
                length = at + 2 + (b[at] << 8 | b[at + 1]) + 6;
            }
            else if (b[0] >= 0x31 && b[0] <= 0x35 && b[1] == 0x46)
                length = 3;
            else if (b[0] >= 0x31 && b[0] <= 0x35 && (b[1] == 0x43 || b[1] == 0x41))
            {
                if (b.Count < 4) return 0;
                length = 4 + (b[2] << 8 | b[3]) + 1;
            }
            else
                return -1;
            if (b.Count < length) return 0;
            return b[length - 1] == 0x7B ? length : -1;
        }

        private byte[] Answer(byte[] frame)
        {
            if (frame[0] == 0x30)
            {
                byte mask = 0;
                for (int i = 0; i < 5; i++)
                    if (instruments[i] != null) mask |= (byte)(1 << i);
                return new byte[] { 0x30, 0x53, 0x00, 0x02, 0x61, mask, 0x7D };
            }

            int index = frame[0] - 0x31;
            Esa615Instrument instrument = instruments[index];
            Queue<byte> queue = pending[index];
            if (frame[1] == 0x46)
                return Reply(frame[0], 0x46, queue);

            queue.Clear();
            if (instrument == null)
                return Reply(frame[0], frame[1], queue);
            if (frame.Length == 6 && frame[4] == 0x1B) // ESC
            {
                instrument.ResetInput();
                return Reply(frame[0], frame[1], queue);
            }
            string reply = instrument.Feed(Latin1.GetString(frame, 4, frame.Length - 5));
            foreach (byte b in Latin1.GetBytes(reply)) queue.Enqueue(b);
            return Reply(frame[0], frame[1], queue);
        }

        // One frame carrying up to MaxPayload bytes taken from the queue.
        private static byte[] Reply(byte port, byte type, Queue<byte> queue)
        {
            int count = Math.Min(queue.Count, MaxPayload);
            byte[] frame = new byte[count + 6];
            frame[0] = port;
            frame[1] = type;
            frame[2] = (byte)((count + 1) >> 8);
            frame[3] = (byte)(count + 1);
            frame[4] = 0x61;
            for (int i = 0; i < count; i++) frame[5 + i] = queue.Dequeue();
            frame[count + 5] = 0x7D;
            return frame;
        }
    }
}
