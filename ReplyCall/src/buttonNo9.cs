/*
 * Label acting as a push button that briefly shows a pressed image after each click. The
 * constructor loads a first-entry bitmap only to give an initial size. setOperationMode has to run
 * before clicks, since it loads the released and pressed bitmaps for the index from
 * ResizeFrm.getResoIdx. OnClick shows the pressed image and starts a 200 ms Windows Forms timer,
 * and Timer_Tick restores the released image; fLock and tTimer hold that shared state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonNo9 : System.Windows.Forms.Label
    {
        private const int BUTTON_TIMER = 200;
        /// <summary>
        /// Set by a click and cleared only when the timer tick restores the released image.
        /// </summary>
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;
        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        string[] pstrFileNameOff = {
                                    "image.Tenkey09_l.bmp"    //大
                                  , "image.Tenkey09_m.bmp"    //中
                                  , "image.Tenkey09_s.bmp" };  //小
        string[] pstrFileNameOn = {
                                    "image.Tenkey09_over_l.bmp"   //大
                                  , "image.Tenkey09_over_m.bmp"   //中
                                  , "image.Tenkey09_over_s.bmp"};  //小

        public buttonNo9()
        {
            setStyle();
        }
        /// <summary>
        /// 基本スタイルの設定
        /// </summary>
        public void setStyle()
        {
            this.Name = "buttonNo9";
            this.SetStyle(ControlStyles.Selectable, false);
            ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;

            Bitmap orgBmp = new Bitmap(this.GetType(), pstrFileNameOff[0]);

            // The label is two pixels wider and taller than the bitmap, e.g. 90×70 becomes 92×72.
            this.Size = new System.Drawing.Size(orgBmp.Size.Width + 2, orgBmp.Size.Height + 2);
            Image = orgBmp;
        }

        /// <summary>
        /// 解像度毎のスタイルを取得します。
        /// </summary>
        public void setOperationMode()
        {
            // Only 0, 1 and 2 are valid here; anything else throws on the array lookup.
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
                // Clicking again while pressed stops and disposes the old timer and starts a new
                // one, so the 200 ms restarts from this click; here Click is raised after the
                // timer starts.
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
            // Any key event is forwarded as a click, with its KeyEventArgs used as the EventArgs,
            // so it shows the same pressed image.
            OnClick(e);
        }
    }
}
