/*
 * Fixed byte offsets and values for each serial telegram kind. SOF sits at offset 0, LEN at 1, the
 * command at 2 and data from 3, with the check-byte position taken from the PROTOCOL lengths.
 * Response codes, the receive buffer size and thread states are defined here as well.
 */
namespace REPLYCOMMON{
	// 送信要求
	public static class CALL_REQ{
		// 0バイト目：SOF
		public const int CULM_ST = 0;
		/// <summary>
		/// Same start byte, 254 (0xFE), that SerialLow waits for as DATA_ST before it assembles a
		/// received telegram.
		/// </summary>
		public const int ST_VALUE = 254;
		// 1バイト目：LEN
		public const int CULM_LEN = 1;
		/// <summary>
		/// Tied to PROTOCOL.DATA_LEN (4), the only LEN value SerialLow accepts in received
		/// telegrams.
		/// </summary>
		public const int LEN_VALUE = PROTOCOL.DATA_LEN;
		// 2バイト目：CMD0
		public const int CULM_CMD0 = 2;
		public const int CMD0_VALUE = 2;
		// 3バイト目以降：DATA
		public const int CULM_DATA = 3;
		// 8バイト目：FCS
		public const int CULM_FCS = PROTOCOL.CALL_REQ_MAX_LEN;
	};

	// 送信要求応答受信
	public static class CALL_RSP{
		// 0バイト目：SOF
		public const int CULM_ST = 0;
		// 1バイト目：LEN
		public const int CULM_LEN = 1;
		// 2バイト目：CMD0
		public const int CULM_CMD0 = 2;
		// 3バイト目以降：DATA
		public const int CULM_DATA = 3;
		// 8バイト目：FCS
		public const int CULM_FCS = PROTOCOL.CALL_RSP_MAX_LEN;

		public const int USB_SENDER_CALL_OK = 0;
	};

	// 接続確認要求
	public static class CONNECTION_REQ{
		// 0バイト目：SOF
		public const int CULM_ST = 0;
		public const int ST_VALUE = 254;
		// 1バイト目：LEN
		public const int CULM_LEN = 1;
		// 2バイト目：CMD0
		public const int CULM_CMD = 2;
		/// <summary>
		/// Command value 1 marks a connection check, while CALL_REQ uses 2 for a send request.
		/// </summary>
		public const int CMD0_VALUE = 1;
		// 3バイト目以降：DATA
		public const int CULM_DATA = 3;
		// 8バイト目：FCS
		public const int CULM_FCS = PROTOCOL.CONNECTION_REQ_MAX_LEN;
		public const int FCS_VALUE = 0;

	};

	// 接続確認応答
	public static class CONNECTION_RSP{
		// 0バイト目：SOF
		public const int CULM_ST = 0;
		// 1バイト目：LEN
		public const int CULM_LEN = 1;
		// 2バイト目：CMD0
		public const int CULM_CMD = 2;
		// 3バイト目以降：DATA
		public const int CULM_DATA = 3;
		// 8バイト目：FCS
		public const int CULM_FCS = PROTOCOL.CONNECTION_RSP_MAX_LEN;

		public const int USB_SENDER_CONNECT = 1;
	};

	// 受信確認応答
	public static class RCV_ACK{
		// 0バイト目：SOF
		public const int CULM_ST = 0;
		// 1バイト目：LEN
		public const int CULM_LEN = 1;
		// 2バイト目：CMD0
		public const int CULM_CMD0 = 2;
		// 3バイト目以降：DATA
		public const int CULM_DATA = 3;
		// 8バイト目：FCS
		public const int CULM_FCS = PROTOCOL.RCV_ACK_MAX_LEN;
	};

	// レスポンス種別
	public static class RESPONSE{
		public const int OK = 0x01;
		public const int NO = 0x00;
	};

	// シリアルポート
	public static class SERIALPORT{
		/// <summary>
		/// Sizes SerialLow's telegram buffer, although one complete telegram occupies only 8 bytes
		/// of it.
		/// </summary>
		public const int RECEIVE_BUFFER_MAX = 1024;
	};

	// スレッドの状態
	public static class THREAD_STATUS{
		public const int INIT	    = 0;
		public const int RUNNING    = 1;
		public const int ABORTING   = 2;
	};
}
