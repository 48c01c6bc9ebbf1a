/*
 * Image label used as a button that accepts at most one click per 200 ms. A click shows the on
 * bitmap, raises Click and starts a timer. Clicks arriving before the timer fires are ignored, and
 * the tick restores the off bitmap and unlocks. setOperationMode loads the resolution-specific
 * bitmaps and must run before clicks.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    class buttonNoAC : Label
    {
        private const int BUTTON_TIMER = 200;

        private bool fLock = false;
        private Timer tTimer;

        public buttonNoAC()
        {
            setStyle();
        }
        public void setStyle()
        {
            this.Name = "buttonNoAC";
            this.SetStyle(ControlStyles.Selectable, false);

            this.ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap Cbmp = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            // The label is two pixels larger than the bitmap in both directions.
            this.Size = new Size(Cbmp.Size.Width + 2, Cbmp.Size.Height + 2);
            this.Image = Cbmp;
        }

        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        private String[] pstrFileNameOff = { "image.TenkeyAC_l.bmp", "image.TenkeyAC_m.bmp", "image.TenkeyAC_s.bmp" };
        private String[] pstrFileNameOn = { "image.TenkeyAC_over_l.bmp", "image.TenkeyAC_over_m.bmp", "image.TenkeyAC_over_s.bmp" };

        public void setOperationMode()
        {
            // Indexes the three-entry arrays, so only 0 to 2 are valid.
            uint idx = ResizeFrm.getResoIdx();

            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[idx]);

            this.Image = m_bmpCallOff;
            this.Size = new Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1);
        }

        protected override void OnClick(EventArgs e)
        {
            //タイマが動いていない時だけ反応させる。
            if (fLock == false)
            {
                fLock = true;

                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;

                // Click handlers run before the timer starts, so the 200 ms lock begins after they
                // return. A click at 0 ms followed by one at 150 ms raises Click only once.
                base.OnClick(e);

                tTimer.Start();
            }
        }

        /// <summary>
        /// Disposes the one-shot timer, restores the off image and clears fLock so the next click
        /// is accepted.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            tTimer.Stop();
            tTimer.Dispose();

            this.Image = m_bmpCallOff;

            fLock = false;
        }

        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Has the KeyEventHandler signature so a key event can trigger the same click path,
        /// passing its KeyEventArgs on.
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }
}
