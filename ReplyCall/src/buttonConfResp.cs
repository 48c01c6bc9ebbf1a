/*
 * A Label used as a two-state toggle button drawn from embedded bitmaps. The constructor shows the
 * index 0 off image with a two-pixel margin. setOperationMode must then load the off/on pair for
 * the index from ResizeFrm.getResoIdx and reposition the control. Each click flips the state and
 * swaps the image at once, but the Click event is raised only 400 ms later by a one-shot timer.
 * Clicks made during that wait are ignored, and getButtonSts reports the current state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    internal class buttonConfResp : Label
    {
        /// <summary>
        /// True from a click until its delayed Click event has been raised; while set, OnClick does
        /// nothing.
        /// </summary>
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;

        /// <summary>
        /// Indexed by ResizeFrm.getResoIdx(), so that index must be 0, 1 or 2, or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        string[] pstrFileNameOff = {
              "image.ConfRespButtonOff_l.bmp"                 // sp0
            , "image.ConfRespButtonOff_m.bmp"                 // sp1
            , "image.ConfRespButtonOff_s.bmp"                 // sp2
        };
        string[] pstrFileNameOn  = {
              "image.ConfRespButtonOn_l.bmp"                 // sp0
            , "image.ConfRespButtonOn_m.bmp"                 // sp1
            , "image.ConfRespButtonOn_s.bmp"                 // sp2
        };

        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;
        /// <summary>
        /// Toggle state; it starts false, so the first click shows the on image and makes
        /// getButtonSts return true.
        /// </summary>
        private bool bButtonEnable;

        public buttonConfResp()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "buttonConfResp";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;

            // This Bitmap constructor reads a manifest resource whose name is scoped by this
            // type's namespace.
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileNameOff[0]);
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);

            this.Image = BackupBitmap;
        }
        public void setOperationMode()
        {
            uint idx = ResizeFrm.getResoIdx();
            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn = new Bitmap(this.GetType(), pstrFileNameOn[idx]);
            this.Image = m_bmpCallOff;
            // Unlike setStyle, no two-pixel margin is added here, so the control is exactly the
            // bitmap size.
            this.Size = new System.Drawing.Size(m_bmpCallOff.Size.Width, m_bmpCallOff.Size.Height);
            ResizeFrm.chgLocation(this, 1u);
        }

        protected override void OnClick(EventArgs e)
        {
            // Until setOperationMode has run, both bitmaps are null, so a click here would clear
            // the image.
            if (!this.fLock)
            {
                System.Drawing.Bitmap tmpBitmap;
                if (bButtonEnable)
                {
                    bButtonEnable = false;
                    tmpBitmap = m_bmpCallOff;
                }
                else
                {
                    bButtonEnable = true;
                    tmpBitmap = m_bmpCallOn;
                }
                fLock = true;
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = 400;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = tmpBitmap;
                tTimer.Start();
            }
        }
        /// <summary>
        /// The timer is stopped and disposed before Click is raised, so it fires once. fLock is
        /// cleared only after the Click handlers return.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            tTimer.Stop();
            tTimer.Dispose();
            // Click handlers receive the timer's EventArgs, not the args of the original click.
            base.OnClick(e);
            fLock = false;
        }

        public bool getButtonSts()
        {
            return bButtonEnable;
        }
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }
    }
}
