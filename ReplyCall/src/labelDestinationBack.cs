/*
 * A non-selectable label with no text that shows the send-destination background image and is
 * sized to it. Construction loads the first of three embedded bitmaps. setOperationMode swaps in
 * the bitmap at ResizeFrm.getResoIdx's index, makes the label 2 pixels larger than it (a 300×40
 * bitmap gives 302×42) and lets ResizeFrm.chgLocation place it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    /// <summary>
    /// ラベルクラス(上背景用)。
    /// 送信先の背景画像を表示する。
    /// </summary>
    class labelDestinationBack : Label
    {
        // 背景画像(画面サイズ毎)
        private string[] pstrFileName = new string[3] { 
            "image.Destination_l.bmp",
            "image.Destination_m.bmp",
            "image.Destination_s.bmp"
        };
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public labelDestinationBack()
        {
            // The label is already sized and showing the large image before the form sets any
            // operation mode.
            setStyle();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// Each call loads index 0 and sizes the label to exactly the bitmap, without the extra 2
        /// pixels setOperationMode adds.
        /// </summary>
        public void setStyle()
        {
            //オブジェクト名称
            this.Name = "labelDestinationBack";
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
            // The new image is attached before the old one is disposed, so the label never holds a
            // disposed bitmap that a paint could try to draw.
            this.Image = wkBitmap;
            // The check covers a label whose Image was cleared to null.
            if (oldImage != null)
            {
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
