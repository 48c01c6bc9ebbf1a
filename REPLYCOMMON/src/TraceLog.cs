/*
 * Provides a lazily created singleton whose WriteLine passes the code, method name and message
 * unchanged to ErrorLog.Instance, so trace entries go to the same place as error entries.
 */
using System;

namespace REPLYCOMMON
{
    /// <summary>
    /// シリアル送受信処理時のトレースログ出力クラス
    /// </summary>
    public class TraceLog
    {
        #region "フィールド"
        /// <summary>インスタンスを保持</summary>
        private static volatile TraceLog _instance;

        /// <summary>同期用オブジェクト</summary>
        private static Object _syncRoot = new object();
        #endregion

        #region "コンストラクタ"
        private TraceLog()
        {
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// シングルトンインスタンスを取得する
        /// </summary>
        public static TraceLog Instance
        {
            get
            {
                // Double-checked locking: the outer check skips the lock once the instance exists,
                // and the inner check stops two threads that both saw null from creating two
                // instances; volatile makes the new instance visible to other threads.
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null) _instance = new TraceLog();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region "メソッド"
        /// <summary>
        /// シリアル送受信処理時のトレースログ出力処理
        /// 説明：
        ///     エラーログ出力処理へ識別番号、メソッド名称、メッセージを渡して出力する。
        /// </summary>
        public void WriteLine(
            string ErrorCode,
            string method,
            string Msg
            )
        {

            ErrorLog.Instance.WriteLine(ErrorCode, method, Msg);
        }
        #endregion

    }
}
