/*
 * A Label drawn as a key that flashes when pressed, using embedded off/on bitmaps.
 * setOperationMode must run first to load the pair for the index from ResizeFrm.getResoIdx. Each
 * click shows the on image, raises Click at once, and starts a 200 ms timer whose tick restores
 * the off image. A click while the timer runs discards that timer and starts a new one, so every
 * click still raises Click and the highlight lasts 200 ms from the last click. OnKey sends key
 * events down the same path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    internal class buttonNo0 : Label
    {
        private const int BUTTON_TIMER = 200;   // 200msecタイマ
        /// <summary>
        /// True while the highlight timer is running; it makes OnClick take the restart branch.
        /// </summary>
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;

        string[] pstrFileNameOff = {
              "image.Tenkey00_l.bmp"                 // sp0
            , "image.Tenkey00_m.bmp"                 // sp1
            , "image.Tenkey00_s.bmp"                 // sp2
        };
        string[] pstrFileNameOn  = {
              "image.Tenkey00_over_l.bmp"                 // sp0
            , "image.Tenkey00_over_m.bmp"                 // sp1
            , "image.Tenkey00_over_s.bmp"                 // sp2
        };
        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        public buttonNo0()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "buttonNo0";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            // The control is two pixels larger than the bitmap in each direction; with TopLeft
            // alignment, the spare pixels sit on the right and bottom.
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);


            this.Image = BackupBitmap;
        }
        public void setOperationMode()
        {
            // The index must be 0, 1 or 2, or the array lookup throws.
            uint idx = ResizeFrm.getResoIdx();
            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[idx]);
            this.Image = m_bmpCallOff;
            this.Size = new System.Drawing.Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1u);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!this.fLock)
            {
                fLock = true;
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;
                // Click is raised before the timer starts, so handlers run while the on image is
                // shown.
                base.OnClick(e);
                tTimer.Start();
            }
            else
            {
                // The pending timer is discarded so its tick cannot restore the off image early;
                // the new timer's tick, 200 ms after this click, does it instead.
                tTimer.Stop();
                tTimer.Dispose();
                // This off image is replaced by the on image a few lines below in the same call.
                this.Image = m_bmpCallOff;
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;
                base.OnClick(e);
                tTimer.Start();
            }
        }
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
        /// Its signature fits KeyEventHandler, so it can be attached to a key event. The
        /// KeyEventArgs is passed on as the click's EventArgs, which raises Click.
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }
}
