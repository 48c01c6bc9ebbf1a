/*
 * Wires the serial layer together and runs request/response sequences on top of it. Opening
 * creates a Receive_queue shared by SerialLow and ControlProc, and a Send_queue read by
 * SendReceiveProc. It starts threads on ControlProc.CatchReceive and
 * SendReceiveProc.ThdSendMessage, registers the internal response handlers, and then opens the COM
 * port. SearchSenderCHNO and ReceiveCALL_RSPSeqence both follow one pattern: register a handler
 * with ControlProc, enqueue a CALL_REQMsg, then block on WaitAny over AutoResetEvents that are set
 * by CatchCONNECTION_RSP, CatchCALL_RSP or one-shot timers. The sender channel learned from a
 * CONNECTION_RSP is kept in Sender_CH_NO and reused by later CALL sequences. Every other public
 * method dereferences objects that Opening creates.
 */
using System;
using System.Timers;


namespace REPLYCOMMON
{
    public class SerialBase
    {
      #region "メンバー変数"

        /// <summary>
        /// Created in Opening and passed to both SerialLow and ControlProc, so both of them use
        /// this one instance.
        /// </summary>
        private Receive_queue _receiveQueue;
        protected Send_queue _Send_queue;
        protected SendReceiveProc _SendReceiveProc;
        protected ControlProc _ControlProc;
        protected SerialLow _SerialLow;
        /// <summary>
        /// Returned by getOpeType. This class itself only initializes it to 0.
        /// </summary>
        protected int _OpeType = 0; // バージョン確認時に使用する

        /// <summary>
        /// The thread is created and started in Opening. Closing only asks ControlProc to stop
        /// through SetThreadAbort and does not join this thread.
        /// </summary>
        private System.Threading.Thread _ControlProc_CatchReceive;
        private System.Threading.Thread _SendRecieveProc_SendMessage;

        protected const int RCV_ACK_RESULT_OK = 0;
        protected const int DEFALUT_RCV_ACK_DATA = 0xff;
        /// <summary>
        /// CatchCALL_RSP treats a CALL status equal to this value as success and any other value as
        /// an error.
        /// </summary>
        protected const int CALL_RSP_RESULT_OK = 0;

        /// <summary>
        /// Set by CatchCONNECTION_RSP when the sender reports it is connected. SearchSenderCHNO
        /// waits on it as index 0.
        /// </summary>
        protected System.Threading.AutoResetEvent _CONNECTIONL_RSPrcvEv = new System.Threading.AutoResetEvent(false);
        protected byte[] _CONNECTIONL_RSP_data = new byte[8];

        /// <summary>
        /// In ReceiveCALL_RSPSeqence the CALL events are waited on in a fixed order: response 0,
        /// error 1, timeout 2, suspend 3.
        /// </summary>
        protected System.Threading.AutoResetEvent _CALL_RSPrcvEv = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _RCV_ACKrcvEv = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _TimeoutEv_CONNECTION_RSP = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _TimeoutEv_CALL_RSP = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _ErrorrcvEv_CALL_RSP = new System.Threading.AutoResetEvent(false);
        protected System.Threading.AutoResetEvent _ErrorrcvEv_CONNECTION_RSP = new System.Threading.AutoResetEvent(false);  //CONNECTION_RSPイベント
        /// <summary>
        /// This class resets and waits on this event but never sets it. When it is set, the CALL
        /// sequence ends without reporting any result to ControlProc.
        /// </summary>
        protected System.Threading.AutoResetEvent _SuspendedEv_CALL_RSP = new System.Threading.AutoResetEvent(false);   //中断イベント

        protected byte[] _CALL_RSP_data = new byte[8];
        protected byte[] _RCV_ACK_data = new byte[8];

        /// <summary>
        ///  呼び出し応答受信シーケンス　完了イベントハンドラ（内部側）
        /// </summary>
        protected event InsideReceive _CALL_RSP_ReceiveEvent;

        /// <summary>
        ///  チェック応答受信シーケンス　完了イベントハンドラ（内部側）
        /// </summary>
        protected event InsideReceive _CONNECTIONL_RSP_ReceiveEvent;

        /// <summary>
        /// A one-shot timer whose Elapsed handler sets _TimeoutEv_CONNECTION_RSP. It is started
        /// only by SearchSenderCHNO.
        /// </summary>
        private System.Timers.Timer _Timer_CONNECTION_REQ = new System.Timers.Timer ();
        private System.Timers.Timer _Timer_CALL_RSP = new System.Timers.Timer();
        /// <summary>
        /// Written under _ReceiveStatus_Mutex by CatchCONNECTION_RSP. It stays 0 until a connected
        /// CONNECTION_RSP arrives and keeps its last value across sequences.
        /// </summary>
        private byte Sender_CH_NO = 0; //確認する送信機

