/*
 * Close button built on a Label that cannot take focus and shows one embedded bitmap; setStyle,
 * run by the constructor, sizes the label to exactly the bitmap, with no margin.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    /// <summary>
    /// 閉じるボタン
    /// </summary>
    class buttonExit : System.Windows.Forms.Label
    {
        public buttonExit()
        {
            setStyle();
        }
        /// <summary>
        /// スタイルの設定
        /// </summary>
        public void setStyle()
        {
            this.Name = "buttonExit";
            // Stops the label from receiving focus, so it never takes keyboard selection.
            this.SetStyle(ControlStyles.Selectable, false);
            ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap orgBmp = new Bitmap(this.GetType(), "image.exit64.bmp");
            this.Size = new System.Drawing.Size(orgBmp.Size.Width, orgBmp.Size.Height);
            Image = orgBmp;

        }

    }
}
