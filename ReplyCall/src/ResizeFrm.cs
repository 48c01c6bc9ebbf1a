using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using REPLYCOMMON;
using System.IO;

namespace ReplyCall
{
    /// <summary>
    /// Status header image. Each image array is indexed by ResizeFrm.getResoIdx(): 0 is the _l
    /// bitmap, 1 the _m bitmap and 2 the _s bitmap. The index must stay within 0 to 2.
    /// </summary>
    internal class labelStateHeader : Label
    {
        string[] pstrFileName = {
              "image.StateHeader_l.bmp"                 // sp0
            , "image.StateHeader_m.bmp"                 // sp1
            , "image.StateHeader_s.bmp"                 // sp2
        };
        public labelStateHeader()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "labelStateHeader";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            // The large (_l) bitmap is used until setOperationMode picks the one for the current
            // resolution.
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileName[0]);
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width, BackupBitmap.Size.Height);


            this.Image = BackupBitmap;
        }
        public void setOperationMode()
        {
            // Swaps in the resolution-specific bitmap and resizes to it plus a 2-pixel margin,
            // then moves the control through ResizeFrm.chgLocation.
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileName[ResizeFrm.getResoIdx()]);

            this.Image = BackupBitmap;
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1u);
        }
    }

    /// <summary>
    /// Clear key drawn as an image. A click shows the pressed bitmap for 200 ms and then returns to
    /// the normal one.
    /// </summary>
    internal class buttonNoC : Label
    {
        private const int BUTTON_TIMER = 200;   // 200msecタイマ
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;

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
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);

            this.Image  = BackupBitmap;
        }
        /// <summary>
        /// Must run before the first click. Until then m_bmpCallOn and m_bmpCallOff are null, and a
        /// click would show no image.
        /// </summary>
        public void setOperationMode()
        {
            uint idx = ResizeFrm.getResoIdx();
            m_bmpCallOff = new Bitmap(this.GetType(), pstrFileNameOff[idx]);
            m_bmpCallOn  = new Bitmap(this.GetType(), pstrFileNameOn [idx]);
            this.Image = m_bmpCallOff;
            this.Size = new System.Drawing.Size(m_bmpCallOff.Size.Width + 2, m_bmpCallOff.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1u);
        }
        /// <summary>
        /// Every click raises Click, including clicks during the 200 ms pressed display. A click
        /// while locked restarts the timer, so the pressed image stays until 200 ms after the last
        /// click.
        /// </summary>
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
                tTimer.Start();
            }
            else
            {
                tTimer.Stop();
                tTimer.Dispose();
                tTimer = new System.Windows.Forms.Timer();
                tTimer.Interval = BUTTON_TIMER;
                tTimer.Tick += new EventHandler(Timer_Tick);
                this.Image = m_bmpCallOn;
                tTimer.Start();
                base.OnClick(e);
            }
        }
        /// <summary>
        /// Disposes its own timer. OnClick creates a new one on every press, so none is reused.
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
        /// Lets a key handler press this button as if it were clicked.
        /// </summary>
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }

    /// <summary>
    /// 00 key. It behaves the same as buttonNoC: the click is raised at once and the pressed image
    /// is shown for 200 ms after the last press.
    /// </summary>
    internal class buttonNo0 : Label
    {
        private const int BUTTON_TIMER = 200;   // 200msecタイマ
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
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);


            this.Image = BackupBitmap;
        }
        public void setOperationMode()
        {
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
                base.OnClick(e);
                tTimer.Start();
            }
            else
            {
                tTimer.Stop();
                tTimer.Dispose();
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
        public void OnKey(object sender, KeyEventArgs e)
        {
            OnClick(e);
        }
    }

    /// <summary>
    /// Toggle button. Each accepted press flips its state and image at once. The Click event is
    /// raised only 400 ms later from the timer.
    /// </summary>
    internal class buttonConfResp : Label
    {
        private bool fLock = false;
        private System.Windows.Forms.Timer tTimer;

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
            this.Size = new System.Drawing.Size(m_bmpCallOff.Size.Width, m_bmpCallOff.Size.Height);
            ResizeFrm.chgLocation(this, 1u);
        }

        protected override void OnClick(EventArgs e)
        {
            // Presses during the 400 ms wait are ignored and do not toggle.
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
        private void Timer_Tick(object sender, EventArgs e)
        {
            tTimer.Stop();
            tTimer.Dispose();
            // Raised after the lock period, so Click handlers already see the new state from
            // getButtonSts.
            base.OnClick(e);
            fLock = false;
        }

        /// <summary>
        /// true after an odd number of accepted presses, starting from false.
        /// </summary>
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


    /// <summary>
    /// Status message grid. Column 0 is drawn as a tile bitmap, and the row height is fixed to the
    /// tile height.
    /// </summary>
    public class stateMsgDataGridView : DataGridView
    {
        private const string COLNAME_TOOLTIP = "ToolTip";
        /// <summary>
        /// Static, so painting is serialized across all instances of this grid.
        /// </summary>
        private static Object _Mutex = new Object();
        private bool m_fLock;
        private System.Windows.Forms.Timer m_tTimer;
        private DataGridViewCellEventArgs m_e;

        string[] pstrBmpMsgTile = {
              "image.StateTile_l.bmp"                 // sp0
            , "image.StateTile_m.bmp"                 // sp1
            , "image.StateTile_s.bmp"                 // sp2
        };

        string[] pstrBmpMsgTileG  = {
              "image.StateTile_l-Green.bmp"                 // sp0
            , "image.StateTile_m-Green.bmp"                 // sp1
            , "image.StateTile_s-Green.bmp"                 // sp2
        };

        string[] pstrBmpStateWaitResp  = {
              "image.StateWaitResp_l.bmp"                 // sp0
            , "image.StateWaitResp_m.bmp"                 // sp1
            , "image.StateWaitResp_s.bmp"                 // sp2
        };

        string[] pstrBmpStateCallResp  = {
              "image.StateCallResp_l.bmp"                 // sp0
            , "image.StateCallResp_m.bmp"                 // sp1
            , "image.StateCallResp_s.bmp"                 // sp2
        };

        string[] pstrBmpStateConfResp  = {
              "image.StateConfResp_l.bmp"                 // sp0
            , "image.StateConfResp_m.bmp"                 // sp1
            , "image.StateConfResp_s.bmp"                 // sp2
        };
        string[] pstrBmpStateNG          = {
              "image.StateNG_l.bmp"                 // sp0
            , "image.StateNG_m.bmp"                 // sp1
            , "image.StateNG_s.bmp"                 // sp2
        };


        private Bitmap m_bmpMsgTile;

        private Bitmap m_bmpMsgTileG;

        public Bitmap bmpStateWaitResp;
        public Bitmap bmpStateCallResp;
        public Bitmap bmpStateConfResp;
        public Bitmap bmpStateNG;
        /// <summary>
        /// Bitmaps load before setStyle because setStyle takes the row height from m_bmpMsgTile.
        /// </summary>
        public stateMsgDataGridView()
        {
            // 動作設定により、bitmap読込先を判別
            uint idx = ResizeFrm.getResoIdx();
            m_bmpMsgTile = new Bitmap(this.GetType(), pstrBmpMsgTile[idx]);
            m_bmpMsgTileG = new Bitmap(this.GetType(), pstrBmpMsgTileG[idx]);
            bmpStateWaitResp = new Bitmap(this.GetType(), pstrBmpStateWaitResp[idx]);
            bmpStateCallResp = new Bitmap(this.GetType(), pstrBmpStateCallResp[idx]);
            bmpStateConfResp = new Bitmap(this.GetType(), pstrBmpStateConfResp[idx]);
            bmpStateNG       = new Bitmap(this.GetType(), pstrBmpStateNG[idx]);
            setStyle();
            this.Refresh();
        }

        public void setStyle()
        {
            DataGridViewCellStyle defStyle = new DataGridViewCellStyle();

            this.EnableHeadersVisualStyles = false;
            this.AutoGenerateColumns = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.RowHeadersVisible = false;
            this.RowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.RowsDefaultCellStyle.SelectionBackColor = this.RowsDefaultCellStyle.BackColor;
            this.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.AllowUserToOrderColumns = false;
            this.AllowDrop = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.EditMode = DataGridViewEditMode.EditProgrammatically;
            this.EnableHeadersVisualStyles = false;
            this.MultiSelect = false;
            this.RowHeadersVisible = false;
            // The style's selection colours match the normal ones, so a selected row looks the
            // same as an unselected one.
            defStyle.Font = new System.Drawing.Font("Dotum", 10F);
            defStyle.ForeColor = System.Drawing.Color.Black;
            defStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.RowsDefaultCellStyle = defStyle;

            this.RowTemplate.Height       = this.m_bmpMsgTile.Size.Height;
            this.RowTemplate.MinimumHeight= this.m_bmpMsgTile.Size.Height;
            this.RowTemplate.ReadOnly = true;
            this.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ScrollBars = ScrollBars.Vertical;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.ShowCellErrors = false;
            this.ShowCellToolTips = true;
            this.ShowEditingIcon = false;
            this.ShowRowErrors = false;
        }

        public void setOperationMode()
        {
            ResizeFrm.chgObject(this, 1u, false);
            // 備考 行の高さは1行 Font=10なら40 だと5行表示
            this.Height  = this.m_bmpMsgTile.Size.Height * 5;
        }

        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Turns off sorting on every bound column and clears the current cell, so a rebind shows
        /// no selected row.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn col in this.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            //フォーカスの位置を調整
            this.CurrentCell = null;
            base.OnDataBindingComplete(e);
        }
        /// <summary>
        /// The cell click is passed on 400 ms later. Clicks in the meantime are dropped, and only
        /// the first click's arguments are kept in m_e.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (!m_fLock)
            {
                m_fLock = true;
                m_tTimer = new System.Windows.Forms.Timer();
                m_tTimer.Interval = 400;
                m_tTimer.Tick += new EventHandler(Timer_Tick);
                m_e = e;
                m_tTimer.Start();
            }
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            m_tTimer.Stop();
            m_tTimer.Dispose();
            base.OnCellClick(m_e);
            m_fLock = false;
        }
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            bool __lockWasTaken = false;

            // Header cells (row index -1) keep the default painting.
            if (e.RowIndex < 0)
            {
                return;
            }

            try
            {
                System.Threading.Monitor.Enter(_Mutex, ref __lockWasTaken);
                //times 列を描画するイベントかどうか調べる
                if (e.ColumnIndex == 0 && e.RowIndex >= 0 &&
                    (e.PaintParts & DataGridViewPaintParts.Background) ==
                    DataGridViewPaintParts.Background)
                {
                    System.Drawing.Rectangle newRect = e.CellBounds;
                    newRect.Width = this.m_bmpMsgTile.Width;
                    newRect.Height = this.m_bmpMsgTile.Height;
                    //背景イメージを描画する
                    //データバインドする時、フォーカスの設定を行わないので、この処理が必要
                    System.Drawing.Image tmpImage;
                    // A row is marked with the green tile when its ToolTip cell has text, and gets
                    // the plain tile when it is empty. The row therefore needs a "ToolTip" column.
                    if (Rows[e.RowIndex].Cells[COLNAME_TOOLTIP].Value.ToString() == "")
                    {
                        tmpImage = this.m_bmpMsgTile;
                    }
                    else
                    {
                        tmpImage = this.m_bmpMsgTileG;
                    }
                    e.Graphics.DrawImage(tmpImage, newRect);

                    //背景とフォーカス以外のパーツを描画する
                    DataGridViewPaintParts paintParts = e.PaintParts &
                        ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
                    e.Paint(e.ClipBounds, paintParts);

                    //ペイント処理終了
                    e.Handled = true;
                }
                else
                {
                    //背景とフォーカス以外のパーツを描画する
                    DataGridViewPaintParts paintParts = e.PaintParts &
                        ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
                    e.Paint(e.ClipBounds, paintParts);

                    //ペイント処理終了
                    e.Handled = true;
                }
            }
            finally
            {
                if (__lockWasTaken) System.Threading.Monitor.Exit(_Mutex);
            }
        }

    }

    /// <summary>
    /// Text box that opens the on-screen keyboard when clicked.
    /// </summary>
    class KeyTextBox : System.Windows.Forms.TextBox
    {
        public const string SCRKEYBOARD_PROC = @"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe";
        /// <summary>
        /// Checked once per process. Every later instance reuses the result of the first existence
        /// check.
        /// </summary>
        private static bool m_fExistChk = false;
        private static bool m_fExistKeyProcFile = false;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int FindWindow(
            string lpClassName,
            string lpWindowName);
        public const int WM_COPYDATA = 0x4A;
        public const int WM_USER = 0x400;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MINIMIZE = 0xF020;
        public const int SC_CLOSE = 0xF060;

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int SendMessage(
                int hWnd, // handle to destination window 
                int Msg, // message 
                int wParam, // first message parameter 
                int lParam // second message parameter 
                );
        public KeyTextBox()
            : base()
        {
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            if (!m_fExistChk)
            {
                m_fExistChk = true;
                if (System.IO.File.Exists(SCRKEYBOARD_PROC))
                {
                    m_fExistKeyProcFile = true;
                }
            }
        }
        public void stopProcess_KeyBord()
        {
            if (!m_fExistKeyProcFile)
            {
                return;
            }
            KeyBordHide();
        }
        public static void KeyBordHide()
        {
            int Handle;
            // Finds the on-screen keyboard window by class name and closes it with SC_CLOSE. If it
            // is not open, nothing is sent.
            Handle = KeyTextBox.FindWindow("IPTip_Main_Window", "");
            if (Handle != 0)
            {
                KeyTextBox.SendMessage(Handle, KeyTextBox.WM_SYSCOMMAND, KeyTextBox.SC_CLOSE, 0);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The keyboard opens only when getIniOpeMode() returns 0, and only if the executable
            // was found.
            if (ResizeFrm.getIniOpeMode() == 0) //点灯確認の場合のみキーボードを表示させる
            {
                if (!m_fExistKeyProcFile)
                {
                    return;
                }
                try
                {
                    System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(SCRKEYBOARD_PROC);
                    p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // Failures to start the keyboard are ignored, so a click never raises an
                    // exception to the form.
                    System.Diagnostics.Process.Start(p);
                }
                catch
                { }
            }
        }
    }


    /// <summary>
    /// Flat black 64x64 menu button. Because it is not selectable, it does not take focus away from
    /// the text box.
    /// </summary>
    internal class buttonBaseMenu : Button
    {
        public buttonBaseMenu()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "buttonBaseMenu";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.Size = new System.Drawing.Size(64, 64);
            this.BackColor = System.Drawing.Color.Black;
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Text = "";
        }
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }
    }

    internal class buttonBaseGray : Button
    {
    }
}
