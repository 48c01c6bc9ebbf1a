/*
 * Exercises the serial link, the serial logs and several small library controls. Frame builds the
 * 8-byte telegram: 0xFE, length 4, command, four data bytes, and an XOR check byte. Feed pushes it
 * byte by byte into SerialLow's private ReceiveData_Matrix, reached from a REPLYSerial through
 * SerialBase's _SerialLow field. Open registers a handler that records each event's Id and
 * receiver number in a BlockingCollection. The tests wait on that collection with timeouts and
 * call Closing in finally so the serial threads stop. The remaining classes check log file names
 * and contents, key filtering, monochrome BMP row conversion and tab page hiding.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using REPLYCOMMON;
using NumericTextBoxComponent;
using NumericPeriodTextBoxComponent;
using Xunit;

namespace ReplyCall.Tests
{
    /// <summary>
    /// The serial transmitter link below SerialPort.DataReceived (which Mono never raises): frames
    /// enter through SerialLow's own receive state machine, byte by byte, as the handler feeds it.
    /// </summary>
    public class SerialTests
    {
        /// <summary>
        /// Binding flags used to reach non-public instance members by reflection.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static byte[] Frame(byte cmd, byte d0, byte d1, byte d2, byte d3)
        {
            var f = new byte[] { 0xFE, 0x04, cmd, d0, d1, d2, d3, 0 };
            // XOR over bytes 1 to 6, so the 0xFE header is not included. For example, Frame(0x81,
            // 1, 3, 0, 0) gets 0x04^0x81^1^3 = 0x87.
            for (int i = 1; i < 7; i++) f[7] ^= f[i];
            return f;
        }

        static void Feed(SerialLow low, params byte[] bytes)
        {
            var m = typeof(SerialLow).GetMethod("ReceiveData_Matrix", Private);
            // One Invoke per byte, so the receive state machine sees the frame as a stream of
            // single bytes, each passed with the same second argument 3u.
            foreach (byte b in bytes) m.Invoke(low, new object[] { b, 3u });
        }

        static void Feed(REPLYSerial serial, byte[] frame)
        {
            // The field is looked up on SerialBase because GetField with NonPublic does not return
            // a base class's private fields through the derived type.
            Feed((SerialLow)typeof(SerialBase).GetField("_SerialLow", Private).GetValue(serial), frame);
        }

        // Opened as FRMMain.procInit opens it (no COM port on this machine).
        static REPLYSerial Open(BlockingCollection<uint[]> events)
        {
            var serial = new REPLYSerial();
            serial.Opening("", 1000, 1);
            // The handler is set before EnableReceiveEvent, so no received frame reaches the link
            // without a recorder in place.
            serial.SetEvent((o, e) => events.Add(new[] { e.Id, e.RECEVIER_No }));
            serial.EnableReceiveEvent();
            return serial;
        }

        /// <summary>
        /// CheckCHNO blocks the calling thread while it waits for the reply. The answer is
        /// therefore fed from another thread 200 ms later. With a null answer nothing is fed, and
        /// the test expects result 2. ch receives the channel the reply carries.
        /// </summary>
        static uint CheckLater(REPLYSerial serial, byte[] answer, ref byte ch)
        {
            if (answer != null)
            {
                var t = new Thread(() => { Thread.Sleep(200); Feed(serial, answer); });
                t.Start();
            }
            return serial.CheckCHNO(ref ch);
        }

        [Fact]
        public void J10_ConnectionCheckAndCallThroughREPLYSerial()
        {
            var events = new BlockingCollection<uint[]>();
            var serial = Open(events);
            try
            {
                byte ch = 0;
                // A 0x81 reply whose first data byte is 0 is a refusal (result 5). In the accepted
                // reply below, the first data byte is 1 and ch takes 3 from the second.
                Assert.Equal(5u, CheckLater(serial, Frame(0x81, 0, 3, 0, 0), ref ch));   // refused
                Assert.Equal(2u, CheckLater(serial, null, ref ch));                      // no answer
                Assert.Equal(0u, CheckLater(serial, Frame(0x81, 1, 3, 0, 0), ref ch));
                Assert.Equal(3, ch);

                Assert.Equal(0u, serial.SendCALL_REQ(7, 0x0A));
                Thread.Sleep(200);
                // The 0x82 reply carries receiver 7, message 0x0A and channel 3, and raises event
                // Id 0 for receiver 7. The 0x41 frame that follows raises Id 1.
                Feed(serial, Frame(0x82, 7, 0x0A, 0, 3));
                uint[] e;
                Assert.True(events.TryTake(out e, 3000));
                Assert.Equal(new uint[] { 0, 7 }, e);
                Feed(serial, Frame(0x41, 7, 0x0A, 0, 3));
                Assert.True(events.TryTake(out e, 3000));
                Assert.Equal(new uint[] { 1, 7 }, e);

                // unanswered: one retry, then the timeout code
                serial.SendCALL_REQ(8, 0x01);
                // The wait is long enough for one retry and the timeout that follows.
                Assert.True(events.TryTake(out e, 8000));
                Assert.Equal(new uint[] { CALL_RSP_CODE.CALL_RSP_L_TIMROUT, 8 }, e);
            }
            finally
            {
                serial.Closing();
            }
        }

        [Fact]
        public void ControlProc_RoutesRepliesByReceiverAndChannel()
        {
            var events = new BlockingCollection<uint[]>();
            var serial = Open(events);
            try
            {
                byte ch = 0;
                // Sets up channel 3, which the routing checks below are measured against.
                Assert.Equal(0u, CheckLater(serial, Frame(0x81, 1, 3, 0, 0), ref ch));
                uint[] e;
                // numbers above 250 go out on channel + 10 as number - 250
                serial.SendCALL_REQ(253, 0x02);
                Thread.Sleep(200);
                // Each dropped frame is shown by no event arriving within 300 ms.
                Feed(serial, Frame(0x82, 4, 0x02, 0, 13));          // another receiver: dropped
                Assert.False(events.TryTake(out e, 300));
                Feed(serial, Frame(0x82, 3, 0x02, 0, 3));           // not on channel 13: dropped
                Assert.False(events.TryTake(out e, 300));
                // Receiver 3 on channel 13 matches the 253 - 250 sent out, and the event reports
                // the number as 253.
                Feed(serial, Frame(0x82, 3, 0x02, 0, 13));
                Assert.True(events.TryTake(out e, 3000));
                Assert.Equal(new uint[] { 0, 253 }, e);
                // an acknowledgement on a channel above 10 adds 250
                Feed(serial, Frame(0x41, 3, 0x02, 0, 13));
                Assert.True(events.TryTake(out e, 3000));
                Assert.Equal(new uint[] { 1, 253 }, e);
            }
            finally
            {
                serial.Closing();
            }
        }

        [Fact]
        public void ControlProc_GoesOnReceivingAfterAHandlerFails()
        {
            var events = new BlockingCollection<uint[]>();
            var serial = Open(events);
            bool first = true;
            // The assertion that the first event taken is for receiver 8 relies on this handler
            // replacing the recorder that Open registered.
            serial.SetEvent((o, e) =>
            {
                if (first)
                {
                    first = false;
                    throw new System.InvalidOperationException("handler fails once");
                }
                events.Add(new[] { e.Id, e.RECEVIER_No });
            });
            try
            {
                // The handler throws on this first frame, and the second frame must still be
                // delivered.
                Feed(serial, Frame(0x41, 7, 0x0A, 0, 3));
                Feed(serial, Frame(0x41, 8, 0x0A, 0, 3));
                uint[] e;
                Assert.True(events.TryTake(out e, 3000));
                Assert.Equal(new uint[] { 1, 8 }, e);
            }
            finally
            {
                serial.Closing();
            }
        }

        [Fact]
        public void SerialLow_KeepsOnlyWellFormedFrames()
        {
            // SerialLow is built over a bare Receive_queue with its own event, so no port is
            // needed.
            var queue = new Receive_queue();
            queue.SetReceiveEvent(new AutoResetEvent(false));
            var low = new SerialLow(queue);
            byte[] good = Frame(0x82, 7, 0x0A, 0, 3);
            byte[] badSum = Frame(0x82, 7, 0x0A, 0, 3);
            // Flipping every bit of the check byte guarantees a mismatch.
            badSum[7] ^= 0xFF;

            Feed(low, badSum);
            Feed(low, 0xFE, 0x05, 0x82, 7, 0x0A, 0, 3, 0);       // wrong length
            Feed(low, 0xFE, 0x04, 0x82, 7);                       // cut off ...
            // Calling the timeout handler directly discards the partial frame, so its four bytes
            // are not merged with the good frame fed next.
            low.Catch_Timeout(null, null);                        // ... by the timeout
            Assert.Equal(0, queue.Count());
            Feed(low, good);
            Assert.Equal(1, queue.Count());
            // The queued entry is the whole 8-byte frame, header and check byte included.
            Assert.Equal(good, queue.RcvDequeue());
        }

        [Fact]
        public void CallReqMsg_WritesTheFrameWithItsXor()
        {
            var msg = new CALL_REQMsg(3, CALL_VAL.TYPE_CALL);
            msg.SetCALL_REQData(7, 0x0A, 1, 3);
            var data = new byte[8];
            int len = 0;
            msg.ToByteArray(ref data, ref len);
            Assert.Equal(8, len);
            // Worked check byte: 0x04^0x02 = 0x06, ^7 = 0x01, ^0x0A = 0x0B, ^1 = 0x0A, ^3 = 0x09.
            Assert.Equal(new byte[] { 0xFE, 0x04, 0x02, 7, 0x0A, 1, 3, 0x04 ^ 0x02 ^ 7 ^ 0x0A ^ 1 ^ 3 }, data);
        }
    }

    public class LogTests
    {
        [Fact]
        public void J11_LogsWriteTheirLinesUnderLog()
        {
            TestEnv.Init();
            // Every log file name ends in today's date as yyyyMMdd, so the test builds the names
            // from the same format.
            string day = System.DateTime.Now.ToString("yyyyMMdd");
            string log = TestEnv.Folder + "/log/";
            ErrorLog.Instance.WriteLine("F90000005", "LogTests", "error line");
            TraceLog.Instance.WriteLine("T00000000", "LogTests", "trace line");
            TelegramLog.Instance.WriteLine("telegram line");
            AndonErrorLog.Instance.WriteLine("andon error line");
            AndonTelegramLog.Instance.WriteLine("andon telegram line");
            string errors = System.IO.File.ReadAllText(log + "COMMError" + day + ".log");
            // Error and trace lines share the COMMError file, each written as code, source and
            // text separated by spaces.
            Assert.Contains("F90000005 LogTests error line", errors);
            Assert.Contains("T00000000 LogTests trace line", errors);
            Assert.Contains("telegram line", System.IO.File.ReadAllText(log + "COMM" + day + ".log"));
            Assert.Contains("andon error line", System.IO.File.ReadAllText(log + "ANDON_COMMError" + day + ".log"));
            Assert.Contains("andon telegram line", System.IO.File.ReadAllText(log + "ANDON_COMM" + day + ".log"));
        }
    }

    public class LibraryControlTests
    {
        class Digits : NumericTextBox
        {
            /// <summary>
            /// Exposes the protected OnKeyDown and reports whether the box suppressed the key.
            /// </summary>
            public bool Drops(Keys key) { var e = new KeyEventArgs(key); OnKeyDown(e); return e.SuppressKeyPress; }
        }

        class DigitsAndPeriod : NumericPeriodTextBox
        {
            public bool Drops(Keys key) { var e = new KeyEventArgs(key); OnKeyDown(e); return e.SuppressKeyPress; }
        }

        [Fact]
        public void J12_NumericTextBoxKeepsDigitsOnly()
        {
            var box = new Digits();
            Assert.False(box.Drops(Keys.D5));
            Assert.False(box.Drops(Keys.NumPad5));
            Assert.False(box.Drops(Keys.Back));
            Assert.True(box.Drops(Keys.A));
            Assert.True(box.Drops(Keys.OemPeriod));
            // Shift+5 is dropped even though 5 alone is kept, so modifiers count in the check.
            Assert.True(box.Drops(Keys.D5 | Keys.Shift));
            Assert.False(box.Drops(Keys.V | Keys.Control));         // paste, checked in WM_PASTE
            Assert.False(box.Drops(Keys.Home));
        }

        [Fact]
        public void J12_NumericPeriodTextBoxAlsoKeepsPeriods()
        {
            var box = new DigitsAndPeriod();
            Assert.False(box.Drops(Keys.D5));
            Assert.False(box.Drops(Keys.OemPeriod));
            Assert.False(box.Drops(Keys.Decimal));
            Assert.True(box.Drops(Keys.A));
            Assert.False(box.Drops(Keys.V | Keys.Control));
            Assert.False(box.Drops(Keys.End));
        }

        [Fact]
        public void MonochromeBitmapOfAWidthNotAMultipleOf8KeepsEachRowsLastByte()
        {
            // a 33x2 1-bit BMP: rows of 5 data bytes padded to 8, bottom row first
            var bmp = new byte[62 + 16];
            // Standard BMP header offsets: the pixel data offset at 10, width at 18 and height at
            // 22. A positive height means the rows are stored bottom-up.
            System.BitConverter.GetBytes(62).CopyTo(bmp, 10);
            System.BitConverter.GetBytes(33).CopyTo(bmp, 18);
            System.BitConverter.GetBytes(2).CopyTo(bmp, 22);
            new byte[] { 1, 2, 3, 4, 5, 0, 0, 0, 6, 7, 8, 9, 10, 0, 0, 0 }.CopyTo(bmp, 62);
            byte[] rows;
            Assert.Equal((uint)FuncResult.F_OK, Util.convBMPBWtoPritador(bmp, out rows));
            // 33 pixels need 5 bytes per row, so the fifth byte holds only one pixel. The result
            // keeps those 5 bytes, drops the 3 padding bytes and puts the top row first.
            Assert.Equal(new byte[] { 6, 7, 8, 9, 10, 1, 2, 3, 4, 5 }, rows);   // top row first
        }

        [Fact]
        public void J12_TabPageShownAgainKeepsItsPlace()
        {
            var tabs = new TabControl();
            var pages = new[] { new TabPage("a"), new TabPage("b"), new TabPage("c") };
            tabs.TabPages.AddRange(pages);
            var manager = new TabPageManager(tabs);
            // Hiding index 1 leaves pages a and c. Showing it again must put b back at index 1,
            // not at the end.
            manager.ChangeTabPageVisible(1, false);
            Assert.Equal(new[] { pages[0], pages[2] }, new[] { tabs.TabPages[0], tabs.TabPages[1] });
            manager.ChangeTabPageVisible(1, true);
            Assert.Equal(3, tabs.TabPages.Count);
            Assert.Same(pages[1], tabs.TabPages[1]);
        }
    }
}
