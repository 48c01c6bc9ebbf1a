using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ReplyCall.Tests
{
    /// <summary>Small helpers shared by the tests: free ports, line reads and waits.</summary>
    static class TestSupport
    {
        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public static string ReadLine(NetworkStream s, Encoding enc)
        {
            var buf = new System.Collections.Generic.List<byte>();
            while (true)
            {
                int b = s.ReadByte();
                if (b < 0) return null;
                buf.Add((byte)b);
                if (b == '\n') return enc.GetString(buf.ToArray());
            }
        }

        public static bool WaitFor(Func<bool> cond, int ms = 5000)
        {
            var until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                if (cond()) return true;
                Thread.Sleep(20);
            }
            return cond();
        }
    }
}
