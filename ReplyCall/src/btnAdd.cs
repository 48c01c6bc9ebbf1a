/*
 * A button built on buttonBaseBlue and labelled 新規登録 that shows one of three embedded images. The
 * constructor picks the small image. Each setOperationMode call then picks the image at the index
 * ResizeFrm.getResoIdx returns and hands the button to ResizeFrm.chgObject for sizing and
 * placement.
 */
namespace ReplyCall
{
    /// <summary>
    /// 登録(新規)ボタン。
    /// </summary>
    class btnAdd : buttonBaseBlue
    {
        /// <summary>
        /// オペレーションモード毎のボタン。
        /// </summary>
        private string[] pstrFileName = new string[3] {
            "image.add_l.png",
            "image.add.png",
            "image.add_s.png"
        };

        #region constructor
        /// <summary>
        /// ボタンオブジェクトを作る。
        /// </summary>
        public btnAdd()
        {
            //見た目を設定する。
            setStyle();
        }
        #endregion constructor

        #region methodPrivate
        /// <summary>
        /// 見た目を指定する。
        /// </summary>
        private void setStyle()
        {
            //初期モードはハードコードで大丈夫。
            //画像を表示
            string img = pstrFileName[2];
            // Bitmap(Type, string) reads an embedded resource from this class's assembly, looked
            // up under the class's namespace.
            this.Image = new System.Drawing.Bitmap(this.GetType(), img);
            // ボタン名称
            this.Name = "btnAdd";
            // テキスト
            this.Text = "新規登録";
        }
        #endregion methodPrivate

        #region method
        /// <summary>
        /// モードチェンジ。
        /// </summary>
        public void setOperationMode()
        {
            //画像を表示
            string img = pstrFileName[ResizeFrm.getResoIdx()];
            // getResoIdx must return 0, 1 or 2; any other value throws IndexOutOfRangeException
            // before the image changes.
            this.Image = new System.Drawing.Bitmap(this.GetType(), img);
            // サイズ(自動)、位置(計算)セット
            ResizeFrm.chgObject(this, 3, false);            
        }
        #endregion method
    }
}
