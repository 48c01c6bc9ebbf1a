/*
 * Extends the serial base with a transmitter check and paced CALL_REQ sends. CheckCHNO asks the
 * selected COM port which transmitter channel answers, and turns the result into a status code, a
 * LastError entry and a log line. SendCALL_REQ waits if the previous send was under 2 s ago, stops
 * any earlier CALL_RSP receive thread, then starts a fresh one for the given receiver and gate.
 * SuspendedCALL_REQ signals that thread to finish early. The receive thread and the last send time
 * are instance state shared between these calls.
 */
using System;
using System.Threading;

namespace REPLYCOMMON {
    public class REPLYSerial : SerialBase {

        #region フィールド

        // スレッド情報
        private Thread m_threads;

        /// <summary>
        /// Time of the last send; while it still equals dateDefault (the default DateTime), no send
        /// has happened yet and pacing is skipped.
        /// </summary>
        private DateTime SendTime;
        private DateTime dateDefault = new DateTime();

        /// <summary>
        /// Guards CheckCHNO against an overlapping call; it is a plain field that is read and then
        /// written, and every exit of a check that started resets it.
        /// </summary>
        private bool bBeingProcessedCheckCHNO;

        #endregion //フィールド

        #region メソッド
        public void SetEvent(AplReceive CatchReceiveEvent) {
            //受信イベント処理の登録
            _ControlProc.SetEventHandler(CatchReceiveEvent);
        }
        /// <summary>
        /// 指定COMポートの送信機の接続確認処理
        /// </summary>
        public UInt32 CheckCHNO(ref Byte Send_CH_NO) {
            UInt32 rtn = 0;
            try {
                if (bBeingProcessedCheckCHNO == false) {
                    bBeingProcessedCheckCHNO = true;
                    //指定COMポートから応答した送信機のCHNOを取得する。
                    rtn = SearchSenderCHNO(ref Send_CH_NO);
                    // Only results 5 and 2 count as failures; any other value from
                    // SearchSenderCHNO, not just 0, makes this method return 0.
                    if (rtn == 5) {
                        LastError.Set("F90000008");
                        LastError.SetMessage("送信機の本体DIPSWの設定エラーを検出");

                        ErrorLog.Instance.WriteLine(
                            "F00000000",
                            "Serial_SearchNearReciveDevice:001",
                            "送信機の本体DIPSWの設定エラーを検出しました。"
                        );
                        bBeingProcessedCheckCHNO = false;
                        return (5);
                    } else if (rtn == 2) {
                        LastError.Set("F90000007");
                        LastError.SetMessage("送信機との接続に失敗しました。" +
                                    "\r\n" + "接続COMポート名を変更してください。");
                        ErrorLog.Instance.WriteLine(
                            "F00000000",
                            "Serial_SearchNearReciveDevice:002",
                            "送信機との接続に失敗しました。" +
                                        "送信機との接続に失敗しました。" +
                                        "\r\n" +
                                        "接続COMポート名を変更してください。"
                        );
                        bBeingProcessedCheckCHNO = false;
                        return (2);
                    }
                    bBeingProcessedCheckCHNO = false;
                    return (0);
                } else {
                    // A check already in progress returns 10 without touching the flag, so the
                    // running call still owns the flag and clears it.
                    LastError.Set("F90000008");
                    LastError.SetMessage("送信機接続確認中です。" +
                                 "\r\n" + "接続COMポート名を変更してください。");
                    ErrorLog.Instance.WriteLine(
                        "F00000000",
                        "Serial_SearchNearReciveDevice:003",
                        "送信機接続確認"
                    );
                    return (10);
                }
            } catch (Exception e) {
                LastError.Set("F90000005");
                LastError.SetMessage(" 送信機接続確認処理で例外エラーが発生しました");

                ErrorLog.Instance.WriteLine(
                    "F90000005",
                    "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message
                );
                bBeingProcessedCheckCHNO = false;
                return (1);
            }
        }

        /// <summary>
        /// CALL_RSP受信処理を起動
        /// </summary>
        public UInt32 SendCALL_REQ(
            UInt32 RecvNo,
            Byte GateNo) {

            TimeSpan SendSpan = new TimeSpan(0, 0, 0, 2);
            TimeSpan JudgSpan;
            int stot;

            DateTime nowtime = DateTime.Now;

            if (SendTime.CompareTo(dateDefault) != 0) {
                // Elapsed time since the last send; it is truncated to whole milliseconds in stot
                // for the sleep below.
                JudgSpan = nowtime - SendTime;
                // スリープ時間（msec）
                stot = (int)JudgSpan.TotalMilliseconds;

                // When under 2 s have passed, sleeps the rest of the 2 s plus 500 ms; e.g. 800 ms
                // since the last send gives 2000 - 800 + 500 = 1700 ms, so this send starts about
                // 2.5 s after the previous one.
                if (SendSpan > JudgSpan) {
                    // スリープさせる
                    Thread.Sleep(2000 - stot + 500);
                }
            }

            TimeSpan TimeOut = new TimeSpan(0, 0, 0, 2);

            // Ends the previous receive thread first: the suspend event is signalled if the thread
            // is running or waiting, then the thread gets 2 s to exit before it is aborted and
            // joined with no time limit.
            if (m_threads != null) {
                if (m_threads.ThreadState == System.Threading.ThreadState.Running) {
                    _SuspendedEv_CALL_RSP.Set();
                }
                if (m_threads.ThreadState == System.Threading.ThreadState.WaitSleepJoin) {
                    _SuspendedEv_CALL_RSP.Set();
                }
                if (!m_threads.Join(TimeOut)) {
                    m_threads.Abort();
                    m_threads.Join();
                }
                m_threads = null;
            }

            // Stamped after the old thread has stopped, so the next pacing check measures from the
            // start of this send.
            SendTime = DateTime.Now;

            // スレッド
            object[] pvs = new object[2];
            // The thread receives the receiver number and the gate as a boxed UInt32 and Byte, in
            // that order.
            pvs[0] = RecvNo;
            pvs[1] = GateNo;
            m_threads = new Thread(new ParameterizedThreadStart(ReceiveCALL_RSPSeqence));
            m_threads.Start(pvs);

            // Always 0; failures inside the receive thread are not reported through this value.
            return 0;

        }

        /// <summary>
        /// CALL_RSP待ち受けのスレッドを殺す
        /// </summary>
        public void SuspendedCALL_REQ() {
            // Signals the receive thread only when _ControlProc.RECV_REVNO is nonzero; otherwise
            // the call does nothing.
            if (_ControlProc.RECV_REVNO != 0) {
                _SuspendedEv_CALL_RSP.Set();
            }
        }


        #endregion //メソッド
    }
}
