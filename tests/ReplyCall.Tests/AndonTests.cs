/*
 * Checks the andon board link. The first test plays the board on a loopback listener and checks
 * the telegrams CommunicationCommon.SendAndonDisplayData sends and what it returns for the board's
 * ACK or NAK. The second test drives AsyncClient on its own: a character split across receives, a
 * failed restart and release of a socket the board has cut. The third breaks one andon setting at
 * a time and expects fAndon off. Build writes a test ini only for the construction of
 * CommunicationCommon and always puts the base ini back, so other tests read their usual settings.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    public class AndonTests
    {
        /// <summary>
        /// Only the port is filled in through {0}; the ChkAndonIni test breaks the other values
        /// with Replace, each of whose search strings occurs once in this text.
        /// </summary>
        const string AndonIni = "[EtcInfo]\nLocalRemote=0\n[AndonControlitem]\nAndonRegisterCode=1A\n" +
            "AndonServerIPAddress=127.0.0.1\nAndonServerPort={0}\nAndonDiviceNo=01\nAndonCharAttribute=1\nAndonDisplayTime=0\n";

        /// <summary>
        /// The ini is written before the constructor runs, since fAndon is expected to follow it;
        /// the finally restores the base ini even when construction throws.
        /// </summary>
        static CommunicationCommon Build(string ini)
        {
            TestEnv.Init();
            TestEnv.WriteIni(ini);
            try
            {
                return new CommunicationCommon();
            }
            finally
            {
                TestEnv.WriteIni(TestEnv.BaseIni);
            }
        }

        // Reads one STX..ETX telegram and answers it as the board does (ACK at index 3).
        static string Answer(NetworkStream s, byte code)
        {
            // Collects bytes up to ETX and drops STX, so the result is the body between them; end
            // of stream also ends the loop. A read timeout throws inside the task and fails the
            // caller's Wait.
            var t = new System.Collections.Generic.List<byte>();
            int b;
            while ((b = s.ReadByte()) != 0x03 && b >= 0)
            {
                if (b != 0x02) t.Add((byte)b);
            }
            // The reply always names device 01, whatever device the telegram carried.
            s.Write(new byte[] { 0x02, (byte)'0', (byte)'1', code, 0x03 }, 0, 5);
            return Encoding.GetEncoding("euc-jp").GetString(t.ToArray());
        }

        [Fact]
        public void J9_DisplayTelegramsReachTheBoardAndItsReplyIsTheResult()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var board = new TcpListener(IPAddress.Loopback, 0);
            board.Start();
            int port = ((IPEndPoint)board.LocalEndpoint).Port;
            var cc = Build(string.Format(AndonIni, port));
            Assert.True(cc.fAndon);
            try
            {
                // as FRMMain.procAndonInit starts the link
                Assert.True(cc.andonServerComApi.StartClientComm("01", "127.0.0.1", port));
                // Accepting only after StartClientComm works because the listener queues the
                // pending connection.
                var accept = board.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000));
                var s = accept.Result.GetStream();
                s.ReadTimeout = 5000;                        // a missing telegram fails the test
                // The send is made only once the client itself reports the link up.
                Assert.True(TestSupport.WaitFor(() => cc.andonServerComApi.ClientConnectCheck()));

                // The board's answer runs on its own task before the send, because the send's
                // result is only known from the reply.
                var t = Task.Run(() => Answer(s, 0x06));
                Assert.Equal(0u, cc.SendAndonDisplayData(7, 0x1A, "01", "1"));
                Assert.True(t.Wait(5000));
                // Body is device 01, "A 0", then one field per digit of attribute "1" plus four
                // characters; as the AndonBoard program reads them, "0020" is a blank and "0037"
                // shows 7, so a one-digit number gets a blank field in front.
                Assert.Equal("01A 01002010037", t.Result);   // one digit: blank field, then 7

                t = Task.Run(() => Answer(s, 0x06));
                Assert.Equal(0u, cc.SendAndonDisplayData(12, 0x1A, "1", "1"));
                Assert.True(t.Wait(5000));
                // For 12 the two fields end in "0031" and "0032"; device "1" goes out as "01".
                Assert.Equal("01A 01003110032", t.Result);   // two digits; device padded to 2

                // another message code leaves the board dark
                Assert.Equal(0u, cc.SendAndonDisplayData(7, 0x01, "01", "1"));
                // With nothing answering, no byte within 300 ms shows that message code 0x01 sent
                // nothing even though the call returned 0.
                s.ReadTimeout = 300;
                Assert.Throws<System.IO.IOException>(() => s.ReadByte());
                // The longer timeout comes back for the next telegram.
                s.ReadTimeout = 5000;

                // a NAK is an NG result, and the link is dropped to be reconnected
                t = Task.Run(() => Answer(s, 0x15));
                // NAK gives 1, against 0 for ACK.
                Assert.Equal(1u, cc.SendAndonDisplayData(7, 0x1A, "01", "1"));
                Assert.True(t.Wait(5000));
                Assert.True(TestSupport.WaitFor(() => !cc.andonServerComApi.ClientConnectCheck()));
                // The log is ANDON_COMM plus today's yyyyMMdd under the test folder's log
                // directory, with control bytes written as bracketed hex.
                Assert.Contains("RECV [02]01[15][03]", System.IO.File.ReadAllText(TestEnv.Folder + "/log/ANDON_COMM" + System.DateTime.Now.ToString("yyyyMMdd") + ".log"));
            }
            finally
            {
                // Closing the link in finally keeps a failed assertion from leaving the client
                // connected.
                cc.andonServerComApi.ClosingClientComm();
                board.Stop();
            }
        }

        [Fact]
        public void J9_AsyncClientStartsAgainDecodesSplitCharactersAndReleasesItsSocket()
        {
            TestEnv.Init();                                   // code page 20932, as Program.Main
            var board = new TcpListener(IPAddress.Loopback, 0);
            board.Start();
            int port = ((IPEndPoint)board.LocalEndpoint).Port;
            // The handler runs on the client's receiving thread; the collection lets the test wait
            // for its text with a timeout.
            var texts = new System.Collections.Concurrent.BlockingCollection<string>();
            var client = new AsyncClientClassLibrary.AsyncClient();
            client.MessageReceived += (a, m) => texts.Add(m);
            var other = new AsyncClientClassLibrary.AsyncClient();
            try
            {
                Assert.True(client.StartClient("127.0.0.1", port));
                var accept = board.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000));
                Assert.True(client.Receive());
                // The kanji is two bytes in EUC-JP, written one at a time with a pause between, so
                // the client has to carry the first byte over to the next receive to give back one
                // whole character.
                byte[] kanji = Encoding.GetEncoding("euc-jp").GetBytes("行");
                var s = accept.Result.GetStream();
                s.Write(kanji, 0, 1);
                System.Threading.Thread.Sleep(300);           // the second byte in another receive
                s.Write(kanji, 1, 1);
                string text;
                Assert.True(texts.TryTake(out text, 5000));
                Assert.Equal("行", text);

                // a later start to a port where nothing listens fails
                Assert.False(client.StartClient("127.0.0.1", TestSupport.FreePort()));

                // a link the board has cut is still released
                Assert.True(other.StartClient("127.0.0.1", port));
                // The second client's connection is accepted and at once closed from the board
                // side.
                accept = board.AcceptTcpClientAsync();
                Assert.True(accept.Wait(5000));
                accept.Result.Close();
                Assert.True(TestSupport.WaitFor(() => !other.IsConnected()));
                other.Dispose();
                // The private socket is read by reflection; Available throwing
                // ObjectDisposedException shows Dispose closed it after the peer had gone.
                var socket = TestEnv.Field<Socket>(other, "listener");
                Assert.Throws<System.ObjectDisposedException>(() => socket.Available);
            }
            finally
            {
                client.Dispose();
                board.Stop();
            }
        }

        [Fact]
        public void ChkAndonIni_RefusesBadSettings()
        {
            // The untouched settings turn the link on; each following line breaks one value:
            // register code 0, a non-hex code, a three-part address, a non-numeric port, a letter
            // device number, a letter attribute and a two-character attribute.
            Assert.True(Build(string.Format(AndonIni, 4001)).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("=1A", "=0")).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("=1A", "=1G")).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("127.0.0.1", "127.0.0")).fAndon);
            Assert.False(Build(string.Format(AndonIni, "40x1")).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("DiviceNo=01", "DiviceNo=A")).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("Attribute=1", "Attribute=M")).fAndon);
            Assert.False(Build(string.Format(AndonIni, 4001).Replace("Attribute=1", "Attribute=12")).fAndon);
        }
    }
}
