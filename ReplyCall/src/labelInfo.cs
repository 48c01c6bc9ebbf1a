using System.Windows.Forms;

namespace ReplyCall
{
    /// <summary>
    /// Information label in the bottom-right corner of the main form.
    /// </summary>
    class labelInfo : Label
    {
        /// <summary>
        /// 情報を表示する
        /// </summary>
        public void dispInfo(string strInfo)
        {
            this.Text = strInfo;
            this.Visible = true;
            this.BringToFront();
        }

        /// <summary>
        /// 情報を消去する
        /// </summary>
        public void clearInfo()
        {
            this.Text = "";
            this.Visible = false;
        }
    }
}
