/*
 * A non-selectable label with no text that shows the window-title image at a size matching the
 * screen. The constructor shows the first of three embedded bitmaps at the bitmap's exact size.
 * setOperationMode loads the bitmap at ResizeFrm.getResoIdx's index, which must be 0–2, and adds 2
 * pixels each way (a 500×60 image gives a 502×62 label) before ResizeFrm.chgLocation places it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    /// <summary>
    /// ラベルクラス(ウィンドウ名称用)。
    /// ウィンドウのサイズに合わせた画像を表示する。
    /// </summary>
    class labelWindowTitle : Label
    {
        // 背景画像(画面サイズ毎)
        private string[] pstrFileName = new string[3] { 
            "image.WindowTitle_l.bmp",
            "image.WindowTitle_m.bmp",
            "image.WindowTitle_s.bmp"
        };
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public labelWindowTitle()
        {
            // Styling runs once here, so the large title image shows even if setOperationMode is
            // never called.
            setStyle();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Resets the name, the style flags and the index-0 image; the label's size then equals the
        /// bitmap with no 2-pixel margin.
        /// </summary>
        public void setStyle()
        {
            //オブジェクト名称
            this.Name = "labelWindowTitle";
            //選択不可
            this.SetStyle(ControlStyles.Selectable, false);
            //画像の配置
            this.ImageAlign = ContentAlignment.TopLeft;
            //文字表示は無し
            this.Text = "";
            //自動サイズ無し
            this.AutoSize = false;
 
            //背景画像
            Bitmap wkBitmap = new Bitmap(this.GetType(), pstrFileName[0]);
            //サイズ
            this.Size = new Size(wkBitmap.Size.Width, wkBitmap.Size.Height);
            //画像を表示
            this.Image = wkBitmap;
        }

        /// <summary>
        /// 操作モードを表示します。
        /// </summary>
        public void setOperationMode()
        {
            //画面サイズにあわせた画像の取得
            Bitmap wkBitmap = new Bitmap(this.GetType(), pstrFileName[ResizeFrm.getResoIdx()]);
            //画像を表示 (the one it replaces is released)
            Image oldImage = this.Image;
            // The label switches to the new bitmap first, so it never points at the image disposed
            // just below.
            this.Image = wkBitmap;
            if (oldImage != null)
            {
                // Releases the replaced bitmap's GDI+ resources now instead of waiting for
                // finalization.
                oldImage.Dispose();
            }
            //サイズ設定
            this.Size = new Size(wkBitmap.Size.Width + 2, wkBitmap.Size.Height + 2);
            //オブジェクト位置設定
            ResizeFrm.chgLocation(this, 1);
        }
        #endregion
    }
}
