/*
 * Holds the values passed with an internal receive event: the sender's connect status, call status
 * and channel number; the receiver's client, group and channel numbers; a remote flag, the
 * receiver PC name, a converted receiver number; and a result code. The constructor fills every
 * field, so a new instance reads as Result 0xFF, zero numbers, false flag and an empty name. Clone
 * gives a separate copy that can be changed on its own.
 */
using System;

namespace ClassServerComm  
{
    /// <summary>
    /// 内部受信イベントの引数
    /// </summary>
    public class InsideRcvEventArgs : EventArgs
    {
        /// <summary>
        /// Starting value of Result, so a fresh instance reports 0xFF until a caller sets it.
        /// </summary>
        public const byte DEFAULT_RESULT = 0xFF;
        /// <summary>
        /// Starting value for the status and number fields; it is also used for the int
        /// RemotoReceiver_No, where it widens to 0.
        /// </summary>
        public const byte DEFAULT_CODE = 0x00;

        private byte result;
        private byte Sender_CONNECTStatus;
        private byte Sender_CALLStatus;
        private byte Sender_ChNo;
        private byte Receiver_No;
        private byte Receiver_GateNo;
        private byte Receiver_ChNo;
        private bool Receiver_Remotoflg;
        private string Receiver_PCName;
        /// <summary>
        /// Unlike the other numbers this one is an int, so it can hold values above 255.
        /// </summary>
        private int RemotoReceiver_No;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InsideRcvEventArgs()
        {
            result = DEFAULT_RESULT;
            Sender_CONNECTStatus = DEFAULT_CODE;
            Sender_CALLStatus = DEFAULT_CODE;
            Sender_ChNo = DEFAULT_CODE;
            Receiver_No = DEFAULT_CODE;
            Receiver_GateNo = DEFAULT_CODE;
            Receiver_ChNo = DEFAULT_CODE;
            Receiver_Remotoflg = false;
            // Starts as an empty string rather than null, so RECEIVER_PCNAME on a new instance
            // never returns null.
            Receiver_PCName = "";
            RemotoReceiver_No = DEFAULT_CODE;
        }
        /// <summary>
        /// 客室番号（リモート時変換後）
        /// </summary>
        public int REMOTORECEVER_NO
        {
            get { return RemotoReceiver_No; }
            set { RemotoReceiver_No = value; }
        }
        /// <summary>
        /// リモートフラグ
        /// </summary>
        public bool RECEIVER_REMOTOFLG
        {
            get { return Receiver_Remotoflg; }
            set { Receiver_Remotoflg = value; }
        }
        /// <summary>
        /// 宛側PC名
        /// </summary>
        public string RECEIVER_PCNAME
        {
            get { return Receiver_PCName; }
            set { Receiver_PCName = value; }
        }
        /// <summary>
        /// 発側CONNECT（ステータス）
        /// </summary>
        public byte SENDER_CONNECTStatus
        {
            get { return Sender_CONNECTStatus; }
            set { Sender_CONNECTStatus = value; }
        }
        /// <summary>
        /// 発側CALLREQUEST（ステータス）
        /// </summary>
        public byte SENDER_CALLStatus
        {
            get { return Sender_CALLStatus; }
            set { Sender_CALLStatus = value; }
        }
        /// <summary>
        /// 発側多重化ポート（CH番号）
        /// </summary>
        public byte SENDER_ChNo
        {
            get { return Sender_ChNo; }
            set { Sender_ChNo = value; }
        }
        /// <summary>
        /// 宛側クライアント番号
        /// </summary>
        public byte RECEVIER_No
        {
            get { return Receiver_No; }
            set { Receiver_No = value; }
        }

        /// <summary>
        /// 宛側グループ番号 
        /// </summary>
        public byte RECEVIER_GateNo
        {
            get { return Receiver_GateNo; }
            set { Receiver_GateNo = value; }
        }
        /// <summary>
        /// 宛側多重化ポート番号（CH番号）
        /// </summary>
        public byte RECEVIER_ChNo
        {
            get { return Receiver_ChNo; }
            set { Receiver_ChNo = value; }
        }
        /// <summary>
        /// 異常コード
        /// </summary>
        public byte Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// MemberwiseClone copies each field; since every field is a value type or a string,
        /// setting a property on the copy leaves the original unchanged. The result is typed
        /// object, so callers must cast it back to InsideRcvEventArgs.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
