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
            s.ReadTimeout = 5000;                  // a missing line fails the test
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

namespace ReplyCall.Tests
{
    /// <summary>
    /// The program folder as the code under test sees it, with the Setting.ini the tests start from
    /// (window mode, small tier: ResizeFrm reads these once per process).
    /// </summary>
    static class TestEnv
    {
        public const string BaseIni =
            "[EtcInfo]\nOperationMode=1\nResolution=3\nSendMsgDisp=0\nLocalRemote=1\n" +
            "[CommInfo]\nComPort=\n[RemoteInfo]\nServerPort=50001\n";

        public static string Folder
        {
            get { return REPLYCOMMON.Util.getExecuteDirectoryPath().Replace('\\', '/'); }
        }

        static TestEnv()
        {
            System.Text.Encoding.RegisterProvider(new EucJpEncodingProvider());   // as Program.Main does
            System.IO.Directory.CreateDirectory(Folder);
            WriteIni(BaseIni);
            System.IO.File.Delete(Folder + "/DispMessage.csv");
        }

        public static void Init() { }

        public static void WriteIni(string text)
        {
            System.IO.File.WriteAllText(Folder + "/Setting.ini", text);
        }

        /// <summary>Builds the program as Program.Main does, up to its main form.</summary>
        public static FRMMain StartProgram()
        {
            Program.commCmn = new CommunicationCommon();
            Program.apiSerial = Program.commCmn.apiSerial;
            Program.serverComApi = Program.commCmn.serverComApi;
            Program.andonServerComApi = Program.commCmn.andonServerComApi;
            return new FRMMain();
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(o);
        }
    }
}

namespace ReplyCall.Tests
{
    /// <summary>
    /// Answers every ReplyMessageBox dialog that opens while an action runs (OK, or Cancel when
    /// told) and records its message, so no test waits for a person.
    /// </summary>
    class DialogAnswerer : System.IDisposable
    {
        public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
        public bool Cancel;
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public DialogAnswerer()
        {
            timer.Tick += (s, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                {
                    var box = f as FRMMessageBox;
                    if (box != null && box.Visible)
                    {
                        Messages.Add(box.Message);
                        ((System.Windows.Forms.Button)box.Controls.Find(Cancel ? "btnCancel" : "btnOK", false)[0]).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    static class Ui
    {
        /// <summary>Runs the UI message loop until the condition holds or the time runs out.</summary>
        public static bool Pump(System.Func<bool> cond, int ms = 5000)
        {
            var until = System.DateTime.Now.AddMilliseconds(ms);
            while (!cond() && System.DateTime.Now < until)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return cond();
        }
    }
}
