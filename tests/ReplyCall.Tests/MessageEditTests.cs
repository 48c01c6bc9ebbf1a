/*
 * Checks message editing against DispMessage.csv in the test folder. sendMsg loads the file,
 * FRMMsgEdit's add and delete handlers are run by reflection on its text boxes, and the file is
 * compared after each step; a later sendMsg reads it back. The constructor deletes the file, so
 * every test starts from no file, and gives Program a fresh parameter object with code type 0.
 * Other tests check the message grid at the large screen tier and which codes are refused, with
 * their dialog texts in order.
 */
using System.Windows.Forms;
using REPLYCOMMON;
using Xunit;

namespace ReplyCall.Tests
{
    public class MessageEditTests : System.IDisposable
    {
        string Csv
        {
            get { return TestEnv.Folder + "/DispMessage.csv"; }
        }

        public MessageEditTests()
        {
            TestEnv.Init();
            System.IO.File.Delete(Csv);
            Program.refDataParam = new DtObjCommonParam();     // MsgCodeType 0
        }

        public void Dispose()
        {
            System.IO.File.Delete(Csv);
        }

        // Fills FRMMsgEdit's boxes and runs one of its button handlers, answering any dialog.
        static FRMMsgEdit Press(FRMMsgEdit frm, string code, string msg, string button, DialogAnswerer answer)
        {
            // A null leaves the box as the form opened it, as when an existing code is edited.
            if (code != null) TestEnv.Field<TextBox>(frm, "txtMsgCd").Text = code;
            if (msg != null) TestEnv.Field<TextBox>(frm, "txtMsg").Text = msg;
            // The handler named by the button plus "_Click" is private and takes sender and
            // EventArgs.
            frm.GetType().GetMethod(button + "_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(frm, new object[] { frm, System.EventArgs.Empty });
            return frm;
        }

        [Fact]
        public void J6_NewEditAndDeleteWriteDispMessageCsv()
        {
            var list = new sendMsg();
            Assert.Equal(0, list.Table.Rows.Count);                 // no file: empty list
            using (var answer = new DialogAnswerer())
            {
                Assert.True(Press(new FRMMsgEdit(list), "1A", "テスト", "btnAdd", answer).fRefreshe);
                Assert.Equal("1A,テスト\r\n", System.IO.File.ReadAllText(Csv));

                // Opening with code 1A and adding replaces its message; the file still has one
                // line.
                Assert.True(Press(new FRMMsgEdit(list, "1A", "テスト"), null, "至急", "btnAdd", answer).fRefreshe);
                Assert.Equal("1A,至急\r\n", System.IO.File.ReadAllText(Csv));

                Press(new FRMMsgEdit(list), "0B", "朝", "btnAdd", answer);
                // "0B" loses its leading zero to "B", and code type 0 writes b in lower case, so
                // it is stored as "b".
                Assert.Equal("1A,至急\r\nb,朝\r\n", System.IO.File.ReadAllText(Csv));

                Assert.True(Press(new FRMMsgEdit(list, "1A", "至急"), null, null, "btnDel", answer).fRefreshe);
                Assert.Equal("b,朝\r\n", System.IO.File.ReadAllText(Csv));
                // Only the leading-zero notice and the delete question appeared; the adds and the
                // replace show no dialog.
                Assert.Equal(new[] { "先頭文字'0'を削除し登録します。", "削除します。よろしいですか？" }, answer.Messages);
            }
            var reread = new sendMsg();                              // a restart shows the same
            Assert.Equal(1, reread.Table.Rows.Count);
            Assert.Equal("b", reread.Table.Rows[0][sendMsg.COL_CD]);
            Assert.Equal("朝", reread.Table.Rows[0][sendMsg.COL_MSG]);
        }

        [Fact]
        public void J6_ListAtTheLargeTierShowsItsRowsAndBothColumns()
        {
            System.IO.File.WriteAllText(Csv, "1A,Front desk\r\n2,Back room\r\n");
            var cached = typeof(ResizeFrm).GetField("m_IniResoGet", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            TestEnv.WriteIni(TestEnv.BaseIni.Replace("Resolution=3", "Resolution=1"));
            // The cached tier flag is cleared so the Resolution=1 ini is read.
            cached.SetValue(null, false);                             // the tier is read again, as at a start
            try
            {
                using (var frm = new FRMMsgRegist(new sendMsg()))
                {
                    frm.Show();
                    var grid = TestEnv.Field<DataGridView>(frm, "registMsgDataGridView");
                    Assert.True(Ui.Pump(() => grid.Rows.Count == 2));
                    // under Mono a row shorter than its scaled font shows no text
                    foreach (DataGridViewRow row in grid.Rows) Assert.Equal(grid.RowTemplate.Height, row.Height);
                    // both columns fit: moving to the second row's message does not scroll the codes away
                    grid.CurrentCell = grid.Rows[1].Cells[1];
                    Ui.Pump(() => false, 300);
                    // An offset of 0 shows the grid did not scroll sideways.
                    Assert.Equal(0, grid.HorizontalScrollingOffset);
                }
            }
            finally
            {
                TestEnv.WriteIni(TestEnv.BaseIni);
                // The flag is cleared again so later tests read the base tier.
                cached.SetValue(null, false);
            }
        }

        [Fact]
        public void CodeRules_RefuseWhatCannotBeStored()
        {
            var list = new sendMsg();
            // 1A exists only in memory here; the file is first written by the first successful
            // add.
            list.addLine("1A", "1A", "テスト");
            using (var answer = new DialogAnswerer())
            {
                // Refused in turn: empty, non-hex, zero, and "1a", which matches the 1A already
                // listed.
                foreach (var code in new[] { "", "GZ", "0", "1a" })
                {
                    Assert.False(Press(new FRMMsgEdit(list), code, "x", "btnAdd", answer).fRefreshe);
                }
                // A valid code with an empty message is refused as well.
                Assert.False(Press(new FRMMsgEdit(list), "2", "", "btnAdd", answer).fRefreshe);
                Assert.Equal(new[] {
                    "コードが入力されていません。",
                    "コードは１６進数で入力してください。",
                    "０は登録できないコードです。",
                    "入力された番号は既に存在します。",
                    "メッセージが入力されていません。" }, answer.Messages);

                Press(new FRMMsgEdit(list), "eb", "y", "btnAdd", answer);   // b and d in lower case
                Program.refDataParam.iSpecificMsgCodeType = 1;              // other types: upper case
                // With code type 1 "cd" is stored as "CD".
                Press(new FRMMsgEdit(list), "cd", "z", "btnAdd", answer);
                // the leading zero goes from the stored form: a second "0e" is the E already there
                Press(new FRMMsgEdit(list), "0e", "w", "btnAdd", answer);
                // The second "0e" is refused as the E already stored.
                Assert.False(Press(new FRMMsgEdit(list), "0e", "v", "btnAdd", answer).fRefreshe);
                Assert.Equal("入力された番号は既に存在します。", answer.Messages[answer.Messages.Count - 1]);
            }
            // Trace: seeded 1A first, "eb" as Eb (e upper, b lower under type 0), then CD, then E
            // from "0e"; refused codes wrote nothing.
            Assert.Equal("1A,テスト\r\nEb,y\r\nCD,z\r\nE,w\r\n", System.IO.File.ReadAllText(Csv));
        }
    }
}
