namespace REPLYCOMMON
{
    /// <summary>
    /// 送信機へのコマンド種別（CMD0）
    /// </summary>
    public static class CALL_VAL
    {
        public const byte TYPE_CALL = CALL_REQ.CMD0_VALUE;
        public const byte TYPE_CONNECTION = CONNECTION_REQ.CMD0_VALUE;
    }

    /// <summary>
    /// 呼出結果（ReceiveEventArgs.Id）
    /// </summary>
    public static class CALL_RSP_CODE
    {
        public const byte CALL_RSP_L_OK = 0;
        public const byte CALL_RSP_L_TIMROUT = ReceiveEventArgs.ID_TIMEOUT_CALL_RSP;
        public const byte CALL_RSP_L_FAILED = ReceiveEventArgs.ID_RET_ERROR_RETRYOVERROR;
        public const byte CALL_RSP_L_INTNAL_ERROR = ReceiveEventArgs.ID_RET_ERROR_ERROR;
    }
}
