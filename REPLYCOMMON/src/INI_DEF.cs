/*
 * Collects the names and numeric codes that the settings code shares: file names, ini section and
 * key names, and value conventions for those keys. Every member is a compile-time const. Other
 * assemblies that use a value therefore copy it in when they are built and keep the old value
 * until they are rebuilt.
 */
namespace REPLYCOMMON
{
    public class INI_DEF
    {
        /// <summary>
        /// 使用するiniファイル名
        /// </summary>
        public const string INI_FILENAME            = "Setting.ini";
        /// <summary>
        /// These are bare file names with no folder, so where they resolve depends on the path the
        /// using code adds to them.
        /// </summary>
        public const string DISPMSG_FILENAME        = "DispMessage.csv";		    // 定型メッセージ登録テーブル　ファイル名     
        public const string COMMHISTORY_FILENAME    = "CommHistory.csv";

        #region iniファイルテーブル名
        /// <summary>
        ///通信
        /// </summary>
        public const string COMM_INFO = "CommInfo";
        /// <summary>
        /// iniテーブル内：ｶｷﾝ応答遅延時間
        /// </summary>
        public const string RES_LATENCY = "ResLatency";
        /// <summary>
        /// ｶｷﾝリトライ回数
        /// </summary>
        public const string RETRY_COUNT = "RetryCount";
        /// <summary>
        /// COMポート
        /// </summary>
        public const string COM_PORT = "ComPort";


        /// <summary>
        /// その他
        /// </summary>
        public const string ETC_INFO = "EtcInfo";
        /// <summary>
        /// 画面表示モード
        /// </summary>
        public const string OPERATION_MODE = "OperationMode";
        /// <summary>
        /// 解像度
        /// </summary>
        public const string RESOLUTION = "Resolution";

        /// <summary>
        /// メッセージ送信時のメディアプロキシ画面表示モード：0（表示する）、1（表示しない）
        /// </summary>
        public const string SEND_MSG_DISP = "SendMsgDisp";

        public const string MSGMAXCOUNT = "MsgMaxCount";

        public const string MSGCODETYPE = "MsgCodeType";

        /// <summary>
        /// Local or Remote
        /// </summary>
        public const string LOCAL_REMOTE = "LocalRemote";
        public const string REMOTE_INFO = "RemoteInfo";
        public const string HOST_NAME = "HostName";
        public const string SERVER_IP = "ServerIP";
        public const string SERVER_PORT = "ServerPort";

        /// <summary>
        /// 看板制御情報人識別コード
        /// </summary>
        public const string ANDON_CONTROLITEM           = "AndonControlitem";
        /// <summary>
        /// 看板制御情報登録者コード
        /// </summary>
        public const string ANDON_REGISTERCODE          = "AndonRegisterCode";
        /// <summary>
        /// Andon CommServer IP Address
        /// </summary>
        public const string ANDON_SERVER_IP             = "AndonServerIPAddress";
        /// <summary>
        /// Andon CommServer Port
        /// </summary>
        public const string ANDON_SERVER_PORT           = "AndonServerPort";//TCPポート１
        /// <summary>
        /// Andon 送信元機器番号
        /// </summary>
        public const string ANDON_DIVICE_No             = "AndonDiviceNo";
        /// <summary>
        /// 看板メッセージ送信要求時に設定する文字属性指定
        /// </summary>
        public const string ANDON_CHAR_ATTRIBUTE        = "AndonCharAttribute";
        /// <summary>
        /// 電子看板に表示する時間
        /// </summary>
        public const string ANDON_DISPLAY_TIME          = "AndonDisplayTime";
        #endregion

        #region ＳＴＡＲＴＵＰパラメタの規約
        /// <summary>
        /// Distinct single-bit values, 1 and 2, so a bit test tells them apart as well as equality
        /// does.
        /// </summary>
        public const uint UPDATE_MODE_UPDATE            = 0x01;
        public const uint UPDATE_MODE_INSERT            = 0x02;

        /// <summary>
        /// Lowest individual fixed-message code, so a code of 999 falls below this range.
        /// </summary>
        public const int INDIVISUAL_FIXED_MSG_CODE_START    = 1000;

        /// <summary>
        /// Message division codes run from 1 to 3, and 0 is not one of them.
        /// </summary>
        public const int MSG_DIV_COMMON                     = 1;
        public const int MSG_DIV_INDIV                      = 2;
        public const int MSG_DIV_IMAGE                      = 3;

        //漢字コード範囲（特殊記号○・●は除外）
        public const int SHIFTJIS_FROM                      = 0x8140;
        /// <summary>
        /// Both ends are 16-bit values with the lead byte high, so a character's two bytes are
        /// compared as lead * 0x100 + trail. For example, lead 0x88 and trail 0x9F give 0x889F,
        /// which is inside the range.
        /// </summary>
        public const int SHIFTJIS_TO                        = 0x9870;
        #endregion

        #region 設定パラメタの規約
        //iniファイル設定値規約
        public const uint   DEF_OPERATIN_MODE_FULL          = 0;    //全画面表示
        /// <summary>
        /// These conventions are uint, while the matching DtObjCommonParam fields are int. C#
        /// compares an int with a uint by widening both to long, so a negative setting matches none
        /// of them.
        /// </summary>
        public const uint   DEF_OPERATIN_MODE_WINDOW        = 1;    //ウィンドウ表示
        public const uint   DEF_RESOLUTION_AUTO             = 0;    //自動調整
        public const uint   DEF_RESOLUTION_LARGE            = 1;    //大解像度
        public const uint   DEF_RESOLUTION_MIDDLE           = 2;    //中解像度
        public const uint   DEF_RESOLUTION_SMALL            = 3;    //小解像度
        public const uint   DEF_RECEPT_DISABLE              = 0;    //受信無効
        public const uint   DEF_RECEPT_ENABLE               = 1;    //受信有効
        public const uint   DEF_CALL_GROUP_DISABLE          = 0;    //全体呼出無効
        public const uint   DEF_CALL_GROUP_ENABLE           = 1;    //全体呼出有効
        public const uint   DEF_KEYBOARD_NOT_CONNECT        = 0;    //未接続
        public const uint   DEF_KEYBOARD_CONNECT            = 1;    //接続
        public const uint   DEF_SEND_MSG_MODE_NODISP        = 0;    //メッセージ送信時に「送信中メッセージ」表示しない
        public const uint   DEF_SEND_MSG_MODE_DISP          = 1;    //メッセージ送信時に「送信中メッセージ」表示する

        public const uint	DEF_LOCAL_REMOTE_LOCAL	        = 0;	//ローカル接続のみ
	    public const uint	DEF_LOCAL_REMOTE_REMOTE	        = 1;	//リモート接続のみ
	    public const uint	DEF_LOCAL_REMOTE_BOTH	        = 2;	//リモートとローカル両方接続

        /// <summary>
        /// Server communication state codes, 0 through 4, are plain ints like the COMM_STS values
        /// in DtObjCommonParam. The two sets share the numbers 0 to 3, so they must not be mixed in
        /// one field.
        /// </summary>
        public const int SERVER_COMM_INIT                   = 0;
        public const int SERVER_COMM_SOCKETCONNECT          = 1;
        public const int SERVER_COMM_CONNECTED              = 2;
        public const int SERVER_COMM_SENDREQEST             = 3;
        public const int SERVER_COMM_DISCONNECTS            = 4;

        #endregion
    }
}
