/*
 * Exercises ClassServerComm's server over loopback TCP with Shift-JIS telegrams. Each telegram is
 * "@", a three-digit total length, a sender letter, a kind digit, its data and CRLF. ConnectPc
 * checks a client in and waits until the list holds it. The tests then send a call through
 * ServerComAPI, read the telegram the client receives, reply as that client, and check the
 * ReceiveEventArgs raised. StopServerComm runs in finally. PreCheck calls the private format check
 * directly, and the last test drives SubpcDictList without any network.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using ClassServerComm;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    public class ServerCommTests
    {
        static readonly Encoding Sjis = Encoding.GetEncoding(932);

        static NetworkStream ConnectPc(int port, string name, SubpcDictList list, int before)
        {
            var client = new TcpClient("127.0.0.1", port);
            var s = client.GetStream();
            // Check-in telegram: 6 characters of header, a 20-character padded name and CRLF,
            // giving the total length 028.
            byte[] check = Sjis.GetBytes("@028C1" + name.PadRight(20) + "\r\n");
            s.Write(check, 0, check.Length);
            Assert.Equal("@008S1\r\n", TestSupport.ReadLine(s, Sjis));
            // getAllList lists only checked-in entries (see the phase test), so this wait ends
            // once the server has handled the check-in.
            Assert.True(TestSupport.WaitFor(() => list.getAllList().Count == before + 1));
            return s;
        }

        static void Send(NetworkStream s, string telegram)
        {
            byte[] b = Sjis.GetBytes(telegram);
            s.Write(b, 0, b.Length);
            // The pause gives the server time to act on each telegram before the test goes on.
            System.Threading.Thread.Sleep(300);
        }

        [Fact]
        public void J8_CallRequestReachesRemotePcAndRepliesReachApplication()
        {
            var api = new ServerComAPI();
            var list = new SubpcDictList();
            var events = new BlockingCollection<ReceiveEventArgs>();
            int port = TestSupport.FreePort();
            // This test passes 10 here, while the timeout test passes 1 and expects event Id 2.
            Assert.Equal(0u, api.StartServerComm(list, port, 10, 0));
            api.SetEvent((o, e) => events.Add(e));
            try
            {
                var pc = ConnectPc(port, "PC-A", list, 0);
                Assert.Equal(1, list.getClientCount());

                Assert.Equal(0u, api.SendCALL_REQ(7, 0x0A));
                // The call telegram is S2, then the receiver as three digits, then the message as
                // two hex characters: 7 and 0x0A give "0070A".
                Assert.Equal("@013S20070A\r\n", TestSupport.ReadLine(pc, Sjis));

                // C2 and then C3 from the same PC must raise Id 0 and then Id 1 for receiver 7,
                // flagged remote and naming PC-A.
                Send(pc, "@011C2007\r\n");
                Send(pc, "@011C3007\r\n");

                ReceiveEventArgs e;
                Assert.True(events.TryTake(out e, 5000));
                Assert.Equal(0u, e.Id);
                Assert.Equal(7, e.REMOTORECEVER_NO);
                Assert.True(e.RECEIVER_REMOTOFLG);
                Assert.Equal("PC-A", e.RECEIVER_PCNAME.Trim());
                Assert.True(events.TryTake(out e, 5000));
                Assert.Equal(1u, e.Id);
                Assert.Equal(7, e.REMOTORECEVER_NO);
                Assert.Equal("PC-A", e.RECEIVER_PCNAME.Trim());

                // the PC's own thread ends when it disconnects
                var thread = (System.Threading.Thread)typeof(ServerComm).GetField("sr_threads", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(api);
                pc.Close();
                Assert.True(TestSupport.WaitFor(() => !thread.IsAlive));
            }
            finally
            {
                api.StopServerComm();
            }
        }

        [Fact]
        public void J8_UnansweredCallTimesOutWithId2()
        {
            var api = new ServerComAPI();
            var list = new SubpcDictList();
            var events = new BlockingCollection<ReceiveEventArgs>();
            int port = TestSupport.FreePort();
            api.StartServerComm(list, port, 1, 0);
            api.SetEvent((o, e) => events.Add(e));
            try
            {
                var pc = ConnectPc(port, "PC-B", list, 0);
                api.SendCALL_REQ(12, 0x01);
                // The space is removed before comparing, so the expected telegram is
                // "@013S201201", followed by CRLF.
                Assert.Equal("@013S20120 1\r\n".Replace(" ", ""), TestSupport.ReadLine(pc, Sjis));
                ReceiveEventArgs e;
                Assert.True(events.TryTake(out e, 5000));
                Assert.Equal(2u, e.Id);
                Assert.Equal(12u, e.RECEVIER_No);
            }
            finally
            {
                api.StopServerComm();
            }
        }

        [Fact]
        public void J8_CallMadeWhileTheLastReplyIsReportedIsStillAwaited()
        {
            var api = new ServerComAPI();
            var list = new SubpcDictList();
            var events = new BlockingCollection<ReceiveEventArgs>();
            int port = TestSupport.FreePort();
            api.StartServerComm(list, port, 10, 0);
            var start = System.DateTime.Now;
            // the report of 7 still runs when the call to 8 cancels the last wait (2.5 s after 7)
            api.SetEvent((o, e) =>
            {
                // Blocks the reporting of receiver 7 until 3 s after start, so the call to 8 is
                // made while that report is still running.
                if (e.REMOTORECEVER_NO == 7) System.Threading.Thread.Sleep(System.Math.Max(0, (int)(start.AddSeconds(3) - System.DateTime.Now).TotalMilliseconds));
                events.Add(e);
            });
            try
            {
                var pc = ConnectPc(port, "PC-C", list, 0);
                api.SendCALL_REQ(7, 0x0A);
                Assert.Equal("@013S20070A\r\n", TestSupport.ReadLine(pc, Sjis));
                Send(pc, "@011C2007\r\n");
                api.SendCALL_REQ(8, 0x0A);
                Assert.Equal("@013S20080A\r\n", TestSupport.ReadLine(pc, Sjis));
                Send(pc, "@011C2008\r\n");
                ReceiveEventArgs e;
                Assert.True(events.TryTake(out e, 5000));
                Assert.Equal(7, e.REMOTORECEVER_NO);
                Assert.True(events.TryTake(out e, 5000));
                Assert.Equal(0u, e.Id);
                Assert.Equal(8, e.REMOTORECEVER_NO);
            }
            finally
            {
                api.StopServerComm();
            }
        }

        static bool PreCheck(string telegram)
        {
            // Invoked on a fresh ServerComm, so no connection or running server is involved.
            var m = typeof(ServerComm).GetMethod("Pre_checkFormat", BindingFlags.NonPublic | BindingFlags.Instance);
            // ReadWrite hands the decoded bytes on with one 0 byte appended.
            return (bool)m.Invoke(new ServerComm(), new object[] { telegram + "\0" });
        }

        [Fact]
        public void PreCheckFormat_AcceptsOnlyWellFramedTelegrams()
        {
            Assert.True(PreCheck("@011C2007\r\n"));
            Assert.True(PreCheck("@008S1\r\n"));
            Assert.False(PreCheck("#011C2007\r\n"));   // header mark
            Assert.False(PreCheck("@011C2007\n\n"));   // delimiter
            Assert.False(PreCheck("@012C2007\r\n"));   // length field
            Assert.False(PreCheck("@011X2007\r\n"));   // sender
            Assert.False(PreCheck("@0"));              // too short: exception path
        }

        [Fact]
        public void SubpcDictList_PhasesDecideWhoIsCalledAndCounted()
        {
            var list = new SubpcDictList();
            // Phase 1 is a connected client that has not checked in; phase 2 has checked in.
            var accepted = new StateObject { comphase = 1, strIPaddress = "127.0.0.1" };
            var checkedIn = new StateObject { comphase = 2, strIPaddress = "127.0.0.2" };
            list.addList(accepted);
            list.addList(checkedIn);

            // Both phases count as clients, but only the checked-in one is listed.
            Assert.Equal(2, list.getClientCount());
            Assert.Single(list.getAllList());

            // Accepted while a checked-in PC exists. After that PC is removed it returns false,
            // even with the phase 1 client still present.
            Assert.True(list.setCallReqest("007", "0A"));
            string no, msg;
            // Only the checked-in PC sees the pending request, with its number and message.
            Assert.Equal(0, list.getCallReqest(accepted, out no, out msg));
            Assert.Equal(1, list.getCallReqest(checkedIn, out no, out msg));
            Assert.Equal("007", no);
            Assert.Equal("0A", msg);
            // Once reset, the checked-in PC no longer sees the request.
            list.resetCallReqest(checkedIn);
            Assert.Equal(0, list.getCallReqest(checkedIn, out no, out msg));

            list.delList(checkedIn);
            Assert.Equal(1, list.getClientCount());
            Assert.False(list.setCallReqest("008", "01"));
        }
    }
}
