/*
 * A read-only DataGridView that paints a tile bitmap behind each row and delays cell clicks. The
 * constructor loads every bitmap for the index from ResizeFrm.getResoIdx once, so an index change
 * after construction is not picked up. Rows are sized to the tile height, and setOperationMode
 * makes the grid five tiles tall. Cell clicks are held for 400 ms and then passed on once; clicks
 * made in between are dropped. The four public state bitmaps are loaded here but not used inside
 * this class.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    public class stateMsgDataGridView : DataGridView
    {
        /// <summary>
        /// Name of the column whose value picks each row's tile: an empty string gives the plain
        /// tile, and anything else gives the green one. Every bound row must have this column.
        /// </summary>
        private const string COLNAME_TOOLTIP = "ToolTip";
        /// <summary>
        /// Static, so painting in every instance of this grid takes the same lock.
        /// </summary>
        private static Object _Mutex = new Object();
        /// <summary>
        /// Set while a delayed cell click is pending; further cell clicks are dropped until the
        /// timer fires.
        /// </summary>
        private bool m_fLock;
        private System.Windows.Forms.Timer m_tTimer;
        /// <summary>
        /// Args of the click that started the timer; these are what reach CellClick.
        /// </summary>
        private DataGridViewCellEventArgs m_e;

        /// <summary>
        /// Each array holds three names and is indexed by ResizeFrm.getResoIdx(), which must be 0,
        /// 1 or 2.
        /// </summary>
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

        /// <summary>
        /// Loaded with the same index as the tiles; other code reads them.
        /// </summary>
        public Bitmap bmpStateWaitResp;
        public Bitmap bmpStateCallResp;
        public Bitmap bmpStateConfResp;
        public Bitmap bmpStateNG;
        public stateMsgDataGridView()
        {
            // 動作設定により、bitmap読込先を判別
            uint idx = ResizeFrm.getResoIdx();
            // Each bitmap is read as a manifest resource scoped by this type's namespace.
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
            // defStyle replaces RowsDefaultCellStyle further down, so only the properties set on
            // defStyle apply to rows.
            DataGridViewCellStyle defStyle = new DataGridViewCellStyle();

            this.EnableHeadersVisualStyles = false;
            // Columns are not created from the bound data; the caller must add them, including the
            // ToolTip column.
            this.AutoGenerateColumns = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.RowHeadersVisible = false;
            this.RowsDefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
            this.RowsDefaultCellStyle.SelectionBackColor = this.RowsDefaultCellStyle.BackColor;
            // Cells can be put into edit mode only from code, never by the user.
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
            defStyle.Font = new System.Drawing.Font("Dotum", 10F);
            defStyle.ForeColor = System.Drawing.Color.Black;
            defStyle.SelectionForeColor = System.Drawing.Color.Black;
            // Replacing the style drops the SelectionBackColor set earlier on the previous
            // RowsDefaultCellStyle.
            this.RowsDefaultCellStyle = defStyle;

            // Row height equals tile height, so each row holds exactly one tile.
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
            // Lets ResizeFrm reposition and resize the grid before the height is fixed to five
            // rows.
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
        /// After every bind, header-click sorting is turned off for all columns and no cell is left
        /// current.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            foreach (DataGridViewColumn col in this.Columns)
            {
                col.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            //フォーカスの位置を調整
            this.CurrentCell = null;
            // The base call raises DataBindingComplete after these changes, so handlers see
            // unsortable columns and no current cell.
            base.OnDataBindingComplete(e);
        }
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // base.OnCellClick is not called here. CellClick is raised only from Timer_Tick, 400
            // ms after the first click.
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
            // Raises CellClick with the saved args of the click that started the timer.
            base.OnCellClick(m_e);
            m_fLock = false;
        }
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            // Header cells, where RowIndex is -1, keep the default painting.
            if (e.RowIndex < 0)
            {
                return;
            }

            lock (_Mutex)
            {
                //times 列を描画するイベントかどうか調べる
                if (e.ColumnIndex == 0 && e.RowIndex >= 0 &&
                    (e.PaintParts & DataGridViewPaintParts.Background) ==
                    DataGridViewPaintParts.Background)
                {
                    // The tile is drawn at its own size from the cell's top-left corner, not
                    // stretched to the cell. Row height equals tile height, so only the width can
                    // differ from the cell.
                    System.Drawing.Rectangle newRect = e.CellBounds;
                    newRect.Width = this.m_bmpMsgTile.Width;
                    newRect.Height = this.m_bmpMsgTile.Height;
                    //背景イメージを描画する
                    //データバインドする時、フォーカスの設定を行わないので、この処理が必要
                    System.Drawing.Image tmpImage;
                    // The ToolTip cell value must not be null, or ToString throws. DBNull converts
                    // to an empty string and gets the plain tile.
                    if (Rows[e.RowIndex].Cells[COLNAME_TOOLTIP].Value.ToString() == "")
                    {
                        tmpImage = this.m_bmpMsgTile;
                    }
                    else
                    {
                        tmpImage = this.m_bmpMsgTileG;
                    }
                    // The tile goes down first, so the content painted next sits on top of it.
                    e.Graphics.DrawImage(tmpImage, newRect);

                    //背景とフォーカス以外のパーツを描画する
                    DataGridViewPaintParts paintParts = e.PaintParts &
                        ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
                    // Paints every part except background and focus, so text shows over the tile
                    // and no focus rectangle appears. Handled then stops the default painting.
                    e.Paint(e.ClipBounds, paintParts);

                    //ペイント処理終了
                    e.Handled = true;
                }
                else
                {
                    //背景とフォーカス以外のパーツを描画する
                    DataGridViewPaintParts paintParts = e.PaintParts &
                        ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
                    // Other columns also skip their background, so nothing is painted over any
                    // part of the column 0 tile that extends under them.
                    e.Paint(e.ClipBounds, paintParts);

                    //ペイント処理終了
                    e.Handled = true;
                }
            }
        }

    }
}
