using System;
using System.Drawing;
using System.Windows.Forms;
using REPLYCOMMON;

namespace ReplyCall
{
    /// <summary>
    /// 受付画面: destination tenkey, fixed-message tiles, Call, the two reply toggles and the
    /// state list of calls and their replies. Coordinates are those of the large tier
    /// (1920x1080); each control's setOperationMode scales them to the tier of the INI.
    /// </summary>
    public class UCRecept : UserControl
    {
        private const int DESTINATION_MAXLEN = 3;
        private const string COL_STATE = "State";
        private const string COL_DESTINATION = "Destination";
        private const string COL_MESSAGE = "Message";
        private const string COL_TOOLTIP = "ToolTip";

        /// <summary>
        /// Raised when the mouse moves over the screen or any of its controls.
        /// </summary>
        public event MouseMoveEventHandler MouseMoved;

        private FRMMain m_frmMain;
        private sendMsg m_clsSendMsg;
        private string m_strDestination = "";

        // The wait screen of a call made with buttonCallResp or buttonConfResp on.
        private FRMSemiTransparent m_frmWait;
        private bool m_fWaiting;
        private uint m_uiWaitNo;
        private uint m_uiWaitId;

        // The call that procCall hands to its worker (sendCall).
        private WaitThread m_waitCall;
        private uint m_uiCallNo;
        private byte m_bCallGateNo;
        private uint m_uiCallRet;

        private delegate void dispReplyDele(uint uiId, uint uiNo, string strPCName);

        private labelWindowTitle labelWindowTitle;
        private labelDestinationBack labelDestinationBack;
        private buttonNo0 buttonNo0;
        private buttonNo1 buttonNo1;
        private buttonNo2 buttonNo2;
        private buttonNo3 buttonNo3;
        private buttonNo4 buttonNo4;
        private buttonNo5 buttonNo5;
        private buttonNo6 buttonNo6;
        private buttonNo7 buttonNo7;
        private buttonNo8 buttonNo8;
        private buttonNo9 buttonNo9;
        private buttonNoC buttonNoC;
        private buttonNoAC buttonNoAC;
        private labelSendMsgTitle labelSendMsgTitle;
        private sendMsgDataGridView sendMsgDataGridView;
        private buttonCall buttonCall;
        private buttonCallResp buttonCallResp;
        private buttonConfResp buttonConfResp;
        private labelStateHeader labelStateHeader;
        private stateMsgDataGridView stateMsgDataGridView;
        private buttonSetting buttonSetting;

        public UCRecept(FRMMain frmMain)
        {
            m_frmMain = frmMain;
            InitializeComponent();
            setOperationMode();

            m_clsSendMsg = new sendMsg();
            sendMsgDataGridView.DataSource = m_clsSendMsg.Table;
            sendMsgDataGridView.SetMessageCount(m_clsSendMsg.Table.Rows.Count);

            // One handler for the replies of both links.
            AplReceive recv = new AplReceive(OnReceive);
            if (Program.apiSerial != null)
            {
                try
                {
                    Program.apiSerial.SetEvent(recv);
                }
                catch (NullReferenceException)
                {
                    // Not opened: FRMMain.procInit stops before Opening when the INI is refused.
                }
            }
            if (Program.serverComApi != null)
            {
                Program.serverComApi.SetEvent(recv);
            }
        }

