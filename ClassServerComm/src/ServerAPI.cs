/*
 * Drives number calls from the server to its connected client PCs and reports each outcome to the
 * application. SendCALL_REQ keeps calls at least two seconds apart, ends any earlier worker and
 * starts ReceiveCALL_RSPSeqence on a new thread. That worker marks the call on the connected
 * entries of the shared SubpcDictList and then waits on three AutoResetEvents. CatchCALL_RSP sets
 * one for a reply, the one-shot timer sets one for a timeout, and SuspendedCALL_REQ sets one to
 * cancel; replies and timeouts end in RcvCALL_RSPProc, which raises the application event. The
 * static mutex guards the current number and the last reply, which these threads share.
 */
namespace ClassServerComm
{
    using REPLYCOMMON;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Timers;



    /// <summary>
    /// Gets the listener start and stop and the event registration from ServerComm, and tracks at
    /// most one call worker at a time in m_threads.
    /// </summary>
    public class ServerComAPI : ServerComm
    {
        // スレッド排他用
        private static Object _ServerComAPI_Mutex = new Object();
        #region デリゲート

        /// <summary>
        /// Worker running ReceiveCALL_RSPSeqence for the current call; null before the first send
        /// and after StopServerComm or SendCALL_REQ has ended it.
        /// </summary>
        private Thread m_threads;
        /// <summary>
        /// Arguments of the latest application notification; each notify method replaces them with
        /// a new object before raising the event.
        /// </summary>
        private ReceiveEventArgs _RcvEventArgs;
        /// <summary>
        /// Time the latest worker was started; it stays at the default DateTime until the first
        /// send, and SendCALL_REQ compares it with dateDefault.
        /// </summary>
        private DateTime SendTime;

        /// <summary>
        /// Client list passed in by StartServerComm; the worker writes call requests into it and
        /// StopServerComm clears it.
        /// </summary>
        private SubpcDictList subpcDictList;
        /// <summary>
        /// Number of resends allowed after timeouts; with 2, the first two timeouts resend and the
        /// third reports failure.
        /// </summary>
        private int Retry_MAXCT;
        /// <summary>
        /// Reply wait in milliseconds, because StartServerComm stores seconds times 1000; 0 means
        /// no timer runs, so there is neither a timeout nor a retry.
        /// </summary>
        private int iWait_Time;
        /// <summary>
        /// Number of the call in progress, or 0 once the worker has ended; it is read and written
        /// under the static mutex.
        /// </summary>
        private uint Recv_RevNo;
        /// <summary>
        /// Copy of the latest accepted reply; CatchCALL_RSP writes it and the worker reads it, both
        /// under the static mutex.
        /// </summary>
        private InsideRcvEventArgs arg;

        //イベント
        /// <summary>
        /// 受信イベント（内部処理）
        /// </summary>
        private event InsideReceive _RCV_ACKRcvEvent;

        /// <summary>
        /// Application handler, fetched through GetEvent just before each notification.
        /// </summary>
        private event AplReceive aplRcvEvent;

        #endregion
        #region プロパティ
        /// <summary>
        /// サーバー要求受信番号保持エリア
        /// </summary>
        public uint REMOTERECV_REVNO
        {
            get
            {
                return this.Recv_RevNo;
            }
            set
            {
                this.Recv_RevNo = value;
            }
        }
        /// <summary>
        /// リトライ回数
        /// </summary>
        public int RETRY_MAXCT
        {
            get
            {
                return this.Retry_MAXCT;
            }
            set
            {
                this.Retry_MAXCT = value;
            }
        }
        /// <summary>
        /// CALL_REQ送信後のRCV_RSP最大待ち時間
        /// </summary>
        public int CALL_WAIT_TIME
        {
            get
            {
                return this.iWait_Time;
            }
            set
            {
                this.iWait_Time = value;
            }
        }
        #endregion

        //タイマークラス
        private System.Timers.Timer _Timer_CALL_RSP = new System.Timers.Timer();

