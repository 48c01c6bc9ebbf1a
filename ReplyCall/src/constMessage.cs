/*
 * Holds the fixed Japanese message texts the application shows: connection failures,
 * confirmations, completion notices and input-check warnings. Most entries are whole sentences,
 * but those that begin with が or は, or end in a colon, are fragments to be joined with a field
 * name or with further text. Being const, each value is copied into the code that uses it when
 * that code is compiled.
 */
namespace ReplyCall
{
    class constMessage
    {
        #region "メッセージ定義"
        #region "接続エラー"
        /// <summary>
        /// The \n splits the text into a failure line and an instruction line; other entries such
        /// as MSG_INFO_CHG_RESTART use \r\n instead.
        /// </summary>
        public const string MSG_ERR_DBCONNECT     = "データベース接続に失敗しました。\nデータベースの接続先情報を確認してください。";
        public const string MSG_ERR_TRANS_CONNECT = "送信機との接続に失敗しました。\n送信機を接続してください。";
        public const string MSG_ERR_REMOTO_CONNECT = "接続中のリモートクライアントが存在しません。";
        #endregion "接続エラー"

        #region "エラーメッセージ表示用共通文字列"
        public const string ERRTRCMSG_PARAMETER_ERR = "パラメータエラー";
        #endregion "エラーメッセージ表示用共通文字列"

        #region "ユーザーへの情報提供"
        public const string MSG_INFO_END = "メッセージ編集を終了します。";

        #endregion ユーザーへの情報提供"

        #region 問い合わせ（または確認）
        /// <summary>
        /// Each asks the user to confirm an action (register, update, delete, check, call, end) and
        /// ends in よろしいですか？.
        /// </summary>
        public const string MSG_CONF_REGIST = "登録します。よろしいですか？";
        public const string MSG_CONF_UPDATE = "更新します。よろしいですか？";
        public const string MSG_CONF_DELETE = "削除します。よろしいですか？";
        public const string MSG_CONF_CONF   = "確認します。よろしいですか？";
        public const string MSG_CONF_CALL   = "呼出します。よろしいですか？";
        public const string MSG_CONF_END    = "終了します。よろしいですか？";
        /// <summary>
        /// These two also mention reflecting the change to the receivers, matching
        /// MSG_INFO_UPDATE_REFLECT and MSG_INFO_REGIST_REFLECT, which report that the same actions
        /// have completed.
        /// </summary>
        public const string MSG_CONF_UPD_REFLECT = "更新および受信機への反映を行います。よろしいですか？";
        public const string MSG_CONF_REG_REFLECT = "登録および受信機への反映を行います。よろしいですか？";
        public const string MSG_CONF_CLR_MSG = "選択された定型文をクリアします。よろしいですか？";

        #endregion 問い合わせ（または確認）

        #region 完了メッセージ
        public const string MSG_INFO_REGIST = "登録が完了しました。";
        public const string MSG_INFO_UPDATE = "更新が完了しました。";
        public const string MSG_INFO_DELETE = "削除が完了しました。";
        public const string MSG_INFO_CALL = "呼出が完了しました。";
        public const string MSG_INFO_REFLECT = "設定の反映が完了しました。";
        public const string MSG_INFO_GET_STATUS_OK = "状態を取得しました。";
        public const string MSG_INFO_DB_CONNNECT_OK = "データベースに正しく接続できました。";
        public const string MSG_INFO_DB_CONNNECT_NG = "データベースに接続できません。";
        public const string MSG_INFO_COM_OPEN_OK = "送信機に正しく接続できました。";
        public const string MSG_INFO_COM_OPEN_NG = "指定されたCOMポートがオープンできません。";
        public const string MSG_INFO_TRANS_CONNECT_NG = "送信機に接続できません。";
        public const string MSG_INFO_UPDATE_REFLECT = "更新および受信機への反映が完了しました。";
        public const string MSG_INFO_REGIST_REFLECT = "登録および受信機への反映が完了しました。";
        public const string MSG_INFO_CHG_RESTART = "変更した項目はプログラムの再起動を必要とする項目です。\r\n今からプログラムの再起動を行います。";
        #endregion 完了メッセージ

