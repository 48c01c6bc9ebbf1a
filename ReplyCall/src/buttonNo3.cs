/*
 * Image label used as a button. A click shows an on bitmap and raises Click at once, and after 200
 * ms a timer returns it to the off bitmap. setStyle takes its size from the first off image.
 * setOperationMode loads the resolution-specific pair, and it must be called before clicking
 * because the click and tick paths show those two fields.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    class buttonNo3 : Label
    {
        private const int BUTTON_TIMER = 200;

        private bool fLock = false;
        private Timer tTimer;

        public buttonNo3()
        {
            setStyle();
        }
        public void setStyle()
        {
            this.Name = "buttonNo3";
            this.SetStyle(ControlStyles.Selectable, false);

            this.ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap Cbmp = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            // Size is the bitmap size plus two pixels in width and height.
            this.Size = new Size(Cbmp.Size.Width + 2, Cbmp.Size.Height + 2);
            this.Image = Cbmp;
        }

        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        private String[] pstrFileNameOff = {"image.Tenkey03_l.bmp","image.Tenkey03_m.bmp","image.Tenkey03_s.bmp"};
        private String[] pstrFileNameOn  = {"image.Tenkey03_over_l.bmp","image.Tenkey03_over_m.bmp","image.Tenkey03_over_s.bmp"};

        public void setOperationMode()
        {
            // Must be 0, 1 or 2, since it indexes arrays of three file names.
            uint idx = ResizeFrm.getResoIdx();

            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[idx]);

            this.Image = m_bmpCallOff;
            this.Size = new Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1);
        }

        /// <summary>
        /// The first click raises Click and then starts the timer, so the handlers' run time comes
        /// before the 200 ms. A click during the timer disposes it, starts a new one and raises
        /// Click again, so repeated presses all count. With clicks at 0 ms and 180 ms, Click fires
        /// twice and the off image is shown again near 380 ms.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (fLock == false)
            {
                fLock = true;

                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;

                base.OnClick(e);

                tTimer.Start();
            }
            else
            {
                //タイマが動いていたら、クリックされたら改めてスタートさせて、中身だけは再呼出
                tTimer.Stop();
                tTimer.Dispose();

                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;

                tTimer.Start();

                base.OnClick(e);
            }

        }

        /// <summary>
        /// Runs once per timer because it stops and disposes it; it then restores the off image and
        /// unlocks.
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
        /// Wired as a KeyEventHandler so a key press counts as a click; subscribers receive the
        /// KeyEventArgs.
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }
}
