namespace ReplyCall
{
    /// <summary>
    /// 青枠ボタンベースクラス。
    /// 画像付きボタン共通部。
    /// </summary>
    class buttonBaseBlue : System.Windows.Forms.Button
    {
        #region constructor
        #endregion constructor
    }
}