        #region 画面構築
        private void InitializeComponent()
        {
            labelWindowTitle = new labelWindowTitle();
            labelDestinationBack = new labelDestinationBack();
            buttonNo0 = new buttonNo0();
            buttonNo1 = new buttonNo1();
            buttonNo2 = new buttonNo2();
            buttonNo3 = new buttonNo3();
            buttonNo4 = new buttonNo4();
            buttonNo5 = new buttonNo5();
            buttonNo6 = new buttonNo6();
            buttonNo7 = new buttonNo7();
            buttonNo8 = new buttonNo8();
            buttonNo9 = new buttonNo9();
            buttonNoC = new buttonNoC();
            buttonNoAC = new buttonNoAC();
            labelSendMsgTitle = new labelSendMsgTitle();
            sendMsgDataGridView = new sendMsgDataGridView();
            buttonCall = new buttonCall();
            buttonCallResp = new buttonCallResp();
            buttonConfResp = new buttonConfResp();
            labelStateHeader = new labelStateHeader();
            stateMsgDataGridView = new stateMsgDataGridView();
            buttonSetting = new buttonSetting();

            SuspendLayout();
            BackColor = Color.Black;
            Location = new Point(0, 0);
            Size = new Size(ResizeFrm.FORM_SIZE_WIDTH_LARGE, ResizeFrm.FORM_SIZE_HEIGHT_LARGE);

            labelWindowTitle.Location = new Point(0, 0);
            buttonSetting.Location = new Point(1800, 10);
            labelDestinationBack.Location = new Point(60, 130);
            labelDestinationBack.Font = new Font(FontFamily.GenericSansSerif, 80F, FontStyle.Bold);
            labelDestinationBack.ForeColor = Color.Black;
            labelDestinationBack.TextAlign = ContentAlignment.MiddleRight;

            // Tenkey: 7 8 9 / 4 5 6 / 1 2 3 / 0 C AC
            Label[] keys = { buttonNo7, buttonNo8, buttonNo9, buttonNo4, buttonNo5, buttonNo6,
                             buttonNo1, buttonNo2, buttonNo3, buttonNo0, buttonNoC, buttonNoAC };
            string[] texts = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", "C", "AC" };
            for (int i = 0; i < keys.Length; i++)
            {
                keys[i].Location = new Point(60 + (i % 3) * 270, 300 + (i / 3) * 150);
                setKeyText(keys[i], texts[i]);
            }
            this.buttonNo0.Click += new System.EventHandler(this.buttonNo0_Click);
            this.buttonNo1.Click += new System.EventHandler(this.buttonNo1_Click);
            this.buttonNo2.Click += new System.EventHandler(this.buttonNo2_Click);
            this.buttonNo3.Click += new System.EventHandler(this.buttonNo3_Click);
            this.buttonNo4.Click += new System.EventHandler(this.buttonNo4_Click);
            this.buttonNo5.Click += new System.EventHandler(this.buttonNo5_Click);
            this.buttonNo6.Click += new System.EventHandler(this.buttonNo6_Click);
            this.buttonNo7.Click += new System.EventHandler(this.buttonNo7_Click);
            this.buttonNo8.Click += new System.EventHandler(this.buttonNo8_Click);
            this.buttonNo9.Click += new System.EventHandler(this.buttonNo9_Click);
            this.buttonNoC.Click += new System.EventHandler(this.buttonNoC_Click);
            this.buttonNoAC.Click += new System.EventHandler(this.buttonNoAC_Click);

            buttonCall.Location = new Point(60, 910);
            setKeyText(buttonCall, "呼出");
            this.buttonCall.Click += new System.EventHandler(this.buttonCall_Click);

            labelSendMsgTitle.Location = new Point(900, 130);
            sendMsgDataGridView.Location = new Point(900, 190);
            sendMsgDataGridView.Size = new Size(960, 500);
            addTextColumn(sendMsgDataGridView, sendMsg.COL_CD, sendMsg.COL_CD);
            addTextColumn(sendMsgDataGridView, sendMsg.COL_MSG, sendMsg.COL_MSG);
            this.sendMsgDataGridView.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.sendMsgDataGridView_DataBindingComplete);

            buttonCallResp.Location = new Point(900, 710);
            setKeyText(buttonCallResp, "呼出応答待ち");
            buttonConfResp.Location = new Point(1200, 710);
            setKeyText(buttonConfResp, "確認応答待ち");
            buttonCallResp.Font = buttonConfResp.Font = new Font(FontFamily.GenericSansSerif, 20F, FontStyle.Bold);

            labelStateHeader.Location = new Point(900, 800);
            stateMsgDataGridView.Location = new Point(900, 850);
            stateMsgDataGridView.Size = new Size(960, 200);
            stateMsgDataGridView.ColumnHeadersVisible = false;
            DataGridViewImageColumn colState = new DataGridViewImageColumn();
            colState.Name = COL_STATE;
            colState.ImageLayout = DataGridViewImageCellLayout.Normal;
            stateMsgDataGridView.Columns.Add(colState);
            addTextColumn(stateMsgDataGridView, COL_DESTINATION, "");
            addTextColumn(stateMsgDataGridView, COL_MESSAGE, "");
            addTextColumn(stateMsgDataGridView, COL_TOOLTIP, "");

            setKeyText(buttonSetting, "設定");
            buttonSetting.Font = new Font(FontFamily.GenericSansSerif, 16F, FontStyle.Bold);
            this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);