        #region 入力チェックメッセージ表示フレーズ
        /// <summary>
        /// Bare field names with no particle, to be joined with a fragment below: for example,
        /// MSG_PART_MANDATORYAREA_JYUSINKINO + MSG_PART_WARMSG_NOENTER yields 受信機番号が入力されていません。
        /// </summary>
        public const string MSG_PART_MANDATORYAREA_JYUSINKINO = "受信機番号";
        public const string MSG_PART_MANDATORYAREA_MESSAGE = "メッセージ";
        public const string MSG_PART_MANDATORYAREA_YOUSERNAME = "ユーザー名";
        public const string MSG_PART_MANDATORYAREA_PASSWORD = "パスワード";
        public const string MSG_PART_COM_OPENOK = "送信機と正しく接続できました。";
        public const string MSG_PART_RELAY_NO = "中継機番号";
        /// <summary>
        /// Both begin with a full-width space and end in a full-width colon, so the code or message
        /// text goes directly after them.
        /// </summary>
        public const string MSG_PART_ERRCODE = "　エラーコード：";
        public const string MSG_PART_ERRMSG = "　エラーメッセージ：";
        #endregion 入力チェックメッセージ表示フレーズ

        #region 入力チェックメッセージ
        /// <summary>
        /// Starts with the particle が, so it reads correctly only after a field name.
        /// </summary>
        public const string MSG_PART_WARMSG_NOENTER = "が入力されていません。";
        /// <summary>
        /// NOSAVE1 states that the input is unsaved and NOSAVE2 asks whether to switch screens
        /// anyway; the other numbered pairs below follow the same statement-then-question pattern.
        /// </summary>
        public const string MSG_PART_WARMSG_NOSAVE1 = "入力された値が保存されていません。";
        public const string MSG_PART_WARMSG_NOSAVE2 = "保存しないまま画面を切り替えしますか？";

        /// <summary>
        /// Fragments that start with は need a field name in front: MSG_PART_MANDATORYAREA_MESSAGE +
        /// this gives メッセージは全角文字で指定してください。
        /// </summary>
        public const string MSG_PART_WARMSG_CHARWIDE = "は全角文字で指定してください。";
        public const string MSG_PART_WARMSG_CHARWIDEKATA = "は全角カタカナで指定してください。";
        public const string MSG_PART_WARMSG_NODATA = "該当するデータが存在しません。";
        public const string MSG_PART_WARMSG_NOTHEX = "は１６進数で入力してください。";
        public const string MSG_PART_WARMSG_NOLEADINGCHAR = "先頭文字'0'を削除し登録します。";
        public const string MSG_PART_WARMSG_DIRECTINPUT_LENGTH = "メッセージを直接入力するときは３０文字までしか送信できません。";
        public const string MSG_PART_WARMSG_HALFWIDTHCHAR1 = "半角文字は送信できません。";
        public const string MSG_PART_WARMSG_HALFWIDTHCHAR2 = "全角文字に変換して送信しますか？";
        public const string MSG_PART_WARMSG_DIRECTINPUT_NOIMAGE1 = "直接入力のときは画像データは受信機に表示されません。";
        public const string MSG_PART_WARMSG_DIRECTINPUT_NOIMAGE2 = "送信してよろしいですか？";
        public const string MSG_PART_WARMSG_COM_OPENNG = "指定されたＣＯＭポートがオープンできません。";
        public const string MSG_PART_WARMSG_COM_NOT_SELECT = "ローカルＣＯＭポートが選択されていません。";
        /// <summary>
        /// Ends with 対象文字： after a line break, so the offending characters must be appended to
        /// complete the message.
        /// </summary>
        public const string MSG_PART_WARMSG_NGWORD = "メッセージに使用できない文字が含まれています。\n対象文字：";
        public const string MSG_PART_WARMSG_EXIST_RECEICVER = "既に同じ受信機番号が存在します。\r\n異なる受信機番号を指定してください。";
        #endregion 入力チェックメッセージ

        /// <summary>
        /// A two-sentence pair: the first reports a missing or faulty INI file, and the second asks
        /// the user to check it and run the application again.
        /// </summary>
        public const string MSG_PART_ERROR_INIFILE1 = "INIファイルが未存在または設定内容に不備があります。";
        public const string MSG_PART_ERROR_INIFILE2 = "INIファイルを確認後、アプリケーションを再実行してください。";
        public const string MSG_PART_ERROR_SYSERR = "システムエラーが発生しました。";

        public const string MSG_PART_WRN_EXIST = "入力された番号は既に存在します。";

