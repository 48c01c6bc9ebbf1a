/*
 * A bitmap label that acts as a tenkey button. setOperationMode loads the released and pressed
 * bitmaps for the current resolution index, so it must run before clicks. A click shows the
 * pressed bitmap, raises Click, and starts a 200 ms timer whose tick restores the released bitmap.
 * The shared fLock flag and tTimer field connect OnClick and Timer_Tick. OnKey routes key presses
 * through the same click path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    partial class buttonNo4 : Label
    {
        /// <summary>
        /// Milliseconds the pressed bitmap stays visible after the last click.
        /// </summary>
        private const int BUTTON_TIMER = 200;

        /// <summary>
        /// True from a click until Timer_Tick restores the released bitmap.
        /// </summary>
        private bool fLock = false;
        private Timer tTimer;
        /// <summary>
        /// Indexed by ResizeFrm.getResoIdx, so its entries must line up with pstrFileNameOn.
        /// </summary>
        private string[] pstrFileNameOff = new string[] {
            "image.Tenkey04_l.bmp",
            "image.Tenkey04_m.bmp",
            "image.Tenkey04_s.bmp",
        };

        private string[] pstrFileNameOn = new string[] {
            "image.Tenkey04_over_l.bmp",
            "image.Tenkey04_over_m.bmp",
            "image.Tenkey04_over_s.bmp",
        };

        private Bitmap m_bmpCallOff;
        private Bitmap m_bmpCallOn;

        public buttonNo4()
        {
            setStyle();
        }

        public void setStyle()
        {
            Name = "buttonNo4";
            SetStyle(ControlStyles.Selectable, false);
            ImageAlign = ContentAlignment.TopLeft;
            Text = "";
            AutoSize = false;            

            Bitmap bmp = new Bitmap(GetType(), pstrFileNameOff[0]);
            // Two pixels larger than the bitmap each way, e.g. a 40x30 image gives a 42x32 label.
            Size = new Size(bmp.Size.Width + 2, bmp.Size.Height + 2);
            Image = bmp;
        }

        public void setOperationMode()
        {
            uint uIdxReso = ResizeFrm.getResoIdx();

            m_bmpCallOff = new Bitmap(GetType(), pstrFileNameOff[uIdxReso]);
            m_bmpCallOn = new Bitmap(GetType(), pstrFileNameOn[uIdxReso]);

            Image = m_bmpCallOff;
            Size = new Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1);
        }

        protected override void OnClick(EventArgs e)
        {
            if (!fLock) {
                fLock = true;

                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);

                //自身を押す。
                Image = m_bmpCallOn;
                base.OnClick(e);

                //タイマースタート
                tTimer.Start();
            }
            else {
                //押された後いったんとめる
                tTimer.Stop();
                // A repeat click inside the pressed period replaces the timer, so the released
                // bitmap returns 200 ms after the last click.
                tTimer.Dispose();

                //タイマー
                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);

                //自身を押す。
                Image = m_bmpCallOn;

                tTimer.Start();

                base.OnClick(e);
            }
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            tTimer.Stop();
            tTimer.Dispose();

            //自身を離す
            Image = m_bmpCallOff;

            fLock = false;
        }

        protected override bool ShowFocusCues
        {
            get { return (false); }
        }

        /// <summary>
        /// The KeyEventArgs is passed on as the click's EventArgs.
        /// </summary>
        public void OnKey(Object sender, KeyEventArgs e)
        {
            OnClick(e);
        }

    }
}
