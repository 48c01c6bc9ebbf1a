namespace REPLYCOMMON{
    /// <summary>
    /// Shared telegram sizes. Every telegram is 8 bytes: ST, LEN, CMD0, 4 data bytes and CS, that
    /// is 1 + 1 + 1 + 4 + 1.
    /// </summary>
    public static class PROTOCOL{

        // ---------------------------------------------------
        // 送信要求の長さ   SOF LEN  CMD  DATA 検算 ＝8バイト
        public const int CALL_REQ_MAX = 8;

        // ---------------------------------------------------
        // データ部の長さ   TYP DATA1 DATA2 DATA3 ＝4バイト
        public const int DATA_LEN = 4;


        // ---------------------------------------------------
        // 最大レングス長   8バイト
        public const int MAX_LEN = 8;

        // ---------------------------------------------------
        // 受信確認応答の長さ   SOF LEN  CMD  DATA 検算＝8バイト
        public const int RCV_ACK_MAX_LEN = 8;





        // ---------------------------------------------------
        // 接続確認要求の長さ   SOF LEN  CMD  DATA 検算 ＝8バイト
        public const int CONNECTION_REQ_MAX_LEN = 8;

        // ---------------------------------------------------
        // データ部の長さ   ＝4バイト
        public const int CONNECTION_DATA_LEN = 4;



        // ---------------------------------------------------
        // 接続確認要求の応答の長さ   SOF LEN  CMD  DATA 検算 ＝8バイト
        public const int CONNECTION_RSP_MAX_LEN = 8;


        // ---------------------------------------------------
        // 送信要求の長さ   SOF LEN  CMD  DATA 検算 ＝8バイト
        public const int CALL_REQ_MAX_LEN = 8;

        // ---------------------------------------------------
        // データ部の長さ   ＝4バイト
        public const int CALL_REQ_DATA_LEN = 4;


        // ---------------------------------------------------
        // 送信要求の応答の長さ   SOF LEN  CMD  DATA 検算 ＝8バイト
        public const int CALL_RSP_MAX_LEN = 8;

        // ---------------------------------------------------
        // データ部の長さ   ＝4バイト
        public const int CALL_RSP_DATA_LEN = 4;

    }
}
