/*
 * Holds the links a call can use: a serial link, a server link and an andon TCP client, all
 * created in the constructor from the settings loaded into refDataParam. The iLocalRemote setting
 * decides which of the serial and server links are switched on, and switching the server link on
 * starts it with a fresh SubpcDictList. SendCALL_REQ passes a call to the enabled links one after
 * another. The two andon send methods write a text message and then poll ResponseStatus for about
 * two seconds; the client's MessageReceived handler sets that status from an OK or NG reply.
 */
using System;
using System.Text;
using ClassServerComm;
using REPLYCOMMON;
using System.Windows.Forms;
using AsyncClientClassLibrary;

namespace ReplyCall
{
    public class CommunicationCommon
    {
        /// <summary>
        /// Backing field of fAndon; the constructor sets it from the result of ChkAndonINI.
        /// </summary>
        private bool _fAndon = false;
        #region 変数
        /// <summary>
        /// Number of 10 ms polls the andon send methods make while waiting for a reply, so the wait
        /// is about 200 × 10 ms = 2 s after the first 10 ms sleep.
        /// </summary>
        private const int RESPASCWAITCTMAX = 200;
        /// <summary>
        /// Shared between Andon_OnReceiveData, which writes it when a reply arrives, and the
        /// polling loops in the andon send methods, which read it. Each send resets it to
        /// RESPONSE_INIT first, so a reply left over from an earlier message cannot end the new
        /// wait.
        /// </summary>
        private int ResponseStatus;
        private const int RESPONSE_INIT = 0;
        private const int RESPONSE_OK = 1;
        private const int RESPONSE_NG = 2;
        //前に追加する空白の設定値
        private const string SPACEFORMATDATA = "0020";
        //前に追加する数字の設定値
        private const string NUMERICFORMATDATA = "003";

        /// <summary>
        /// Serial link that SendCALL_REQ uses when fSerial is true.
        /// </summary>
        public REPLYSerial apiSerial { get; set; }
        /// <summary>
        /// Server link; the fRemote setter starts and stops it, and SendCALL_REQ uses it when
        /// fRemote is true.
        /// </summary>
        public ServerComAPI serverComApi { get; set; }

        /// <summary>
        /// Andon client, built with iAndonDisplayTime from the settings; its MessageReceived event
        /// feeds ResponseStatus through Andon_OnReceiveData.
        /// </summary>
        public AndonCommuAPI andonServerComApi { get; set; }

        /// <summary>
        /// 行灯使用フラグ
        /// </summary>
        public bool fAndon
        {
            get { return _fAndon; }
            set
            {
                if (_fAndon != value)
                {
                    _fAndon = value;
                }
            }
        }

        /// <summary>
        /// Backing field of fSerial. The setter only stores the value, so turning serial on or off
        /// does not start or stop anything.
        /// </summary>
        public bool _fSerial = false;
        /// <summary>
        /// シリアル通信を使用するかどうか
        /// true:使用する
        /// false:使用しない
        /// </summary>
        public bool fSerial
        {
            get { return _fSerial;}
            set 
            {
                if (_fSerial != value)
                {
                    _fSerial = value;
                }
            }
        }
        private bool _fRemote = false;
        /// <summary>
        /// マスターPC通信を使用するかどうか
        /// true:使用する
        /// false:使用しない
        /// </summary>
        public bool fRemote
        {
            get { return _fRemote; }
            set 
            {
                // Only a real change starts or stops the server, so assigning the current value
                // again does not restart it.
                if (_fRemote != value)
                {
                    _fRemote = value;
                    // Starting needs refDataParam to be loaded already, because the port comes
                    // from strServerPort; a port string that int.Parse rejects throws out of this
                    // setter, and also out of the constructor when it is the caller. Each start
                    // hands the server link a new SubpcDictList.
                    if (value == true)
                    {
                        subpcDictList = new SubpcDictList();
                        serverComApi.StartServerComm(subpcDictList, int.Parse(refDataParam.strServerPort), 10, 0);
                    }
                    else
                    {
                        // Stopping also drops the list, so subpcDictList is null whenever the
                        // server link is off.
                        serverComApi.StopServerComm();
                        subpcDictList = null;
                    }
                }
            }
        }
        /// <summary>
        /// SendCALL_REQ sets this to 100 at entry and again after every enabled link has sent.
        /// </summary>
        public byte _bSerialRecvEventStatus = 0;
        public byte bSerialRecvEventStatus
        {
            get { return _bSerialRecvEventStatus; }
            set { _bSerialRecvEventStatus = value; }
        }

