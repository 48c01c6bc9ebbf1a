/*
 * Keeps the state of one client connection during asynchronous socket work: a fixed receive
 * buffer, the socket, the phase, timing, terminal ID, source address and port, call-request flag,
 * caller number and message. The constructor gives each field a default, so no string property
 * starts as null.
 */
using System;
using System.Net.Sockets;

namespace ClassServerComm 
{
    /// <summary>
    /// State of one client connection
    /// </summary>
    public class StateObject
    {
        public const int BUFFER_SIZE = 100;

        /// <summary>
        /// Its length is always BUFFER_SIZE (100 bytes), and it is created with the object.
        /// </summary>
        internal byte[] buffer = new byte[BUFFER_SIZE];

        // 非同期通信で使用するソケットを取得
        public Socket workSocket { get; set; }
        // 新規、親機、子機
        public int comphase { get; set; }

        // 送受信シーケンス時間を格納
        public string strTime { get; set; }
        public DateTime dateTime { get; set; }
        // 通信中の端末IDを格納（iPad : xxxxxxxx、親機 : bXXX、子機 : rYYY or gZZZ）
        public string strPCName { get; set; }
        // 送信元IPアドレスを格納
        public string strIPaddress { get; set; }
        // 送信元ポート番号を格納
        public string strPort { get; set; }
        // コール要求中フラグ
        public int iCallReqestflag { get; set; }
        // 発客室番号
        public string strRecvNo { get; set; }
        // メッセージ格納（エラー通知）
        public string strMessage { get; set; }

        public StateObject()
        {
            workSocket = null;
            comphase = 0;
            strTime = "";
            // Starts as a run of spaces rather than an empty string.
            strPCName = "                    ";
            strIPaddress = "";
            strPort = "";
            iCallReqestflag = 0;
            // Text defaults, "000" for the caller number and "00" for the message, in place of
            // empty strings.
            strRecvNo = "000";
            strMessage = "00";
        }
    }
}
