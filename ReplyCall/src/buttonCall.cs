/*
 * Implements a call button as an image Label whose Click event is delayed and debounced. setStyle
 * shows a default image, and setOperationMode loads the off and on images for the index from
 * ResizeFrm.getResoIdx. A click, or a Return key passed to OnKey, shows the on image, starts a 400
 * ms timer and locks out further clicks. The tick restores the off image, raises the real Click
 * event and unlocks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall {
    class buttonCall : Label {
        private bool fLock = false;         // 連続クリック防止
        private Timer tTimer;

        // 画像切り替え
        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;
        /// <summary>
        /// Each array holds one resource per resolution index, so the index from getResoIdx must be
        /// 0, 1 or 2.
        /// </summary>
        private string[] pstrFileNameOff = new string[3] { "image.CallButtonOff_l.bmp", "image.CallButtonOff_m.bmp", "image.CallButtonOff_s.bmp" };
        private string[] pstrFileNameOn = new string[3] { "image.CallButtonOn_l.bmp", "image.CallButtonOn_m.bmp", "image.CallButtonOn_s.bmp" };

        // スタイル
        public buttonCall() {

            // スタイル
            setStyle();
        }

        // スタイル初期化
        public void setStyle() {

            // 基本スタイル設定
            this.Name = "buttonCall";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = ContentAlignment.TopLeft;                 // 画像左寄せ
            this.Text = "";                                             // テキストなし
            this.AutoSize = false;                                      // 自動サイズ無効

            // サイズ設定 (ベースは共通)
            Bitmap bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            // Sizes the control to the index-0 image without the 2-pixel margin; setOperationMode
            // later replaces both the image and the size.
            this.Size = new Size(bmpCallOff.Size.Width, bmpCallOff.Size.Height);

            // 本体部分に画像を貼る
            this.Image = bmpCallOff;
        }

        // 使用IFに応じて、解像度切替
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

            // While locked, clicks are dropped entirely, so a double click within 400 ms raises
            // Click only once.
            if (fLock == false) {

                // フラグ設定
                fLock = true;

                // デリゲートをTimerのTickイベントに関連付ける
                tTimer = new Timer();
                tTimer.Interval = 400;  // 400ms
                tTimer.Tick += new EventHandler(Timer_Tick);

                // クリックしたことが分かるように少しの時間だけ押下画像を表示
                this.Image = m_bmpCallOn;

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

            Image = m_bmpCallOff;

            // 本来のOnClickに戻る

            base.OnClick(e);

            // Unlocking only after base.OnClick means any click arriving while Click handlers run
            // is still ignored.
            fLock = false;
        }

        // 枠線は表示したくない
        protected override bool ShowFocusCues {
            get { return false; }
        }

        // バーコードリーダーからのエンター押下
        public void OnKey(object sender, KeyEventArgs e) {

            // Return is routed through OnClick so key presses get the same delay and lock as mouse
            // clicks.
            if (e.KeyData == Keys.Return) {
                OnClick(e);
            }
        }

    }
}
