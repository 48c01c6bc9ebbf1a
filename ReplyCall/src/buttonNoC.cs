/*
 * A Label drawn as a key that flashes when pressed, using embedded off/on bitmaps.
 * setOperationMode must run first to load the pair for the index from ResizeFrm.getResoIdx and
 * reposition the control. Each click shows the on image and raises Click. It also starts a 200 ms
 * timer whose tick restores the off image and clears fLock. A click while the timer runs replaces
 * that timer, so the highlight lasts 200 ms from the last click. OnKey routes key events through
 * the same path.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    internal class buttonNoC : Label
    {
        private const int BUTTON_TIMER = 200;   // 200msecタイマ
        /// <summary>
        /// True while the highlight timer is running; it selects the restart branch in OnClick.
        /// </summary>
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;

        /// <summary>
        /// Indexed by ResizeFrm.getResoIdx(), so the index must be 0, 1 or 2.
        /// </summary>
        string[] pstrFileNameOff = {
              "image.TenkeyC_l.bmp"                 // sp0
            , "image.TenkeyC_m.bmp"                 // sp1
            , "image.TenkeyC_s.bmp"                 // sp2
        };
        string[] pstrFileNameOn = {
              "image.TenkeyC_over_l.bmp"                 // sp0
            , "image.TenkeyC_over_m.bmp"                 // sp1
            , "image.TenkeyC_over_s.bmp"                 // sp2
        };

        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        public buttonNoC()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "buttonNoC";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            // This two-pixel margin matches the one setOperationMode adds, so the size does not
            // change in width or height when the tier bitmaps replace the index 0 image, unless
            // their sizes differ.
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);

            this.Image  = BackupBitmap;
        }
        public void setOperationMode()
        {
            uint idx = ResizeFrm.getResoIdx();
            // Each call creates new bitmaps; the ones loaded earlier are dropped without being
            // disposed here.
            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn  = new Bitmap(this.GetType(), pstrFileNameOn [idx]);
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
                base.OnClick(e);
                // Click is raised before the timer starts, so handlers see the on image.
                tTimer.Start();
            }
            else
            {
                // The old timer is stopped and disposed before being replaced, so only the newest
                // timer's tick restores the off image.
                tTimer.Stop();
                tTimer.Dispose();
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;
                // In this branch the new timer starts before Click is raised, the reverse of the
                // first branch.
                tTimer.Start();
                base.OnClick(e);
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
        /// Matches KeyEventHandler; the KeyEventArgs becomes the EventArgs of the raised Click.
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }
}
