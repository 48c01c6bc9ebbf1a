// Stand-in for a remote PC (not part of the product): connects to ReplyCall's server, sends the
// connection check with its PC name, prints each call request and answers it with the call
// response and then the acknowledgement.
// usage: mono RemotePc.exe HOST PORT PCNAME [DELAY_MS] [--no-answer]
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RemotePc
{
    static class Program
    {
        static readonly Encoding Sjis = Encoding.GetEncoding(932);

        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: RemotePc.exe HOST PORT PCNAME [DELAY_MS] [--no-answer]");
                return 2;
            }
            int delay = args.Length > 3 && args[3] != "--no-answer" ? int.Parse(args[3]) : 1000;
            bool answer = Array.IndexOf(args, "--no-answer") < 0;
            string name = args[2].Length > 20 ? args[2].Substring(0, 20) : args[2].PadRight(20);

            using (var client = new TcpClient(args[0], int.Parse(args[1])))
            {
                NetworkStream s = client.GetStream();
                Send(s, "@028C1" + name + "\r\n");
                string line;
                while ((line = ReadLine(s)) != null)
                {
                    if (line.StartsWith("@008S1"))
                    {
                        Console.WriteLine("connected as " + name.Trim());
                    }
                    else if (line.StartsWith("@013S2") && line.Length >= 11)
                    {
                        string no = line.Substring(6, 3);
                        Console.WriteLine("call " + no + " message " + line.Substring(9, 2));
                        if (answer)
                        {
                            Thread.Sleep(delay);
                            Send(s, "@011C2" + no + "\r\n");
                            Console.WriteLine("call response " + no);
                            // one telegram per read on the server side
                            Thread.Sleep(delay);
                            Send(s, "@011C3" + no + "\r\n");
                            Console.WriteLine("acknowledgement " + no);
                        }
                    }
                }
                Console.WriteLine("connection closed");
            }
            return 0;
        }

        static void Send(NetworkStream s, string telegram)
        {
            byte[] b = Sjis.GetBytes(telegram);
            s.Write(b, 0, b.Length);
        }

        static string ReadLine(NetworkStream s)
        {
            var buf = new System.Collections.Generic.List<byte>();
            int b;
            while ((b = s.ReadByte()) >= 0)
            {
                buf.Add((byte)b);
                if (b == '\n')
                {
                    return Sjis.GetString(buf.ToArray());
                }
            }
            return null;
        }
    }
}