        /// <summary>
        /// Set by the timer's Elapsed handler; it is index 1 in the worker's wait array.
        /// </summary>
        protected System.Threading.AutoResetEvent _TimeoutEv_CALL_RSP = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Set by CatchCALL_RSP for an accepted reply; as index 0, WaitAny reports it first when
        /// several events are set at once.
        /// </summary>
        protected System.Threading.AutoResetEvent _CALL_RSPrcvEv = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _RCV_ACKrcvEv = new System.Threading.AutoResetEvent(false);
        /// <summary>
        /// Set by SuspendedCALL_REQ; as index 2, it ends the worker's loop without notifying the
        /// application.
        /// </summary>
        protected System.Threading.AutoResetEvent _SuspendedEv_CALL_RSP = new System.Threading.AutoResetEvent(false);



        /// <summary>
        /// Default DateTime, used to tell whether SendTime was ever set.
        /// </summary>
        DateTime dateDefault = new DateTime();

        /// <summary>
        /// コンストラクタ 
        /// </summary>
        public ServerComAPI()
        {
            //イベントへの関連付け
            this._Timer_CALL_RSP.Elapsed += new System.Timers.ElapsedEventHandler(this.Catch_Internal_Timeout_CALL_RSP);
            // One-shot timer: each Start yields at most one Elapsed, so the worker has to call
            // Start again for every retry.
            this._Timer_CALL_RSP.AutoReset = false;
            // Hands CatchCALL_RSP to the base class through SetCALL_REQRsvEvent; CatchCALL_RSP is
            // the only code here that signals the worker about a reply.
            this.SetCALL_REQRsvEvent(new InsideReceive(this.CatchCALL_RSP));
        }

        /// <summary>
        /// サーバー通信開始
        /// </summary>
        /// <param name="subpcDictList">接続クライアントのリスト</param>
        /// <param name="iportNo">ポート番号</param>
        /// <returns>処理結果
        /// SERVERTRET_ERROR.NOERROR：正常
        /// SERVERTRET_ERROR.ERROR：エラー終了
        /// </returns>
        public uint StartServerComm(SubpcDictList subpcDictList, int iportNo, int iWaitTime, int iRetryCont)
        {
            uint ret;
            // Converts the wait from seconds to milliseconds for the timer, so 5 becomes 5000.
            // This must run before SendCALL_REQ; otherwise the worker meets a null list, throws,
            // and the call is only logged.
            iWait_Time = iWaitTime * 1000;
            Retry_MAXCT = iRetryCont;

            this.subpcDictList = subpcDictList;

            //ソケットリスナー
            ret = serverComm(subpcDictList, iportNo);

            // Returns whatever the base listener start returned.
            return ret;
        }

        /// <summary>
        /// サーバー通信終了
        /// </summary>
        public void StopServerComm()
        {
            //リスト消去
            if (subpcDictList != null)
            {
                // Clearing the list first drops pending call requests and disconnects the sockets
                // before the listener stops.
                subpcDictList.AlldelList();
            }

            //ソケットリスナー停止
            stopserverComm();

            // The worker gets one second to leave after the cancel signal.
            TimeSpan SLEEPT = new TimeSpan(0, 0, 0, 1);

            if (m_threads != null)
            {
                if ((m_threads.ThreadState == System.Threading.ThreadState.Running) || (m_threads.ThreadState == System.Threading.ThreadState.WaitSleepJoin))
                {
                    // Wakes the worker out of WaitAny through the suspend event, so it can exit on
                    // its own.
                    SuspendedCALL_REQ();
                }

                if (!m_threads.Join(SLEEPT))
                {
                    // If the worker has not ended within the second, it is aborted, and the Join
                    // then waits without limit for it to finish.
                    m_threads.Abort();
                    m_threads.Join();
                }
                m_threads = null;
            }
        }

