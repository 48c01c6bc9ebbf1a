/*
 * Base class for pink buttons that show a press before acting. A click darkens the background and
 * starts a 200 ms timer. Only when the timer fires is the colour restored and the Click event
 * raised. fLock makes any clicks inside that window do nothing.
 */
using System;

using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonBasePink: Button
    {
        /// <summary>
        /// Delay in milliseconds between the press and the delayed Click event.
        /// </summary>
        private const int BUTTON_TIMER = 200;

        private bool fLock = false;
        private Timer tTimer;

        public buttonBasePink()
        {
            setStyle();
        }
        private void setStyle()
        {
            this.Name = "buttonBasePink";
            this.SetStyle(ControlStyles.Selectable, false);

            this.Size = new Size(370, 60);

            this.ImageAlign = ContentAlignment.MiddleRight;
            this.TextAlign = ContentAlignment.MiddleCenter;
            this.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.Font = new Font("MigMix 1P", 20, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.FlatStyle = FlatStyle.Standard;

            this.Text = "";

            this.BackColor = Color.FromArgb(255, 174, 201);
        }

        protected override void OnClick(EventArgs e)
        {
            // While fLock is true a new click is dropped; Timer_Tick clears it after the Click
            // handlers have run.
            if (fLock == false)
            {
                fLock = true;

                tTimer = new Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.BackColor = Color.FromArgb(255, 117, 162);

                tTimer.Start();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Each press gets a fresh timer, so it is stopped and disposed here so that it fires
            // only once.
            tTimer.Stop();
            tTimer.Dispose();
            this.BackColor = Color.FromArgb(255, 174, 201);

            // Click subscribers run here about 200 ms after the press, and they receive the
            // timer's EventArgs rather than those of the original click.
            base.OnClick(e);
            fLock = false;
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
