/*
 * Implements a toggle button as an image Label that records whether a server reply is being
 * awaited. setStyle shows a default image, and setOperationMode loads the off and on images for
 * the resolution index from ResizeFrm.getResoIdx, sizing the control to the off image plus 2
 * pixels. Each accepted click flips the waiting flag and shows the matching image at once. A 400
 * ms timer then raises the real Click event and releases the lock, and getButtonSts reports the
 * flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall {
    class buttonCallResp : Label {
        private bool fLock = false;            
        private Timer tTimer;

        // 画像切り替え
        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        // SERVER応答待ち状態
        private bool bButtonEnable;
        private string[] pstrFileNameOff = new string[3] { "image.CallRespButtonOff_l.bmp", "image.CallRespButtonOff_m.bmp", "image.CallRespButtonOff_s.bmp" };
        private string[] pstrFileNameOn = new string[3] { "image.CallRespButtonOn_l.bmp", "image.CallRespButtonOn_m.bmp", "image.CallRespButtonOn_s.bmp" };

        // スタイル
        public buttonCallResp() {
            // スタイル設定
            setStyle();
        }

        // スタイル初期化
        public void setStyle() {

            // 基本スタイル設定
            this.Name = "buttonCallResp";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);            // フォーカス不可
            this.ImageAlign = ContentAlignment.TopLeft;                                     // 画像左寄せ
            this.Text = "";                                                                 // テキストなし
            this.AutoSize = false;                                                          // 自動サイズ無効

            // サイズ設定
            Bitmap    bmpResp   = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            this.Size = new Size(bmpResp.Size.Width, bmpResp.Size.Height);

            // 本体部分に画像を貼る
            this.Image = bmpResp;

        }

        /// <summary>
        /// Example: if getResoIdx returns 1, the _m resources are loaded, and a 300 by 100 off
        /// bitmap gives a 302 by 102 control.
        /// </summary>
        public void setOperationMode() {

            // 画像取得
            uint uiResoulutionIdx = ResizeFrm.getResoIdx();
            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[uiResoulutionIdx]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[uiResoulutionIdx]);

            // 本体部分に画像を貼る
            this.Image = m_bmpCallOff;

            // 切り替わったタイミングで画像のサイズも切り替わるので、その都度サイズ取得しなおし
            // 枠線のピクセルが隠れるのを防ぐために+2
            this.Size = new Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);

            // 座標微調整
            ResizeFrm.chgLocation(this, (uint)ResizeFrm.SIZETYPE.NORMAL);
        }


        protected override void OnClick(EventArgs e) {

            // Clicks during the 400 ms lock neither toggle the flag nor change the image.
            if (fLock == false) {

                Bitmap bmpButtonSts;

                // SERVER応答待ちボタンのON/OFF処理
                if (bButtonEnable == true) {
                    // The flag flips before the delayed Click, so handlers reading getButtonSts
                    // already see the new state: off to on at the first click, and back to off at
                    // the second.
                    bButtonEnable = false;                                          // サーバ待ち解除
                    bmpButtonSts = m_bmpCallOff;

                }
                else {
                    bButtonEnable = true;                                           // サーバ待ち
                    bmpButtonSts = m_bmpCallOn;
                }

                // フラグ設定
                fLock = true;

                // デリゲートをTimerのTickイベントに関連付ける
                tTimer = new Timer();
                tTimer.Interval = 400;  // 400ms
                tTimer.Tick += new EventHandler(Timer_Tick);

                // 状態に応じた画像を表示
                this.Image = bmpButtonSts;

                // Timerを開始する。
                tTimer.Start();
            }
        }
        // Tickイベントのデリゲート　（一定時間後起動）
        private void Timer_Tick(object sender, EventArgs e) {

            // Timerを止める
            tTimer.Stop();

            // Timerを破棄
            tTimer.Dispose();

            // 本来のOnClickに戻る
            base.OnClick(e);

            // Unlike buttonCall, the image is not reset here, so the toggled image stays until the
            // next accepted click.
            fLock = false;
        }

        // SERVERからの応答状態取得
        public bool getButtonSts() {
            // True means the on image is shown and a server reply is awaited; the flag starts
            // false.
            return bButtonEnable;
        }

        // 常に枠線は表示したくない
        protected override bool ShowFocusCues {
            get { return false; }
        }

    }
}
