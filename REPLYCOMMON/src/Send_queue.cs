/*
 * Provides a lock-guarded FIFO of CALL_REQMsg objects between producers and the send thread.
 * SetEvent must be called before the first SndEnqueue, because each enqueue signals that event to
 * wake the consumer. Count and SndDequeue take the lock separately, so a consumer checks Count and
 * then dequeues as two steps.
 */
using System;
using System.Collections.Generic;

namespace REPLYCOMMON
{
    public class Send_queue
    {
        private Queue<CALL_REQMsg> _queue_Send;
        System.Threading.AutoResetEvent _SendEvent;
        /// <summary>
        /// The lock is static, so one lock is shared by every Send_queue instance, not just this
        /// one.
        /// </summary>
        private static Object _objLock = new Object();

        public Send_queue()
        {
            _queue_Send = new Queue<CALL_REQMsg>();
        }
        public void SetEvent(System.Threading.AutoResetEvent SendEvent)
        {
            _SendEvent = SendEvent;
        }
        /// <summary>
        /// 送信QUEのデストラクタ
        /// 引数：なし
        /// 戻り値：なし
        /// 説明：
        ///     送信QUE終了時の処理
        ///     送信QUEのメモリ解放
        /// </summary>
        ~Send_queue()
        {
            _queue_Send = null;
        }
        /// <summary>
        /// 送信QUEの総オブジェクト数取得処理
        /// 引数：なし
        /// 戻り値：送信QUEの総オブジェクト数
        /// 説明：
        ///     送信QUEに登録されている総オブジェクト数を返却する
        /// </summary>
        public int Count()
        {
            int rtn;
            // Read under the same lock as enqueue and dequeue, so the count is consistent when it
            // is taken, though it can change right after.
            lock (_objLock)
            {
                //送信QUEの監視処理
                rtn = _queue_Send.Count;
            }

            return rtn;

        }
        /// <summary>
        /// 送信オブジェクト登録処理
        /// 引数：XXXX_REQMSG 
        /// 戻り値：0 : 正常終了
        ///         1 : 送信QUEへのXXXX_REQメッセージ登録失敗
        /// 説明：
        ///     送信QUEの末尾にXXXX_REQメッセージを登録する。
        ///     登録に失敗した場合は、ログ出力を行った上で、
        ///     戻り値 : 1 : 送信QUEへのXXXX_REQメッセージ登録失敗エラー
        /// </summary>
        public UInt32 SndEnqueue(CALL_REQMsg CALL_REQMsg)
        {
            try
            {
                lock (_objLock)
                {
                    _queue_Send.Enqueue(CALL_REQMsg);
                }
                // The event is set outside the lock; if SetEvent was never called, this throws
                // after the message is already queued, so the call returns 1 while the message
                // stays in the queue.
                _SendEvent.Set();

                return (0);
            }
            catch (Exception e)
            {
                //Last Error領域へ処理中に発生したシステムエラーコードを格納する。
                LastError.Set("F90000005");
                LastError.SetMessage("CALL_REQメッセージを送信QUEに登録中に例外エラーが発生しました。");

                ErrorLog.Instance.WriteLine(
                    "F90000005",
                    "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message
                );

                return (1);
            }
        }

        /// <summary>
        /// 送信オブジェクト取出処理
        /// 引数：なし
        /// 戻り値：NULL : 送信QUEからのXXXXREQメッセージ取得失敗
        ///         XXXX_REQ : 送信QUEからのXXXX_REQメッセージ取得成功
        /// 説明：
        ///     送信QUEからXXXX_REQメッセージを取得して、戻り値にセットする。
        ///     送信QUEからのXXXXREQメッセージ取得に失敗した場合は、ログ出力を
        ///     行った上で、戻り値にNULLをセットする。
       /// </summary>
        public CALL_REQMsg SndDequeue()
        {
            try
            {
                CALL_REQMsg call_reqMsg;

                lock (_objLock)
                {
                    // Dequeue on an empty queue throws InvalidOperationException, which reaches
                    // the catch below and yields null.
                    call_reqMsg = _queue_Send.Dequeue();
                }
                return (call_reqMsg);
            }
            catch (Exception e)
            {
                //Last Error領域へ処理中に発生したシステムエラーコードを格納する。
                LastError.Set("F90000005");
                LastError.SetMessage("送信QUEからCALL_REQメッセージを取得中に例外エラーが発生しました。");

                ErrorLog.Instance.WriteLine(
                    "F90000005",
                    "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message
                );

                // Null also comes back when a null message was enqueued, so callers cannot tell
                // the two cases apart from the value alone.
                return (null);
            }
        }
    }
}
