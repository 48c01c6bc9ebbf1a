/*
 * Cancel button whose image is an embedded resource picked from three names. The constructor loads
 * the last entry, and setOperationMode later reloads by the index from ResizeFrm.getResoIdx before
 * handing the control to ResizeFrm.chgObject.
 */
using System.Drawing;

namespace ReplyCall
{
    class btnCancel : buttonBaseYellow
    {

        private string[] pstrFileName = {
                                          "image.cancel_l.png"     //大
                                         ,"image.cancel.png"       //中
                                         ,"image.cancel_s.png"};    //小
        public btnCancel()
        {
            setStyle();
        }

        private void setStyle()
        {
            string strFileName = pstrFileName[2];
            this.Image = new Bitmap(this.GetType(), strFileName);
            this.Name = "btnCancel";
            this.Text = "キャンセル";
        }
        /// <summary>
        /// 解像度毎のスタイルを取得します。
        /// </summary>
        public void setOperationMode()
        {
            uint uiState = ResizeFrm.getResoIdx();
            // The index must be 0, 1 or 2, or the array lookup throws IndexOutOfRangeException.
            string strFileName = pstrFileName[uiState];
            this.Image = new Bitmap(this.GetType(), strFileName);

            ResizeFrm.chgObject(this, 3);
        }
    }
}