        /// <summary>
        /// 連携機器要求方式で受信番号を呼出送信する
        /// </summary>
        /// <param name="RecvNo">受信番号</param>
        /// <param name="GateNo">受信機番号(0-F)</param>
        /// <returns>処理結果
        /// SERVERTRET_ERROR.NOERROR：正常
        /// </returns>
        public uint SendCALL_REQ(uint RecvNo, byte GateNo)
        {
            TimeSpan SLEEPT = new TimeSpan(0, 0, 0, 2);
            DateTime dtNow = System.DateTime.Now;

            // Two sends are kept at least 2 seconds apart. For example, a send 500 ms after the
            // last one sleeps 1500 ms plus 500 ms. The default DateTime means no earlier
            // send, so the first call never sleeps.
            if (SendTime.CompareTo(dateDefault) != 0)
            {
                TimeSpan sub;
                sub = dtNow - SendTime;
                int msec = (int)sub.TotalMilliseconds;
                if (SLEEPT > sub)
                {
                    Thread.Sleep(2000 - msec + 500);
                }
            }

            TimeSpan SLEEPT2 = new TimeSpan(0, 0, 0, 1);

            // Only one call is tracked: a worker still waiting on an earlier number is cancelled,
            // given one second, and then aborted before the new one starts.
            if (m_threads != null)
            {
                if ((m_threads.ThreadState == System.Threading.ThreadState.Running) || (m_threads.ThreadState == System.Threading.ThreadState.WaitSleepJoin))
                {
                    SuspendedCALL_REQ();
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "SendCALL_REQ:001：サスペンド", "");
                }

                if (!m_threads.Join(SLEEPT2))
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "SendCALL_REQ:002非同期ソケット接続待ちスレッド強制終了", "");

