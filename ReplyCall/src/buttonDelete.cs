/*
 * A delete button that styles itself lazily. The constructor sets nothing; on the first paint the
 * button becomes a 64×64 black popup-style button showing the embedded image.delete.png. The
 * initialize flag makes later paints only draw.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ReplyCall
{
    /// <summary>
    /// 削除ボタン。
    /// </summary>
    class buttonDelete : Button
    {
        #region constructor
        #endregion constructor

        #region methodPrivate
        /// <summary>
        /// サイズを指定する。
        /// </summary>
        private void setSize()
        {
            // A fixed 64×64 pixel size that overwrites whatever size the container gave the button
            // before its first paint.
            this.Height = 64;
            this.Width = 64;
        }
        /// <summary>
        /// 見た目を指定する。
        /// </summary>
        private void setStyle()
        {
            //ボタンの色
            this.BackColor = Color.Black;

            //ポップアップ表示
            this.FlatStyle = FlatStyle.Popup;
        }

        /// <summary>
        /// 画像を指定する。
        /// </summary>
        private void setImage()
        {
            //画像
            Bitmap wkBitmap = new Bitmap(this.GetType(), "image.delete.png");
            //画像を表示
            this.Image = wkBitmap;
        }
        #endregion methodPrivate

        #region onEvent
        /// <summary>
        /// 表示時に呼ばれる。
        /// </summary>
        /// <param name="pevent">ぺいんとイベント。</param>
        protected override void OnPaint(PaintEventArgs pevent)
        {
            // The base paint runs before any styling, so the very first frame uses the default
            // looks; the settings below show from the next repaint on.
            base.OnPaint(pevent);

            //初期化済みなら何もしない
            if (!initialize)
            {
                // Because the flag is cleared before the setters run, any repaint they cause comes
                // back here and returns at once.
                return;
            }
            //フラグクリア(再描画させない)
            initialize = false;

            //サイズ指定
            setSize();
            //見た目を指定する。
            setStyle();
            //画像指定
            setImage();
        }
        #endregion onEvent

        #region member
        // 追加情報
        private bool initialize = true; //初期フラグ
        #endregion member
    }
}
