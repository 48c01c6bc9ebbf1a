// Stand-in for the andon (lamp) board (not part of the product): a TCP server on 127.0.0.1 that
// reads STX..ETX telegrams in EUC-JP, prints what the board would show or that it erased, and
// answers each with a 5-byte reply: STX, device number (2), ACK (or NAK with --refuse), ETX.
// usage: mono AndonBoard.exe PORT [--refuse]
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AndonBoard
{
    static class Program
    {
        const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AndonBoard.exe PORT [--refuse]");
                return 2;
            }
            bool refuse = Array.IndexOf(args, "--refuse") >= 0;
            Encoding euc = Encoding.GetEncoding("euc-jp");
            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("andon board listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("connected");
                    NetworkStream s = client.GetStream();
                    var telegram = new System.Collections.Generic.List<byte>();
                    int b;
                    while ((b = s.ReadByte()) >= 0)
                    {
                        if (b == STX)
                        {
                            telegram.Clear();
                        }
                        else if (b == ETX)
                        {
                            string text = euc.GetString(telegram.ToArray());
                            Console.WriteLine(Describe(text));
                            string dev = text.Length >= 2 ? text.Substring(0, 2) : "00";
                            byte[] reply = { STX, (byte)dev[0], (byte)dev[1], refuse ? NAK : ACK, ETX };
                            s.Write(reply, 0, reply.Length);
                        }
                        else
                        {
                            telegram.Add((byte)b);
                        }
                    }
                    Console.WriteLine("disconnected");
                }
            }
        }

        // Display: device(2) "A 0" attribute, then fields of attribute + 4 characters.
        // Erase: device(2) "cA".
        static string Describe(string text)
        {
            if (text.EndsWith("cA"))
            {
                return "device " + text.Substring(0, text.Length - 2) + ": erased";
            }
            if (text.Length < 6 || text.Substring(2, 3) != "A 0")
            {
                return "unknown telegram: " + text;
            }
            var shown = new StringBuilder();
            string attribute = text.Substring(5, 1);
            for (int i = 5; i + 5 <= text.Length; i += 5)
            {
                string field = text.Substring(i + 1, 4);
                // a field "003n" shows the digit n, "0020" a blank
                shown.Append(field == "0020" ? " " : field.Substring(3));
            }
            return "device " + text.Substring(0, 2) + " attribute " + attribute + ": shows [" + shown + "]";
        }
    }
}
