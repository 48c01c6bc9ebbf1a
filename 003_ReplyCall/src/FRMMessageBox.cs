using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    /// <summary>
    /// The dialog behind every ReplyMessageBox call. Type: 0 information, 1 warning, 2 error.
    /// Button_Mode: 0 OK, 1 OK and Cancel. Return holds ReplyMessageBox.RETURN_OK or RETURN_CANCEL
    /// after it closes.
    /// </summary>
    class FRMMessageBox : Form
    {
        private static readonly string[] TITLES = { "情報", "警告", "エラー" };
        private static readonly Color[] COLORS = { Color.FromArgb(84, 39, 175), Color.DarkOrange, Color.Firebrick };

        private Label lblTitle;
        private Label lblMessage;
        private Button btnOK;
        private Button btnCancel;

        public int Type { get; set; }
        public int Button_Mode { get; set; }
        public string Message { get; set; }
        public int Return { get; private set; }

        public FRMMessageBox()
        {
            lblTitle = new Label { Dock = DockStyle.Top, Height = 40, ForeColor = Color.White, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 14F, FontStyle.Bold) };
            lblMessage = new Label { Location = new Point(20, 55), Size = new Size(500, 110), TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 12F) };
            btnOK = new Button { Name = "btnOK", Text = "OK", Size = new Size(120, 40) };
            btnCancel = new Button { Name = "btnCancel", Text = "キャンセル", Size = new Size(120, 40) };
            btnOK.Click += (s, e) => { Return = ReplyMessageBox.RETURN_OK; Close(); };
            btnCancel.Click += (s, e) => { Return = ReplyMessageBox.RETURN_CANCEL; Close(); };
            Controls.AddRange(new Control[] { lblMessage, btnOK, btnCancel, lblTitle });
            ClientSize = new Size(540, 230);
            BackColor = Color.FromArgb(188, 194, 199);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            AcceptButton = btnOK;
        }

        protected override void OnLoad(EventArgs e)
        {
            int type = (Type >= 0 && Type < TITLES.Length) ? Type : 0;
            Text = TITLES[type];
            lblTitle.Text = TITLES[type];
            lblTitle.BackColor = COLORS[type];
            lblMessage.Text = Message;
            // Closing with the window's own button counts as Cancel.
            Return = ReplyMessageBox.RETURN_CANCEL;
            btnCancel.Visible = Button_Mode == 1;
            btnOK.Location = Button_Mode == 1 ? new Point(130, 175) : new Point(210, 175);
            btnCancel.Location = new Point(290, 175);
            base.OnLoad(e);
        }
    }
}