            Controls.AddRange(new Control[] { buttonSetting, labelWindowTitle, labelDestinationBack,
                buttonNo0, buttonNo1, buttonNo2, buttonNo3, buttonNo4, buttonNo5, buttonNo6, buttonNo7,
                buttonNo8, buttonNo9, buttonNoC, buttonNoAC, buttonCall, labelSendMsgTitle, sendMsgDataGridView,
                buttonCallResp, buttonConfResp, labelStateHeader, stateMsgDataGridView });
            foreach (Control c in Controls)
            {
                c.MouseMove += new System.Windows.Forms.MouseEventHandler(this.control_MouseMove);
            }
            ResumeLayout(false);
        }

        private static void addTextColumn(DataGridView grid, string strName, string strDataPropertyName)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = strName;
            col.DataPropertyName = strDataPropertyName;
            grid.Columns.Add(col);
        }

        // The art is a plain placeholder, so the keys carry their label as text (large-tier font).
        private static void setKeyText(Label key, string text)
        {
            key.Text = text;
            key.Font = new Font(FontFamily.GenericSansSerif, 40F, FontStyle.Bold);
            key.TextAlign = ContentAlignment.MiddleCenter;
        }

        private void setOperationMode()
        {
            ResizeFrm.chgObject(this, 1);
            labelWindowTitle.setOperationMode();
            labelDestinationBack.setOperationMode();
            buttonNo0.setOperationMode();
            buttonNo1.setOperationMode();
            buttonNo2.setOperationMode();
            buttonNo3.setOperationMode();
            buttonNo4.setOperationMode();
            buttonNo5.setOperationMode();
            buttonNo6.setOperationMode();
            buttonNo7.setOperationMode();
            buttonNo8.setOperationMode();
            buttonNo9.setOperationMode();
            buttonNoC.setOperationMode();
            buttonNoAC.setOperationMode();
            buttonCall.setOperationMode();
            labelSendMsgTitle.setOperationMode();
            sendMsgDataGridView.setOperationMode();
            buttonCallResp.setOperationMode();
            buttonConfResp.setOperationMode();
            labelStateHeader.setOperationMode();
            stateMsgDataGridView.setOperationMode();
            buttonSetting.setOperationMode();
            foreach (Control c in Controls)
            {
                if (c is Label)
                {
                    c.Font = ResizeFrm.chgFont(c.Font, 1);
                }
            }

            int w = sendMsgDataGridView.Width;
            sendMsgDataGridView.Columns[sendMsg.COL_CD].Width = w / 6;
            sendMsgDataGridView.Columns[sendMsg.COL_MSG].Width = w - w / 6 - SystemInformation.VerticalScrollBarWidth;
            w = stateMsgDataGridView.Width;
            stateMsgDataGridView.Columns[COL_STATE].Width = stateMsgDataGridView.bmpStateWaitResp.Width;
            stateMsgDataGridView.Columns[COL_DESTINATION].Width = w / 8;
            stateMsgDataGridView.Columns[COL_TOOLTIP].Width = w / 4;
            stateMsgDataGridView.Columns[COL_MESSAGE].Width = w - stateMsgDataGridView.bmpStateWaitResp.Width - w / 8 - w / 4 - SystemInformation.VerticalScrollBarWidth;
        }
        #endregion

        #region 宛先入力
        private void buttonNo0_Click(object sender, EventArgs e)
        {
            addDigit("0");
        }

        private void buttonNo1_Click(object sender, EventArgs e)
        {
            addDigit("1");
        }

        private void buttonNo2_Click(object sender, EventArgs e)
        {
            addDigit("2");
        }

        private void buttonNo3_Click(object sender, EventArgs e)
        {
            addDigit("3");
        }

        private void buttonNo4_Click(object sender, EventArgs e)
        {
            addDigit("4");
        }

        private void buttonNo5_Click(object sender, EventArgs e)
        {
            addDigit("5");
        }

        private void buttonNo6_Click(object sender, EventArgs e)
        {
            addDigit("6");
        }

        private void buttonNo7_Click(object sender, EventArgs e)
        {
            addDigit("7");
        }

        private void buttonNo8_Click(object sender, EventArgs e)
        {
            addDigit("8");
        }

        private void buttonNo9_Click(object sender, EventArgs e)
        {
            addDigit("9");
        }

        private void buttonNoC_Click(object sender, EventArgs e)
        {
            setDestination(m_strDestination.Length > 0 ? m_strDestination.Substring(0, m_strDestination.Length - 1) : "");
        }

        private void buttonNoAC_Click(object sender, EventArgs e)
        {
            setDestination("");
        }

        private void addDigit(string strDigit)
        {
            if (m_strDestination.Length < DESTINATION_MAXLEN)
            {
                setDestination(m_strDestination + strDigit);
            }
        }

        private void setDestination(string strDestination)
        {
            m_strDestination = strDestination;
            labelDestinationBack.Text = strDestination;
        }
        #endregion

        #region キー操作
        /// <summary>
        /// Keys of the main form (KeyPreview) and of a keyboard or barcode reader.
        /// </summary>
        public void UCRecept_KeyDown(object sender, KeyEventArgs e)
        {
            Keys code = e.KeyCode;
            if (code >= Keys.NumPad0 && code <= Keys.NumPad9)
            {
                code = Keys.D0 + (code - Keys.NumPad0);
            }
            switch (code)
            {
                case Keys.D0: buttonNo0.OnKey(sender, e); break;
                case Keys.D1: buttonNo1.OnKey(sender, e); break;
                case Keys.D2: buttonNo2.OnKey(sender, e); break;
                case Keys.D3: buttonNo3.OnKey(sender, e); break;
                case Keys.D4: buttonNo4.OnKey(sender, e); break;
                case Keys.D5: buttonNo5.OnKey(sender, e); break;
                case Keys.D6: buttonNo6.OnKey(sender, e); break;
                case Keys.D7: buttonNo7.OnKey(sender, e); break;
                case Keys.D8: buttonNo8.OnKey(sender, e); break;
                case Keys.D9: buttonNo9.OnKey(sender, e); break;
                case Keys.Back: buttonNoC.OnKey(sender, e); break;
                case Keys.Delete: buttonNoAC.OnKey(sender, e); break;
                case Keys.Return: buttonCall.OnKey(sender, e); break;
                case Keys.Up: moveMessage(-1); break;
                case Keys.Down: moveMessage(1); break;
                default: return;
            }
            e.Handled = true;
        }

        private void moveMessage(int iStep)
        {
            int count = sendMsgDataGridView.Rows.Count;
            if (count == 0)
            {
                return;
            }
            int idx = sendMsgDataGridView.SelectedRows.Count > 0 ? sendMsgDataGridView.SelectedRows[0].Index + iStep : 0;
            idx = Math.Max(0, Math.Min(count - 1, idx));
            sendMsgDataGridView.CurrentCell = sendMsgDataGridView.Rows[idx].Cells[0];
            sendMsgDataGridView.Rows[idx].Selected = true;
        }

        private void sendMsgDataGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            sendMsgDataGridView.ClearSelection();
        }

        // No message is chosen when the screen opens.
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            sendMsgDataGridView.CurrentCell = null;
            sendMsgDataGridView.ClearSelection();
        }

        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            OnMouseMoved();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OnMouseMoved();
        }

        private void OnMouseMoved()
        {
            if (MouseMoved != null)
            {
                MouseMoved(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 呼出
        private void buttonCall_Click(object sender, EventArgs e)
        {
            procCall();
        }

        /// <summary>
        /// Checks, confirmations, the call over the links, the andon board and the state row.
        /// </summary>
        private void procCall()
        {
            uint uiDestination;
            if (m_strDestination == "")
            {
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WARMSG_DESTINATION_NOT_INPUT);
                return;
            }
            uiDestination = uint.Parse(m_strDestination);
            if (uiDestination < 1 || uiDestination > 500)
            {
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WARMSG_DESTINATION_OUTRANGE);
                return;
            }
            if (sendMsgDataGridView.SelectedRows.Count == 0)
            {
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WARMSG_SENDMSG_NOT_SELECT);
                return;
            }
            DataGridViewRow msgRow = sendMsgDataGridView.SelectedRows[0];
            string strMsgCd = msgRow.Cells[sendMsg.COL_CD].Value.ToString();
            string strMsg = msgRow.Cells[sendMsg.COL_MSG].Value.ToString();

            if (Program.refDataParam.iSendMsgDisp == 1
                && ReplyMessageBox.InformationMessageBoxOkCancel(constMessage.MSG_CONF_CALL) != ReplyMessageBox.RETURN_OK)
            {
                return;
            }
            if (Program.commCmn.fAndon && !Program.andonServerComApi.ClientConnectCheck()
                && ReplyMessageBox.WarningMessageBoxOkCancel(constMessage.MSG_PART_ERROR_ANDON3 + "\r\n" + constMessage.MSG_PART_ERROR_ANDON4) != ReplyMessageBox.RETURN_OK)
            {
                return;
            }

            byte bGateNo = byte.Parse(strMsgCd, System.Globalization.NumberStyles.HexNumber);
            stateMsgDataGridView.Rows.Insert(0, stateMsgDataGridView.bmpStateWaitResp, uiDestination.ToString(), strMsg, "");
            // the tiles show the state colours only when no row is selected
            stateMsgDataGridView.ClearSelection();

            // With a reply toggle on, the call waits behind the RecvWait screen for that reply.
            m_fWaiting = buttonCallResp.getButtonSts() || buttonConfResp.getButtonSts();
            m_uiWaitNo = uiDestination;
            m_uiWaitId = buttonConfResp.getButtonSts() ? ReceiveEventArgs.ID_CALL_ACK : ReceiveEventArgs.ID_CALL_RSP;

            // Both sends can block for seconds: they run on a worker while the screen keeps painting.
            m_uiCallNo = uiDestination;
            m_bCallGateNo = bGateNo;
            m_uiCallRet = 0;
            m_waitCall = new WaitThread();
            m_waitCall.Start(new WaitThread.ThreadFunc(sendCall));
            if (m_uiCallRet != 0)
            {
                m_fWaiting = false;
                ReplyMessageBox.AfterApiMessageBoxOk();
                return;
            }
            if (m_fWaiting)
            {
                m_frmWait = new FRMSemiTransparent(null);
                m_frmWait.DispProc();
                m_frmWait.Dispose();
                m_frmWait = null;
            }
        }

        /// <summary>
        /// The sends of procCall, on the worker of m_waitCall.
        /// </summary>
        private void sendCall()
        {
            try
            {
                m_uiCallRet = Program.commCmn.SendCALL_REQ(m_uiCallNo, m_bCallGateNo);
                if (Program.commCmn.fAndon)
                {
                    Program.commCmn.SendAndonDisplayData(m_uiCallNo, m_bCallGateNo, Program.refDataParam.strAndonDiviceNo, Program.refDataParam.strAndonCharAttribute);
                }
            }
            finally
            {
                m_waitCall.setEnd();
            }
        }

        /// <summary>
        /// Replies from the serial link and the server, on their worker threads.
        /// </summary>
        private void OnReceive(object o, ReceiveEventArgs e)
        {
            // The links reuse their event objects: take the values now.
            uint uiId = e.Id;
            uint uiNo = e.RECEIVER_REMOTOFLG ? (uint)e.REMOTORECEVER_NO : e.RECEVIER_No;
            string strPCName = e.RECEIVER_REMOTOFLG ? e.RECEIVER_PCNAME.Trim() : "";
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new dispReplyDele(dispReply), uiId, uiNo, strPCName);
            }
            else
            {
                dispReply(uiId, uiNo, strPCName);
            }
        }

        /// <summary>
        /// Id 0 call response, Id 1 confirmation, anything else NG, on the newest row of that
        /// destination. A remote reply puts the PC's name in the ToolTip cell (the green tile).
        /// </summary>
        private void dispReply(uint uiId, uint uiNo, string strPCName)
        {
            Bitmap bmp = uiId == ReceiveEventArgs.ID_CALL_RSP ? stateMsgDataGridView.bmpStateCallResp
                       : uiId == ReceiveEventArgs.ID_CALL_ACK ? stateMsgDataGridView.bmpStateConfResp
                       : stateMsgDataGridView.bmpStateNG;
            foreach (DataGridViewRow row in stateMsgDataGridView.Rows)
            {
                if (row.Cells[COL_DESTINATION].Value.ToString() == uiNo.ToString())
                {
                    row.Cells[COL_STATE].Value = bmp;
                    if (strPCName != "")
                    {
                        row.Cells[COL_TOOLTIP].Value = strPCName;
                        // the green tile spans the row: repaint all of it
                        stateMsgDataGridView.InvalidateRow(row.Index);
                    }
                    break;
                }
            }
            if (m_fWaiting && uiNo == m_uiWaitNo
                && (uiId >= m_uiWaitId || uiId > ReceiveEventArgs.ID_CALL_ACK))
            {
                m_fWaiting = false;
                StopdispProcessing();
            }
        }

        /// <summary>
        /// Closes a wait screen that is still open.
        /// </summary>
        public void StopdispProcessing()
        {
            if (m_frmWait != null)
            {
                m_frmWait.CloseProc();
            }
        }
        #endregion

        #region 設定
        private void buttonSetting_Click(object sender, EventArgs e)
        {
            FRMMsgRegist frm = new FRMMsgRegist(m_clsSendMsg);
            ResizeFrm.SetBackColorBlack(frm, m_frmMain);
            if (frm.fRefreshe)
            {
                sendMsgDataGridView.SetMessageCount(m_clsSendMsg.Table.Rows.Count);
                sendMsgDataGridView.ClearSelection();
            }
            frm.Dispose();
        }
        #endregion
    }
}