        public byte _bRemoteRecvEventStatus = 0;
        public byte bRemoteRecvEventStatus
        {
            get { return _bRemoteRecvEventStatus; }
            set { _bRemoteRecvEventStatus = value; }
        }

        /// <summary>
        /// SendCALL_REQ clears this at the start of every call, so error messages are allowed again
        /// for each call.
        /// </summary>
        public bool _ErrorMessageDispFlag = false;
        /// <summary>
        /// エラーメッセージ表示抑止
        /// true:エラーメッセージ表示抑止
        /// false:エラーメッセージ表示する
        /// </summary>
        public bool ErrorMessageDispFlag
        {
            get { return _ErrorMessageDispFlag; }
            set { _ErrorMessageDispFlag = value; }
        }


        /// <summary>
        /// Created when fRemote turns on and set to null when it turns off.
        /// </summary>
        public SubpcDictList subpcDictList;
        /// <summary>
        /// Settings loaded once in the constructor. ChkAndonINI checks them, the constructor and
        /// the fRemote setter read them, and SendAndonDisplayData parses the register code from
        /// them on every call.
        /// </summary>
        private DtObjCommonParam refDataParam;

        #endregion
        /// <summary>
        /// コンストラクタ
        /// 説明    ：通信管理クラス
        /// 戻り値  ：なし
        /// </summary>
        public CommunicationCommon()
        {
            // The order matters here: refDataParam must be filled before the switch below, because
            // the fRemote setter reads strServerPort, and before the andon client is built from
            // iAndonDisplayTime.
            apiSerial = new REPLYSerial();
            serverComApi = new ServerComAPI();

            refDataParam = new DtObjCommonParam();
            Util.getIniFileData(refDataParam);

            andonServerComApi = new AndonCommuAPI(refDataParam.iAndonDisplayTime);
            // Replies from the andon client reach Andon_OnReceiveData, which is the only writer of
            // ResponseStatus besides the send methods' resets.
            andonServerComApi.MessageReceived += new AndonMessageReceivedHandler(Andon_OnReceiveData);

            ResponseStatus = RESPONSE_INIT;
            _fAndon = false;
            // fAndon records whether the andon settings passed ChkAndonINI. A failed check writes
            // a line to AndonErrorLog, except when the register code is empty or "0".
            if (ChkAndonINI(refDataParam))
            {
                fAndon = true;
            }
            else
            {
                fAndon = false;
            }
            // 0 enables serial only and 1 the server only; any other value enables both, starting
            // the server before serial.
            switch (refDataParam.iLocalRemote)
            {
                case 0:
                    fSerial = true;
                    break;
                case 1:
                    fRemote = true;
                    break;
                default:
                    fRemote = true;
                    fSerial = true;
                    break;
            }
        }

        /// <summary>
        /// OnReceiveData
        /// 概要    ：受信時の処理
        /// 戻り値  ：無し
        /// </summary>
        private void Andon_OnReceiveData(AndonCommuAPI asyncClient, string strWork)
        {
            // Any reply other than exactly "OK" or "NG" leaves the status unchanged, so the
            // polling loop keeps waiting and ends in a timeout.
            if (strWork == "OK")
            {
                ResponseStatus = RESPONSE_OK;
            }
            else if (strWork == "NG")
            {
                ResponseStatus = RESPONSE_NG;
            }
        }


        /// <summary>
        /// Sends a call request over every enabled link, serial first. A non-zero status from the
        /// serial send returns at once, so the server is not sent to; one from the server send is
        /// returned too. Returns 0 when every enabled link was sent to.
        /// </summary>
        public uint SendCALL_REQ(uint RecvNo,byte GateNo)
        {
            // Both receive statuses and the error message flag are reset before anything is sent.
            bSerialRecvEventStatus = 100;
            bRemoteRecvEventStatus = 100;
            ErrorMessageDispFlag = false;
            uint sts;
            if (fSerial)
            {
                // The receive event is enabled on Program.apiSerial before the request goes out
                // through this object's apiSerial.
                Program.apiSerial.EnableReceiveEvent();
                sts = apiSerial.SendCALL_REQ(RecvNo, GateNo);
                if (sts != 0)
                {
                    return sts;
                }
            }
            if (fRemote)
            {
                // Same pattern for the server: the receive event is enabled on
                // Program.serverComApi, then this object's serverComApi sends.
                Program.serverComApi.EnableReceiveEvent();
                sts = serverComApi.SendCALL_REQ(RecvNo, GateNo);
                if (sts != 0)
                {
                    return sts;
                }
            }
            // Reached only when every enabled link returned 0. With neither link enabled nothing
            // is sent, and 0 is still returned.
            bSerialRecvEventStatus = 100;
            bRemoteRecvEventStatus = 100;

            return 0;
        }

