/*
 * Read-only grid of fixed messages, with column 0 drawn over a tile bitmap that changes for the
 * selected row. A cell click is held for 400 ms: the arguments are stored, the grid repaints to
 * show the selected tile, and the base CellClick is raised when the timer fires. Row height
 * follows the tile height. The tile bitmaps are static, so the grid constructed last decides them
 * for every instance. Up and Down move the selection, and every other key is consumed by the grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    //2012/05/12 デリゲートを使うために拡張
    public class sendMsgDataGridView : DataGridView
    {
        private bool m_fLock = false;
        private Timer m_tTimer;
        /// <summary>
        /// Static, so it is shared by all instances and replaced each time a grid is constructed.
        /// </summary>
        private static Bitmap m_bmpMsgTile;
        private static Bitmap m_bmpMsgTileSel;
        /// <summary>
        /// Holds the click arguments between OnCellClick and Timer_Tick.
        /// </summary>
        private DataGridViewCellEventArgs m_e;

        /// <summary>
        /// Only stored and read back through SetMessageCount and getMessageCount; nothing else in
        /// this class uses it.
        /// </summary>
        private int iMessageCount;

        /// <summary>
        /// 表示する定型文の数
        /// </summary>
        /// <param name="iMessageCount"></param>
        public void SetMessageCount(int iMessageCount)
        {
            this.iMessageCount = iMessageCount;
        }

        /// <summary>
        /// 表示する定型文の数
        /// </summary>
        public int getMessageCount()
        {
            return iMessageCount;
        }

        private String[] pstrFileName = {"image.MessageTile_l.bmp",
                                         "image.MessageTile_m.bmp",
                                         "image.MessageTile_s.bmp"};

        private String[] pstrSelectFileName = {"image.MessageTileSelect_l.bmp",
                                               "image.MessageTileSelect_m.bmp",
                                               "image.MessageTileSelect_s.bmp"};

        public sendMsgDataGridView()
        {
            // Picks one of the three tile files and must be 0 to 2.
            uint idx = ResizeFrm.getResoIdx();
            m_bmpMsgTile = new Bitmap(this.GetType(), pstrFileName[idx]);
            m_bmpMsgTileSel = new Bitmap(this.GetType(), pstrSelectFileName[idx]);

            // Must come after the bitmaps load, because setStyle reads the tile height for the row
            // template.
            this.setStyle();
        }

        public void setStyle()
        {
            DataGridViewCellStyle dgvCellStyle = new DataGridViewCellStyle()
            ;
            EnableHeadersVisualStyles = false;
            AutoGenerateColumns = false;                    // 列は自分で明示的に記述する
            BorderStyle = System.Windows.Forms.BorderStyle.None;	                // 境界線無し
            CellBorderStyle = DataGridViewCellBorderStyle.None;
            RowHeadersVisible = false;	                    // 行ヘッダ無し
            EditMode = DataGridViewEditMode.EditProgrammatically;	// コード側による書込み禁止
            AllowUserToResizeColumns = false;               // 列サイズ変更禁止
            AllowUserToResizeRows = false;                  // 行サイズ変更禁止
            AllowUserToOrderColumns = false;                // 列順序変更禁止
            AllowDrop = false;                              // ドラッグアドロップ禁止

            // 行追加禁止
            AllowUserToAddRows = false;
            // 行削除禁止
            AllowUserToDeleteRows = false;
            // 行追加禁止
            AllowUserToAddRows = false;
            // 削除禁止
            AllowUserToDeleteRows = false;
            // 列サイズ変更禁止
            AllowUserToResizeColumns = false;
            // 行サイズ変更禁止
            AllowUserToResizeRows = false;
            // 列ヘッダーを非表示
            ColumnHeadersVisible = false;
            // コード側による書込み禁止
            EditMode = DataGridViewEditMode.EditProgrammatically;
            // visual style を使用しない
            EnableHeadersVisualStyles = false;
            // マルチセレクトを禁止
            MultiSelect = false;
            // 行ヘッダーを非表示
            RowHeadersVisible = false;
            // オートサイズモード無し
            AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgvCellStyle.BackColor = Color.White;
            dgvCellStyle.Font = new Font("HGｺﾞｼｯｸE", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(128)));
            RowsDefaultCellStyle = dgvCellStyle;
            // Each row is one tile tall; for example, a 60-pixel tile gives 60-pixel rows.
            RowTemplate.Height = m_bmpMsgTile.Size.Height;
            RowTemplate.MinimumHeight = m_bmpMsgTile.Size.Height;
            RowTemplate.ReadOnly = true;
            RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // With full-row selection and MultiSelect off, SelectedRows holds at most one row,
            // which OnCellPainting relies on.
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ScrollBars = ScrollBars.Vertical;
            // セルエラー非表示
            ShowCellErrors = false;
            // ツールチップは無し
            ShowCellToolTips = false;
            // 編集アイコンを無しに設定
            ShowEditingIcon = false;
            // 行エラー非表示
            ShowRowErrors = false;

        }
        public void setOperationMode()
        {
            // Whatever height this call leaves is replaced just below with ten tile heights; a
            // 60-pixel tile gives a 600-pixel grid.
            ResizeFrm.chgObject(this, 1, false);

            //文字が拡大すると収まり切らないため、高さを設定
            this.Height = m_bmpMsgTile.Size.Height * 10;

        }
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Runs after each data bind: every column is made unsortable and the current cell is
        /// cleared.
        /// </summary>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // 各列にソート禁止を設定
            foreach (DataGridViewColumn columns in Columns)
            {
                columns.SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            //カレントを消す
            CurrentCell = null;

            base.OnDataBindingComplete(e);
        }

        /// <summary>
        /// While m_fLock is set, further clicks are dropped. Refresh repaints right away so the
        /// selected tile shows before the handlers run 400 ms later.
        /// </summary>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            //ロックされていなかったら処理をする
            if (m_fLock == false)
            {
                m_fLock = true;

                m_tTimer = new Timer();
                m_tTimer.Interval = 400;
                m_tTimer.Tick += new EventHandler(Timer_Tick);

                m_e = e;

                m_tTimer.Start();
                this.Refresh();
            }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            m_tTimer.Stop();
            m_tTimer.Dispose();

            // Raises CellClick with the stored arguments about 400 ms after the click, then
            // unlocks.
            base.OnCellClick(m_e);

            //処理を終了
            m_fLock = false;
        }

        /// <summary>
        /// Header cells (RowIndex below 0) keep default painting. Column 0 has its background
        /// replaced by a tile image. All data cells are then painted without background or focus
        /// parts and marked handled, so no focus rectangle is drawn.
        /// </summary>
        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            Bitmap bmp;

            // 列、行ヘッダのセルの場合は、ここでは処理しない
            if (e.RowIndex < 0)
            {
                return;
            }

            // 列のセルで、背景を描く場合
            if (e.ColumnIndex == 0
                && e.RowIndex >= 0
                && (e.PaintParts & DataGridViewPaintParts.Background)
                == DataGridViewPaintParts.Background)
            {

                //選択された時と、それ以外で画像を変更
                int iSelectRow = 99999;
                // Leaves the index of the last selected row, which is the only one here. With no
                // selection it stays 99999, so rows below that index all get the plain tile.
                foreach (DataGridViewRow rows in SelectedRows)
                {
                    iSelectRow = rows.Index;
                }
                if (e.RowIndex != iSelectRow)
                {
                    bmp = m_bmpMsgTile;
                }
                else
                {
                    bmp = m_bmpMsgTileSel;
                }


                Rectangle newBounds = e.CellBounds;
                // The tile is drawn at its own size from the cell's top-left corner, not stretched
                // to fit the cell.
                newBounds.Width = bmp.Width;
                newBounds.Height = bmp.Height;
                e.Graphics.DrawImage(bmp, newBounds);

                DataGridViewPaintParts pp = e.PaintParts
                    & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
                e.Paint(e.ClipBounds, pp);
                e.Handled = true;
                return;
            }

            DataGridViewPaintParts pp1 = e.PaintParts
                    & ~(DataGridViewPaintParts.Background | DataGridViewPaintParts.Focus);
            e.Paint(e.ClipBounds, pp1);
            e.Handled = true;

        }
        // デザイナサポートに必要なメソッドです。
        // このメソッドをコード エディターで変更しないでください
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            this.RowTemplate.Height = 21;

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Up or Down with a current cell selects column 0 of that row and then lets the base class
        /// move. Any other key, or any key with no current cell, returns true: the key counts as
        /// handled and the grid does nothing with it, for example Enter or PageDown.
        /// </summary>
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (e.KeyData == Keys.Down && CurrentCell != null )
            {
                Rows[CurrentCell.RowIndex].Cells[0].Selected = true;
                return ProcessDownKey(e.KeyData);
            }
            else
                if (e.KeyData == Keys.Up && CurrentCell != null)
                {
                    Rows[CurrentCell.RowIndex].Cells[0].Selected = true;
                    return ProcessUpKey(e.KeyData);
                }

            return true;
        }

    }
}
