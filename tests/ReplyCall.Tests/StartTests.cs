/*
 * Starts the program as Program.Main does, through TestEnv.StartProgram, after writing an edited
 * Setting.ini. Start shows the main form and pumps the message loop until DialogAnswerer has
 * answered a start-up dialog, failing after 5 s if none appears. The tests then check the recorded
 * message and that the reception screen is visible, and restore the base ini in finally. The last
 * test checks that ResizeFrm scales a grid under the small tier set by BaseIni.
 */
using Xunit;

namespace ReplyCall.Tests
{
    /// <summary>
    /// The start as Program.Main joins it: CommunicationCommon, then FRMMain shown, with the
    /// start-up dialogs answered by the test.
    /// </summary>
    public class StartTests
    {
        static FRMMain Start(string ini, DialogAnswerer dialogs)
        {
            TestEnv.Init();
            TestEnv.WriteIni(ini);
            var main = TestEnv.StartProgram();
            main.Show();
            // The dialogs only open while the message loop runs, so the condition is polled
            // through Ui.Pump, not a plain wait.
            Assert.True(Ui.Pump(() => dialogs.Messages.Count > 0));
            return main;
        }

        [Fact]
        public void J1_ComPortNotSetShowsItsMessageAndTheReceptionScreen()
        {
            using (var dialogs = new DialogAnswerer())
            {
                // LocalRemote=0 with the empty ComPort of BaseIni leads to the message that no COM
                // port is specified.
                var main = Start(TestEnv.BaseIni.Replace("LocalRemote=1", "LocalRemote=0"), dialogs);
                try
                {
                    Assert.StartsWith("ＣＯＭポートが指定されていません。", dialogs.Messages[0]);
                    Assert.True(TestEnv.Field<UCRecept>(main, "ucRecept").Visible);
                }
                finally
                {
                    main.Close();                                    // closes the COM threads
                    TestEnv.WriteIni(TestEnv.BaseIni);
                }
            }
        }

        [Fact]
        public void RefusedIniShowsItsMessageOverTheReceptionScreen()
        {
            using (var dialogs = new DialogAnswerer())
            {
                // SendMsgDisp=2 makes the ini read fail, which shows the message about a missing
                // or faulty INI file.
                var main = Start(TestEnv.BaseIni.Replace("SendMsgDisp=0", "SendMsgDisp=2"), dialogs);
                try
                {
                    Assert.StartsWith("INIファイルが未存在または設定内容に不備があります。", dialogs.Messages[0]);
                    Assert.True(TestEnv.Field<UCRecept>(main, "ucRecept").Visible);
                }
                finally
                {
                    main.Dispose();                                  // no COM port was opened
                    TestEnv.WriteIni(TestEnv.BaseIni);
                }
            }
        }

        [Fact]
        public void J1_GridsOfTheLargeTierScaleToTheSmallOneWithoutRowFonts()
        {
            TestEnv.Init();                                          // small tier (Resolution=3)
            var grid = new System.Windows.Forms.DataGridView();
            grid.Width = 400;
            // Under the small tier each of the two calls halves the width, taking it from 400 to
            // 200 and then to 100.
            ResizeFrm.chgObject(grid, 1, false);                     // rows without a font of their own
            Assert.Equal(200, grid.Width);
            ResizeFrm.chgDataGridObject(grid, 1);
            Assert.Equal(100, grid.Width);
        }
    }
}