                    m_threads.Abort();
                    m_threads.Join();
                }
                m_threads = null;
            }

            // Stamped after the old worker is gone, so the next gap is measured from this start.
            SendTime = System.DateTime.Now;

            // Boxed as uint and byte; the worker unboxes exactly these types, so any other type
            // here would throw inside the worker and only be logged.
            object[] args = { RecvNo, GateNo };
            m_threads = new Thread(new ParameterizedThreadStart(ReceiveCALL_RSPSeqence));
            //スレッドの起動

            m_threads.Start(args);

            // Always NOERROR, because the outcome arrives later through the application event
            // raised by RcvCALL_RSPProc.
            return SERVERRRET_ERROR.NOERROR;

        }

        /// <summary>
        /// ACK受信処理
        /// </summary>
        public void ReceiveCALL_RSPSeqence(object args)
        {
            try
            {
                object[] ax = (object[])args;
                UInt32 RecvNo = (UInt32)ax[0];
                byte GateNo = (byte)ax[1];
                lock (_ServerComAPI_Mutex)
                {
                    // Publishes the number that replies are compared with.
                    this.REMOTERECV_REVNO = RecvNo;
                }
                // Counts the timeouts of this call only.
                int retry_count = 0;

                //イベントの関連付け
                this.SetCALL_REQRsvEvent(this.GetCALL_REQRsvEvent());

                // Signals left over from an earlier send, a cancel among them, are cleared so they
                // cannot end this wait at once.
                _CALL_RSPrcvEv.Reset();
                _TimeoutEv_CALL_RSP.Reset();
                _SuspendedEv_CALL_RSP.Reset();
                //タイムアウト時刻までシグナルを監視する配列
                AutoResetEvent[] waithandle = new AutoResetEvent[3];
                // WaitAny reports the lowest signalled index, so a reply set at the same moment as
                // a timeout or a cancel wins.
                waithandle[0] = this._CALL_RSPrcvEv;
                waithandle[1] = this._TimeoutEv_CALL_RSP;
                waithandle[2] = this._SuspendedEv_CALL_RSP;

                // For example, 7 becomes "007" and 1234 stays "1234", and gate 10 becomes "0A".
                string strRecvNo = RecvNo.ToString("000");
                string strMessage = GateNo.ToString("X2");

                // Marks every entry that setCallReqest treats as connected with the number and the
                // gate text.
                bool bflg = subpcDictList.setCallReqest(strRecvNo, strMessage);

                // With CALL_WAIT_TIME at 0 no timer runs, so only a reply or a cancel ends the
                // wait.
                if (CALL_WAIT_TIME != 0)
                {
                    _Timer_CALL_RSP.Interval = CALL_WAIT_TIME;
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveRCV_RSPSeqence：タイマー開始", "");
                    _Timer_CALL_RSP.Start();
                }

                bool blljudge = true;
                while (blljudge)
                {
                    // Blocks until one of the three events is set; waking consumes that
                    // AutoResetEvent's signal.
                    int id = WaitHandle.WaitAny(waithandle);
                    switch (id)
                    {
                        case 0:
                            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveCALL_RSPSeqence：CALL_RSPイベント受信", "");
                            // A reply for a different number is ignored and the loop keeps
                            // waiting. arg is taken under the mutex it is written with in
                            // CatchCALL_RSP, so number and PC name come from one reply.
                            InsideRcvEventArgs rcvArg;
                            lock (_ServerComAPI_Mutex)
                            {
                                rcvArg = arg;
                            }
                            if (rcvArg.REMOTORECEVER_NO == this.REMOTERECV_REVNO)
                            {
                                RcvCALL_RSPProc(0, true, rcvArg.RECEIVER_PCNAME, rcvArg.REMOTORECEVER_NO);
                                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveCALL_RSPSeqence：タイマー停止（CALL_REP）", "");
                                blljudge = false;
                            }
                            break;
                        case 1:
                            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveCALL_RSPSeqence：TIMEOUTイベント受信", "");
                            //通信タイムアウトを検出しました。
                            LastError.Set(SERVERLOG_ERROR.WARNING_TIMEOUT);
                            // With RETRY_MAXCT at 2, timeouts 1 and 2 resend and restart the
                            // timer, and timeout 3 reports id 2 (timeout) to the application.
                            retry_count++;
                            if (retry_count <= RETRY_MAXCT && CALL_WAIT_TIME != 0)
                            {
                                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveRCV_RSPSeqence：タイマーリトライ開始", "");
                                bflg = subpcDictList.setCallReqest(strRecvNo, strMessage);
                                if (bflg == false)//リトライ中に切断と入れ替わって
                                {
                                    // No connected entry took the resend, so the call ends as a
                                    // timeout at once.
                                    blljudge = false;
                                    RcvCALL_RSPProc(2, true, "", (int)RecvNo);

                                }
                                else
                                {
                                    _Timer_CALL_RSP.Start();
                                }
                            }
                            else
                            {
                                blljudge = false;
                                RcvCALL_RSPProc(2, true, "", (int)RecvNo);
                            }
                            break;
                        default:
                            // A cancel from SuspendedCALL_REQ ends the loop without notifying the
                            // application.
                            blljudge = false;
                            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:ReceiveCALL_RSPSeqence：異常終了TIMEOUTイベント受信", "");
                            break;
                    }
                }
                // Stops a timer that may still be running after a reply or a cancel, so it cannot
                // raise a late Elapsed.
                if (CALL_WAIT_TIME != 0)
                {
                    _Timer_CALL_RSP.Stop();
                }

            }
            catch (Exception e)
            {
                // Any exception, including a failed unboxing cast or a null list, is recorded in
                // LastError and the error log instead of escaping the thread.
                LastError.Set(SERVERLOG_ERROR.ERROR_EXCEPTION);
                LastError.SetMessage(SERVERLOG_ERROR.ERROR_MSG01);
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION, "[" + e.Source + ":" + e.StackTrace + "]",
                    "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
            }
            finally
            {
                lock (_ServerComAPI_Mutex)
                {
                    // Reset on every exit, so REMOTERECV_REVNO reads 0 whenever no call is in
                    // progress.
                    this.REMOTERECV_REVNO = 0;
                }
            }
        }

        /// <summary>
        /// RCV_RSP受信(内部処理）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CatchCALL_RSP(object sender, InsideRcvEventArgs e)
        {
            try
            {
                lock (_ServerComAPI_Mutex)
                {
                    // Only a reply whose SENDER_CALLStatus is 0 wakes the worker; every other
                    // reply is dropped here.
                    if (e.SENDER_CALLStatus == 0)
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:CatchCALL_RSP：CALL_RSPイベントSET", "");
                        // The copy is stored and the event set within one lock, so the worker
                        // reads the whole reply.
                        this.arg = (InsideRcvEventArgs)e.Clone();
                        this._CALL_RSPrcvEv.Set();
                    }
                }
            }
            catch (Exception ex)
            {
                LastError.Set(SERVERLOG_ERROR.ERROR_EXCEPTION);
                LastError.SetMessage(SERVERLOG_ERROR.ERROR_MSG01);
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION, "[" + ex.Source + ":" + ex.StackTrace + "]",
                    "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
        }

        /// <summary>
        /// CALL_RSPを受取ったデータをクライアントアプリに通知（内部処理）
        /// </summary>
        /// <param name="id">受信結果
        /// 0:生きている                 InitializePA() (0:INIT_EVENT)
        /// 1:話中                       InitializePA() (0:INIT_EVENT)
        /// 2:タイムアウト               InitializePA() (0:INIT_EVENT)
        /// 3:通常(異常)アナウンス終了   AnnounceBGM()  (1:BUSY_EVENT)
        /// 4:各整理券番号               AnnounceBGM()  (2:RECEIVE_EVENT)
        /// 5:呼出終了                   AnnounceBGM()  (3:RECEIVE_EVENT)
        /// </param>
        /// <param name="HRCDATA">受取ったデータ</param>
        /// <returns></returns>
        public uint RcvCALL_RSPProc(int id, bool bRemotoflg, string strPCName, int iRecv_RevNo)
        {
            _RcvEventArgs = new ReceiveEventArgs("", 0);
            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "CALL_RSP受信イベントSET", "");

            // Notifies only when isSetEventForApl returns true; otherwise the result is dropped
            // and NOERROR is still returned.
            if (isSetEventForApl())
            {
                if (id == 0)//SRV_CLASS.ID.WAKU_REPLY_SUCCESS
                {
                    this._RcvEventArgs.Id = 0;
                }
                else
                {
                    // Id carries the result code from the list above: the worker passes 0 for a
                    // matched reply and 2 for a timeout.
                    this._RcvEventArgs.Id = (uint)id;
                }

                // Gate and channel stay 0, and the number goes into both REMOTORECEVER_NO and
                // RECEVIER_No.
                _RcvEventArgs.RECEVIER_GateNo = 0;
                _RcvEventArgs.RECEVIER_ChNo = 0;
                _RcvEventArgs.RECEIVER_REMOTOFLG = bRemotoflg;//リモートタブレットの２件目完了時はfaluse
                _RcvEventArgs.RECEIVER_PCNAME = strPCName;
                _RcvEventArgs.REMOTORECEVER_NO = iRecv_RevNo;
                _RcvEventArgs.RECEVIER_No = (uint)iRecv_RevNo;

                {
                    // Reads the current handler each time, so a handler set after start is the one
                    // used.
                    aplRcvEvent = this.GetEvent();
                    if (aplRcvEvent != null)
                    {
                        aplRcvEvent(this, _RcvEventArgs);
                    }
                }
            }
            return SERVERRRET_ERROR.NOERROR;
        }

        /// <summary>
        /// CALL_ACK受信結果をクライアントアプリに通知
        /// </summary>
        /// <returns></returns>
        public uint RcvRCV_ACKProc(string strPCName, string strRecvNo)
        {

            // Reports an acknowledgement to the application as Id 1, with the sender's PC name and
            // the number.
            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:CatchReceive:RCV_ACK受信イベントSET", "");

            if (isSetEventForApl())
            {
                _RcvEventArgs = new ReceiveEventArgs("", 0);

                this._RcvEventArgs.Id = 1;//SRV_CLASS.ID.WAKU_REQ_RCV_ACK

                // strRecvNo must be decimal text: "007" gives 7, and non-numeric text makes
                // int.Parse throw to the caller.
                int iRecvNo = int.Parse(strRecvNo);
                this._RcvEventArgs.RECEIVER_PCNAME = strPCName;
                this._RcvEventArgs.REMOTORECEVER_NO = iRecvNo;
                this._RcvEventArgs.RECEIVER_REMOTOFLG = true;

                _RcvEventArgs.RECEVIER_GateNo = 0;
                _RcvEventArgs.RECEVIER_ChNo = 0;

                {
                    aplRcvEvent = this.GetEvent();
                    aplRcvEvent(this, _RcvEventArgs);
                }
            }

            return SERVERRRET_ERROR.NOERROR;
        }

        /// <summary>
        /// RCV_ACK受信イベントを指定する(内部処理）
        /// </summary>
        /// <param name="RCV_ACKEvent">受信イベント</param>
        public void SetRCV_ACKRsvEvent(InsideReceive RCV_ACKEvent)
        {
            // Replaces any handler stored earlier.
            this._RCV_ACKRcvEvent = RCV_ACKEvent;
        }

        /// <summary>
        /// 機器からの返信タイムアウト()
        /// </summary>
        public void Catch_Internal_Timeout_CALL_RSP(object sender, EventArgs e)
        {
            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "ServerComAPI:Catch_Internal_Timeout_CALL_RSP：CALL_RSPTIMEOUTイベントSET", "");
            // Runs on a thread-pool thread when the timer elapses; it only signals and leaves the
            // retry decision to the worker.
            _TimeoutEv_CALL_RSP.Set();
        }

        /// <summary>
        /// Cancels the current wait. The signal stays set until the next worker resets it, so a
        /// cancel sent with no worker waiting has no later effect.
        /// </summary>
        public void SuspendedCALL_REQ()
        {
            _SuspendedEv_CALL_RSP.Set();
        }

    }

    /// <summary>
    /// ステータスエラーコードの定義
    /// </summary>
    public class SERVERRRET_ERROR
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        public const uint NOERROR = 0;

        /// <summary>
        /// エラー終了
        /// </summary>
        public const uint ERROR = 1;

        /// <summary>
        /// タイムアウト終了
        /// </summary>
        public const uint TIMEOUT = 2;

        /// <summary>
        /// 初期化されていない
        /// </summary>
        public const uint INIT = 3;

        /// <summary>
        /// 機器使用中
        /// </summary>
        public const uint BUSY = 4;

        /// <summary>
        /// dipスイッチの値が同じ機器がある
        /// </summary>
        public const uint DIPSWERROR = 5;

        /// <summary>
        /// 未登録
        /// </summary>
        public const uint COMEMPTY = 9;
    }

    /// <summary>
    /// ステータスエラーコードの定義
    /// </summary>
    public class SERVERLOG_ERROR
    {
        /// <summary>
        /// トレースコード
        /// </summary>
        public const string TRACE = "T00000000";
        /// <summary>
        /// Codes in this class start with T for trace, F for errors and W for warnings, and each
        /// _MSG constant holds the text for the code just above it.
        /// </summary>
        public const string TRACE_MSG = "";

        /// <summary>
        /// 正常終了
        /// </summary>
        public const string ERROR_RETURN = "F00000000";
        public const string ERROR_RETURN_MSG = "呼び出したメソッドでエラー返却";

        /// <summary>
        /// 入力パラメータのエラー
        /// </summary>
        public const string ERROR_PARAMETER = "F90000000";
        public const string ERROR_PARAMETER_MSG = "入力パラメータのエラー";

        /// <summary>
        /// シリアル通信オブジェクトでエラーを検出
        /// </summary>
        public const string ERROR_SERIAL = "F90000002";
        public const string ERROR_SERIAL_MSG = "シリアル通信オブジェクトでエラーを検出";

        /// <summary>
        /// 不正データを検出
        /// </summary>
        public const string ERROR_ILLEGAL_DATA = "F90000003";
        public const string ERROR_ILLEGAL_DATA_MSG = "不正データを検出";

        /// <summary>
        /// 内部エラーを検出
        /// </summary>
        public const string ERROR_PROGRAM_ERROR = "F90000004";
        public const string ERROR_PROGRAM_ERROR_MSG = "内部エラーを検出";

        /// <summary>
        /// エクセプションを検出
        /// </summary>
        public const string ERROR_EXCEPTION = "F90000005";
        public const string ERROR_EXCEPTION_MSG = "エクセプションを検出";

        /// <summary>
        /// ＣＯＭポートのオープンに失敗しました。
        /// </summary>
        public const string ERROR_COMOPEN = "F90000006";
        public const string ERROR_COMOPEN_MSG = "ＣＯＭポートのオープンに失敗しました。\r\n設定画面でＣＯＭポートを変更して下さい。";

        /// <summary>
        /// 送信機との接続に失敗しました。
        /// </summary>
        public const string ERROR_TRNS_CONNECT_NG = "F90000007";
        public const string ERROR_TRNS_CONNECT_NG_MSG = "送信機との接続に失敗しました。";

        /// <summary>
        /// 送信機の本体DIPSWの設定エラーを検出
        /// </summary>
        public const string ERROR_TRNS_CONNECT_DIPSW_NG = "F90000008";
        public const string ERROR_TRNS_CONNECT_DIPSW_NG_MSG = "送信機の本体DIPSWの設定エラーを検出";

        /// <summary>
        /// ＣＯＭポートが指定されていません。
        /// </summary>
        public const string ERROR_COMEMPTY = "F90000009";
        public const string ERROR_COMEMPTY_MSG = "ＣＯＭポートが指定されていません。\r\n設定画面でＣＯＭポートを指定して下さい。";

        /// <summary>
        ///  入力パラメータにNULLを設定
        /// </summary>
        public const string ERROR_PARAM_NULL = "F90001000";
        public const string ERROR_PARAM_NULL_MSG = "入力パラメータにNULLを設定";

        /// <summary>
        /// 入力パラメータ必須項目未設定
        /// </summary>
        public const string ERROR_PARAM_NEED = "F90001001";
        public const string ERROR_PARAM_NEED_MSG = "入力パラメータ必須項目未設定";

        /// <summary>
        /// 入力パラメータ不一致
        /// </summary>
        public const string ERROR_PARAM_MISMATCH = "F90001002";
        public const string ERROR_PARAM_MISMATCH_MSG = "入力パラメータ不一致";

        /// <summary>
        /// DBコネクション未接続
        /// </summary>
        public const string ERROR_NOT_CONNECTED = "F90001006";
        public const string ERROR_NOT_CONNECTED_MSG = "DBコネクション未接続";

        /// <summary>
        /// 通信待ちがタイムオーバー
        /// </summary>
        public const string WARNING_TIMEOUT = "W90000001";
        /// <summary>
        /// WARNING_TIMEOUT is the code the worker stores in LastError on each timeout.
        /// </summary>
        public const string WARNING_TIMEOUT_MSG = "通信タイムアウトを検出しました。";

        /// <summary>
        /// iniファイルの書込みに失敗しました。
        /// </summary>
        public const string WARNING_WRITEFILE_INI = "W90001013";
        public const string WARNING_WRITEFILE_INI_MSG = "iniファイルの書込みに失敗しました。\r\niniファイルが壊れている可能性があります。";

        /// <summary>
        /// メッセージ
        /// </summary>
        public const string WARNING_MSG = "受信機等との通信ができません。\r\n電源、接続設定を確認して再度送信してください。\r\n";
        /// <summary>
        /// ERROR_MSG01 is the text that both exception handlers in ServerComAPI put into LastError.
        /// </summary>
        public const string ERROR_MSG01 = "サーバー通信処理で例外エラーが発生しました。\r\n";
        public const string ERROR_MSG02 = "送信機が応答できない状態が続いています。\r\n";
    }
}
