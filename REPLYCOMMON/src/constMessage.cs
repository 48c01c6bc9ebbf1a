namespace REPLYCOMMON
{
    /// <summary>
    /// Holds the user-facing message texts as compile-time constants. Callers that take the value
    /// at build time keep the old text until they are rebuilt, so a changed text only shows after
    /// every referencing assembly is rebuilt.
    /// </summary>
    class constMessage
    {

        #region エラーメッセージ
        /// <summary>
        /// Two-line text. The lines are joined with "\n" alone, whereas some later messages use
        /// "\r\n". Keep whichever separator the showing control expects when editing.
        /// </summary>
        public const string MSG_ERR_DBCONNECT = @"データベース接続に失敗しました。" + "\n" + "データベースの接続先情報を確認してください。";

        /// <summary>
        /// 送信機との接続に失敗しました。
        /// </summary>
        public const string MSG_ERR_TRANS_CONNECT = "送信機との接続に失敗しました。" + "\n" + "送信機を接続してください。";
        /// <summary>
        /// パラメータエラー
        /// </summary>
        public const string ERRTRCMSG_PARAMETER_ERR = "パラメータエラー";
        #endregion

        #region 表示メッセージ
        /// <summary>
        /// 受信機番号
        /// </summary>
        public const string MSG_PART_MANDATORYAREA_JYUSINKINO = "受信機番号";
        /// <summary>
        /// メッセージ
        /// </summary>
        public const string MSG_PART_MANDATORYAREA_MESSAGE = "メッセージ";
        /// <summary>
        /// ユーザー名
        /// </summary>
        public const string MSG_PART_MANDATORYAREA_YOUSERNAME = "ユーザー名";
        /// <summary>
        /// パスワード
        /// </summary>
        public const string MSG_PART_MANDATORYAREA_PASSWORD = "パスワード";
        /// <summary>
        /// 正しく接続できました。
        /// </summary>
        public const string MSG_PART_COM_OPENOK = "送信機と正しく接続できました。";
        /// <summary>
        /// 中継機番号
        /// </summary>
        public const string MSG_PART_RELAY_NO = "中継機番号";
        /// <summary>
        /// エラーコード
        /// </summary>
        public const string MSG_PART_ERRCODE = "　エラーコード：";
        /// <summary>
        /// エラーメッセージ
        /// </summary>
        public const string MSG_PART_ERRMSG = "　エラーメッセージ：";
        #endregion

        #region 警告メッセージ
        /// <summary>
        /// 入力されなかったときに表示するメッセージ
        /// </summary>
        public const string MSG_PART_WARMSG_NOENTER = "が入力されていません。";
        /// <summary>
        /// 保存されていないときのメッセージ：行
        /// </summary>
        public const string MSG_PART_WARMSG_NOSAVE1 = "入力された値が保存されていません。";
        /// <summary>
        /// 保存されていないときのメッセージ：行
        /// </summary>
        public const string MSG_PART_WARMSG_NOSAVE2 = "保存しないまま画面を切り替えしますか？";
        /// <summary>
        /// 全角文字指定のときのメッセージ
        /// </summary>
        public const string MSG_PART_WARMSG_CHARWIDE = "は全角文字で指定してください。";
        /// <summary>
        /// 全角カタカナ指定のときのメッセージ
        /// </summary>
        public const string MSG_PART_WARMSG_CHARWIDEKATA = "は全角カタカナで指定してください。";
        /// <summary>
        /// データ件数０件の時のメッセージ
        /// </summary>
        public const string MSG_PART_WARMSG_NODATA = "該当するデータが存在しません。";
        /// <summary>
        /// １６進数入力要求のメッセージ
        /// </summary>
        public const string MSG_PART_WARMSG_NOTHEX = "は１６進数で入力してください。";
        /// <summary>
        /// 先頭文字'0'削除して登録します。
        /// </summary>
        public const string MSG_PART_WARMSG_NOLEADINGCHAR = "先頭文字'0'を削除し登録します。";
        /// <summary>
        /// メッセージを直接入力するときは３０文字までしか送信できません。
        /// </summary>
        public const string MSG_PART_WARMSG_DIRECTINPUT_LENGTH = "メッセージを直接入力するときは３０文字までしか送信できません。";
        /// <summary>
        /// 半角文字は送信できません。
        /// </summary>
        public const string MSG_PART_WARMSG_HALFWIDTHCHAR1 = "半角文字は送信できません。";
        /// <summary>
        /// 全角文字に変換して送信しますか？
        /// </summary>
        public const string MSG_PART_WARMSG_HALFWIDTHCHAR2 = "全角文字に変換して送信しますか？";
        /// <summary>
        /// 直接入力のときは画像データは受信機に表示されません。
        /// </summary>
        public const string MSG_PART_WARMSG_DIRECTINPUT_NOIMAGE1 = "直接入力のときは画像データは受信機に表示されません。";
        /// <summary>
        /// 送信してよろしいですか？
        /// </summary>
        public const string MSG_PART_WARMSG_DIRECTINPUT_NOIMAGE2 = "送信してよろしいですか？";
        /// <summary>
        /// 指定されたＣＯＭポートがオープンできません。
        /// </summary>
        public const string MSG_PART_WARMSG_COM_OPENNG = "指定されたＣＯＭポートがオープンできません。";
        /// <summary>
        /// ＣＯＭポートが選択されていません。
        /// </summary>
        public const string MSG_PART_WARMSG_COM_NOT_SELECT = "ＣＯＭポートが選択されていません。";
        /// <summary>
        /// 送信禁止文字が含まれます
        /// </summary>
        public const string MSG_PART_WARMSG_NGWORD = "メッセージに使用できない文字が含まれています。\n対象文字：";
        /// <summary>
        /// 既に同じ受信機番号が存在します。
        /// 異なる受信機番号を指定してください。
        /// </summary>
        public const string MSG_PART_WARMSG_EXIST_RECEICVER = "既に同じ受信機番号が存在します。\r\n異なる受信機番号を指定してください。";
        /// <summary>
        /// INIファイルが未存在または設定内容に不備があります。
        /// </summary>
        public const string MSG_PART_ERROR_INIFILE1 = "INIファイルが未存在または設定内容に不備があります。";
        /// <summary>
        /// INIファイルを確認後、アプリケーションを再実行してください。
        /// </summary>
        public const string MSG_PART_ERROR_INIFILE2 = "INIファイルを確認後、アプリケーションを再実行してください。";
        /// <summary>
        /// システムエラーが発生しました。
        /// </summary>
        public const string MSG_PART_ERROR_SYSERR = "システムエラーが発生しました。";

        /// <summary>
        /// 入力された番号は既に存在します。
        /// </summary>
        public const string MSG_PART_WRN_EXIST = "入力された番号は既に存在します。";

        /// <summary>
        /// 受信機が存在する場合に対象グループを削除させないメッセージ
        /// </summary>
        public const string MSG_WRN_GROUP_ISUSED = "対象のグループ情報は受信機情報に紐付けされています。\n受信機情報の紐付けを解除してから削除してください。";

        /// <summary>
        /// 送信メッセージが選択されていません。
        /// </summary>
        public const string MSG_PART_WARMSG_SENDMSG_NOT_SELECT = "送信メッセージを選択してください。";
        /// <summary>
        /// 送信先が未入力です。
        /// </summary>
        public const string MSG_PART_WARMSG_DESTINATION_NOT_INPUT = "送信先を入力してください。";
        /// <summary>
        /// 送信先に1～500の範囲外の値が入力されています。
        /// </summary>
        public const string MSG_PART_WARMSG_DESTINATION_OUTRANGE = "送信先は1～500の範囲で入力してください。";
        /// <summary>
        /// 送信先に使用禁止の番号が入力されています。
        /// </summary>
        public const string MSG_PART_WARMSG_DESTINATION_NG = "入力した送信先は使用禁止の番号です。";
        /// <summary>
        /// CCは登録できないコードです。
        /// </summary>
        public const string MSG_PART_WARMSG_NG_MSGCD_CC = "ＣＣは登録できないコードです。";

        /// <summary>
        /// ＣＯＭポートが指定されていないエラーメッセージ情報
        /// </summary>
        public const string MSG_PART_WARMSG_ERROR_COMEMPTY_MSG = "ＣＯＭポートが指定されていません。" + "\r\n設定画面でＣＯＭポートを指定して下さい。";

        #endregion

        #region 確認メッセージ
        /// <summary>
        /// 登録してよろしいですか？
        /// </summary>
        public const string MSG_CONF_REGIST = "登録します。よろしいですか？";
        /// <summary>
        /// 更新してよろしいですか？
        /// </summary>
        public const string MSG_CONF_UPDATE = "更新します。よろしいですか？";
        /// <summary>
        /// 削除してよろしいですか？
        /// </summary>
        public const string MSG_CONF_DELETE = "削除します。よろしいですか？";
        /// <summary>
        /// 確認してよろしいですか？
        /// </summary>
        public const string MSG_CONF_CONF = "確認します。よろしいですか？";
        /// <summary>
        /// 呼出してよろしいですか？
        /// </summary>
        public const string MSG_CONF_CALL = "呼出します。よろしいですか？";
        /// <summary>
        /// 終了してよろしいですか？
        /// </summary>
        public const string MSG_CONF_END = "終了します。よろしいですか？";
        /// <summary>
        /// 更新してよろしいですか？
        /// 更新及び受信機への反映を行います。
        /// </summary>
        public const string MSG_CONF_UPD_REFLECT = "更新および受信機への反映を行います。よろしいですか？";
        /// <summary>
        /// 登録してよろしいですか？
        /// 登録及び受信機への反映を行います。
        /// </summary>
        public const string MSG_CONF_REG_REFLECT = "登録および受信機への反映を行います。よろしいですか？";
        /// <summary>
        /// 選択された定型文をクリアしてよろしいですか？
        /// </summary>
        public const string MSG_CONF_CLR_MSG = "選択された定型文をクリアします。よろしいですか？";
        #endregion

        #region 情報メッセージ
        /// <summary>
        /// 登録が完了しました。
        /// </summary>
        public const string MSG_INFO_REGIST = "登録が完了しました。";
        /// <summary>
        /// 更新が完了しました。
        /// </summary>
        public const string MSG_INFO_UPDATE = "更新が完了しました。";
        /// <summary>
        /// 削除が完了しました。
        /// </summary>
        public const string MSG_INFO_DELETE = "削除が完了しました。";
        /// <summary>
        /// 呼出が完了しました。
        /// </summary>
        public const string MSG_INFO_CALL = "呼出が完了しました。";
        /// <summary>
        /// 設定の反映が完了しました。
        /// </summary>
        public const string MSG_INFO_REFLECT = "設定の反映が完了しました。";
        /// <summary>
        /// 送信機の状態を取得しました。
        /// </summary>
        public const string MSG_INFO_GET_STATUS_OK = "状態を取得しました。";
        /// <summary>
        /// データベースに正しく接続できました。
        /// </summary>
        public const string MSG_INFO_DB_CONNNECT_OK = "データベースに正しく接続できました。";
        /// <summary>
        /// データベースに正しく接続できませんでした。
        /// </summary>
        public const string MSG_INFO_DB_CONNNECT_NG = "データベースに接続できません。";
        /// <summary>
        /// 指定されたＣＯＭポートがオープンできません。
        /// </summary>
        public const string MSG_INFO_COM_OPEN_NG = "指定されたCOMポートがオープンできません。";
        /// <summary>
        /// 送信機と正しく接続できました。
        /// </summary>
        public const string MSG_INFO_COM_OPEN_OK = "送信機に正しく接続できました。";
        /// <summary>
        /// 送信機に接続できません。
        /// </summary>
        public const string MSG_INFO_TRANS_CONNECT_NG = "送信機に接続できません。";
        /// <summary>
        /// 更新及び受信機への反映が完了しました。
        /// </summary>
        public const string MSG_INFO_UPDATE_REFLECT = "更新および受信機への反映が完了しました。";
        /// <summary>
        /// 登録及び受信機への反映が完了しました。
        /// </summary>
        public const string MSG_INFO_REGIST_REFLECT = "登録および受信機への反映が完了しました。";
        /// <summary>
        /// 変更した項目はプログラムの再起動を必要とする項目です。
        /// 今からプログラムの再起動を行います。
        /// </summary>
        public const string MSG_INFO_CHG_RESTART = "変更した項目はプログラムの再起動を必要とする項目です。" + "\r\n今からプログラムの再起動を行います。";
        /// <summary>
        /// メッセージ編集を終了します。
        /// </summary>
        public const string MSG_INFO_END = "メッセージ編集を終了します。";
        #endregion

        #region 個別呼出 リクエストメッセージ
        /// <summary>
        /// 確認
        /// </summary>
        public const string REQMSG_CHK = "確認して下さい。";
        /// <summary>
        /// These texts are complete sentences with no leading field label, so they are shown as
        /// they stand rather than appended to a field name.
        /// </summary>
        public const string WAR_ZENKAKUCHK_MSG = "メッセージが全角ではありません。";
        public const string WAR_ZENKAKUCHK_NAME = "患者氏名が全角ではありません。";
        public const string WAR_ZENKAKUCHK_KANANAME = "カナ氏名が全角ではありません。";
        public const string ERR_SYSERR = "個別呼出にてシステムエラーが発生しました。";
        public const string WAR_JYUSINKINO = "受信機番号が未入力です。";
        public const string WAR_KANJYANAME = "患者氏名が未入力です。";
        public const string WAR_KANJYAKANA = "カナ氏名が未入力です。";
        public const string WAR_MSG = "メッセージが未入力です。";
        /// <summary>
        /// The 32-character limit named here differs from the 30-character limit in
        /// MSG_PART_WARMSG_DIRECTINPUT_LENGTH. Each text states its own number, so changing a limit
        /// means editing the matching text as well.
        /// </summary>
        public const string WAR_MSG_MAXLENGTH = "メッセージが最大文字数３２文字を超えています。";
        #endregion
    }
}