        /// <summary>
        /// Lights the lamp board for one call. Returns 0 on an OK reply and 1 on NG, on a send
        /// failure, on a timeout, on an exception or when not connected. It also returns 0 without
        /// sending when the gate does not match the register code.
        /// </summary>
        public uint SendAndonDisplayData(uint RecvNo, byte GateNo, string strAndonDiviceNo, string strAndonCharAttribute)
        {
            try
            {//コンベアNoと行灯対応登録コードが同じ場合のみ行灯点灯処理をおこなう

                // The register code is stored as hexadecimal text, so "1A" gives 26 and matches a
                // GateNo of 26. Text that is not hex, or that is larger than FF, makes byte.Parse
                // throw, and the catch returns 1.
                byte AndonRegisterCode = byte.Parse(refDataParam.strAndonRegisterCode, System.Globalization.NumberStyles.HexNumber);
                // Any other gate skips to the final return 0, so a gate that does not match
                // returns the same code as a successful send.
                if (GateNo == AndonRegisterCode)
                {

                    // When the client is not connected the method returns 1 without trying to
                    // send.
                    if(andonServerComApi.ClientConnectCheck())
                    {
                        //受信No.を文字列に変更
                        string strRecvNo = RecvNo.ToString();

                        //データ作成、成形
                        string strData = SendDataFormat(strRecvNo, strAndonDiviceNo, strAndonCharAttribute);
                        // Reset before SendData rather than after it, so a fast reply to this
                        // message is not overwritten by the reset.
                        ResponseStatus = RESPONSE_INIT;
                        bool ret = andonServerComApi.SendData(strData);
                        if (ret == false)
                        {// 通信エラー
                            return 1;
                        }
                        System.Threading.Thread.Sleep(10);
                        // Polls every 10 ms, up to RESPASCWAITCTMAX times. OK returns 0 and NG
                        // returns 1; no reply within about 2 s also returns 1.
                        for (int iTimeout = 0; iTimeout < RESPASCWAITCTMAX; iTimeout++ )
                        {
                            if (ResponseStatus == RESPONSE_OK)
                            {
                                return 0;
                            }
                            else if (ResponseStatus == RESPONSE_NG)
                            {
                                return 1;
                            }
                            System.Threading.Thread.Sleep(10);
                        }
                        return 1;

                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            catch (Exception)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// SendDataFormat
        /// 説明    ：表示書式に成形して電文作成して送信
        ///                ＊並びを出力バッファの並びを次の順に指定
        ///                  （設定項目も含む）
        ///                  1:デバイスNo
        ///                  2:受信フィールド(Charの属性)
        ///                  3:前に入れる0又は空白
        ///                  4:点灯フィールド
        /// 注意    ：1.デバイスNoは、0～99
        ///               数値1桁の場合は、前に0を追加して、２ケタにする
        ///           2.受信状況は、0～99
        ///               　数値１桁の場合は、前に00を追加して、3ケタにする
        ///           3.前に追加する空白と数字は定義するが、変化することはない
        /// 戻り値  ：なし
        /// </summary>
        private string SendDataFormat(string strRecvNo, string strAndonDiviceNo, string strAndonCharAttribute)
        {
            // Example: device "5", attribute "A" and RecvNo 7 give "05" + "A 0" + "A" +
            // SPACEFORMATDATA + "A" + "0037", which is "05A 0A0020A0037".
            if (strAndonDiviceNo.Length == 1)
            {
                strAndonDiviceNo = "0" + strAndonDiviceNo;
            }
            //デバイスNo
            strAndonDiviceNo = strAndonDiviceNo.Substring(0, 2);

            string strRecvForm = "";
            string strCallForm = "";
            //受信状況
            if (strRecvNo.Length == 1)
            {
                // One digit: the tens field gets SPACEFORMATDATA, and the units field gets
                // NUMERICFORMATDATA followed by the digit.
                strRecvForm = SPACEFORMATDATA;
                strCallForm = NUMERICFORMATDATA + strRecvNo.Substring(0, 1);
            }
            else
            {
                // Two or more digits: the tens and units fields come from the first two
                // characters, so RecvNo 12 gives "0031" and "0032". Any third digit is left out.
                strRecvForm = NUMERICFORMATDATA + strRecvNo.Substring(0, 1);
                strCallForm = NUMERICFORMATDATA + strRecvNo.Substring(1, 1);
            }

            string strData;

            // Layout: the two-character device number, the fixed text "A 0", then the attribute
            // character before each of the two digit fields.
            strData = strAndonDiviceNo + "A 0" + strAndonCharAttribute + strRecvForm + strAndonCharAttribute + strCallForm;

            return strData;
        }

        /// <summary>
        /// ChkAndonINI
        /// 説明    ：行灯系設定ファイル内容チェック処理
        /// 戻り値  ：true:OK
        ///              false:異常
        /// </summary>
        private bool ChkAndonINI(DtObjCommonParam refDataParam)
        {
            // Accepted character attributes; the setting must equal one of these one-character
            // strings exactly.
            string[] strValidChar = { "1", "2", "3", "A", "B", "C", "G", "H", "I", "5", ":", "?",
                                                     "D", "E", "F", "J", "K", "L", "6", "7", "9", ";", "=", ">", "4", "8", "<", "0"};

            // An empty or "0" register code turns the andon off without writing a log line; every
            // later check logs its reason before failing.
            if (refDataParam.strAndonRegisterCode == "" || refDataParam.strAndonRegisterCode == "0")
            {
                return false;
            }
            if (!Util.chkHexString(refDataParam.strAndonRegisterCode))
            {
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：行灯対応登録コード(16進数文字列以外）");
                return false;
            }

            if (!Util.CheckIpString(refDataParam.strAndonServerIPAddress))
            {
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：IPアドレス(未設定、又はフォーマット異常）");
                return false;
            }

            int iPort = 0;
            if (!int.TryParse(refDataParam.strAndonServerPort, out iPort))
            {
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：IPポート(数値文字列以外）");
                return false;
            }

            int iDvNo = 0;
            if (!int.TryParse(refDataParam.strAndonDiviceNo, out iDvNo))
            {
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：デバイスＮｏ(数値文字列以外）");
                return false;

            }
            bool fAttrib = false;
            // The attribute must be exactly one byte in Shift_JIS, so a full-width character (two
            // bytes), two characters or an empty string fail here before the list lookup.
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");
            int iByteCount = enc.GetByteCount(refDataParam.strAndonCharAttribute);
            if (iByteCount != 1)
            {
                fAttrib = false;
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：文字属性(半角1文字以外)");
                return false;
            }
            foreach (string strChkData in strValidChar)
            {
                if (strChkData == refDataParam.strAndonCharAttribute)
                {
                    fAttrib = true;
                    break;
                }
            }
            if (!fAttrib)
            {
                AndonErrorLog.Instance.WriteLine("行灯初期設定異常：文字属性(対象外文字)");
                return false;
            }
            return true;
        }

        /// <summary>
        /// SendAndonErazeData
        /// 説明    ：行灯消去
        /// 戻り値  ：Ack　0：正常
        ///                      1：異常（通信エラー）
        /// </summary>
        public uint SendAndonErazeData(string strGDviceNo)
        {
            try
            {
                // Same send-and-wait pattern as SendAndonDisplayData, but with no gate check: the
                // device number is sent as given, followed by "cA".
                if (andonServerComApi.ClientConnectCheck())
                {
                    string strData = strGDviceNo + "cA";
                    ResponseStatus = RESPONSE_INIT;
                    bool ret = andonServerComApi.SendData(strData);
                    if (ret == false)
                    {// 通信エラー
                        return 1;
                    }
                    System.Threading.Thread.Sleep(10);
                    for (int iTimeout = 0; iTimeout < RESPASCWAITCTMAX; iTimeout++)
                    {
                        if (ResponseStatus == RESPONSE_OK)
                        {
                            return 0;
                        }
                        else if (ResponseStatus == RESPONSE_NG)
                        {
                            return 1;
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                    return 1;
                }
                else
                {
                    return 1;
                }
            }
            catch (Exception)
            {
                return 1;
            }
        }
    }
}
