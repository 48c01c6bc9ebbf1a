/*
 * Exercises the reception screen UCRecept and the ini reader Util.getIniFileData. The screen tests
 * feed keys straight into UCRecept_KeyDown and read the result back from private controls by
 * reflection. The message test writes DispMessage.csv into the program folder before building the
 * screen, then deletes it in finally. The ini tests write a Setting.ini, read it into a
 * DtObjCommonParam, and restore TestEnv.BaseIni afterwards, so every later test starts from the
 * base file.
 */
using System.Windows.Forms;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    public class ReceptionTests
    {
        /// <summary>
        /// Calling TestEnv.Init first makes TestEnv's static constructor run before the screen is
        /// built, so the base Setting.ini is in place.
        /// </summary>
        static UCRecept NewScreen()
        {
            TestEnv.Init();
            return new UCRecept(new FRMMain());
        }

        /// <summary>
        /// Calls the screen's key handler directly, so no focus or message loop is needed to
        /// deliver a key.
        /// </summary>
        static void Key(UCRecept uc, Keys key)
        {
            uc.UCRecept_KeyDown(uc, new KeyEventArgs(key));
        }

        [Fact]
        public void J2_TenkeyAndKeyboardBuildTheDestination()
        {
            var uc = NewScreen();
            var shown = TestEnv.Field<Label>(uc, "labelDestinationBack");
            // The on-screen 1 key is pressed through its OnKey method by reflection and gives the
            // first digit. The test then expects both the main-row D2 and the keypad NumPad5 to
            // append their digits, making "125".
            TestEnv.Field<Label>(uc, "buttonNo1").GetType().GetMethod("OnKey").Invoke(TestEnv.Field<Label>(uc, "buttonNo1"), new object[] { uc, new KeyEventArgs(Keys.None) });
            Key(uc, Keys.D2);
            Key(uc, Keys.NumPad5);
            Assert.Equal("125", shown.Text);
            Key(uc, Keys.D7);                     // a destination has at most three digits
            Assert.Equal("125", shown.Text);
            Key(uc, Keys.Back);                   // C: last digit
            Assert.Equal("12", shown.Text);
            Key(uc, Keys.Delete);                 // AC: all
            Assert.Equal("", shown.Text);
            Key(uc, Keys.Back);                   // C on nothing stays empty
            Assert.Equal("", shown.Text);
        }

        [Fact]
        public void J3_MessagesOfTheCsvBecomeTilesChosenByUpAndDown()
        {
            TestEnv.Init();
            // The file is written before NewScreen so the screen loads it. Each line is a message
            // number and its text, separated by a comma.
            System.IO.File.WriteAllText(TestEnv.Folder + "/DispMessage.csv", "1,おはよう\r\n1A,テスト\r\n");
            try
            {
                var uc = NewScreen();
                var tiles = TestEnv.Field<DataGridView>(uc, "sendMsgDataGridView");
                // The screen is hosted in a shown form, and the tile assertions run only after
                // Show. Disposing the form at the end of the using block also disposes the screen
                // with it.
                using (var form = new Form())
                {
                    form.Controls.Add(uc);
                    form.Show();
                    Assert.Equal(2, tiles.Rows.Count);
                    Assert.Equal("1A", tiles.Rows[1].Cells[0].Value);
                    Assert.Equal("テスト", tiles.Rows[1].Cells[1].Value);
                    // No tile is selected at first, so the first Down selects row 0.
                    Assert.Empty(tiles.SelectedRows);
                    Key(uc, Keys.Down);
                    Assert.Equal(0, tiles.SelectedRows[0].Index);
                    Key(uc, Keys.Down);
                    Key(uc, Keys.Down);               // stays on the last tile
                    Assert.Equal(1, tiles.SelectedRows[0].Index);
                    Key(uc, Keys.Up);
                    Assert.Equal(0, tiles.SelectedRows[0].Index);
                }
            }
            finally
            {
                // Deleted in finally, so later screens start without these messages even when an
                // assertion fails.
                System.IO.File.Delete(TestEnv.Folder + "/DispMessage.csv");
            }
        }
    }

    public class IniFileTests
    {
        /// <summary>
        /// Writes the given ini, reads it into p, and always restores the base ini, even when the
        /// read throws.
        /// </summary>
        static uint Read(string ini, DtObjCommonParam p)
        {
            TestEnv.Init();
            TestEnv.WriteIni(ini);
            try
            {
                return Util.getIniFileData(p);
            }
            finally
            {
                TestEnv.WriteIni(TestEnv.BaseIni);
            }
        }

        [Fact]
        public void MissingKeysTakeTheirDefaultsAndTheComPortGetsItsPrefixOrGives9()
        {
            var p = new DtObjCommonParam();
            // ComPort=3 is read with result 0 and stored with its "COM" prefix.
            Assert.Equal(0u, Read("[CommInfo]\nComPort=3\n", p));
            Assert.Equal("COM3", p.strComPort);
            // The same p is reused, so this read overwrites it. Without a [CommInfo] section, the
            // read gives 9, fills the other keys with their defaults, empties strComPort and
            // records warning W90001023.
            Assert.Equal(9u, Read("[EtcInfo]\nLocalRemote=1\n", p));
            Assert.Equal(0, p.iOperationMode);
            Assert.Equal(1, p.iSendMsgDisp);
            Assert.Equal(10, p.iResLatency);
            Assert.Equal(3, p.iRetryCount);
            Assert.Equal(500, p.iMsgMaxCount);
            Assert.Equal("4001", p.strAndonServerPort);
            Assert.Equal(1, p.iLocalRemote);
            Assert.Equal("", p.strComPort);
            Assert.Equal("W90001023", LastError.GetCode());
        }

        [Fact]
        public void AnInvalidModeStopsTheRead()
        {
            // iResolution is preset to 7 and is still 7 after the rejected OperationMode=5. The
            // read therefore stops before it reaches Resolution=2.
            var p = new DtObjCommonParam { iResolution = 7 };
            Assert.Equal(1u, Read("[EtcInfo]\nOperationMode=5\nResolution=2\n[CommInfo]\nComPort=3\n", p));
            Assert.Equal("W90001020", LastError.GetCode());
            Assert.Equal(7, p.iResolution);
            // With OperationMode left out, Resolution=4 is the rejected value, and it is reported
            // as W90001021.
            Assert.Equal(1u, Read("[EtcInfo]\nResolution=4\n[CommInfo]\nComPort=3\n", p));
            Assert.Equal("W90001021", LastError.GetCode());
        }
    }
}
