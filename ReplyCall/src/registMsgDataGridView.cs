/*
 * A read-only DataGridView with a fixed look and delayed click handling. The constructor applies
 * the styling, and data binding turns off column sorting and clears the current cell. Cell clicks
 * are held back 400 ms, so repeated clicks in that window raise the CellClick event only once. The
 * three private fields carry that click state from OnCellClick to the timer's Tick handler.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    /// <summary>
    /// リマイクスデータグリッドビュークラス
    /// </summary>
    public class registMsgDataGridView : DataGridView
    {
        #region メンバ変数定義
        /// <summary>
        /// ロック（連続クリック対応）
        /// </summary>
        private bool m_fLock;

        /// <summary>
        /// タイマー（連続クリック対応）
        /// </summary>
        private Timer m_tTimer;

        /// <summary>
        /// 引数用（連続クリック対応）
        /// </summary>
        private DataGridViewCellEventArgs m_e;
        #endregion
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public registMsgDataGridView()
        {
            //データテーブルの見た目設定
            setStyle();
        }

        /// <summary>
        /// Several properties are set twice, and the later assignment wins. The header and row
        /// style objects are replaced wholesale further down, so the header ends up 14.25 pt on
        /// RGB(128,128,255) and the rows 20.25 pt, discarding the earlier HotTrack colour and 20 pt
        /// fonts.
        /// </summary>
        public void setStyle()
        {
            DataGridViewCellStyle columnHeaderStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle1;
            DataGridViewCellStyle dataGridViewCellStyle2;

            this.EnableHeadersVisualStyles = false;
            // Columns must be defined by the caller; binding a data source adds none of its own.
            this.AutoGenerateColumns = false;
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ColumnHeadersDefaultCellStyle.ForeColor = System.Drawing.Color.White;
            this.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.ColumnHeadersDefaultCellStyle.Font = new Font("MigMix 1P", 20, FontStyle.Bold);
            this.RowHeadersVisible = false;
            this.RowsDefaultCellStyle.BackColor = Color.White;
            this.DefaultCellStyle.Font = new Font("MigMix 1P", 20F, FontStyle.Bold);
            // Together with RowTemplate.ReadOnly below, this means the user cannot open a cell for
            // editing.
            this.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.AllowUserToResizeColumns = false;
            this.AllowUserToResizeRows = false;
            this.AllowUserToOrderColumns =  false;
            this.AllowDrop = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            //ユーザによる列ヘッダーの大きさ変更許可プロパティ、列の大きさを変更不可に設定
            this.AllowUserToResizeColumns = false;
            //ユーザによる行ヘッダーの大きさ変更許可プロパティ、行の大きさを変更不可に設定
            this.AllowUserToResizeRows = false;

            // Assigned as the alternating-row style, so every second row is AliceBlue while the
            // rest stay white.
            columnHeaderStyle.BackColor = Color.AliceBlue;
            this.AlternatingRowsDefaultCellStyle = columnHeaderStyle;
            this.BorderStyle = BorderStyle.None;
            this.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            
            dataGridViewCellStyle1 = new DataGridViewCellStyle();
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(128, 128, 255);
            dataGridViewCellStyle1.Font = new Font("MigMix 1P", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            dataGridViewCellStyle1.ForeColor = Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            // With resizing disabled the header stays 30 pixels high, and the header text wraps
            // within it.
            ColumnHeadersHeight = 30;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            EnableHeadersVisualStyles = false;
            MultiSelect = false;
            RowHeadersVisible = false;
            dataGridViewCellStyle2 = new DataGridViewCellStyle();
            dataGridViewCellStyle2.BackColor = Color.White;
            dataGridViewCellStyle2.Font = new Font("MigMix 1P", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            RowsDefaultCellStyle = dataGridViewCellStyle2;
            // Rows are 50 pixels high and can be neither resized nor edited.
            RowTemplate.Height = 50;
            RowTemplate.ReadOnly = true;
            RowTemplate.Resizable = DataGridViewTriState.False;
            ScrollBars = ScrollBars.Vertical;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            ShowCellErrors = false;
            ShowCellToolTips = false;
            ShowEditingIcon = false;
            ShowRowErrors = false;
        }
        /// <summary>
        /// フォーカス枠を表示しない
        /// </summary>
        protected override bool ShowFocusCues { get { return false; } }  

        #region イベント
        /// <summary>
        /// 結合
        /// </summary>
        /// <param name="e">引き数。</param>
        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            // Runs after each binding: clicking a header can no longer sort, so rows keep the
            // order the data source gives them.
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            // Clears the current cell the grid picks after binding, so no row starts out
            // highlighted until the user clicks.
            this.CurrentCell = null;
            base.OnDataBindingComplete(e);
        }

        /// <summary>
        /// セルのクリック
        /// </summary>
        /// <param name="e">引き数。</param>
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            // The timer is a System.Windows.Forms.Timer, so Tick runs on the UI thread, the same
            // thread as the click. The first click sets the lock, stores its arguments and starts
            // a fresh 400 ms timer; clicks while locked are dropped. For example, clicks at 0 and
            // 150 ms raise CellClick once, near 400 ms, for the first click's cell. Tick stops and
            // disposes the timer, calls base.OnCellClick, and clears the lock only after that
            // returns.
            if (!m_fLock)
            {
                //ロック
                m_fLock = true;
                //タイマー作成
                m_tTimer = new Timer();
                //間隔指定
                m_tTimer.Interval = 400;
                //引数設定
                m_tTimer.Tick += new EventHandler(Timer_Tick);
                //引数を変数へのぶん投げ
                m_e = e;
                //タイマースタート（実行）
                m_tTimer.Start();
                // Redraws the grid immediately, while the CellClick event itself waits for the
                // timer.
                this.Refresh();
            }
        }
        #endregion

        #region プライベート関数
        /// <summary>
        /// タイマーtick
        /// </summary>
        /// <param name="sender">呼び出し元ｵﾌﾞｼﾞｪｸﾄ</param>
        /// <param name="e">引数指定（使わない）</param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            //タイマー終了（重要）
            m_tTimer.Stop();
            //タイマー解放（重要）
            m_tTimer.Dispose();

            //自分の持つクリックイベントハンドラへ投げる
            base.OnCellClick(m_e);

            //ロック解除
            m_fLock = false;
        }
        #endregion

    }
}
