/*
 * Event data for a received notification: Id says which kind it is, using the ID_ constants, and
 * the other properties carry sender status, channel and receiver details. The constructor sets
 * every status byte to DEFAULT_CODE (0), the remote flag to false and the PC name to empty, so
 * only values a handler assigns differ from those.
 */
using System;

namespace REPLYCOMMON
{
    public class ReceiveEventArgs : EventArgs
    {
        public bool Receiver_Remotoflg { get; set; }
        public string Receiver_PCName { get; set; }
        public int RemotoReceiver_No { get; set; }

        /// <summary>
        /// Values stored in Id; they are bytes while Id is a uint, so they widen on assignment.
        /// </summary>
        public const byte ID_CALL_RSP = 0; // 呼出応答受信
        public const byte ID_CALL_ACK = 1; // コールACK受信
        public const byte ID_TIMEOUT_CALL_RSP = 2; // 呼び出し応答タイムアウト受信
        public const byte ID_TRNSMITTE_ERROR = 3; // 送信器通信断受信
        public const byte ID_RET_ERROR_RETRYOVERROR = 4; //送信失敗通知（リトライオーバー）受信
        public const byte ID_RET_ERROR_ERROR = 5; //送信失敗通知（異常発生）受信
        public const byte ID_RET_SUSPENDED = 6; //送信失敗通知（一時中断）受信

        public const byte DEFAULT_CODE = 0x00;

        /// <summary>
        /// The upper-case properties are aliases: each reads and writes the same auto-property or
        /// field as its mixed-case counterpart, so either name sees the other's changes.
        /// </summary>
        public int REMOTORECEVER_NO
        {
            get { return RemotoReceiver_No; }
            set { RemotoReceiver_No = value; }
        }

        public bool RECEIVER_REMOTOFLG
        {
            get { return Receiver_Remotoflg; }
            set { Receiver_Remotoflg = value; }
        }

        public string RECEIVER_PCNAME
        {
            get { return Receiver_PCName; }
            set { Receiver_PCName = value; }
        }



        /// <summary>
        /// The initializer is replaced by the constructor's id argument whenever an instance is
        /// created.
        /// </summary>
        private uint id = ReceiveEventArgs.ID_TRNSMITTE_ERROR;

        /// <summary>応答器の状態（在圏していない時☆もOFF含む）
        /// </summary>
        private byte Sender_CONNECTStatus;

        /// <summary>応答器の状態（呼出し状態を判定する項目）
        /// </summary>
        private byte Sender_CALLStatus;

        /// <summary>応答器の状態（チャンネル）
        /// </summary>
        private byte Sender_ChNo;

        /// <summary>送信元ID
        /// </summary>
        private uint Receiver_No;

        /// <summary>送信元ゲートNo
        /// </summary>
        private byte Receiver_GateNo;

        private byte Receiver_ChNo;


        /// <summary>ReceiveEventArgsクラスのイニシャライズ処理
        /// </summary>
        /// <param name="id">ID</param>
        public ReceiveEventArgs(string key, uint id)
        {
            // Only id is taken from the arguments; every other field is reset to its default.
            this.id = id;
            this.Sender_CONNECTStatus = ReceiveEventArgs.DEFAULT_CODE;
            this.Sender_CALLStatus = ReceiveEventArgs.DEFAULT_CODE;
            this.Sender_ChNo = ReceiveEventArgs.DEFAULT_CODE;
            this.Receiver_No = ReceiveEventArgs.DEFAULT_CODE;
            this.Receiver_GateNo = ReceiveEventArgs.DEFAULT_CODE;
            this.Receiver_ChNo = ReceiveEventArgs.DEFAULT_CODE;
            this.Receiver_Remotoflg = false;
            this.Receiver_PCName = "";
            RemotoReceiver_No = 0;
        }




        /// <summary>
        /// 応答器の状態（在圏しない時OFF含む）を取得またはセット処理
        /// </summary>
        public Byte SENDER_Status
        {
            get { return this.Sender_CONNECTStatus; }
            set { this.Sender_CONNECTStatus = value; }
        }

        /// <summary>
        /// 応答器の状態を取得またはセット処理
        /// </summary>
        public Byte SENDER_CALLStatus
        {
            get { return this.Sender_CALLStatus; }
            set { this.Sender_CALLStatus = value; }
        }

        /// <summary>
        /// 送信器チャンネルNo取得またはセット処理
        /// </summary>
        public Byte SENDER_ChNo
        {
            get { return this.Sender_ChNo; }
            set { this.Sender_ChNo = value; }
        }

        /// <summary>送信器ID取得またはセット処理
        /// </summary>
        public UInt32 RECEVIER_No
        {
            // Receiver_No is a uint, wider than the other status fields, so the byte DEFAULT_CODE
            // widens to 0 when assigned to it.
            get { return Receiver_No; }
            set { Receiver_No = value; }
        }

        /// <summary>送信器ゲートNo取得またはセット処理
        /// </summary>
        public Byte RECEVIER_GateNo
        {
            get { return Receiver_GateNo; }
            set { Receiver_GateNo = value; }
        }


        public Byte RECEVIER_ChNo
        {
            get { return Receiver_ChNo; }
            set { Receiver_ChNo = value; }
        }

        public uint Id
        {
            get { return id; }
            set { id = value; }
        }
    }
}