        /// <summary>
        /// Number of resends allowed after the first CALL_REQ. For example, 2 allows up to three
        /// sends in total before a failure or timeout is reported.
        /// </summary>
        private int Retry_MAXCT;                // 確認処理の送信回数（リトライ１回＋手動送信１回）
        public int RETRY_MAXCT
		{
			get{ return Retry_MAXCT;}
			set{ Retry_MAXCT = value; }
		}
        
        private int iWait_Time;
        /// <summary>
        /// Milliseconds used both as the CALL_RSP timer interval and as the pause before resending
        /// after an error. A value of 0 disables the timer and all retries, so only a response, an
        /// error or a suspend can end the wait.
        /// </summary>
        public int CALL_WAIT_TIME
        {
			get{ return iWait_Time;}
			set{ iWait_Time = value; }
		}
        
		
        /// <summary>
        /// A byte counter, so in the default unchecked context it wraps from 255 back to 0.
        /// </summary>
        private byte Seqence_number;   // 通常送信の場合のシーケンス番号

        /// <summary>
        /// Static, so one lock is shared by every instance. It guards Sender_CH_NO and the RECV_*
        /// fields written into ControlProc.
        /// </summary>
        private static Object _ReceiveStatus_Mutex = new Object();

        #endregion


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SerialBase()
        {
            // CALLタイマー
            _Timer_CONNECTION_REQ.Elapsed += new ElapsedEventHandler(Catch_Internal_Timeout_CONNECTION_REQ);
            // AutoReset false makes each Start fire Elapsed once. Retries therefore have to call
            // Start again.
            _Timer_CONNECTION_REQ.AutoReset = false;
            _Timer_CALL_RSP.Elapsed += new ElapsedEventHandler(Catch_Internal_Timeout_CALL_RSP);
            _Timer_CALL_RSP.AutoReset = false;

            // 送信シーケンス番号=0にリセット
            Seqence_number = 0;
        }


        /// <summary>
        /// 送信シーケンス番号のリセット
        /// </summary>
        public void resetSeqence_number()
        {
            // After a reset, the next getSeqence_number call returns 1.
            Seqence_number = 0;
        }

        /// <summary>
        /// 送信シーケンス番号の取得
        /// </summary>
        public byte getSeqence_number()
        {
			// Increments before returning, so every CALL_REQ send or resend takes a fresh number:
			// 1, 2, 3 and so on after a reset.
			++Seqence_number;
            return Seqence_number; // 送信シーケンス番号＋１
        }


