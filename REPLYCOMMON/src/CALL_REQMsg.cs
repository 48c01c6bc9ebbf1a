/*
 * Builds an 8-byte command frame for the serial link. The constructor fixes the channel and the
 * command. One of the Set...Data methods fills the payload, and ToByteArray writes 0xfe, 0x04, the
 * command, four payload bytes and an XOR check byte into a buffer the caller supplies.
 */
using System;

namespace REPLYCOMMON
{
    /// <summary>
    /// 通信要求メッセージオブジェクト
    /// </summary>
    public class CALL_REQMsg
    {
        //カキンコマンドで接続要求のみ使用
        public const byte CMD_CALL_REQ = 0x02;
        public const byte CMD_CALL_RSP = 0x82;
        public const byte CMD_RCV_ACK = 0x41;
        public const byte CMD_CONNECTION_REQ = 0xfe;
        public const byte CMD_CONNECTION_RSP = 0x81;

        private byte _SendChNo;
        private byte _Cmd;
        private byte[] _data;

        public CALL_REQMsg(byte SendChNo, byte Cmd)
        {
            this._SendChNo = SendChNo;
            this._Cmd = Cmd;
            this._data = new byte[8];
        }

        public byte getChNo()
        {
            return this._SendChNo;
        }
        /// <summary>
        /// The caller must pass an array of at least 8 bytes. It is written in place, not
        /// reallocated, and data_len comes back as 8.
        /// </summary>
        public void ToByteArray(
        ref byte[] data,
        ref Int32 data_len)
        {
            data_len = 0;
            data[0] = 0xfe;
            data[1] = 0x04;                         //data全部８バイト固定
            data[2] = this._Cmd;
            data_len = 3;                           //プロトコルにおける規定長

            for (int i = 0; i < 4; i++)
            {
                data[data_len] = this._data[i];
                data_len++;
            }

            //ssum計算
            data[1] = 0x04;                         // データのLEN(0x04),クリアしてからXOR計算
            byte ssum = 0;                    // データのLEN,クリアしてからXOR計算
            // The check byte XORs indexes 1 through 6, so the leading 0xfe is left out. For
            // command 0x02 and an all-zero payload it is 0x04 ^ 0x02 = 0x06.
            for (int i = 1; i < data_len; i++)
                ssum ^= data[i];

            data[7] = ssum;
            data_len++;
        }
        public void SetCONNECTION_RSPData()
        {
            _data[0] = 0x00;
            _data[1] = 0x00;
            _data[2] = 0x00;
            _data[3] = 0x00;
        }

        public void SetCALL_REQData(byte Rev_no, byte Gate_no, byte seq_No, byte Ch_no)
        {
            _data[0] = Rev_no;
            _data[1] = Gate_no;
            _data[2] = seq_No;
            _data[3] = Ch_no;
        }
    }
}