        /// <summary>
        /// Tells the user that the group is still linked to receiver data and must be unlinked
        /// before it can be deleted.
        /// </summary>
        public const string MSG_WRN_GROUP_ISUSED = "対象のグループ情報は受信機情報に紐付けされています。\n受信機情報の紐付けを解除してから削除してください。";

        #region 赤字メッセージ 追加 2016.09.15
        //メッセージ・送信先
        public const string MSG_PART_WARMSG_SENDMSG_NOT_SELECT = "送信メッセージを選択してください。";
        public const string MSG_PART_WARMSG_DESTINATION_NOT_INPUT = "送信先を入力してください。";
        /// <summary>
        /// The range 1～500 is written into the text itself, so a change to the allowed range must
        /// be made here as well as wherever it is checked.
        /// </summary>
        public const string MSG_PART_WARMSG_DESTINATION_OUTRANGE = "送信先は1～500の範囲で入力してください。";
        public const string MSG_PART_WARMSG_DESTINATION_NG = "入力した送信先は使用禁止の番号です。";
        public const string MSG_PART_WARMSG_NG_MSGCD_CC = "ＣＣは登録できないコードです。";
        public const string MSG_PART_WARMSG_NG_MSGCD_0 = "０は登録できないコードです。";

        #endregion

        //COMポートのID
        public const string MSG_PART_WARMSG_ERROR_COMEMPTY_MSG = "ローカルＣＯＭポートが指定されていません。\r\n設定画面でＣＯＭポートを指定して下さい。";
        /// <summary>
        /// A yes/no question about ending while remote clients are connected; compare
        /// MSG_ERR_REMOTO_CONNECT, which reports that none is connected.
        /// </summary>
        public const string MSG_PART_WARMSG_ERROR_END_MSG = "接続中のリモートクライアントがあります。\r\n本当に終了してよろしいですか？";
        
        public const string MSG_PART_WARMSG_ERROR_CUTTED_OPENNG = "ローカルＣＯＭポートがクローズしました。";

        //行灯表示器表示失敗
        public const string MSG_PART_ERROR_ANDON1 = "行灯表示器との通信接続に失敗しました。";
        /// <summary>
        /// With ANDON1 above, these four texts run from a failed connection, through unavailable
        /// and disconnected, to a question whether to place the call anyway.
        /// </summary>
        public const string MSG_PART_ERROR_ANDON2 = "行灯表示器は利用できません。";
        public const string MSG_PART_ERROR_ANDON3 = "行灯表示器との通信が切断されています。";
        public const string MSG_PART_ERROR_ANDON4 = "このまま呼び出ししますか？";
        #endregion "メッセージ定義"

        #region 確認要請
        /// <summary>
        /// 確認要請
        /// </summary>
        public const string REQMSG_CHK = "確認して下さい。";
        #endregion

        #region 全角チェック
        /// <summary>
        /// 全角チェック(メッセージ)
        /// </summary>
        public const string WAR_ZENKAKUCHK_MSG = "メッセージが全角ではありません。";

        /// <summary>
        /// 全角チェック(患者氏名)
        /// </summary>
        public const string WAR_ZENKAKUCHK_NAME = "患者氏名が全角ではありません。";

        /// <summary>
        /// 全角チェック(カナ氏名)
        /// </summary>
        public const string WAR_ZENKAKUCHK_KANANAME = "カナ氏名が全角ではありません。";
        #endregion

        #region エラーメッセージ
        /// <summary>
        /// システムエラー
        /// </summary>
        public const string ERR_SYSERR = "個別呼出にてシステムエラーが発生しました。";
        #endregion

        #region メッセージテキスト
        /// <summary>
        /// 受信機番号の未入力チェック
        /// </summary>
        public const string WAR_JYUSINKINO = "受信機番号が未入力です。";

        /// <summary>
        /// 患者氏名の未入力チェック
        /// </summary>
        public const string WAR_KANJYANAME = "患者氏名が未入力です。";

        /// <summary>
        /// カナ氏名の未入力チェック
        /// </summary>
        public const string WAR_KANJYAKANA = "カナ氏名が未入力です。";

        /// <summary>
        /// メッセージの未入力チェック
        /// </summary>
        public const string WAR_MSG = "メッセージが未入力です。";

        /// <summary>
        /// メッセージの最大文字数チェック
        /// </summary>
        public const string WAR_MSG_MAXLENGTH = "メッセージが最大文字数３２文字を超えています。";

        #endregion
    }
}
