/*
 * Provides a small form for registering a new send-message code with its text, or for updating or
 * deleting an existing one, all applied to the sendMsg object the caller passes in. The
 * constructor used picks the mode: the one-argument form opens in new mode (2), and the
 * code-and-text form opens in edit mode (1) with the code locked and the delete button shown.
 * Saving validates the input, adjusts the code's letter case, then calls addLine and writeCsv.
 * Deleting confirms first, then calls delLine and writeCsv. After either succeeds, fRefreshe is
 * set and the form closes; in ResizeFrm mode 1 the window position is restored on load and stored
 * in MsgEditLocation on close.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic;
using REPLYCOMMON;

namespace ReplyCall
{
    /// <summary>
    ///  送信ｺｰﾄﾞ・ｽﾃｰﾀｽ登録/編集画面
    /// </summary>
    // --------------------------------------------------------------------------
    /// <summary>
    /// FRMMsgEdit 
    /// </summary>
    // --------------------------------------------------------------------------
    public class FRMMsgEdit : Form
    {
        /// <summary>
        /// Used as the text of the code label.
        /// </summary>
        private const string SENDMSG_CD = "コード";
        private const string SENDMSG_MSG = "メッセージ";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMsgCd;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Label lblTitle;
        private btnAdd btnAdd;
        private btnCancel btnCan;
        private btnDelete btnDel;
        private KeyTextBox txtMsg;
        private KeyTextBox txtMsgCd;

        /// <summary>
        /// 2 means new registration and 1 means edit. btnAdd_Click and txtMsgCd_Click branch on
        /// this value.
        /// </summary>
        private uint m_mode;
        /// <summary>
        /// Starts false and becomes true only after writeCsv succeeds in add or delete. It stays
        /// false after cancel, a failed check or a failed write, so the caller can read it once the
        /// form closes.
        /// </summary>
        public bool fRefreshe;
        /// <summary>
        /// Not owned by this form: addLine and delLine change the caller's object directly, and
        /// writeCsv persists it.
        /// </summary>
        private sendMsg m_clsSendMsg;

        #region 初期化処理

        /// -------------------------------------------------------------
        /// <summary>
        /// FRMMsgEdit
        /// </summary>
        /// <remarks>
        /// 直後呼出： Initializeメソッド
        /// </remarks>
        // -------------------------------------------------------------
        public FRMMsgEdit(sendMsg clsSendMsg)
        {
            InitializeComponent();

            // 送信メッセージへのﾎﾟｲﾝﾀを設定
            this.m_clsSendMsg = clsSendMsg;
            // 新規登録モードとして起動
            this.m_mode = 2;     // 新規
            // New mode labels the save button "登録" and hides delete, because there is no stored
            // line to remove yet.
            this.btnAdd.Text = "登録";
            this.btnDel.Visible = false;
            this.txtMsgCd.Enabled = true;
            this.fRefreshe = false;

            this.txtMsgCd.Focus();
        }
        // -------------------------------------------------------------
        /// <summary>
        /// FRMMsgEdit
        /// </summary>
        /// <param name="clsSendMsg">送信メッセージ格納用構造体</param>
        /// <param name="strMsgCd">メッセージコード</param>
        /// <param name="strMsg">メッセージ表示文</param>
        /// <remarks>
        /// 直後呼出： Initializeメソッド
        /// </remarks>
        // -------------------------------------------------------------
        public FRMMsgEdit(sendMsg clsSendMsg, string strMsgCd, string strMsg)
        {
            InitializeComponent();

            // 送信メッセージへのﾎﾟｲﾝﾀを設定
            this.m_clsSendMsg = clsSendMsg;
            // Edit mode fills both boxes from the caller's values. The code box is then disabled,
            // so only the message text can change.
            this.txtMsgCd.Text = strMsgCd;
            this.txtMsg.Text = strMsg;
            // 編集モードとして起動
            this.m_mode = 1;        // 編集
            this.txtMsgCd.Enabled = false;
            // In edit mode the same button acts as "更新" and goes through btnAdd_Click, which skips
            // chkMsgCd because the code is fixed.
            this.btnAdd.Text = "更新";
            this.btnDel.Visible = true;
        }
        #endregion

        #region コンポーネントで生成されたコード

        //-------------------------------------------------
        /// <summary>
        /// 使用しているリソースに後始末をします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合  true、破棄されない場合は false です。</param>
        //-------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //-------------------------------------------------
        /// <summary>
        /// 画面コンポーネントの初期化
        /// </summary>
        //-------------------------------------------------
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRMMsgEdit));
            this.lblMsgCd = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtMsgCd = new KeyTextBox();
            this.txtMsg = new KeyTextBox();
            this.btnDel = new btnDelete();
            this.btnCan = new btnCancel();
            this.btnAdd = new btnAdd();
            this.SuspendLayout();
            // 
            // lblMsgCd
            // 
            this.lblMsgCd.Font = new System.Drawing.Font("ＭＳ 明朝", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblMsgCd.Location = new System.Drawing.Point(107, 80);
            this.lblMsgCd.Name = "lblMsgCd";
            this.lblMsgCd.Size = new System.Drawing.Size(99, 32);
            this.lblMsgCd.TabIndex = 3;
            this.lblMsgCd.Text = SENDMSG_CD;
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("ＭＳ 明朝", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(111, 133);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(97, 42);
            this.lblMsg.TabIndex = 4;
            this.lblMsg.Text = "内容";
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(84, 39, 175);
            this.lblTitle.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(598, 50);
            this.lblTitle.TabIndex = 18;
            this.lblTitle.Text = "送信コード編集";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtMsgCd
            // 
            this.txtMsgCd.Font = new System.Drawing.Font("ＭＳ 明朝", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMsgCd.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.txtMsgCd.Location = new System.Drawing.Point(214, 77);
            this.txtMsgCd.MaxLength = 2;
            this.txtMsgCd.Name = "txtMsgCd";
            this.txtMsgCd.Size = new System.Drawing.Size(114, 31);
            this.txtMsgCd.TabIndex = 1;
            // 
            // txtMsg
            // 
            this.txtMsg.Font = new System.Drawing.Font("ＭＳ 明朝", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMsg.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtMsg.Location = new System.Drawing.Point(214, 130);
            this.txtMsg.MaxLength = 10;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.Size = new System.Drawing.Size(263, 31);
            this.txtMsg.TabIndex = 2;
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.FromArgb(255, 174, 201);
            this.btnDel.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDel.Location = new System.Drawing.Point(224, 201);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(161, 42);
            this.btnDel.TabIndex = 4;
            this.btnDel.Text = "削除";
            this.btnDel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnCan
            // 
            this.btnCan.BackColor = System.Drawing.Color.FromArgb(248, 252, 171);
            this.btnCan.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCan.Image = ((System.Drawing.Image)(resources.GetObject("btnCan.Image")));
            this.btnCan.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCan.Location = new System.Drawing.Point(404, 202);
            this.btnCan.Name = "btnCan";
            this.btnCan.Size = new System.Drawing.Size(161, 42);
            this.btnCan.TabIndex = 5;
            this.btnCan.Text = "閉じる";
            this.btnCan.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnCan.UseVisualStyleBackColor = false;
            this.btnCan.Click += new System.EventHandler(this.btnCan_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.FromArgb(167, 202, 237);
            this.btnAdd.Font = new System.Drawing.Font("ＭＳ Ｐ明朝", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.Location = new System.Drawing.Point(45, 201);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(161, 42);
            this.btnAdd.TabIndex = 3;
            this.btnAdd.Text = "登録";
            this.btnAdd.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // FRMMsgEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(188, 194, 199);
            this.ClientSize = new System.Drawing.Size(594, 273);
            this.Controls.Add(this.txtMsgCd);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnCan);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblMsgCd);
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", global::ReplyCall.Properties.Settings.Default, "MsgEditLocation", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Location = global::ReplyCall.Properties.Settings.Default.MsgEditLocation;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRMMsgEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FRMMsgEdit_FormClosed);
            this.Load += new System.EventHandler(this.FRMMsgEdit_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        // --------------------------------------------------------------------------
        /// <summary>
        /// フォーム設定 
        /// </summary>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void setResize()
        {
            // The form and the labels and text boxes are resized through ResizeFrm with argument
            // 3. The labels pass an extra false, and the text boxes leave it out.
            ResizeFrm.chgForm(this, false, 3, false);
            ResizeFrm.chgObject(this.lblTitle, 3, false);
            ResizeFrm.chgObject(this.lblMsgCd, 3, false);
            ResizeFrm.chgObject(this.lblMsg, 3, false);
            ResizeFrm.chgObject(this.txtMsgCd, 3);
            ResizeFrm.chgObject(this.txtMsg, 3);
            // Each custom button sets itself up through its own setOperationMode.
            this.btnCan.setOperationMode();
            this.btnDel.setOperationMode();
            this.btnAdd.setOperationMode();
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 追加処理
        /// </summary>
        /// <param name="sender"></param>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // 新規登録時のみメッセージコードの入力チェック
            if (this.m_mode == 2)
            {
                // The code is checked only in new mode. On success chkMsgCd also writes the
                // normalized code back into txtMsgCd, so the text read below is already converted.
                if (chkMsgCd() == false)
                {
                    return;
                }
            }

            // メッセージ表示文の入力チェック
            if (chkMsg() == false)
            {
                return;
            }
            // ｷｰﾎﾞｰﾄﾞﾌｯｸを停止する。
            this.txtMsg.stopProcess_KeyBord();

            // メッセージコードを機種にあわせて変換する。
            string strMsgCd = this.txtMsgCd.Text;
            // The code as it stands in the box is kept and passed to addLine next to the
            // case-adjusted code.
            string strMsgCdOrg = strMsgCd;      // 画面表示のためのメッセージコードの退避領域
            // 特定メッセージコード種別の場合はB,Dを小文字で登録する
            if (Program.refDataParam.iSpecificMsgCodeType == 0)
            {
                // With type 0, the code is uppercased and then B and D are lowercased. For
                // example, "1d" becomes "1D" and then "1d", and "ab" becomes "AB" and then "Ab".
                strMsgCd = strMsgCd.ToUpper();
                strMsgCd = strMsgCd.Replace('B', 'b');
                strMsgCd = strMsgCd.Replace('D', 'd');
            }
            else
            {
                // With any other type value, the code is only uppercased, so "1d" becomes "1D".
                strMsgCd = strMsgCd.ToUpper();
            }
            string strMsg = this.txtMsg.Text;
            // 送信文写しに組み込む
            this.m_clsSendMsg.addLine(strMsgCdOrg, strMsgCd, strMsg);
            // ファイル書込！
            bool ret = this.m_clsSendMsg.writeCsv();
            // If the write fails, an error code and a message are set and shown, and the form
            // stays open with fRefreshe unchanged.
            if (ret == false)
            {
                LastError.Set("W90001018");
                LastError.SetMessage("送信メッセージファイルの書込みに失敗しました。\r\nメッセージファイルが壊れている可能性があります。");
                ReplyMessageBox.AfterApiMessageBoxOk();
                return;
            }
            // This is reached only after a successful write, so the caller sees true only when the
            // file was written.
            this.fRefreshe = true;
            this.Close();
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 閉じる処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void btnCan_Click(object sender, EventArgs e)
        {
            this.Close();
            // Stops the keyboard hook on txtMsg, as the add and delete paths do before they write.
            this.txtMsg.stopProcess_KeyBord();
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// 削除処理
        /// </summary>
        /// <param name="sender"></param>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void btnDel_Click(object sender, EventArgs e)
        {
            // 確認メッセージの表示（OK/Cancel）
            if (ReplyMessageBox.InformationMessageBoxOkCancel(constMessage.MSG_CONF_DELETE) == ReplyMessageBox.RETURN_CANCEL)
            {
                // Choosing Cancel in the confirmation leaves the sendMsg object and the file
                // untouched.
                return;
            }
            // ｷｰﾎﾞｰﾄﾞﾌｯｸを停止する。
            this.txtMsg.stopProcess_KeyBord();
            // メッセージコードを機種にあわせて変換する。(全角を半角に変換)
            string strMsgCd = Strings.StrConv(this.txtMsgCd.Text, VbStrConv.Narrow, 0);
            // 送信文写しを削除
            this.m_clsSendMsg.delLine(strMsgCd);
            // ファイル書込！
            bool blnRet = this.m_clsSendMsg.writeCsv();
            // Same failure handling as in add: the error is shown, the form stays open, and
            // fRefreshe keeps its value.
            if (blnRet == false)
            {
                // エラー
                LastError.Set("W90001018");
                LastError.SetMessage("送信メッセージファイルの書込みに失敗しました。\r\nメッセージファイルが壊れている可能性があります。");
                ReplyMessageBox.AfterApiMessageBoxOk();
                return;
            }
            // Set only after delLine and a successful writeCsv.
            this.fRefreshe = true;
            this.Close();
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// メッセージコード入力チェック
        /// </summary>
        /// <returns>入力された値に問題がない場合はtrue<br />問題がある場合はfalse</returns>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private bool chkMsgCd()
        {
            // メッセージコードの入力チェック
            if (Util.chkHissu(this.txtMsgCd) == false)
            {
                ReplyMessageBox.WarningMessageBoxOk("コードが入力されていません。");
                this.txtMsgCd.Focus();
                return false;
            }

            // メッセージコードを全角から半角に変換する
            string strMsgCd = Strings.StrConv(this.txtMsgCd.Text, VbStrConv.Narrow, 0);
            // Applies the same case rules as btnAdd_Click, but after converting full-width input
            // to half-width. This way the hex and duplicate checks see the code in the form it
            // will be stored in.
            strMsgCd = strMsgCd.ToUpper();
            if (Program.refDataParam.iSpecificMsgCodeType == 0)
            {
                strMsgCd = strMsgCd.Replace('B', 'b');
                strMsgCd = strMsgCd.Replace('D', 'd');
            }
            else
            {
                strMsgCd = strMsgCd.ToUpper();
            }
            // Util.chkHexString is given the case-adjusted string. Any failure focuses the code
            // box and stops the save.
            if (Util.chkHexString(strMsgCd) == false)
            {
                ReplyMessageBox.WarningMessageBoxOk("コードは１６進数で入力してください。");
                this.txtMsgCd.Focus();
                return false;
            }

            // ０が入力されていたら登録不可
            string tmpmsg = this.txtMsgCd.Text;
            // Compared against the text as typed, not the converted string. Only the exact values
            // "00" and "0" are rejected here.
            if ((tmpmsg == "00") || (tmpmsg == "0"))
            {
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WARMSG_NG_MSGCD_0);
                this.txtMsgCd.Focus();
                return false;
            }
            // 先頭が0の場合は削除してから登録
            if ("0".Equals(tmpmsg.Substring(0, 1)))
            {
                // This warning does not stop registration. Processing continues with the shortened
                // code.
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WARMSG_NOLEADINGCHAR);
                // A single leading zero is dropped from the converted code, so "0a" becomes "A". The
                // duplicate check below runs on the shortened code in its stored form.
                strMsgCd = strMsgCd.Substring(1, strMsgCd.Length - 1);
            }
            // コードは既に存在するか
            bool bRet = m_clsSendMsg.chkMsgCd(strMsgCd);
            // A true result from the sendMsg object's chkMsgCd rejects the code with the "exists"
            // warning.
            if (bRet == true)
            {
                ReplyMessageBox.WarningMessageBoxOk(constMessage.MSG_PART_WRN_EXIST);
                this.txtMsgCd.Focus();
                return false;
            }
            // Writes the normalized code back to the box. This is how btnAdd_Click receives the
            // converted value, for example "0b" with type 0 arriving as "b".
            this.txtMsgCd.Text = strMsgCd;
            return true;
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// メッセージ表示文の入力チェック
        /// </summary>
        /// <returns>入力された値に問題がない場合はtrue<br />問題がある場合はfalse</returns>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private bool chkMsg()
        {
            // 入力チェック
            if (Util.chkHissu(this.txtMsg) == false)
            {
                // An empty message is rejected when Util.chkHissu returns false, and focus moves
                // to the message box. chkMsg runs in both modes.
                ReplyMessageBox.WarningMessageBoxOk("メッセージが入力されていません。");
                this.txtMsg.Focus();
                return false;
            }

            return true;
        }
        /// <summary> 
        /// フォームロード処理
        /// </summary> 
        /// <remarks></remarks>
        /// -------------------------------------------------
private void FRMMsgEdit_Load(object sender, EventArgs e)
{
// The form is hidden before it is resized and positioned.
this.Hide();
//画面のリサイズ
setResize();

//画面位置復元
if (ResizeFrm.getIniOpeMode() == 1)
{
    // Runs only when ResizeFrm.getIniOpeMode() returns 1. A stored position of (0,0) centers the
    // form on its owner instead. For example, an owner at (100,100) sized 800×600 with this form
    // at 600×300 gives (200,250). Without an owner, the position set in InitializeComponent stays.
    if (Properties.Settings.Default.MsgEditLocation.X == 0 &&
        Properties.Settings.Default.MsgEditLocation.Y == 0)
    {
            if (Owner != null)
            {
                //親フォームの中心に表示
                this.Location = new Point(
                Owner.Location.X + (Owner.Width - this.Width) / 2,
                Owner.Location.Y + (Owner.Height - this.Height) / 2);
            }
    }
    else
    {
         //保存された位置を復元
         this.Location = Properties.Settings.Default.MsgEditLocation;
    }
}
}

        // --------------------------------------------------------------------------
        /// <summary> 
        /// メッセージ編集ｺｰﾄﾞﾃｷｽﾄﾎﾞｯｸｽクリック処理 
        /// </summary> 
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void txtMsgCd_Click(object sender, EventArgs e)
        {
            // メッセージ名称編集後は、ｷｰﾎﾞｰﾄﾞﾌｯｸ中止
            if (this.m_mode != 2)
            {
                // In edit mode, clicking the code box stops the keyboard hook on txtMsg. In new
                // mode it does nothing.
                this.txtMsg.stopProcess_KeyBord();
            }
        }

        private void txtMsgCd_TextChanged(object sender, EventArgs e)
        {
        }

        // --------------------------------------------------------------------------
        /// <summary>
        /// フォームを閉じたときに画面位置を保存 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        // --------------------------------------------------------------------------
        private void FRMMsgEdit_FormClosed(object sender, FormClosedEventArgs e)
        {
            //ﾘｻｲｽﾞモード
            if (ResizeFrm.getIniOpeMode() == 1)
            {
                //設定を保存
                Properties.Settings.Default.MsgEditLocation = this.Location;
            }
        }

    }
}
