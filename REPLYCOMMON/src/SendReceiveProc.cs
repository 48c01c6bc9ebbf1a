/*
 * Runs the sending side of the serial link. The constructor hands one AutoResetEvent to the
 * Send_queue, so each enqueue wakes ThdSendMessage, and registers a second event with ControlProc
 * for SRSP receipt. ThdSendMessage, run on its own thread, drains the queue into
 * ControlProc.SendMessage on each wake. SetThreadAbort stops it by setting _thread_status and then
 * signalling both events.
 */
using System;

namespace REPLYCOMMON
{
    public class SendReceiveProc
    {
        /// <summary>
        /// AREQ_INITメッセージ
        /// </summary>
        public const int INIT_RECEIVE = 0;
        /// <summary>
        /// SRSPメッセージ
        /// </summary>
        public const int SRSP_RECEIVE = 1;
        /// <summary>
        /// SRSPメッセージ受信タイムアウト
        /// </summary>
        public const int SRSP_TIMEOUT = 2;
        /// <summary>
        /// AREQ_RECメッセージ
        /// </summary>
        public const int AREQ_RECEIVE = 3;

        /// <summary>
        /// Loop markers. The stop request itself sets _thread_status to THREAD_STATUS.ABORTING,
        /// and that value is what ThdSendMessage tests.
        /// </summary>
        private const int LOOP_HOLD = 0;
        private const int LOOP_EXIT = 1;
        /// <summary>
        /// Holds a THREAD_STATUS value, written by the constructor and SetThreadAbort and read by
        /// the worker after each wake.
        /// </summary>
        private int _thread_status;

        private Send_queue _Send_queue;
        private System.Threading.AutoResetEvent _SendQueueEvent;
        private System.Threading.AutoResetEvent _SRSPReceiveEvent;
        private ControlProc _ControlProc;
        private CALL_REQMsg _CALL_REQMsg;
        /// <summary>
        /// 個別メッセージ送信処理コンストラクタ
        /// 引数：Send_queue : 送信QUEのインスタンス
        ///       ControlProc : 送受信制御クラスのインスタンス
        /// </summary>
        public SendReceiveProc(Send_queue Send_queue, ControlProc ControlProc)
        {
            try
            {
                _Send_queue = Send_queue;
                // Set here, not when the thread starts, so a stop asked for before then is kept.
                _thread_status = THREAD_STATUS.RUNNING;
                _SendQueueEvent = new System.Threading.AutoResetEvent(false);
                _Send_queue.SetEvent(_SendQueueEvent);

                _ControlProc = ControlProc;
                _SRSPReceiveEvent = new System.Threading.AutoResetEvent(false);
                _ControlProc.SetReceiveCALL_RSPEvent(_SRSPReceiveEvent);
            }
            catch (Exception e)
            {
                // A failure here is only logged, so the object can exist with its events not yet
                // registered.
                ErrorLog.Instance.WriteLine(
                    "F90000005",
                    "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message
                    );
            }
        }

        public void ThdSendMessage()
        {
            bool active_flg = true;
            try
            {
                while (active_flg)
                {
                    // One AutoResetEvent signal can stand for several enqueues, so each wake
                    // drains the whole queue rather than a single message.
                    _SendQueueEvent.WaitOne();
                    // The stop flag is read only after a wake and before draining; a stop
                    // requested mid-drain takes effect on the next wake.
                    if (_thread_status != THREAD_STATUS.ABORTING)
                    {
                        while (_Send_queue.Count() != 0)
                        {
                            // The dequeued message is kept in a field and passed by ref to
                            // SendMessage, so ControlProc may replace the instance held there.
                            _CALL_REQMsg = _Send_queue.SndDequeue();
                            //メッセージ送信処理
                            UInt32 rtn = _ControlProc.SendMessage(ref _CALL_REQMsg);
                            // A failed send is logged and dropped, and the loop moves on to the
                            // next queued message.
                            if (rtn != 0)
                            {
                                ErrorLog.Instance.WriteLine("F00000000", "SendReceiveProc_SendMessage:002", "");
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception ends the loop, so the worker thread exits after logging.
                ErrorLog.Instance.WriteLine(
                    "F90000005",
                    "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message
                    );
            }
        }

        public void SetThreadAbort()
        {
            TraceLog.Instance.WriteLine("T00000000", "SendReceivePorc_SetThreadAbort:001", "スレッドの停止を要求。");

            //送受信処理のループを抜ける
            _thread_status = THREAD_STATUS.ABORTING;

            //SRSP受信処理のループを抜ける
            _SRSPReceiveEvent.Set();

            // Signalled after the status change, so the woken worker reads ABORTING and breaks out
            // instead of waiting again.
            _SendQueueEvent.Set();
        }
    }
}