        /// <summary>
        /// ローカルＣＯＭポートとスレッドのオープン
        /// </summary>
        /// <param name="strPortName">ローカルＣＯＭポート</param>
        /// <param name="iWaitTime">待機時間（ＣＡｌＬ）</param>
        /// <param name="iRetryCont">リトライ回数（ＣＡｌＬ）</param>
        /// <returns>0:正常、1;異常</returns>
        public uint Opening(string strPortName, int iWaitTime, int iRetryCont)
        {
            // Objects are created in dependency order, with each queue built before the component
            // that consumes it. The threads start before the port is opened, so on an early return
            // of 1 or 9 they and the objects stay in place.
            try
            {
                // 受信キューオブジェクトの生成
                _receiveQueue = new Receive_queue();
                // 送信キューオブジェクトの生成
                _Send_queue = new Send_queue();
                // シリアル通信機能部の生成
                _SerialLow = new SerialLow(_receiveQueue);
                // 制御処理スレッドの生成(受信)
                _ControlProc = new ControlProc(_receiveQueue, _SerialLow);
                // 送受信処理スレッドの生成
                _SendReceiveProc = new SendReceiveProc(_Send_queue, _ControlProc);

                // スレッド開始　engage control process
                _ControlProc_CatchReceive = new System.Threading.Thread(new System.Threading.ThreadStart(_ControlProc.CatchReceive));
                _ControlProc_CatchReceive.Start();
                // スレッド開始　engage send&send receive process
                _SendRecieveProc_SendMessage = new System.Threading.Thread(new System.Threading.ThreadStart(_SendReceiveProc.ThdSendMessage));
                _SendRecieveProc_SendMessage.Start();

                // 呼び出し応答受信シーケンス完了イベントハンドラ登録
                _CALL_RSP_ReceiveEvent = new InsideReceive(CatchCALL_RSP);
                // 接続応答受信シーケンス完了イベントハンドラ登録
                _CONNECTIONL_RSP_ReceiveEvent = new InsideReceive(CatchCONNECTION_RSP);


                // 呼び出しのリトライ回条および応答待機時間をセットする。
                RETRY_MAXCT = iRetryCont;
                // Stored before the port is opened, so these values are kept even when opening
                // fails.
                CALL_WAIT_TIME = iWaitTime;

                ////COMポートをオープンする。
                if (strPortName != null && strPortName != "")
                {
                    //ポート名が指定された場合
					uint luiRc = OpenCOMPort(strPortName);
                    // OpenCOMPort has already recorded its own error by this point. This block
                    // logs again and maps any failure to 1.
                    if(luiRc != 0 )
                    {
                        ErrorLog.Instance.WriteLine("F00000000","SerialBase_Opening:001","COMポート　オープンエラー" );
						LastError.Set("F90000006");
                        LastError.SetMessage("ローカルＣＯＭポートのオープンに失敗しました。");
                        return 1;
                    }
                }
                else
                {
                    //ポート名が指定されない場合
					LastError.Set("F90000009");
                    LastError.SetMessage("ローカルＣＯＭポートが指定されていません。\r\n設定画面でＣＯＭポートを指定して下さい。");
                    return 9;
                }
                return 0;
            }
            catch (System.Exception err)
            {
                LastError.Set("F90000005");
                LastError.SetMessage("シリアル通信オブジェクトの起動処理で例外エラーが発生しました");
                // Logs the exception source, the stack trace and the HResult as 8 hex digits, then
                // returns 1 as an ordinary failure.
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
                return 1;
            }
        }

        /// <summary>
        /// タイプ取得
        /// </summary>
        public int getOpeType()
        {
            return _OpeType;
        }

        /// <summary>
        /// ローカルＣＯＭポートとスレッドのクローズ
        /// </summary>
        /// <returns></returns>
        public uint Closing()
        {

            // ローカルＣＯＭポートのクローズ
            uint luiRc = CloseCOMPort();

            // スレッド停止
            KillThread();

            // シリアル通信部の参照開放
            _receiveQueue = null;
            // Teardown order: the port is closed first, then both procs are told to stop, then the
            // references are dropped. KillThread runs before this nulling, so its null checks see
            // the live objects.
            _ControlProc = null;
            // Used without a null check, so Closing requires a completed Opening. If Opening never
            // created the objects, this line throws NullReferenceException.
            _SerialLow.Dispose();
            _SerialLow = null;

            // 送信QUEの参照開放
            _Send_queue = null;
            _SendReceiveProc = null;

            // アプリ側　ハンドラ参照の開放
            _CALL_RSP_ReceiveEvent = null;
            _CONNECTIONL_RSP_ReceiveEvent = null;

            // This is CloseCOMPort's result: 0 even when SerialLow reports a close failure, and 1
            // only when an exception occurred.
            return luiRc;
        }

        //------------------------------------------------------------
        // スレッドを停止するメソッド
        //------------------------------------------------------------
        private void KillThread()
        {
            // Each proc is only signalled through SetThreadAbort. This method returns without
            // waiting for the threads to end.
            if (_ControlProc != null)
            {
                _ControlProc.SetThreadAbort();
            }
            if (_SendReceiveProc != null)
            {
                _SendReceiveProc.SetThreadAbort();
            }
        }

