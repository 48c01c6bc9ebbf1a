/*
 * Runs the receive side of the serial link on one thread and hands outgoing CALL_REQ frames to
 * SerialLow. The constructor registers an AutoResetEvent with the Receive_queue. CatchReceive
 * blocks on that event, drains the queue and sends each record, by its command byte at index 2, to
 * a private handler. That handler reads the shared _record and raises the matching callback.
 * Callbacks are registered through the Set... methods, and SetThreadAbort ends the loop. The
 * public RcvCALL_RSPProc overload raises the same application callback from outside the loop and
 * shares one args object with the loop under a lock.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;

using REPLYCOMMON;

namespace REPLYCOMMON
{
    public class ControlProc
    {
        /// <summary>
        /// Each Set... method below assigns one of these fields, so a second registration replaces
        /// the first handler instead of adding to it.
        /// </summary>
        private event AplReceive _aplRcvEvent = null;
        private event InsideReceive _CALL_RSPRcvEvent = null;
        private event InsideReceive _RCV_ACKRcvEvent = null;
        private event InsideReceive _CONNECTIONL_RSPRcvEvent = null;

        private AutoResetEvent _RcvCALL_RSPEvent;
        /// <summary>
        /// One args instance is reused for every application notification, so a handler that keeps
        /// it will see later records overwrite its fields.
        /// </summary>
        private ReceiveEventArgs _RcvEventArgs;
        /// <summary>
        /// CatchReceive waits on this event. It is passed to the queue in the constructor and is
        /// also set by SetThreadAbort to wake the loop for shutdown.
        /// </summary>
        private AutoResetEvent _ReceiveEvent;

        private SerialLow _SerialLow;


        private UInt16 _trnNWKAddress;
        private Boolean _isSetEventForApl;
        /// <summary>
        /// Holds THREAD_STATUS.RUNNING or ABORTING, and CatchReceive checks it each time it wakes.
        /// </summary>
        private int _threadSts;
        private Receive_queue _ReceiveQueue;
        /// <summary>
        /// Latest dequeued record. The private Rcv...Proc handlers take no parameters and read it
        /// directly, so they must run on the receive thread right after the dequeue that filled it.
        /// </summary>
        private byte[] _record;
        private int _record_length;

        //送信者情報と一致しているか確信するため
        private byte Recv_RevNo = 0;
        private byte Recv_GateNo = 0;
        /// <summary>
        /// The constructor resets the number and the gate to 0 but not this channel.
        /// RcvCALL_RSPProc needs all three to match before it passes a CALL_RSP on.
        /// </summary>
        private byte Recv_ChNo = 0;
        //連続送信を可能にするため（TimeOut再開用）
        CALL_REQMsg _CALL_REQ_Msg;

        /// <summary>
        /// Each array holds the first 8 bytes of the last record with its command. Array.Copy takes
        /// 8 bytes, so a shorter record throws and is logged and skipped. The Get...data methods
        /// hand out these same arrays, not copies, so a caller's reference changes when the receive
        /// thread copies in the next record.
        /// </summary>
        private byte[] _CALL_RSP_data = new byte[8];
        private byte[] _CONNECTION_RSP_data = new byte[8];
        private byte[] _RCV_ACK_data = new byte[8];
        //medniproxy.csからre_creat呼び出し時に初期化を行わないと正常に動作しない為、NEWを宣言と同時に実施

        public byte RECV_REVNO
        {
            get { return Recv_RevNo; }
            set { Recv_RevNo = value; }
        }

        public byte RECV_GATE_NO
        {
            get { return Recv_GateNo; }
            set { Recv_GateNo = value; }
        }

        public byte RECV_CHNO
        {
            get { return Recv_ChNo; }
            set { Recv_ChNo = value; }
        }

        /// <summary>
        /// Any exception here is logged and swallowed, which leaves the object partly built. A
        /// later call on it may then fail on a null field.
        /// </summary>
        public ControlProc(Receive_queue Receive_queue, SerialLow serial_Low)
        {
            try
            {
                this._ReceiveQueue = Receive_queue;
                this._SerialLow = serial_Low;

                this._ReceiveEvent = new AutoResetEvent(false);
                // Hands the wait event to the queue so that CatchReceive can be woken through it.
                Receive_queue.SetReceiveEvent(this._ReceiveEvent);

                this._record = new byte[8];
                // Set here, not when the loop starts, so a stop asked for before then is kept.
                this._threadSts = THREAD_STATUS.RUNNING;
                this._RcvEventArgs = new ReceiveEventArgs("", 0);

                //送信者情報と一致しているか確信するため
                Recv_RevNo = 0;
                Recv_GateNo = 0;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.WriteLine("F90000005", "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
        }
        public void setTrnsNWKAddress(UInt16 trnsNWKAddress)
        {
            this._trnNWKAddress = trnsNWKAddress;
        }
        /// <summary>
        /// CONNECTION_RSpデータ取得
        /// </summary>
        /// <param name="CONNECTION_RSP_data"></param>
        public void GetCONNECTION_RSPdata(ref byte[] CONNECTION_RSP_data)
        {
            CONNECTION_RSP_data = _CONNECTION_RSP_data;
        }
        /// <summary>
        /// CALL_RSpデータ取得
        /// </summary>
        /// <param name="CALL_RSP_data"></param>
        public void GetCALL_RSPdata(ref byte[] CALL_RSP_data)
        {
            CALL_RSP_data = _CALL_RSP_data;
        }
        /// <summary>
        /// ＲＣＶ＿ＡＣＫデータ取得
        /// </summary>
        /// <param name="RCV_ACK_data"></param>
        public void GetRCV_ACKdata(ref byte[] RCV_ACK_data)
        {
            RCV_ACK_data = _RCV_ACK_data;
        }
        /// <summary>
        /// The application callback is invoked without a null check whenever setEventForApl(true)
        /// is in force, so register it before turning that flag on.
        /// </summary>
        public void SetEventHandler(AplReceive aplRcvEvent)
        {
            _aplRcvEvent = aplRcvEvent;
        }
        public void SetCALL_REQRsvEvent(InsideReceive CALL_RSPEvent)
        {
            _CALL_RSPRcvEvent = CALL_RSPEvent;
        }
        public void SetRCV_ACKRsvEvent(InsideReceive RCV_ACKEvent)
        {
            _RCV_ACKRcvEvent = RCV_ACKEvent;
        }
        public void SetCONNECTIONL_RSPRsvEvent(InsideReceive CONNECTIONLRSPEvent)
        {
            _CONNECTIONL_RSPRcvEvent = CONNECTIONLRSPEvent;
        }
        /// <summary>
        /// 内部イベント取得メソッド
        /// </summary>
        /// <returns></returns>
        public InsideReceive GetInsideCONNECTIONL_RSPRcvEvent()
        {
            return _CONNECTIONL_RSPRcvEvent;
        }
        /// <summary>
        /// アプリイベント取得メソッド
        /// </summary>
        /// <returns></returns>
        public AplReceive GetAplRcvEvent()
        {
            return _aplRcvEvent;
        }
        /// <summary>
        /// 内部イベント取得メソッド
        /// </summary>
        /// <returns></returns>
        public InsideReceive GetInsideRcvEvent()
        {
            return _RCV_ACKRcvEvent;
        }
        public void SetReceiveCALL_RSPEvent(AutoResetEvent rcvCALL_RSPEvent)
        {
            this._RcvCALL_RSPEvent = rcvCALL_RSPEvent;
        }
        /// <summary>
        /// When the flag is false, RCV_ACK records and the public RcvCALL_RSPProc overload raise no
        /// application callback.
        /// </summary>
        public void setEventForApl(Boolean flag)
        {
            this._isSetEventForApl = flag;
        }
        public Boolean isSetEventForApl()
        {
            return this._isSetEventForApl;
        }
        /// <summary>
        /// Keeps a reference to the message in _CALL_REQ_Msg and passes it to SerialLow.DataSend.
        /// Returns 0 when DataSend returns 0. Returns 1 after logging when DataSend returns
        /// anything else or an exception is thrown.
        /// </summary>
        public UInt32 SendMessage(ref CALL_REQMsg CALL_REQMsg)
        {
            try
            {
                _CALL_REQ_Msg = CALL_REQMsg;

                if (_SerialLow.DataSend(ref _CALL_REQ_Msg) != 0)
                {
                    //リターンログ出力して処理抜け：当メソッドを呼び出し元に「1」を返却
                    ErrorLog.Instance.WriteLine("F00000000", "ControlProc_SendMessage:001", "");
                    return 1;
                }
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.WriteLine("F90000005", "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                //リターンログ出力して処理抜け：当メソッドを呼び出し元に「1」を返却
                return 1;
            }
        }

        /// <summary>
        /// Blocking loop meant for a dedicated thread. It leaves only when SetThreadAbort sets
        /// status 2 and signals the event. A record that throws is logged and skipped.
        /// </summary>
        public void CatchReceive()
        {
            try
            {
                UInt32 Ret = 0;     //関数用戻り値

                // An AutoResetEvent keeps at most one pending signal, so one wake can stand for
                // several enqueued records. For that reason the inner while drains the whole queue
                // each time.
                for (; ; )
                {
                    //受信イベント待ち、通知時に処理を再開する
                    this._ReceiveEvent.WaitOne();

                    //呼び出されている人がスレッドを終了する
                    if (_threadSts == THREAD_STATUS.ABORTING)
                    {
                        break;
                    }

                    while (_ReceiveQueue.Count() != 0)
                    {
                        // A record that fails (too short, or a handler that throws) is logged
                        // and the loop goes on with the next one.
                        try
                        {
                            this._record = this._ReceiveQueue.RcvDequeue();
                            // Every branch reads index 2 and the handlers read up to index 6, so a
                            // record shorter than 7 bytes throws; the catch below logs it.
                            _record_length = _record.Length;

                            //通信要求の応答と判断して、呼出し元のスレッドを再開させる
                            if (_record[2] == CALL_REQMsg.CMD_CALL_RSP)
                            {
                                // The copy is made first, then the handler runs. The handler reads
                                // _record, while the copy is what GetCALL_RSPdata later returns.
                                Array.Copy(_record, _CALL_RSP_data, _CALL_RSP_data.Length);
                                Ret = RcvCALL_RSPProc();
                                //リターンログ出力して処理継続
                                if (Ret != 0)
                                {
                                    ErrorLog.Instance.WriteLine("F00000000", "ControlProc_CatchReceive:001", "");
                                }
                            }
                            else if (_record[2] == CALL_REQMsg.CMD_RCV_ACK)
                            {
                                Array.Copy(_record, _RCV_ACK_data, _RCV_ACK_data.Length);
                                Ret = RcvRCV_ACKProc();
                                //リターンログ出力して処理継続
                                if (Ret != 0)
                                {
                                    ErrorLog.Instance.WriteLine("F00000000", "ControlProc_CatchReceive:002", "");
                                }
                            }
                            else if (_record[2] == CALL_REQMsg.CMD_CONNECTION_RSP)
                            {
                                Array.Copy(_record, _CONNECTION_RSP_data, _CONNECTION_RSP_data.Length);
                                Ret = RcvCONNECTION_RSPProc();
                                //リターンログ出力して処理継続
                                if (Ret != 0)
                                {
                                    ErrorLog.Instance.WriteLine("F00000000", "ControlProc_CatchReceive:003", "");
                                }
                            }
                            else
                            {
                                // Command bytes other than 0x82, 0x41 and 0x81 are logged with
                                // their value and dropped. The CALL_REQ and CONNECTION_REQ codes
                                // also end up here.
                                ErrorLog.Instance.WriteLine("F90000003", "ControlProc_CatchReceive:022", "受信メッセージが、CALL_RSP、RCV_ACK、CONNECTION_RSPProcでない "
                                                    + SerialLow.ByteToString(_record[2])
                                                    );
                            }
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.Instance.WriteLine("F90000005", "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                // An exception outside the per-record try, such as one from WaitOne, ends the loop
                // for good after it is logged.
                ErrorLog.Instance.WriteLine("F90000005", "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
        }

        /// <summary>
        /// Reads the connection result from index 3 and the channel from index 4. With no handler
        /// registered, the record is only traced. Always returns 0.
        /// </summary>
        private UInt32 RcvCONNECTION_RSPProc()
        {

            //デバックログ
            TraceLog.Instance.WriteLine("T00000000", "★★CatchReceive:CONNECTION_RSP受信イベントSET", "");

            // InsideReceiveイベントセット
            if (this._CONNECTIONL_RSPRcvEvent != null)
            {
                // イベントの引数パラメータをセットする
                InsideRcvEventArgs args = new InsideRcvEventArgs();

                //受信ＣＨＮｏ
                args.SENDER_ChNo = _record[4];
                //CONNECTION要求受付結果
                args.SENDER_CONNECTStatus = _record[3];

                // CONNECTION_RSPイベントをコール
                _CONNECTIONL_RSPRcvEvent(this, args);
            }
            return 0;
        }

        /// <summary>
        /// CALL_RPS時の受信時の処理
        /// </summary>
        /// <returns></returns>
        private UInt32 RcvCALL_RSPProc()
        {

            //デバックログ
            TraceLog.Instance.WriteLine("T00000000", "★★CatchReceive:CALL_RSP受信イベントSET", "");

            // InsideReceiveイベントセット
            if (_CALL_RSPRcvEvent != null)
            {
                // イベントの引数パラメータをセットする
                InsideRcvEventArgs args = new InsideRcvEventArgs();

                // Indexes 3, 4 and 6 must equal RECV_REVNO, RECV_GATE_NO and RECV_CHNO. For
                // example, expected values 1/2/3 match a record with 1 at index 3, 2 at index 4
                // and 3 at index 6. Only then is the status byte at index 5 passed on.
                args.RECEVIER_No = _record[3];
                args.RECEVIER_GateNo = _record[4];
                args.RECEVIER_ChNo = _record[6];

                //送信者情報と一致しているか確認
                if ((RECV_REVNO == args.RECEVIER_No)
                    && (RECV_GATE_NO == args.RECEVIER_GateNo)
                    && (RECV_CHNO == args.RECEVIER_ChNo))
                {
                    args.SENDER_CALLStatus = _record[5];

                    // CALL_RSPイベントをコール
                    _CALL_RSPRcvEvent(this, args);
                }
                else
                {
                    // The trace shows the awaited numbers in decimal.
                    string strRev_No = RECV_REVNO.ToString();
                    string strGate_No = RECV_GATE_NO.ToString();

                    // A CALL_RSP that does not match is dropped after this trace, and the trace
                    // leaves out the channel.
                    TraceLog.Instance.WriteLine("T00000000", "★★CatchReceive:CALL_RSP受信イベントSET", "読み捨て送信機番号:" + strRev_No + "読み捨てゲート番号:" + strGate_No);
                }
            }
            return 0;
        }


        /// <summary>
        /// Runs only after setEventForApl(true); otherwise the RCV_ACK is just traced. Id is 1
        /// here, while the public overload sets Id to ErrNo, so an ErrNo of 1 gives the application
        /// the same Id as an RCV_ACK.
        /// </summary>
        private UInt32 RcvRCV_ACKProc()
        {
            //デバックログ
            TraceLog.Instance.WriteLine("T00000000", "★★CatchReceive:RCV_ACK受信イベントSET", "");

            // InsideReceiveイベントセット
            if (this._isSetEventForApl)
            {
                // The args object is shared by both paths: fill and hand it on under one lock.
                lock (this._RcvEventArgs)
                {
                    //RCV_ACK通知用アプリイベントセット
                    this._RcvEventArgs.Id = 1;
                    this._RcvEventArgs.RECEVIER_No = _record[3];
                    this._RcvEventArgs.RECEVIER_GateNo = _record[4];
                    if (this._RcvEventArgs.RECEVIER_GateNo == 0xCC)
                    {
                        TraceLog.Instance.WriteLine("T00000000", "★★★CatchReceive:RCV_ACK受信イベントSET", "(0xCC）受信");
                    }
                    this._RcvEventArgs.RECEVIER_ChNo = _record[6];

                    // A channel above 10 shifts the number by 250. Number 5 on channel 12 is
                    // reported as 255, but on channel 10 it stays 5.
                    if (this._RcvEventArgs.RECEVIER_ChNo > 10)
                    {
                        this._RcvEventArgs.RECEVIER_No = this._RcvEventArgs.RECEVIER_No + 250;
                    }
                    this._aplRcvEvent(this, this._RcvEventArgs);//受信イベントを呼ぶ
                }
            }
            return 0;
        }
        /// <summary>
        /// Raises the application callback on the caller's thread with values the caller supplies.
        /// It takes the same lock as RcvRCV_ACKProc, so the two never fill the shared args at once.
        /// Unlike the private handlers, this method lets exceptions, such as one from a null
        /// callback, reach the caller.
        /// </summary>
        public UInt32 RcvCALL_RSPProc(UInt32 uiRecv_RevNo , byte Recv_GateNo, byte Recv_bCh_NO, byte ErrNo, Boolean bRemotoflg, string strPCName)
        {

            //デバックログ
            TraceLog.Instance.WriteLine("T00000000", "★★CALL_RSP受信イベントSET", "");

            // InsideReceiveイベントセット
            if (this._isSetEventForApl)
            {

                // The args object is shared by both paths: fill and hand it on under one lock.
                lock (this._RcvEventArgs)
                {
                    // Both branches end with Id equal to ErrNo.
                    if (ErrNo == 0)
                    {
                        this._RcvEventArgs.Id = 0;
                    }
                    else
                    {
                        this._RcvEventArgs.Id = ErrNo;
                    }

                    this._RcvEventArgs.RECEVIER_No = uiRecv_RevNo;
                    this._RcvEventArgs.RECEVIER_GateNo = Recv_GateNo;
                    this._RcvEventArgs.RECEVIER_ChNo = Recv_bCh_NO;
                    this._RcvEventArgs.RECEIVER_REMOTOFLG = bRemotoflg;
                    this._RcvEventArgs.RECEIVER_PCNAME = strPCName;

                    this._aplRcvEvent(this, this._RcvEventArgs);//受信イベントを呼ぶ
                }
            }
            return 0;
        }
        public void SetThreadAbort()
        {
            // The status is written before the event is set, so the woken loop sees ABORTING and
            // breaks. If the loop is draining at that moment, the pending signal makes its next
            // WaitOne return at once, and it breaks then.
            this._threadSts = THREAD_STATUS.ABORTING;
            this._ReceiveEvent.Set();
        }
    }
}
