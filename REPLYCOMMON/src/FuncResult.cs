namespace REPLYCOMMON
{
    /// <summary>
    /// 関数戻り値
    /// </summary>
    public enum FuncResult : uint
    {
        F_OK = 0,
        F_NG = 1,
        // COMポート未選択
        F_COM_PORT_NOT_SELECT = 9
    }

    /// <summary>
    /// エラーコード
    /// </summary>
    public static class ECODE
    {
        // 例外エラー
        public const string F90000005 = "F90000005";
    }
}
