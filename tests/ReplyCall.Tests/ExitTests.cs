/*
 * Starts the whole program with the base ini on a free server port and checks what closing FRMMain
 * does: the server stops listening, the serial static is cleared and the window position comes
 * back on the next start. A second test checks that the exit button, once shown under a resting
 * pointer, hides only when the pointer moves away. Close expects no dialog, so each test makes
 * sure no remote PC is connected when it closes.
 */
using System.Drawing;
using System.Net.Sockets;
using Xunit;

namespace ReplyCall.Tests
{
    public class ExitTests
    {
        static void Close(FRMMain main)
        {
            using (var dialogs = new DialogAnswerer())
            {
                main.Close();
                Assert.Empty(dialogs.Messages);                  // no PC connected: no question
            }
        }

        static FRMMain Start(int port)
        {
            // The port goes into the ini before the start, which reads it.
            TestEnv.WriteIni(TestEnv.BaseIni.Replace("50001", port.ToString()));
            var main = TestEnv.StartProgram();
            main.Show();
            // Pumping lets the new form finish its start-up messages.
            Ui.Pump(() => false, 300);
            return main;
        }

        [Fact]
        public void J7_ClosingStopsTheServerClosesThePortAndSavesThePosition()
        {
            TestEnv.Init();
            int port = TestSupport.FreePort();
            try
            {
                var main = Start(port);
                // Connecting proves the server listens; disposing the client should then bring the
                // count back to 0.
                using (new TcpClient("127.0.0.1", port))          // the server listens
                {
                    Assert.True(TestSupport.WaitFor(() => Program.commCmn.subpcDictList.getClientCount() == 1));
                }
                // Waiting for 0 makes sure Close finds no PC and asks nothing.
                Assert.True(TestSupport.WaitFor(() => Program.commCmn.subpcDictList.getClientCount() == 0));
                main.Location = new Point(300, 200);              // moved in window mode

                Close(main);
                // Either a disposed or a hidden form counts as closed.
                Assert.True(main.IsDisposed || !main.Visible);
                Assert.Null(Program.apiSerial);                      // COM port closed
                // With the server stopped the connection is refused.
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));

                main = Start(TestSupport.FreePort());             // the next start opens there
                // The same position on another port shows it was saved by the close, not taken
                // from the ini port.
                Assert.Equal(new Point(300, 200), main.Location);
                Close(main);
            }
            finally
            {
                // Stopping in finally frees the port even if an assertion failed before Close.
                Program.serverComApi.StopServerComm();
                Program.serverComApi = null;
                TestEnv.WriteIni(TestEnv.BaseIni);
            }
        }

        [Fact]
        public void J7_ExitButtonShownUnderTheRestingPointerStaysUntilThePointerLeaves()
        {
            TestEnv.Init();
            var main = Start(TestSupport.FreePort());
            try
            {
                var button = TestEnv.Field<System.Windows.Forms.Control>(main, "buttonExit");
                main.Location = new Point(main.Left - main.PointToScreen(button.Location).X + 100, 0);   // button on the small test screen
                Ui.Pump(() => false, 300);
                // The pointer rests 20 px inside the button's left edge.
                System.Windows.Forms.Cursor.Position = main.PointToScreen(new Point(button.Left + 20, 20));
                button.Visible = true;                                // as the pointer at the top right shows it
                Ui.Pump(() => false, 500);
                Assert.True(button.Visible);                          // Mono's MouseLeave on showing does not hide it

                // Moving the pointer left of the button and down must hide it.
                System.Windows.Forms.Cursor.Position = main.PointToScreen(new Point(button.Left - 100, 200));
                Assert.True(Ui.Pump(() => !button.Visible));
            }
            finally
            {
                Close(main);
                // Start wrote its port into the ini; the base ini is put back.
                TestEnv.WriteIni(TestEnv.BaseIni);
            }
        }
    }
}