        //------------------------------------------------------------
        // ローカルＣＯＭポートをオープンするメソッド
        //------------------------------------------------------------
        public uint OpenCOMPort(string PortName)
        {
            uint lui_rc;

            try
            {
                // Any nonzero code from SerialLow is reduced to 1 after LastError and the log are
                // written.
                lui_rc = _SerialLow.OpenCOMPort(PortName);
                if (0 != lui_rc)
                {
                    LastError.Set("F90000006");
                    LastError.SetMessage("ローカルＣＯＭポートのオープンに失敗しました。");
                    ErrorLog.Instance.WriteLine("F00000000", "SerialBase_OpenCOMPort:001", "");
                    return 1;
                }

                return 0;
            }
            catch (System.Exception err)
            {
                LastError.Set("F90000005");
                LastError.SetMessage("ローカルＣＯＭポートで例外エラーが発生しました。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
                return 1;
            }
        }

        //------------------------------------------------------------
        // ローカルＣＯＭポートをクローズするメソッド
        //------------------------------------------------------------
        public uint CloseCOMPort()
        {
			try
			{
				uint lui_rc = _SerialLow.CloseCOMPort();
				// A nonzero code is logged but not returned. The method still reports 0.
				if (0 != lui_rc)
				{
					ErrorLog.Instance.WriteLine("F00000000", "SerialBase_CloseCOMPort:001", "");
				}

				return 0;
			}
			catch (System.Exception err)
			{
				LastError.Set("F90000005");
                LastError.SetMessage("ローカルＣＯＭポートがクローズできませんでした。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
				return 1;
			}
        }


#region API_REQ メッセージ送信処理

        /// <summary>
        /// 受信バッファからデータ取得処理を使用可にする
        /// </summary>
        public void EnableReceiveEvent()
        {
            _ControlProc.setEventForApl( true );
        }

        /// <summary>
        /// 受信バッファからデータ取得処理を使用不可にする
        /// </summary>
        public void DisableReceiveEvent()
        {
            _ControlProc.setEventForApl( false );
        }

        /// <summary>
        /// ＣＡＬＬメッセージ送信
        /// </summary>
        /// <param name="CALL_REQMsg">ＣＡＬＬメッセージ送信インスタンス</param>
        /// <returns>Uint32：送信QUEに登録する処理の戻り値</returns>
        public uint SendCALL_REQ(CALL_REQMsg CALL_REQMsg)
        {
			try
			{
				byte[] lby_Txdata = new byte[8];
				int li_offset = 0;

            // Serialization runs before enqueuing, so an exception from ToByteArray or SndEnqueue
            // is caught below and turned into a return of 1 instead of escaping.
            CALL_REQMsg.ToByteArray(ref lby_Txdata, ref li_offset);
            // The message object itself is queued for SendReceiveProc's thread. Any nonzero result
            // becomes 1.
            uint lui_rc = _Send_queue.SndEnqueue(CALL_REQMsg);
            if (0 != lui_rc)
            {
				ErrorLog.Instance.WriteLine("F00000000", "SerialBase_SendMessage:001", "");
                return 1;
            }
            return 0;
			}
			catch (System.Exception err)
			{
				LastError.Set("F90000005");
                LastError.SetMessage("CALL_REQメッセージを送信QUEに登録中に例外エラーが発生しました。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
				return 1;
			}
        }

        /// <summary>
        /// CALL_RSP受信シーケンス
        /// </summary>
        /// <param name="args">[0]:送信機接続状態, [1]:ゲートNo</param>
        public void ReceiveCALL_RSPSeqence(Object args)
        {
            try
            {
				/// Threadタスクの引数受取処理
				
                object[] parentargs = (object[])args;

                // Unboxing needs exactly a uint at index 0 and a byte at index 1. Any other type
                // throws InvalidCastException, which the catch only logs, and nothing is reported
                // to ControlProc.
                uint lui_RecvNo = (uint)parentargs[0];
                byte REVNO = (byte)lui_RecvNo;


                byte GateNo = (byte)parentargs[1];
                // The channel is adjusted in a local copy, so the stored Sender_CH_NO keeps the
                // value taken from the CONNECTION_RSP.
                byte Sender_CHNO = this.Sender_CH_NO;

                // A number of 0xfb or more carries the REVNO offset by 250, and marks the channel
                // to be sent in the 11-and-up range. For example, number 251 gives REVNO 1, and
                // channel 3 is sent as 13. Below 0xfb, channel 13 is sent as 3.
                if (lui_RecvNo >= 0xfb)
                {
                    // The byte cast keeps only the low 8 bits. For example, 506 gives 256, which
                    // is stored as 0.
                    REVNO = (byte)(lui_RecvNo - 250);
                    // Channel 0, meaning no CONNECTION_RSP was received yet, becomes 10 in this
                    // branch. Channels 11 and above are left as they are.
                    if( Sender_CHNO < 11 )
                    {
                        Sender_CHNO += 10; // 10以下なら10を足す
                    }
                }
                else
                {
                    // Channels of 10 or less are left as they are in this branch.
                    if( Sender_CHNO > 10 )
                    {
                        Sender_CHNO -= 10; // 11以上なら10を引く 
                    }
                }

                // The target of the current sequence is published under the shared lock. The
                // finally block clears it back to 0 however the sequence ends.
                lock (_ReceiveStatus_Mutex)
                {
                    _ControlProc.RECV_REVNO = REVNO;
                    _ControlProc.RECV_GATE_NO = GateNo;
                    _ControlProc.RECV_CHNO = Sender_CHNO;
                }

                // Error events and timeout events increment this same counter, so together they
                // share one budget of RETRY_MAXCT resends.
                int iReTryCount = 0;
                
                // The handler is registered before the first send, so a CALL_RSP that arrives
                // right after enqueuing still reaches CatchCALL_RSP.
                _ControlProc.SetCALL_REQRsvEvent(_CALL_RSP_ReceiveEvent);
                // Resetting clears any signal left from an earlier sequence, a suspend meant for
                // the one before among them.
                _CALL_RSPrcvEv.Reset();
                _ErrorrcvEv_CALL_RSP.Reset();
                _TimeoutEv_CALL_RSP.Reset();
                _SuspendedEv_CALL_RSP.Reset();
                // WaitAny returns the lowest signalled index. When several events are set at once,
                // a response wins over an error, a timeout or a suspend.
                System.Threading.AutoResetEvent[] lEvents_CALL_RSP = 
                {
                    _CALL_RSPrcvEv,       // イベント0
                    _ErrorrcvEv_CALL_RSP,  // イベント1
                    _TimeoutEv_CALL_RSP,    // イベント２
                    _SuspendedEv_CALL_RSP   // イベント３
                };

                // CALL_REQメッセージ送信
                CALL_REQMsg lCALL_REQMsg = new CALL_REQMsg(this.Sender_CH_NO, CALL_VAL.TYPE_CALL);
                // The constructor receives the stored channel, while the request data carries the
                // adjusted channel and a fresh sequence number.
                lCALL_REQMsg.SetCALL_REQData(REVNO, GateNo, getSeqence_number(), Sender_CHNO);
				uint luiRc = SendCALL_REQ(lCALL_REQMsg);
                if (0 != luiRc)
                {
                    ErrorLog.Instance.WriteLine("F00000000", "SerialBase_ReceiveRCV_RSPSeqence:001", "");
                    // If the queue cannot be reached, the driver is told of an internal error. No
                    // wait takes place, and no CALL_RSP is awaited any more.
                    _ControlProc.SetCALL_REQRsvEvent(null);
                    // The handler is cleared and INTNAL_ERROR is reported with the caller's
                    // original number, not REVNO. The timer has not been started yet, and the
                    // finally block still clears the RECV_* fields.
                    _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_INTNAL_ERROR, false, "");
                    return;
                }

                // 呼出タイマーを開始
                if (CALL_WAIT_TIME != 0)
                {
                    // The timer starts only after a successful enqueue, and it measures the wait
                    // for CALL_RSP in milliseconds.
                    _Timer_CALL_RSP.Interval = CALL_WAIT_TIME;
                    TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveRCV_RSPSeqence：タイマー開始", "");
                    _Timer_CALL_RSP.Start();
                }

                bool lb_ThreadEnd = true;
                while (lb_ThreadEnd)
                {
                    // This wait has no timeout of its own. Each pass either ends the loop or
                    // resends and waits again.
                    int i_ret = System.Threading.WaitHandle.WaitAny(lEvents_CALL_RSP);
                    switch (i_ret)
                    {
                        // イベント①SUCCESS　CALL_RSP受領成功
                        case 0:
                            TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveCALL_RSPSeqence：CALL_RSPイベント受信", "");
                            luiRc = 0;
                            _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_OK, false, "");

                            TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveCALL_RSPSeqence：タイマー停止（CALL_REP）", "");
                            lb_ThreadEnd = false;           // スレッドを終了する
                            break;

                        // イベント②FAILED　エラー発生
                        case 1:
                            TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveCALL_RSPSeqence：呼び出し失敗、又はＵＳＢ送信機受付不可）", "");
                            LastError.Set("F90000002");
                            LastError.SetMessage("ローカル送信機との接続確認がとれませんでした。\r\n接続設定を確認して再度送信してください。");

                            // Worked example with RETRY_MAXCT 2 and CALL_WAIT_TIME 3000: the first
                            // error sets the count to 1, pauses 3 s and resends. The second sets
                            // it to 2 and resends. The third makes 3 > 2 and reports FAILED.
                            iReTryCount++;
                            if (( iReTryCount <= RETRY_MAXCT ) && ( CALL_WAIT_TIME != 0 ))
                            {
                                // リトライ--- 呼出タイマーリトライ・今回取得した送信機チャンネルの指定
                                _Timer_CALL_RSP.Stop();
                                // The timer is stopped during the pause, so no timeout is started
                                // while the thread sleeps. Starting it again afterwards begins a
                                // full new interval.
                                System.Threading.Thread.Sleep(CALL_WAIT_TIME);
                                _Timer_CALL_RSP.Start();
                                TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveRCV_RSPSeqence：エラーを検出タイマーリトライ開始", "");
                                lCALL_REQMsg.SetCALL_REQData(REVNO, GateNo, getSeqence_number(), Sender_CHNO);

                                luiRc = SendCALL_REQ(lCALL_REQMsg);
                                if (0 != luiRc)
                                {
                                    _Timer_CALL_RSP.Stop();
                                    ErrorLog.Instance.WriteLine("F00000000", "SerialBase:ReceiveCALL_RSPSeqence:002", "");
                                    _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_INTNAL_ERROR, false, "");
                                    lb_ThreadEnd = false;           // スレッドを終了する
                                    // break leaves only the switch. Setting lb_ThreadEnd to false
                                    // is what ends the while loop.
                                    break;
                                }
                            }
                            else
                            {
                                // リトライオーバー
                                // 失敗イベントをドライバーに報告する
                                ErrorLog.Instance.WriteLine("F00000000"
                                     , "SerialBase:ReceiveCALL_RSPSeqence:003"
                                     , "ローカル送信機との接続確認がとれませんでした。\r\n接続設定を確認して再度送信してください。");

                                lb_ThreadEnd = false;           // スレッドを終了する
                                // Reports FAILED once the retry budget is used up, or at the first
                                // error when CALL_WAIT_TIME is 0.
                                _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_FAILED, false, "");
                            }
                            break;

                        // イベント③TIMEOUT タイムアウト発生
                        case 2:
                            TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveCALL_RSPSeqence：TIMEOUTイベント受信", "");
                            LastError.Set("W90000001");

                            iReTryCount++;
                            if (( iReTryCount <= RETRY_MAXCT ) && ( CALL_WAIT_TIME != 0 ))
                            {
                                // リトライ--- 呼出タイマーリトライ・今回取得した送信機チャンネルの指定
                                TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveRCV_RSPSeqence：タイマーリトライ開始", "");
                                // After a timeout the request is resent at once, with no pause.
                                // The one-shot timer has already stopped, so it is started again
                                // only after the enqueue succeeds.
                                lCALL_REQMsg.SetCALL_REQData(REVNO, GateNo, getSeqence_number(), Sender_CHNO);

                                luiRc = SendCALL_REQ(lCALL_REQMsg);
                                if (0 != luiRc)
                                {
                                    ErrorLog.Instance.WriteLine("F00000000", "SerialBase:ReceiveCALL_RSPSeqence:004", "");
                                    _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_INTNAL_ERROR, false, "");
                                    lb_ThreadEnd = false;           // スレッドを終了する
                                    break;
                                }
                                else
                                {
                                    _Timer_CALL_RSP.Start();
                                }
                            }
                            else
                            {
                                // リトライオーバー
                                lb_ThreadEnd = false;           // スレッドを終了する
                                // Reports TIMROUT once the retry budget is spent.
                                _ControlProc.RcvCALL_RSPProc(lui_RecvNo, GateNo, Sender_CHNO, CALL_RSP_CODE.CALL_RSP_L_TIMROUT, false, "");
                            }
                            break;

                        // イベント④中断
                        case 3:
                            TraceLog.Instance.WriteLine("T00000000", "★★SerialBase:ReceiveCALL_RSPSeqence：中断イベント受信", "");
                            // A suspend ends the loop without calling RcvCALL_RSPProc, so no
                            // result is passed on for this request.
                            luiRc = 0;
                            lb_ThreadEnd = false;           // スレッドを終了する
                            break;


                        default:
                            lb_ThreadEnd = false;           // スレッドを終了する
                            break;
                    }
                }

