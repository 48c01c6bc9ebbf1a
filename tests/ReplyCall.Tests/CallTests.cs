/*
 * Runs the reception screen UCRecept on a shown form against the remote-PC server, which listens
 * on a free port written into the base ini. A test connects its own TCP client as the remote PC
 * and trades Shift-JIS telegrams with the server. Keys reach the screen by calling its KeyDown
 * handler, the state grid is read by reflection and DialogAnswerer collects every dialog's text.
 * xUnit builds a new instance for each test, so the constructor starts server, serial port and
 * screen each time and Dispose stops the server, closes the port and restores the ini and message
 * file.
 */
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    /// <summary>
    /// The reception screen joined to CommunicationCommon as Program.Main and FRMMain join them
    /// (LocalRemote 1: the remote-PC server), with a test's own remote PC answering.
    /// </summary>
    public class CallTests : System.IDisposable
    {
        /// <summary>
        /// Telegrams on the server link are Shift-JIS (code page 932) in both directions here.
        /// </summary>
        static readonly Encoding Sjis = Encoding.GetEncoding(932);
        readonly int port;
        readonly Form form = new Form();
        readonly UCRecept uc;
        readonly DialogAnswerer answer = new DialogAnswerer();   // a dialog fails the test, never waits

        public CallTests()
        {
            TestEnv.Init();
            port = TestSupport.FreePort();
            // 50001 is the server port in the base ini; a free port keeps runs from clashing.
            TestEnv.WriteIni(TestEnv.BaseIni.Replace("50001", port.ToString()));
            // Message codes 1 and 0A in this order; the screen's Down key walks this list.
            System.IO.File.WriteAllText(TestEnv.Folder + "/DispMessage.csv", "1,おはよう\r\n0A,テスト\r\n");
            Program.refDataParam = new DtObjCommonParam();
            Util.getIniFileData(Program.refDataParam);
            Program.commCmn = new CommunicationCommon();
            // The members of CommunicationCommon go into the Program statics the screen works
            // with.
            Program.apiSerial = Program.commCmn.apiSerial;
            Program.serverComApi = Program.commCmn.serverComApi;
            Program.andonServerComApi = Program.commCmn.andonServerComApi;
            Program.apiSerial.Opening(Program.refDataParam.strComPort, 1000, 0);
            uc = new UCRecept(new FRMMain());
            form.Controls.Add(uc);
            form.Show();
        }

        public void Dispose()
        {
            answer.Dispose();
            form.Dispose();
            // Stopping the server frees the port before the next test's server starts.
            Program.serverComApi.StopServerComm();
            Program.apiSerial.Closing();
            Program.apiSerial = null;
            Program.serverComApi = null;
            TestEnv.WriteIni(TestEnv.BaseIni);
            // Deleting the file leaves the next test to write its own message list.
            System.IO.File.Delete(TestEnv.Folder + "/DispMessage.csv");
        }

        void Key(Keys key)
        {
            // Calling the handler directly needs no keyboard focus on the form.
            uc.UCRecept_KeyDown(uc, new KeyEventArgs(key));
        }

        void Type(params Keys[] keys)
        {
            foreach (var k in keys) Key(k);
        }

        stateMsgDataGridView States
        {
            // The grid is private to UCRecept, so it is fetched by reflection.
            get { return TestEnv.Field<stateMsgDataGridView>(uc, "stateMsgDataGridView"); }
        }

        NetworkStream ConnectPc(string name)
        {
            // The first three digits after @ are the telegram's length with CRLF: "@028C1", 20
            // name characters and CRLF make 28, "@008S1\r\n" makes 8.
            var s = new TcpClient("127.0.0.1", port).GetStream();
            byte[] b = Sjis.GetBytes("@028C1" + name.PadRight(20) + "\r\n");
            s.Write(b, 0, b.Length);
            Assert.Equal("@008S1\r\n", TestSupport.ReadLine(s, Sjis));
            // The call is sent only after the server lists this PC as its one connected client.
            Assert.True(TestSupport.WaitFor(() => Program.commCmn.subpcDictList.getAllList().Count == 1));
            return s;
        }

        void Reply(NetworkStream pc, string telegram)
        {
            // The caller's telegram carries its own CRLF.
            byte[] b = Sjis.GetBytes(telegram);
            pc.Write(b, 0, b.Length);
        }

        [Fact]
        public void J4_J5_CallGoesToTheRemotePcAndTheRowFollowsItsReplies()
        {
            var pc = ConnectPc("PC-A");
            // Two Downs move past code 1 to 0A, the second line of the message file.
            Type(Keys.D7, Keys.Down, Keys.Down);          // destination 7, message 0A
            Key(Keys.Return);
            Assert.True(Ui.Pump(() => States.Rows.Count == 1));
            Assert.Equal("7", States.Rows[0].Cells["Destination"].Value);
            Assert.Equal("テスト", States.Rows[0].Cells["Message"].Value);
            Assert.Same(States.bmpStateWaitResp, States.Rows[0].Cells["State"].Value);
            Assert.Equal("", States.Rows[0].Cells["ToolTip"].Value);

            // S2 carries destination 7 as "007" and message code 0A; 13 characters with CRLF.
            Assert.Equal("@013S20070A\r\n", TestSupport.ReadLine(pc, Sjis));
            // The repaint recorder starts after the call, so only repaints from the replies count.
            var repainted = new System.Collections.Generic.List<System.Drawing.Rectangle>();
            States.Invalidated += (s, e) => repainted.Add(e.InvalidRect);
            // C2 with the call number is the call response; the row turns to the response image
            // and its tooltip names the answering PC.
            Reply(pc, "@011C2007\r\n");
            Assert.True(Ui.Pump(() => States.Rows[0].Cells["State"].Value == States.bmpStateCallResp));
            Assert.Equal("PC-A", States.Rows[0].Cells["ToolTip"].Value);
            // the green tile spans the row, so the whole row is repainted at once
            Assert.Contains(repainted, r => r.Contains(States.GetRowDisplayRectangle(0, false)));
            // C3 is the acknowledgement and gives the confirmed image.
            Reply(pc, "@011C3007\r\n");
            Assert.True(Ui.Pump(() => States.Rows[0].Cells["State"].Value == States.bmpStateConfResp));
            // No dialog may appear anywhere along the exchange.
            Assert.Empty(answer.Messages);
        }

        [Fact]
        public void Call_ChecksDestinationAndMessageBeforeSending()
        {
            Key(Keys.Return);                                 // nothing typed
            Assert.True(Ui.Pump(() => answer.Messages.Count == 1));
            // 0 is refused as out of range.
            Type(Keys.D0, Keys.Return);                       // 0 is outside 1-500
            Assert.True(Ui.Pump(() => answer.Messages.Count == 2));
            // Delete clears the 0 and 501 is refused as out of range.
            Type(Keys.Delete, Keys.D5, Keys.D0, Keys.D1, Keys.Return);
            Assert.True(Ui.Pump(() => answer.Messages.Count == 3));
            // Back leaves 50, in range, so the next refusal is the missing message.
            Type(Keys.Back, Keys.Return);                     // 50, but no message chosen
            Assert.True(Ui.Pump(() => answer.Messages.Count == 4));
            Assert.Equal(new[] {
                constMessage.MSG_PART_WARMSG_DESTINATION_NOT_INPUT,
                constMessage.MSG_PART_WARMSG_DESTINATION_OUTRANGE,
                constMessage.MSG_PART_WARMSG_DESTINATION_OUTRANGE,
                constMessage.MSG_PART_WARMSG_SENDMSG_NOT_SELECT }, answer.Messages);
            // All four were refused before sending, so no row was added.
            Assert.Equal(0, States.Rows.Count);
        }

        [Fact]
        public void Call_WarnsEveryTimeInFullScreen()
        {
            // ResizeFrm caches the mode in a static flag; clearing it makes the next read take the
            // ini again.
            var cached = typeof(ResizeFrm).GetField("m_IniOpeGet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            TestEnv.WriteIni(TestEnv.BaseIni.Replace("OperationMode=1", "OperationMode=0"));
            cached.SetValue(null, false);                     // the mode is read again, as at a start
            try
            {
                // Both presses must each raise a dialog; the second proves the shared dialog shows
                // again after the first was answered.
                Key(Keys.Return);                             // the dialog over the overlay
                Assert.True(Ui.Pump(() => answer.Messages.Count == 1));
                Key(Keys.Return);                             // the same shared dialog again
                Assert.True(Ui.Pump(() => answer.Messages.Count == 2));
            }
            finally
            {
                TestEnv.WriteIni(TestEnv.BaseIni);
                // Clearing the flag again lets later tests read the base mode.
                cached.SetValue(null, false);
            }
        }

        [Fact]
        public void Replies_IdDecidesTheImageOnTheNewestRowOfThatDestination()
        {
            var pc = ConnectPc("PC-B");
            // Destination 12; one Down selects message code 1.
            Type(Keys.D1, Keys.D2, Keys.Down);
            Key(Keys.Return);
            Assert.True(Ui.Pump(() => States.Rows.Count == 1));
            // OnReceive is private, so the serial receive event is raised by reflection.
            var onReceive = typeof(UCRecept).GetMethod("OnReceive", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // the serial link reports the receiver number without the remote flag
            onReceive.Invoke(uc, new object[] { this, new ReceiveEventArgs("", 2) { RECEVIER_No = 12 } });
            Assert.True(Ui.Pump(() => States.Rows[0].Cells["State"].Value == States.bmpStateNG));
            Assert.Equal("", States.Rows[0].Cells["ToolTip"].Value);
            // A report for receiver 13 matches no row; after 300 ms of pumping the row must still
            // be NG.
            onReceive.Invoke(uc, new object[] { this, new ReceiveEventArgs("", 0) { RECEVIER_No = 13 } });
            Ui.Pump(() => false, 300);
            Assert.Same(States.bmpStateNG, States.Rows[0].Cells["State"].Value);
            Assert.Empty(answer.Messages);
        }
    }
}
