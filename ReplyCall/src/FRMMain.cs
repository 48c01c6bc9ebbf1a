/*
 * Main window that loads the INI settings, opens the serial port, checks the channel and, when
 * enabled, starts the andon client, then hosts a UCRecept control inside the content panel. Load
 * runs both init routines and stores their result codes. Shown builds the reception control and
 * reports whichever code failed. On a user close, it stops receive events, the server and andon
 * links, closes the port, and then either clears or saves the stored window location. An exit
 * button stays hidden until the cursor reaches the form's top-right area, except in INI operation
 * mode 1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.VisualBasic;

using REPLYCOMMON;


namespace ReplyCall {
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class FRMMain : Form {
        /// <summary>
        /// Current reception control. dispRecept replaces it, and AllDispClose and FormClosing
        /// dispose it and set it to null.
        /// </summary>
        private UCRecept ucRecept;
        /// <summary>
        /// Result of procInit, one of the START_* codes. MainForm_Shown and MainForm_FormClosing
        /// read it.
        /// </summary>
        private int m_iInitErr;
        /// <summary>
        /// Result of procAndonInit, which is only ever START_NOERR or START_ERR_ANDON.
        /// </summary>
        private int m_iInitAndonErr;
        public const int START_NOERR = 0;
        public const int START_ERR_MULTISTART = 1;
        public const int START_ERR_INIFILE = 2;
        public const int START_ERR_COMOPEN = 3;
        public const int START_ERR_CONNECT = 4;
        public const int START_ERR_COMEMPTY = 5;
        public const int START_ERR_ANDON = 6;

        /// <summary>
        /// Resolution taken at load. FormClosing compares it with the current parameter to decide
        /// whether the saved location is cleared.
        /// </summary>
        public int iGResolution;            //500 or 600
       
        private const int WM_EXITSIZEMOVE = 0x0232;//フォームの移動が終了したことを通知するメッセージ 
        /// <summary>
        /// OnMove sets this flag while the form is visible, and WndProc clears it after the refresh
        /// on WM_EXITSIZEMOVE.
        /// </summary>
        private bool moving;//フォームが移動中か

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelContent_MainForm;
        private buttonExit buttonExit;
        private labelInfo lblInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FRMMain()
        {
            // InitializeComponent also binds Location to the MyLocation setting.
            InitializeComponent();

            iGResolution = 0;
        }

        #region イベントハンドラ
        /// <summary>
        /// フォームロード時
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e) {
            // 初期処理
            m_iInitErr = procInit();
            m_iInitAndonErr = procAndonInit();

            iGResolution = Program.refDataParam.iResolution;

            //iniファイルで位置・表示方法を変更する
            if( ResizeFrm.getIniOpeMode() == 1 ) {
                Properties.Settings.Default.Reload();
                if (Properties.Settings.Default.MyLocation != new Point(0, 0)) {
                    setMainFormStyle(false);
                }else {
                    setMainFormStyle(true);
                }
            }else {
                setMainFormStyle(true);
            }
        }

        /// <summary>
        /// フォームがアクティブ化された（表示された）ときに起こるイベント
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e) {
            string strMsg = "";
     
            // Each call disposes the previous control and adds a new one, so the error branches
            // below can call it again after their dialog without stacking controls.
            dispRecept();   //受付を表示するセット

            if (m_iInitErr != START_NOERR) {
                switch (m_iInitErr) {
                    case START_ERR_MULTISTART:      //起動中
                        ReplyMessageBox.WarningMessageBoxOk("多重起動はできません。");
                        // Closing with this code makes FormClosing null apiSerial and return
                        // before touching the port.
                        Close();
                        break;
                    case START_ERR_INIFILE:         //INIファイル異常
                        strMsg = constMessage.MSG_PART_ERROR_INIFILE1 + Environment.NewLine + constMessage.MSG_PART_ERROR_INIFILE2;
                        ReplyMessageBox.ErrorMessageBoxOk(strMsg);
                        dispRecept();
                        break;
                    case START_ERR_COMEMPTY:        //COMPORT未設定
                        ReplyMessageBox.AfterApiMessageBoxOk();
                        dispRecept();
                        break;
                    // Covers START_ERR_COMOPEN and START_ERR_CONNECT.
                    default:                    //COMポート
                        ReplyMessageBox.AfterApiMessageBoxOk();
                        dispRecept();
                        break;
                }
            }

            // Checked separately from m_iInitErr, so an init error dialog and this andon warning
            // can both appear.
            if (m_iInitAndonErr == START_ERR_ANDON) {   //行灯表示器通信失敗
                strMsg = constMessage.MSG_PART_ERROR_ANDON1 + Environment.NewLine + constMessage.MSG_PART_ERROR_ANDON2;
                ReplyMessageBox.WarningMessageBoxOk(strMsg);
                dispRecept();
            }
        }

        /// <summary>
        /// 初期化処理（行灯表示器制御関連）
        /// </summary>
        private int procAndonInit() {
            if (Program.commCmn.fAndon) {
                // The port string goes through int.Parse, so a non-numeric value throws here
                // instead of returning START_ERR_ANDON.
                if (!Program.andonServerComApi.StartClientComm(Program.refDataParam.strAndonDiviceNo, Program.refDataParam.strAndonServerIPAddress, int.Parse(Program.refDataParam.strAndonServerPort))) {
                    ErrorLog.Instance.WriteLine("F00000000", "MainForm_procInit:003", "");
                    return START_ERR_ANDON;
                }
            }
            return START_NOERR;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private int procInit() {
            uint uiGap = 0;
            // 0 means the INI was read. 9 means no COM setting, and that case continues. Any other
            // value aborts with START_ERR_INIFILE.
            uiGap = Util.getIniFileData(Program.refDataParam);

            //ＩＮＩファイル異常
            if (uiGap != 0) {
                if (9 == uiGap) {
                    //INIファイルのＣＯＭ設定なしの場合はＣＯＭ番号未指定で開始させ、受付入力画面で設定を行わせる。
                    Program.refDataParam.iCommSts = 1;                              //0：通常状態、1：起動中、2：停止中、3：再開中
                } else {
                    ErrorLog.Instance.WriteLine("F00000000", "MainForm_procInit:002", "INIファイル未存在または設定値異常");
                    return START_ERR_INIFILE;
                }
            } else {
                Program.refDataParam.iCommSts = 0;                                  //0：通常状態、1：起動中、2：停止中、3：再開中
            }

            //ＣＯＭポートオープン
            uiGap = Program.apiSerial.Opening(Program.refDataParam.strComPort, Program.refDataParam.iResLatency * 1000, Program.refDataParam.iRetryCount);
            if (0 != uiGap) {
                // An open failure aborts only when iLocalRemote is 0 or 2. With 1, for example,
                // the error is ignored, the channel check is skipped, and iCommSts ends at 3.
                if (Program.refDataParam.iLocalRemote == 0 || Program.refDataParam.iLocalRemote == 2) {
                    //コンポート番号をＩＮＩから取り込めない場合、設定画面で入力させる
                    if (9 == uiGap) {
                        ErrorLog.Instance.WriteLine("F00000000", "MainForm_procInit:001", "COM未設定");
                        LastError.Set("W90001024");
                        LastError.SetMessage("ＣＯＭポートが指定されていません。\r\n設定画面でＣＯＭポートを指定して下さい。");

                        return START_ERR_COMEMPTY;
                    }
                    ErrorLog.Instance.WriteLine("F00000000", "MainForm_procInit:001", "");
                    return START_ERR_COMOPEN;
                }
            }

            // iCommSts moves to 2 before the channel check and to 3 on success. A failed check
            // returns with it still at 2.
            Program.refDataParam.iCommSts = 2;
            if (Program.refDataParam.iLocalRemote == 0 || Program.refDataParam.iLocalRemote == 2) {
                byte bNo = 0;
                // Only the return code is used. The channel number written to bNo is discarded.
                uiGap = Program.apiSerial.CheckCHNO(ref bNo);
                if (0 != uiGap) {
                    ErrorLog.Instance.WriteLine("F00000000", "MainForm_procInit:002", "");
                    return START_ERR_CONNECT;
                }
            }

            Program.refDataParam.iCommSts = 3;

            return START_NOERR;
        }


        /// <summary>
        /// 終了ボタン クリック時
        /// </summary>
        private void btnEndClick_MainForm(object sender, EventArgs e) {
            int intRetKB;
            // The form is closed only on OK. Close still goes through MainForm_FormClosing, which
            // can cancel it.
            intRetKB = ReplyMessageBox.WarningMessageBoxOkCancel(constMessage.MSG_CONF_END);

            if (intRetKB == ReplyMessageBox.RETURN_OK) {
                Close();
                Dispose();
            }
        }
		#endregion

        /// <summary>
        /// 受付
        /// </summary>
        private void dispRecept() {
            // Hides the on-screen keyboard and disposes the old control before the new one is
            // created.
            AllDispClose();
            ucRecept = new UCRecept(this);

            // Mouse moves over the child control do not raise the form's MouseMove, so this relays
            // them to the exit-button check.
            ucRecept.MouseMoved += new MouseMoveEventHandler(this.OnMouseMoved);

            panelContent_MainForm.Controls.Add(ucRecept);
        }
        

        /// <summary>
        /// 画面を閉じる、AP切替に伴う画面のCLOSE処理
        /// </summary>
        private void AllDispClose() {
            KeyTextBox.KeyBordHide();

            if (ucRecept != null) {
                ucRecept.Dispose();
                ucRecept = null;
            }
        }


        /// <summary>
        /// メインフォームのスタイルを設定
        /// </summary>
        /// <param name="iCenterFlag">センターフラグ</param>
        private void setMainFormStyle(bool iCenterFlag) {
            setResize(iCenterFlag);
        }


        /// <summary>
        /// フォームがクローズする前に発生するイベント
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            uint uiGap = 0;

            //ポートOPEN時の多重起動チェックエラーされたインスタンスを使用して、COM,ファイルを操作しない
            if (m_iInitErr == START_ERR_MULTISTART) {
                Program.apiSerial = null;
                return;
            }

            // Reasons other than UserClosing, such as Windows shutdown or Application.Exit, skip
            // the client prompt and all cleanup below. A Close() call from code still counts as
            // UserClosing.
            if (e.CloseReason != CloseReason.UserClosing) {
                return;
            }

            //接続中のクライアント確認
            if (Program.commCmn.subpcDictList != null) {
                // The prompt appears only while at least one client is connected.
                if (Program.commCmn.subpcDictList.getClientCount() > 0) {
                    int iRtnCode = ReplyMessageBox.InformationMessageBoxOkCancel(constMessage.MSG_PART_WARMSG_ERROR_END_MSG);
                    // On Cancel the exit button is hidden so it only reappears when the cursor
                    // returns to it.
                    if (iRtnCode == ReplyMessageBox.RETURN_CANCEL) {
                        e.Cancel = true;

                        //終了ボタンを非表示にする
                        buttonExit.Visible = false;

                        //終了をキャンセル
                        return;
                    }
                }
            }

            // Receive events are disabled before the server stops and the port closes.
            e.Cancel = false;

            Program.apiSerial.DisableReceiveEvent();

            Program.serverComApi.StopServerComm();

            if (Program.commCmn.fAndon) {
                Program.andonServerComApi.ClosingClientComm();
            }

            //ＣＯＭポートクローズ
            uiGap = Program.apiSerial.Closing();
            // If closing the port fails, the method returns with apiSerial still set, no location
            // saved and ucRecept not disposed, but the close is not cancelled.
            if (uiGap != 0) {
                ReplyMessageBox.AfterApiMessageBoxOk();
                ErrorLog.Instance.WriteLine("F00000000", "MainForm_FormClosing:002", "");
                return;
            }

            Program.apiSerial = null;

            //解像度 or INIモードを切替で、前回位置保存をクリア 
            if (Program.refDataParam.iResolution != this.iGResolution) {
                this.Hide();
                Properties.Settings.Default.MyLocation = new Point(0,0);
                Properties.Settings.Default.Save();
            }else if( ResizeFrm.getIniOpeMode() == 1 ) {
                Properties.Settings.Default.MyLocation = this.Location;
                Properties.Settings.Default.Save();
            }

            if (ucRecept != null) {
                // Display processing is stopped before the control is disposed.
                ucRecept.StopdispProcessing();
                ucRecept.Dispose();
                ucRecept = null;
            }
        }

        /// <summary>
        /// フォームの表示方法設定
        /// </summary>
        private void setResize(bool iCenterFlag) {
            // Form, panel and full-screen sizing come first, because the exit button and info
            // label are placed from the resulting form size.
            ResizeFrm.chgForm(this, iCenterFlag, 3, false);
            ResizeFrm.chgPanel(this.panelContent_MainForm, 3);
            ResizeFrm.chgFullScreen(this, this.panelContent_MainForm);
            initExitButton();
            initLblInfo();
        }

        private void buttonExit_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// The button is hidden only when the cursor is really outside its bounds. Bounds and
        /// PointToClient are both in form client coordinates, since the button is a direct child of
        /// the form.
        /// </summary>
        private void buttonExit_MouseLeave(object sender, EventArgs e) {
            // Mono also raises MouseLeave when the button is shown under a resting pointer.
            if (!this.buttonExit.Bounds.Contains(this.PointToClient(Cursor.Position))) {
                this.buttonExit.Visible = false;
            }
        }

        private void FRMMain_MouseMove(object sender, MouseEventArgs e) {
            chkMouseMove();
        }

        //他コントロールにunhandledMouseMoveの代わり
        private void OnMouseMoved(Object s, EventArgs e) {
            chkMouseMove();
        }

        private void chkMouseMove() {
            // In mode 1 the button is never revealed by the cursor.
            if(ResizeFrm.getIniOpeMode() == 1 ) {
                return;
            }
            //カーソルのスクリーン座標を取得する
            Point mp = Cursor.Position;
            //カーソルの座標をフォーム上の座標に変換する
            Point cp = this.PointToClient(mp);

            int x = this.buttonExit.Location.X;
            // With a 64-pixel button, 64 / 4 * 3 = 48. The cursor must be above y 48 and right of
            // the button's left edge.
            int y = this.buttonExit.Size.Height / 4 * 3;

            if(cp.Y <y && cp.X > x){
                this.buttonExit.Visible = true;
            }
        }

        /// <summary>
        /// The button is right-aligned to the form width or the screen width, whichever is smaller.
        /// On a 956-wide form with a 1920-wide screen, x = 956 - 64 = 892.
        /// </summary>
        private void initExitButton(){
            //1-2はマウスカーソルで表示制御を行うためここでは表示しない
            this.buttonExit.Visible = false;

            int w = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int x;
            if(this.Size.Width < w){
                x = this.Size.Width - this.buttonExit.Size.Width;
            }else{
                x = w - this.buttonExit.Size.Width;
            }
            this.buttonExit.Location = new Point(x,0);
        }

        #region 参照モード追加に伴うキー操作関連
        /// <summary>
        /// lblInfo クリック
        /// </summary>
        private void lblInfo_Click(object sender, EventArgs e) {
            lblInfo.clearInfo();
        }

        /// <summary>
        /// lblInfoセット
        /// </summary>
        /// <param name="strInfo">表示する情報</param>
        public void lblInfo_DispInfo(string strInfo) {
            lblInfo.dispInfo(strInfo);
        }

        /// <summary>
        /// The label is placed bottom-right the same way, after chgObject may have resized it. A
        /// 300×100 label on a 956×530 form lands at (656, 430).
        /// </summary>
        private void initLblInfo() {
            this.lblInfo.Visible = false;
            ResizeFrm.chgObject(this.lblInfo, 3, false);

            int x, y, w, h;

            w = Screen.PrimaryScreen.Bounds.Width;
            if (this.Size.Width < w) {
                x = this.Size.Width - this.lblInfo.Size.Width;
            } else {
                x = w - this.lblInfo.Size.Width;
            }
            h = Screen.PrimaryScreen.Bounds.Height;
            if (this.Size.Height < h) {
                y = this.Size.Height - this.lblInfo.Size.Height;
            } else {
                y = h - this.lblInfo.Size.Height;
            }
            this.lblInfo.Location = new Point(x, y);
        }
        #endregion

        #region 移動検知
        /// <summary>
        /// The flag is set only while visible, so the Location set during InitializeComponent does
        /// not mark a move.
        /// </summary>
        protected override void OnMove(EventArgs e)
        {
            //Moveイベントの時は、まだ実際にはフォームが移動していない
            base.OnMove(e);
            //フォームが表示されているか調べる
            if (this.Visible)
            {
                //フォームが移動中であることを記録しておく
                this.moving = true;
            }
        }

        [System.Security.Permissions.SecurityPermission(
            System.Security.Permissions.SecurityAction.Demand,
            Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m)
        {
            // WM_EXITSIZEMOVE arrives once the user's move or resize loop ends. A single Refresh
            // then repaints the form after the move.
            if (m.Msg == WM_EXITSIZEMOVE)
            {
                //フォームが移動中であるか調べる
                if (this.moving)
                {
                    //フォームの位置を再描画する
                    this.Refresh();
                    //フォームの移動中を解除しておく
                    this.moving = false;
                }
            }
            //既定の処理にまかせる
            base.WndProc(ref m);
        }
		#endregion
		
        /// <summary>
        /// KeyPreview is on, so the form sees keys first and hands them to the reception control.
        /// </summary>
        private void FRMMain_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            ucRecept.UCRecept_KeyDown(sender, e);
        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing) {
            // components holds designer-created components. The child controls are disposed
            // through base.Dispose.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// The Location binding updates MyLocation on every location change, but the setting is
        /// written to disk only by Save in FormClosing.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRMMain));
            this.panelContent_MainForm = new System.Windows.Forms.Panel();
            this.lblInfo = new labelInfo();
            this.buttonExit = new buttonExit();
            this.SuspendLayout();
            // 
            // panelContent_MainForm
            // 
            this.panelContent_MainForm.BackColor = System.Drawing.SystemColors.ControlText;
            this.panelContent_MainForm.Location = new System.Drawing.Point(0, 0);
            this.panelContent_MainForm.Name = "panelContent_MainForm";
            this.panelContent_MainForm.Size = new System.Drawing.Size(960, 540);
            this.panelContent_MainForm.TabIndex = 12;
            // 
            // lblInfo
            // 
            this.lblInfo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.lblInfo.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblInfo.Location = new System.Drawing.Point(648, 431);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(300, 100);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInfo.Visible = false;
            this.lblInfo.Click += new System.EventHandler(this.lblInfo_Click);
            // 
            // buttonExit
            // 
            this.buttonExit.Image = ((System.Drawing.Image)(resources.GetObject("buttonExit.Image")));
            this.buttonExit.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.buttonExit.Location = new System.Drawing.Point(897, -2);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(64, 64);
            this.buttonExit.TabIndex = 13;
            this.buttonExit.Visible = false;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.buttonExit.MouseLeave += new System.EventHandler(this.buttonExit_MouseLeave);
            // 
            // FRMMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(956, 530);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.panelContent_MainForm);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", Properties.Settings.Default, "MyLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Location = Properties.Settings.Default.MyLocation;
            this.MaximizeBox = false;
            this.Name = "FRMMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ReplyCall";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FRMMain_KeyDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FRMMain_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
