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
            lblTitle = new Label();
            lblMessage = new Label();
            btnOK = new Button();
            btnCancel = new Button();
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Height = 40;
            lblTitle.ForeColor = Color.White;
            lblTitle.TextAlign = ContentAlignment.MiddleCenter;
            lblTitle.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            lblMessage.Location = new Point(20, 55);
            lblMessage.Size = new Size(500, 110);
            lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            lblMessage.Font = new Font(Font.FontFamily, 12F);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            btnOK.Size = new Size(120, 40);
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "キャンセル";
            btnCancel.Size = new Size(120, 40);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            Controls.AddRange(new Control[] { lblMessage, btnOK, btnCancel, lblTitle });
            ClientSize = new Size(540, 230);
            BackColor = Color.FromArgb(188, 194, 199);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            AcceptButton = btnOK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Return = ReplyMessageBox.RETURN_OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Return = ReplyMessageBox.RETURN_CANCEL;
            Close();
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