                // The timer runs only when CALL_WAIT_TIME is nonzero, so this is the only case
                // where it needs stopping.
                if (CALL_WAIT_TIME != 0)
                {
                    _Timer_CALL_RSP.Stop();
                }

                // Clears the handler registered at the start of this sequence on every path that
                // leaves the loop.
                _ControlProc.SetCALL_REQRsvEvent(null);
            }
            catch (System.Exception err)
            {
                LastError.Set("F90000005");
                LastError.SetMessage("CALL_RSP受信シーケンス処理で例外エラーが発生しました");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);

            }
            finally
            {
                // ロック制御
                lock (_ReceiveStatus_Mutex)
                {
                    // The null check matters because Closing may already have set _ControlProc to
                    // null while this sequence was running.
                    if (_ControlProc != null)
                    {
                        _ControlProc.RECV_REVNO = 0;
                        _ControlProc.RECV_GATE_NO = 0;
                        _ControlProc.RECV_CHNO = 0;
                    }
                }
            }
        }
		
		
		

		
		/// <summary>
        /// 接続応答タイムアウト通知
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">引数</param>
        public void Catch_Internal_Timeout_CONNECTION_REQ(object sender, EventArgs e)
        {
            TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:Catch_Internal_Timeout_CONNECTION_REQ：CONNECTION_RSPTIMEOUTイベントSET", "");
            // Runs from the timer's Elapsed event and wakes SearchSenderCHNO's WaitAny with index
            // 2.
            _TimeoutEv_CONNECTION_RSP.Set();
        }

        /// <summary>
        /// 呼び出し応答タイムアウト通知
        /// </summary>
        /// <param name="sender">イベントオブジェクト</param>
        /// <param name="e">引数</param>
        public void Catch_Internal_Timeout_CALL_RSP(object sender, EventArgs e)
        {
            TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:Catch_Internal_Timeout_CALL_RSP：CALL_RSPTIMEOUTイベントSET", "");
            // Runs from the timer's Elapsed event and wakes ReceiveCALL_RSPSeqence's WaitAny with
            // index 2, the timeout path.
            _TimeoutEv_CALL_RSP.Set();
        }

        /// <summary>
        /// シリアルポートのオープン状態取得
        /// </summary>
        /// <returns>true>>オープン, false>>未オープン</returns>
        public bool getbIsOpen()
        {
            // Requires Opening, since _SerialLow is created there.
            return _SerialLow.getbIsOpen();
        }

        /// <summary>
        /// シリアルポートイベントの正常終了取得
        /// </summary>
        /// <returns>CommonControl.cs:true>>ライブラリ使用終了, false>>ライブラリ使用中</returns>
        public bool getbDispose()
        {
            return _SerialLow.getbDispose();
        }
		
		//------------------------------------------------------------------------
        /// <summary>
        /// 送信機チャンネルＮＯの探索
        /// </summary>
        /// <param name="Send_CH_NO">戻り値　認証の結果取得した送信機チャンネルＮｏ</param>
        /// <returns>0:正常, 1:異常, 2:タイムアウト, 5:送信機DIPSWエラー</returns>
        public uint SearchSenderCHNO(ref byte Send_CH_NO)
        {
			try
			{
				// The handler is registered and the events are reset before the request is sent,
				// so neither an early response nor a signal left from an earlier search is missed.
				_ControlProc.SetCONNECTIONL_RSPRsvEvent(_CONNECTIONL_RSP_ReceiveEvent);
				_CONNECTIONL_RSPrcvEv.Reset();
				_ErrorrcvEv_CONNECTION_RSP.Reset();
				_TimeoutEv_CONNECTION_RSP.Reset();
				System.Threading.AutoResetEvent[] lEvents =
				{
					_CONNECTIONL_RSPrcvEv,         // イベント0
					_ErrorrcvEv_CONNECTION_RSP,  // イベント1
					_TimeoutEv_CONNECTION_RSP    // イベント２
				};

				// This sequence uses channel 0, because no sender channel is known before it
				// completes.
				CALL_REQMsg lCALL_REQMsg = new CALL_REQMsg(0, CALL_VAL.TYPE_CONNECTION);
				lCALL_REQMsg.SetCONNECTION_RSPData();
				uint lui_rc = SendCALL_REQ(lCALL_REQMsg);
				if (0 != lui_rc)
				{
					ErrorLog.Instance.WriteLine("F00000000", "ServerComAPI:SerialBase_SearchSenderCHNO:001", "");
					_ControlProc.SetCONNECTIONL_RSPRsvEvent(null);
					return 1;
				}

                // 送信機との通信確認コールが終わるまで時間が掛かりすぎるようである。
                // そこで間隔を１秒にしてみる。
                _Timer_CONNECTION_REQ.Interval = TIMEOUT.SETTING;
				// This later assignment wins, so a CONNECTION_RSP is waited for 1000 ms. There is
				// a single attempt and no retry.
				_Timer_CONNECTION_REQ.Interval = 1000;
				_Timer_CONNECTION_REQ.Start();

				bool lb_ThreadEnd = true;
				while (lb_ThreadEnd)
				{
					// The one-shot timer ensures the timeout event is eventually set if neither
					// response event arrives.
					int li_ret = System.Threading.WaitHandle.WaitAny(lEvents);
					switch (li_ret)
					{
						// イベント①SUCCESS　CONNECTION_RSP受領成功
						case 0:
							// CatchCONNECTION_RSP stored the channel before setting this event, so
							// the value read here belongs to this response.
							Send_CH_NO = Sender_CH_NO;
							lb_ThreadEnd = false;           // スレッドを終了する
							lui_rc = 0;
							break;

						case 1:
							ErrorLog.Instance.WriteLine("F00000000", "ServerComAPI:SerialBase_SearchSenderCHNO:02", "送信機DIPSWエラー");
							// A non-connected status returns 5 and clears the caller's channel to
							// 0.
							lui_rc = 5;  // 送信機DIPSWエラー
                            Send_CH_NO = 0;
							lb_ThreadEnd = false;
							break;

						case 2:
							lb_ThreadEnd = false;           // スレッドを終了する
							// On a timeout the method returns 2 and leaves the caller's Send_CH_NO
							// unchanged.
							lui_rc = 2;
							break;
					}
				}
				// Stopping the timer and clearing the handler here keep a late Elapsed or response
				// from affecting the next search. The catch path skips this step.
				_Timer_CONNECTION_REQ.Stop();
				_ControlProc.SetCONNECTIONL_RSPRsvEvent(null);

				return lui_rc;
			}
			catch (System.Exception err)
			{
				LastError.Set("F90000005");
                LastError.SetMessage("送信機との接続確認に失敗しました。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
				return 1;
			}
        }

#endregion

        ////-------------------------------------------------------------------
        /// <summary>
        /// CONNECTION_RSP受信完了通知
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">CONNECTION_RSP受信情報</param>
        private void CatchCONNECTION_RSP(object sender, InsideRcvEventArgs e)
        {
			/// CONNECTION_RSPイベント受取処理
            try
            {
                // Holding the shared lock makes storing the channel and setting the event one step
                // with respect to the CALL sequence, which reads Sender_CH_NO and writes the
                // RECV_* fields.
                lock (_ReceiveStatus_Mutex)
                {
                    // Any status other than connected goes to the error event, which
                    // SearchSenderCHNO turns into return code 5.
                    if (e.SENDER_CONNECTStatus == CONNECTION_RSP.USB_SENDER_CONNECT)
                    {
                        TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:CatchCONNECTION_RSP：CONNECTION_RSPイベントSET", "");
                        // The channel stays in effect for every later CALL sequence until another
                        // connected response replaces it.
                        Sender_CH_NO = e.SENDER_ChNo;
                        _CONNECTIONL_RSPrcvEv.Set();
                    }
                    else
                    {
                        TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:CatchCONNECTION_RSP：送信機DIPSWエラー受信イベントSET", "");
                        _ErrorrcvEv_CONNECTION_RSP.Set();
                    }
                }
            }
            catch (System.Exception err)
            {
                LastError.Set("F90000005");
                LastError.SetMessage("CONNECTION_RSP受信イベントハンドラで例外エラーが発生しました。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
            }
        }


        ////-------------------------------------------------------------------
        /// <summary>
        /// CALL_RSP受信完了通知
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">参考情報：現状使用予定なし</param>
        private void CatchCALL_RSP(object sender, InsideRcvEventArgs e)
        {
			/// CALL_RSPイベント受取処理
            try
            {

                lock (_ReceiveStatus_Mutex)
                {
                    // Any nonzero status sets the error event. The CALL sequence counts that as an
                    // attempt and resends while retries remain.
                    if (e.SENDER_CALLStatus == CALL_RSP_RESULT_OK)
                    {
                        TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:CatchCALL_RSP：CALL_RSPイベントSET", "");
                        _CALL_RSPrcvEv.Set();
                    }
                    else
                    {
                        TraceLog.Instance.WriteLine("T00000000", "★★ServerComAPI:CatchCALL_RSP：エラー受信イベントSET", "");
                        _ErrorrcvEv_CALL_RSP.Set();
                    }
                }
            }
            catch (System.Exception err)
            {
                LastError.Set("F90000005");
                LastError.SetMessage("CALL_RSP受信イベントハンドラで例外エラーが発生しました。");
                ErrorLog.Instance.WriteLine("F90000005", "[" + err.Source + ":" + err.StackTrace + "]", "[" + EXCEPTION.HResult(err).ToString("X8") + "]" + err.Message);
            }
        }
		
    }
}
