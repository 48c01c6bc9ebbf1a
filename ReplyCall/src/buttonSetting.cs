/*
 * Settings button built on a Label that cannot take focus. The constructor shows the first
 * embedded bitmap, and setOperationMode reloads the bitmap at the index from ResizeFrm.getResoIdx,
 * resizes the label to it and then calls ResizeFrm.chgLocation.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonSetting : System.Windows.Forms.Label
    {
        string[] pstrFileName = {
                                  "image.Setting_l.bmp"     //大
                                ,"image.Setting_m.bmp"      //中
                                , "image.Setting_s.bmp" };   //小

        public buttonSetting()
        {
            setStyle();
        }
        /// <summary>
        /// 基本スタイルの設定
        /// </summary>
        public void setStyle()
        {
            this.Name = "buttonSetting";
            this.SetStyle(ControlStyles.Selectable, false);
            ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap orgBmp = new Bitmap(this.GetType(), pstrFileName[0]);

            // The label is two pixels larger than the bitmap on each axis, e.g. a 60×40 bitmap
            // gives a 62×42 label.
            this.Size = new System.Drawing.Size(orgBmp.Size.Width + 2, orgBmp.Size.Height + 2);
            Image = orgBmp;
        }
        /// <summary>
        /// 解像度毎のスタイルを取得します。
        /// </summary>
        public void setOperationMode()
        {
            // Values outside 0 to 2 make the array lookup throw IndexOutOfRangeException.
            uint uiState = ResizeFrm.getResoIdx();

            Bitmap orgBmp = new Bitmap(this.GetType(), pstrFileName[uiState]);

            this.Size = new System.Drawing.Size(orgBmp.Size.Width + 2, orgBmp.Size.Height + 2 );
            Image = orgBmp;

            ResizeFrm.chgLocation(this, 1);
        }
    }
}
