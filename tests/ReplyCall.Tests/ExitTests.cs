using System.Net.Sockets;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    public class ExitTests
    {
        [Fact]
        public void J7_ClosingStopsTheServerClosesThePortAndSavesThePosition()
        {
            TestEnv.Init();
            int port = TestSupport.FreePort();
            TestEnv.WriteIni(TestEnv.BaseIni.Replace("50001", port.ToString()));
            try
            {
                // as Program.Main builds the program
                Program.commCmn = new CommunicationCommon();
                Program.apiSerial = Program.commCmn.apiSerial;
                Program.serverComApi = Program.commCmn.serverComApi;
                Program.andonServerComApi = Program.commCmn.andonServerComApi;
                var main = new FRMMain();
                main.Show();
                Ui.Pump(() => false, 300);
                using (new TcpClient("127.0.0.1", port)) { }          // the server listens
                Assert.True(TestSupport.WaitFor(() => Program.commCmn.subpcDictList.getClientCount() == 0));

                main.Close();                                        // no PC connected: no question
                Assert.True(main.IsDisposed || !main.Visible);
                Assert.Null(Program.apiSerial);                      // COM port closed
                Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));
                Assert.Equal(main.Location, Properties.Settings.Default.MyLocation);   // window mode
            }
            finally
            {
                Program.serverComApi.StopServerComm();
                Program.serverComApi = null;
                TestEnv.WriteIni(TestEnv.BaseIni);
            }
        }
    }
}
