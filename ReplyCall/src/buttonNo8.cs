/*
 * Label acting as a push button that shows a pressed image for a short time after each click. The
 * constructor loads a first-entry bitmap only for the initial size. setOperationMode must run
 * before any click, because it loads the released and pressed bitmaps for the index from
 * ResizeFrm.getResoIdx. OnClick shows the pressed image and starts a 200 ms Windows Forms timer
 * whose tick restores the released image; fLock and tTimer carry that state between OnClick and
 * Timer_Tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonNo8 : System.Windows.Forms.Label
    {
        private const int BUTTON_TIMER = 200;
        /// <summary>
        /// True from a click until Timer_Tick puts the released image back.
        /// </summary>
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;
        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;
        string[] pstrFileNameOff = {
                                    "image.Tenkey08_l.bmp"    //大
                                  , "image.Tenkey08_m.bmp"    //中
                                  , "image.Tenkey08_s.bmp"};   //小

        string[] pstrFileNameOn = {
                                    "image.Tenkey08_over_l.bmp"   //大
                                  , "image.Tenkey08_over_m.bmp"   //中
                                  , "image.Tenkey08_over_s.bmp"};   //小      
        public buttonNo8()
        {
            setStyle();
        }
        /// <summary>
        /// 基本スタイルの設定
        /// </summary>
        public void setStyle()
        {
            this.Name = "buttonNo8";
            this.SetStyle(ControlStyles.Selectable, false);
            ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;

            Bitmap orgBmp = new Bitmap(this.GetType(), pstrFileNameOff[0]);

            // Two pixels are added on each axis, e.g. a 100×80 bitmap gives a 102×82 label.
            this.Size = new System.Drawing.Size(orgBmp.Size.Width + 2, orgBmp.Size.Height + 2);
            Image = orgBmp;
        }

        /// <summary>
        /// 解像度毎のスタイルを取得します。
        /// </summary>
        public void setOperationMode()
        {
            // Must be 0, 1 or 2 to index both file name arrays.
            uint uiState = ResizeFrm.getResoIdx();

            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[uiState]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[uiState]);
            Image = m_bmpCallOff;


            this.Size = new System.Drawing.Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1);

        }
        protected override void OnClick(EventArgs e)
        {
            if (fLock == false)
            {
                fLock = true;
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;

                tTimer.Tick += new System.EventHandler(Timer_Tick);
                Image = m_bmpCallOn;
                base.OnClick(e);
                tTimer.Start();
            }
            else
            {
                // A click during the pressed period throws away the running timer and starts a
                // fresh one, so the released image returns 200 ms after the latest click; Click is
                // raised here only after the new timer starts.
                tTimer.Stop();
                tTimer.Dispose();
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;

                tTimer.Tick += new System.EventHandler(Timer_Tick);
                Image = m_bmpCallOn;
                tTimer.Start();
                base.OnClick(e);
            }
        }

        /// <summary>
        /// 押下表示を元の画像に戻す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Timer_Tick(object sender, EventArgs e)
        {
            tTimer.Stop();
            tTimer.Dispose();
            Image = m_bmpCallOff;

            fLock = false;

        }
        /// <summary>
        /// フォーカス＆選択状態の枠線の制御
        /// </summary>
        /// ☆ Label派生クラス独自のプロパティ ☆
        /// <returns></returns>
        protected override bool ShowFocusCues { get { return false; } }

        /// <summary>
        /// キー操作イベント(ShowDialog に限ってのみ動作と考えて良い)
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            // The KeyEventArgs serves as the click's EventArgs, so any key goes through the same
            // pressed-image path as a mouse click.
            OnClick(e);
        }
    }
}
