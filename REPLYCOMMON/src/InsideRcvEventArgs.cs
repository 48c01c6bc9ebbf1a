/*
 * Carries the bytes of one CALL_RSP or CONNECTION_RSP to an InsideReceive handler. ControlProc
 * creates a fresh instance for each record and fills only the properties that record has. A
 * CONNECTION_RSP fills SENDER_ChNo and SENDER_CONNECTStatus, and a CALL_RSP fills the three
 * RECEVIER values and SENDER_CALLStatus.
 */
using System;

namespace REPLYCOMMON
{
    /// <summary>
    /// 内部受信イベント引数
    /// </summary>
    public class InsideRcvEventArgs : EventArgs
    {
        /// <summary>
        /// Unset properties read 0x00, except Result, which starts at 0xff. ControlProc never sets
        /// Result, so handlers see 0xff there.
        /// </summary>
        public const byte DEFAULT_RESULT = 0xff;
        public const byte DEFAULT_CODE = 0x00;

        private byte result;
        private byte Sender_CONNECTStatus;
        private byte Sender_CALLStatus;
        private byte Sender_ChNo;
        private byte Receiver_No;
        private byte Receiver_GateNo;
        private byte Receiver_ChNo;

        public InsideRcvEventArgs()
        {
            result = DEFAULT_RESULT;
            Sender_CONNECTStatus = DEFAULT_CODE;
            Sender_CALLStatus = DEFAULT_CODE;
            Sender_ChNo = DEFAULT_CODE;
            Receiver_No = DEFAULT_CODE;
            Receiver_GateNo = DEFAULT_CODE;
            Receiver_ChNo = DEFAULT_CODE;
        }

        public byte SENDER_CONNECTStatus
        {
            get { return Sender_CONNECTStatus; }
            set { Sender_CONNECTStatus = value; }
        }

        public byte SENDER_CALLStatus
        {
            get { return Sender_CALLStatus; }
            set { Sender_CALLStatus = value; }
        }

        public byte SENDER_ChNo
        {
            get { return Sender_ChNo; }
            set { Sender_ChNo = value; }
        }

        public byte RECEVIER_No
        {
            get { return Receiver_No; }
            set { Receiver_No = value; }
        }

        public byte RECEVIER_GateNo
        {
            get { return Receiver_GateNo; }
            set { Receiver_GateNo = value; }
        }
        public byte RECEVIER_ChNo
        {
            get { return Receiver_ChNo; }
            set { Receiver_ChNo = value; }
        }

        public byte Result 
        { 
            get { return result;} 
            set { result = value; } 
        }
    }
}
