/*
 * Runs a TCP server that accepts clients, keeps a per-client StateObject in a shared
 * SubpcDictList, and exchanges short Shift-JIS telegrams with each client. serverComm binds the
 * listener and starts Round, which posts one BeginAccept at a time. OnConnectRequest hands each
 * accepted socket to its own SendRecvThread. That thread registers the client, starts the
 * ReadWrite receive chain, and then polls the list to send call requests. ReadWrite validates each
 * received telegram with Pre_checkFormat and dispatches connect-confirm, call-response and
 * acknowledgement telegrams. intAcceptflag is shared by all these threads and is cleared by
 * stopserverComm to wind them down.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using REPLYCOMMON;

namespace ClassServerComm
{
    public class ServerComm
    {
        /// <summary>
        /// Client connect confirmation prefix; a full telegram is 28 bytes: this 6-byte header, a
        /// 20-byte PC name and CR LF, as the length field says.
        /// </summary>
        public const string CONNECT_REQEST_DATA         = "@028C1";     // D[接続確認C]
        /// <summary>
        /// Fixed 8-byte reply to a connect confirmation; "008" is its whole length including CR LF.
        /// </summary>
        public const string CONNECT_RESPONCE_DATA       = "@008S1\r\n"; // D[接続確認S]
        /// <summary>
        /// Template for a server call request; "***" and "##" are replaced in SendRecvThread before
        /// sending.
        /// </summary>
        public const string CALL_REQEST_DATA            = "@013S2***##\r\n";    // D[呼出要求S]
        /// <summary>
        /// Client call-response prefix; the 3 characters after it (index 6) are read as the
        /// receiver number, so a full telegram is 6+3+2 = 11 bytes.
        /// </summary>
        public const string CALL_REQEST_RESPONCE_DATA   = "@011C2";     // D[呼出応答C]
        /// <summary>
        /// Client acknowledgement prefix, laid out like the call response with a 3-character
        /// receiver number at index 6.
        /// </summary>
        public const string RECEIVE_ACK_DATA            = "@011C3";     // D[確認応答C]
        
        /// <summary>
        /// Used only as the Listen backlog, the number of pending connections the OS may queue.
        /// </summary>
        public const int CREANTE_MAX = 500;

        private Thread tMain;
        /// <summary>
        /// Overwritten for every accepted client, so it refers only to the most recently started
        /// send thread.
        /// </summary>
        private Thread sr_threads;
        public Socket myListener = null;
        private SubpcDictList subpcDictList;
        /// <summary>
        /// Static, so it is shared by every ServerComm instance; Round resets and waits on it, and
        /// OnConnectRequest sets it to let Round post the next accept.
        /// </summary>
        private static ManualResetEvent SocketEvent = new ManualResetEvent(false);
        /// <summary>
        /// Serializes accept handling in OnConnectRequest with disconnect cleanup in ReadWrite.
        /// </summary>
        public object thisLock = new object();

        /// <summary>
        /// Gates only the acknowledgement event in RcvRCV_ACKProc; starts enabled.
        /// </summary>
        private bool _isSetEventForApl = true;
        /// <summary>
        /// Set to this instance by the constructor.
        /// </summary>
        public ServerComm _ControlProc;
        /// <summary>
        /// Raised for call-response telegrams whether or not _isSetEventForApl is set.
        /// </summary>
        private event InsideReceive _CALL_RSPRcvEvent;

        /// <summary>
        /// Raised for acknowledgement telegrams only while _isSetEventForApl is true.
        /// </summary>
        private event AplReceive _aplRcvEvent;

        /// <summary>
        /// Reused for every acknowledgement, so each call replaces the arguments object handed to
        /// the previous handler.
        /// </summary>
        private ReceiveEventArgs _RcvEventArgs;
        /// <summary>
        /// Read by Round, OnConnectRequest and each SendRecvThread loop; stopserverComm clears it
        /// so they all stop.
        /// </summary>
        private bool intAcceptflag = true;

        public ServerComm()
        {
            _ControlProc = this;
        }

        /// <summary>
        /// Returns 0 once the listener is bound and the accept thread is started, or 1 if any step
        /// throws, for example when Bind fails on a port already in use.
        /// </summary>
        public UInt32 serverComm(SubpcDictList subpcDictList, int myPort)
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "ServerComm:001", "サーバーの起動");

                // listenするポートを指定
                IPEndPoint myEndpoint = new IPEndPoint(IPAddress.Any, myPort);
                myListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // ReuseAddress is set before Bind, because the option only affects binds that
                // happen after it.
                myListener.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                myListener.Bind(myEndpoint);
                // Listen must succeed before Round calls BeginAccept, so it comes before the
                // thread start below.
                myListener.Listen(CREANTE_MAX);
                intAcceptflag = true;
                // The list is set before the accept thread starts, so the first client finds it.
                this.subpcDictList = subpcDictList;
                // Round runs on its own thread so this method returns right away; the server keeps
                // running until stopserverComm.
                tMain = new Thread(new ThreadStart(Round));
                tMain.Start();

                return 0;
            }
            catch (Exception ex)
            {
                // On failure the listener may already be created or bound; it is left in
                // myListener as it stands.
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "serverComm:02", "サーバーの起動で例外エラー発生：");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                  "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                  "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// Returns 0 after shutdown steps complete, 1 if any of them throws.
        /// </summary>
        public UInt32 stopserverComm()
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "stopserverComm:001", "サーバーの停止");

                // Clearing the flag first makes each per-client loop, which polls every 50 ms,
                // exit on its next check.
                intAcceptflag = false;
                // The 300 ms pause gives those loops time to see the flag before the listener
                // closes.
                Thread.Sleep(300);

                if (myListener != null)
                {
                    // Closing the listener completes the pending BeginAccept; OnConnectRequest
                    // then sets SocketEvent and returns on the cleared flag, so Round wakes and
                    // leaves its loop.
                    myListener.Close();
                    myListener = null;
                }

                TimeSpan ts = new TimeSpan(0, 0, 0, 5);
                if (tMain != null)
                {
                    // Join is attempted only when the accept thread is running or blocked; a
                    // thread in any other state is left as is.
                    if ((tMain.ThreadState == ThreadState.Running) ||
                        (tMain.ThreadState == ThreadState.WaitSleepJoin))
                    {
                        // Waits up to the 5-second TimeSpan above for Round to finish.
                        if (tMain.Join(ts) == false)
                        {
                            // Reached only if Round has not ended within 5 seconds.
                            tMain.Abort();
                        }
                    }

                }

                return 0;
            }
            catch (Exception ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "stopserverComm:02", "サーバー停止で例外エラー発生：");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                  "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                  "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                return 1;
            }
        }

        // 非同期ソケット接続待ちスレッド
        private void Round()
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "Round:001", "非同期ソケット接続待ちの開始");

                // Any exception, such as BeginAccept on a closed listener, ends this loop and the
                // thread after logging.
                while (true == intAcceptflag)
                {
                    // Reset before each BeginAccept keeps only one accept outstanding; WaitOne
                    // then blocks until OnConnectRequest sets the event.
                    SocketEvent.Reset();
                    myListener.BeginAccept(new AsyncCallback(OnConnectRequest), myListener);
                    SocketEvent.WaitOne();
                    // The 50 ms pause comes between one accepted connection and the next
                    // BeginAccept.
                    System.Threading.Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "Round:002", "非同期ソケット接続待ちで例外エラー発生：");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                  "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                  "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
        }

        // コネクト後の後処理
        private void OnConnectRequest(IAsyncResult ar)
        {
            try
            {
                // The lock keeps accept handling from running at the same time as disconnect
                // cleanup in ReadWrite.
                lock (thisLock)
                {
                    // Setting the event first lets Round post the next accept even if EndAccept
                    // below throws.
                    SocketEvent.Set();
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:001", "コネクト後の後処理");

                    Socket listener = (Socket)ar.AsyncState;
                    // During shutdown the callback fires because the listener was closed;
                    // returning here skips EndAccept on the disposed socket.
                    if (false == intAcceptflag)
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:001", "コネクト後の後処理で中断終了");
                        return;
                    }

                    // EndAccept yields the connected client socket; each exception it can raise is
                    // logged by a matching catch below.
                    Socket handler = listener.EndAccept(ar);
                    // ParameterizedThreadStart takes one object, so the socket is wrapped in an
                    // array that SendRecvThread unpacks.
                    object[] arg = new object[1];
                    arg[0] = handler;
                    // Each client gets its own thread, so one client's polling never blocks
                    // another.
                    sr_threads = new Thread(new ParameterizedThreadStart(SendRecvThread));
                    sr_threads.Start(arg);
                }
            }
            catch (ArgumentNullException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "コネクト後の後処理で例外エラー発生：asyncResult は null なので、");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
            catch (ArgumentException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "コネクト後の後処理で例外エラー発生：BeginAccept  への呼び出しで asyncResult が作成されませんでした。");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
            catch (SocketException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "コネクト後の後処理で例外エラー発生：ソケットへのアクセスを試みているときにエラーが発生しました。");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message +
                                                    "エラーコード:" + ex.ErrorCode.ToString());
            }
            catch (ObjectDisposedException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "コネクト後の後処理で例外エラー発生：Socket  は閉じられています。");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "EndAccept  メソッドは既に呼び出されました。");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
            catch (Exception ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "OnConnectRequest:002", "コネクト後の後処理で例外エラー発生：");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
            return;
        }

        /// <summary>
        /// 送受信スレッド
        /// </summary>
        /// <remarks>
        /// D[呼出要求S]の送信
        /// </remarks>
        private void SendRecvThread(Object args)
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "SendRecvThread:001", " 送受信スレッド(D[呼出要求S]の要求)");
                StateObject state;

                object[] arg = (object[])args;

                Socket handler = (Socket)arg[0];
                IPEndPoint remoteEndPoint = (IPEndPoint)handler.RemoteEndPoint;

                // StateObjectのワークソケットにソケット格納
                state = new StateObject();
                // comphase tracks the client's phase: 1 after accept, 2 after a connect
                // confirmation or a finished call-request send, 3 while a call request is being
                // sent.
                state.workSocket = handler;
                state.comphase = 1;
                state.strIPaddress = remoteEndPoint.Address.ToString();
                state.strPort = remoteEndPoint.Port.ToString();
                DateTime dt = System.DateTime.Now;
                state.dateTime = dt;
                state.strTime = dt.ToLongTimeString();
                // The client is registered before receiving starts, so setPCName and getCallReqest
                // can find its state.
                subpcDictList.addList(state);

                // データ受信待ち開始（準備）
                handler.BeginReceive(state.buffer, 0, StateObject.BUFFER_SIZE, 0, new AsyncCallback(ReadWrite), state);

                string str_recvno;
                string str_message;
                int x;
                string send_data;
                byte[] buf;
                // This loop runs while the client is connected (delList sets phase 4 when it
                // goes) and accepting is still enabled. Either one ends it.
                while ((state.comphase != 4) &&
                       (true == intAcceptflag))
                {
                    // The send loop polls every 50 ms. When getCallReqest returns 1, a call
                    // request is pending for this client and its receiver number and message code
                    // are returned.
                    x = subpcDictList.getCallReqest(state, out str_recvno, out str_message);
                    if (x == 1)
                    {
                        // setTime is called on every send and receive for this client, recording
                        // its latest activity.
                        subpcDictList.setTime(state);
                        send_data = CALL_REQEST_DATA;
                        // The template "@013S2***##\r\n" gets the first 3 chars of the receiver
                        // number and the first 2 of the message code: 6+3+2+2 = 13 bytes, matching
                        // its length field. Shorter inputs make Substring throw, which ends this
                        // thread.
                        send_data = send_data.Replace("***", str_recvno.Substring(0, 3));
                        send_data = send_data.Replace("##", str_message.Substring(0, 2));
                        // Shift-JIS and code page 932, used on the receive side, name the same
                        // encoding, so both directions agree.
                        buf = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetBytes(send_data);
                        // The send completes asynchronously; ReqestWriteCallback sets the phase
                        // back to 2 when it finishes.
                        state.workSocket.BeginSend(buf, 0, buf.Length, 0, new AsyncCallback(ReqestWriteCallback), state);
                        // Clearing the request right after sending keeps the next 50 ms poll from
                        // sending it again.
                        subpcDictList.resetCallReqest(state);
                        state.comphase = 3;
                    }

                    System.Threading.Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "SendRecvThread:002", " 送受信スレッド(D[呼出要求S]の要求)で例外エラー発生：");
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }


        }

        // 送受信スレッド　Mainループ
        // データ受信関数
        public void ReadWrite(IAsyncResult ar)
        {
            // 受信用buffer作成
            byte[] buf = new byte[1024];
            StateObject state = (StateObject)ar.AsyncState;
            Socket handler = state.workSocket;
            TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " ReadWrite:001", " クライアント送受信スレッド開始");
            try
            {
                int bytesRead = handler.EndReceive(ar);

                // A zero-byte receive means the client closed the connection; that case is handled
                // in the else branch.
                if (bytesRead > 0)
                {
                    // 受信データをテンポラリに移す
                    byte[] temp = new byte[bytesRead + 1];
                    // temp is one byte longer than the data, so the decoded string ends in a NUL
                    // character. Pre_checkFormat relies on this when it checks the delimiter at
                    // Length-3 and subtracts 1 from the byte count.
                    Array.Copy(state.buffer, temp, bytesRead);
                    temp[bytesRead] = 0;
                    string str = System.Text.Encoding.GetEncoding(932).GetString(temp);

                    // A malformed telegram is dropped and receiving is re-armed, so the connection
                    // stays open.
                    if (!Pre_checkFormat(str))
                    {
                        handler.BeginReceive(state.buffer, 0, StateObject.BUFFER_SIZE, 0, new AsyncCallback(ReadWrite), state);
                        return;
                    }

                    // 受信データの判定
                    if (str.StartsWith(CONNECT_REQEST_DATA))
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " ReadWrite:002", " クライアント送受信スレッド:D[接続確認C]受信");
                        // The telegram has passed the length check as "@028C1", so it holds 28
                        // bytes plus the NUL and the 20-byte copy from offset 6 stays in range.
                        subpcDictList.setTime(state);

                        // PC機器名の取得
                        byte[] tempbuf = new byte[20];
                        Buffer.BlockCopy(temp, 6, tempbuf, 0, 20);
                        // The 20 name bytes are decoded as they are, including any padding the
                        // client sent.
                        string str_pcname = System.Text.Encoding.GetEncoding(932).GetString(tempbuf);
                        subpcDictList.setPCName(state, str_pcname);

                        // D[接続確認S]送信
                        string send_data = CONNECT_RESPONCE_DATA;
                        buf = System.Text.Encoding.GetEncoding("SHIFT-JIS").GetBytes(send_data);
                        // WriteCallback only completes the send; the phase is set to 2 right away
                        // below, not in the callback.
                        state.workSocket.BeginSend(buf, 0, buf.Length, 0, new AsyncCallback(WriteCallback), state);
                        state.comphase = 2;
                    }
                    else if (str.StartsWith(CALL_REQEST_RESPONCE_DATA))
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " ReadWrite:003", " クライアント送受信スレッド:D[呼出応答C]受信");
                        subpcDictList.setTime(state);
                        string pcname = subpcDictList.getPCName(state);
                        // For "@011C2123\r\n" this takes "123"; parsing it to a number happens in
                        // RcvCALL_RSPProc.
                        string strRecvNo = str.Substring(6, 3);
                        // The event handler runs on this receive callback, so the next
                        // BeginReceive for this client waits until it returns.
                        RcvCALL_RSPProc(pcname, strRecvNo);
                    }
                    else if (str.StartsWith(RECEIVE_ACK_DATA))
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " ReadWrite:004", " クライアント送受信スレッド:D[確認応答C]受信");
                        subpcDictList.setTime(state);
                        string pcname = subpcDictList.getPCName(state);
                        string strRecvNo = str.Substring(6, 3);
                        // The acknowledgement is handled the same way: the receiver number is at
                        // index 6 and the handler runs before receiving is re-armed.
                        RcvRCV_ACKProc(pcname, strRecvNo);
                    }
                    else
                    {
                        // Unknown telegram types are logged and ignored, and the connection
                        // continues.
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★ReadWrite:005", "電文フォーマット異常（種別不明）");
                    }
                    // Re-arming here keeps the receive chain going; each completed receive
                    // schedules exactly one next receive.
                    handler.BeginReceive(state.buffer, 0, StateObject.BUFFER_SIZE, 0, new AsyncCallback(ReadWrite), state);
                }
                else
                {
                    // The socket is closed and the client removed from the list under the same
                    // lock that accept handling uses.
                    lock (thisLock)
                    {
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★ReadWrite:006", "データ長０受信");
                        if (state != null)
                        {
                            // Cleanup is skipped for a state whose phase is 0.
                            if (state.comphase != 0)
                            {
                                state.workSocket.Close();
                                subpcDictList.delList(state);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LastError.Set(SERVERLOG_ERROR.ERROR_EXCEPTION);
                LastError.SetMessage(SERVERLOG_ERROR.ERROR_MSG01);
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★ReadWrite:007", "クライアント送受信スレッドで例外発生");
                // On an exception the socket is closed and the client removed, and receiving is
                // not re-armed, so this client's chain ends here.
                if (state != null)
                {
                    try
                    {
                        if (state.comphase != 0)
                        {
                            state.workSocket.Close();
                            subpcDictList.delList(state);
                        }
                    }
                    catch (Exception ex2)
                    {
                        LastError.Set(SERVERLOG_ERROR.ERROR_EXCEPTION);
                        LastError.SetMessage(SERVERLOG_ERROR.ERROR_MSG01);
                        ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                            "[" + ex2.Source + ":" + ex2.StackTrace + "]",
                                                            "[" + REPLYCOMMON.EXCEPTION.HResult(ex2).ToString("X8") + "]" + ex2.Message);
                        TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★ReadWrite:008", "クライアント送受信スレッドで例外発生");
                    }
                    // Exceptions from the cleanup itself are logged and swallowed so the callback
                    // never throws.
                    return;
                }
            }
        }

        // 送信（終了処理）
        private void ReqestWriteCallback(IAsyncResult ar)
        {
            try
            {
                // The StateObject passed to BeginSend arrives back as AsyncState.
                StateObject state = (StateObject)ar.AsyncState;
                Socket handler = state.workSocket;
                handler.EndSend(ar);
                // Marks the call-request send as finished, moving the client from phase 3 back to
                // 2.
                state.comphase = 2;
            }
            catch (Exception ex)
            {
                // A client that dropped during the send is removed by its receive path.
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★ReqestWriteCallback:002", "呼出要求の送信完了コールバックで例外発生:" + ex.Message);
            }
        }

        // 送信（終了処理）
        private void WriteCallback(IAsyncResult ar)
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " WriteCallback:001", " 送信終了処理開始");
                StateObject state = (StateObject)ar.AsyncState;
                Socket handler = state.workSocket;
                // The byte count is not checked, so a partial send goes unnoticed here.
                int bytesSend = handler.EndSend(ar);
            }
            catch (SocketException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★WriteCallback:002", "送信完了コールバックでスレッドが閉じられた時に発生(System.Net.Sockets.SocketException)");
            }
            catch (System.IO.IOException ex)
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★WriteCallback:003", "送信完了コールバックでスレッドが閉じられた時に発生(System.IO.IOException)");
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★WriteCallback:004", "送信完了コールバックで例外発生");
            }
        }

        private Boolean Pre_checkFormat(string strTelegram)
        {
            string strWork;
            int nLen;

            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " Pre_checkFormat:001", " 電文フォーマットプリチェック開始");
                //ヘッダマークのチェック
                strWork = strTelegram.Substring(0, 1);
                // The header mark is the first character of the telegram.
                if ("@" != strWork)
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★CPre_checkFormat:002", "電文フォーマット異常（ヘッダーマーク）");
                    return false;
                }

                //デリミッタ
                strWork = strTelegram.Substring(strTelegram.Length - 3, 2);
                // Length-3 skips the trailing NUL added in ReadWrite, so the two characters before
                // it must be CR LF.
                if ("\r\n" != strWork)
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★CPre_checkFormat:003", "電文フォーマット異常（デリミッタ）");
                    return false;
                }

                //サイズ
                System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
                // The three digits after '@' give the telegram's byte length; non-digits make
                // Int32.Parse throw, and the catch then returns false.
                strWork = strTelegram.Substring(1, 3);
                nLen = Int32.Parse(strWork);
                // GetByteCount includes the trailing NUL, so 1 is subtracted to compare against
                // the bytes actually received.
                if (nLen != (sjisEnc.GetByteCount(strTelegram) - 1))
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★CPre_checkFormat:004", "電文フォーマット異常（データ超）");
                    return false;
                }

                // 発信者
                strWork = strTelegram.Substring(4, 1);
                // The sender letter at index 4 may be C or S; the dispatch in ReadWrite handles
                // only C telegrams.
                if (("C" != strWork) && ("S" != strWork))
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★CPre_checkFormat:005", "電文フォーマット異常（発信者）");
                    return false;
                }

            }
            catch (Exception ex)
            {
                LastError.Set(SERVERLOG_ERROR.ERROR_EXCEPTION);
                LastError.SetMessage(SERVERLOG_ERROR.ERROR_MSG01);
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★CPre_checkFormat:006", "電文フォーマット異常で例外発生");
                // Short input also ends up here, because Substring throws on out-of-range indexes.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 whether or not a handler is set, and 1 if parsing the receiver number or the
        /// handler throws.
        /// </summary>
        private UInt32 RcvCALL_RSPProc(string strPCName, string strRecvNo)
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, " RcvCALL_RSPProc:001", " CALL_RSP受信時処理開始");
                // This event is not gated by isSetEventForApl, unlike the acknowledgement event.
                if (_CALL_RSPRcvEvent != null)
                {
                    InsideRcvEventArgs e = new InsideRcvEventArgs();
                    Int32 iRecv = Int32.Parse(strRecvNo);
                    e.RECEIVER_PCNAME = strPCName;
                    e.REMOTORECEVER_NO = iRecv;
                    // The remote flag is set and the gate, channel and local numbers are zeroed,
                    // since the telegram carries only a PC name and a receiver number.
                    e.RECEIVER_REMOTOFLG = true;
                    e.RECEVIER_No = 0;
                    e.RECEVIER_GateNo = 0;
                    e.RECEVIER_ChNo = 0;
                    // Called synchronously, so a slow handler delays further receives from this
                    // client.
                    _CALL_RSPRcvEvent(this, e);
                }
                else
                {
                    TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★RcvCALL_RSPProc:002", " CALL_RSP受信時処理でイベントハンドラ未設定");
                }
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★RcvCALL_RSPProc:003", "CALL_RSP受信時処理でで例外発生");
                return 1;
            }
        }

        /// <summary>
        /// Raises the application event for an acknowledgement only while events are enabled
        /// through setEventForApl and a handler is set. The same receiver number fills both
        /// REMOTORECEVER_NO and RECEVIER_No.
        /// </summary>
        private UInt32 RcvRCV_ACKProc(string strPCName, string strRecvNo)
        {
            try
            {
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★RcvRCV_ACKProc:001", " RCV_ACK受信イベント開始");
                if (isSetEventForApl())
                {
                    // The arguments are built only while events are enabled; a disabled flag
                    // returns 0 without touching _RcvEventArgs.
                    _RcvEventArgs = new ReceiveEventArgs("", 0);
                    _RcvEventArgs.Id = 1;
                    Int32 iRecv = Int32.Parse(strRecvNo);
                    _RcvEventArgs.RECEIVER_PCNAME = strPCName;
                    _RcvEventArgs.REMOTORECEVER_NO = iRecv;
                    // An Int32 cast to uint, so a parsed negative value would wrap.
                    _RcvEventArgs.RECEVIER_No = (uint)iRecv;
                    _RcvEventArgs.RECEIVER_REMOTOFLG = true;
                    _RcvEventArgs.RECEVIER_GateNo = 0;
                    _RcvEventArgs.RECEVIER_ChNo = 0;
                    if (_aplRcvEvent != null)
                    {
                        // Runs on the client's receive callback thread, so handlers for different
                        // clients may run at the same time.
                        _aplRcvEvent(this, _RcvEventArgs);
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION,
                                                    "[" + ex.Source + ":" + ex.StackTrace + "]",
                                                    "[" + REPLYCOMMON.EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★RcvRCV_ACKProc:002", "RCV_ACK受信イベントで例外発生");
                return 1;
            }
        }
        /// <summary>
        /// Changes take effect on the next acknowledgement received; no lock guards the flag.
        /// </summary>
        public void setEventForApl(Boolean flag)
        {
            _isSetEventForApl = flag;
        }

        /// <summary>
        /// Read by RcvRCV_ACKProc before it builds any event arguments.
        /// </summary>
        public Boolean isSetEventForApl()
        {
            return _isSetEventForApl;
        }

        /// <summary>
        /// Enables only the acknowledgement event; the call-response event is not affected.
        /// </summary>
        public void EnableReceiveEvent()
        {
            setEventForApl(true);
        }

        public void DisableReceiveEvent()
        {
            setEventForApl(false);
        }

        /// <summary>
        /// イベントにリスナー（CALL_REQイベント）を追加する。
        /// </summary>
        /// <param name="CALL_RSPEvent">CALLRSPイベント</param>
        public void SetCALL_REQRsvEvent(InsideReceive CALL_RSPEvent)
        {
            // Assignment replaces any handler set earlier instead of adding to it; passing null
            // stops the event, and RcvCALL_RSPProc then logs that no handler is set.
            _CALL_RSPRcvEvent = CALL_RSPEvent;
        }

        /// <summary>
        /// インスタンス内にあるイベントを取得する。
        /// </summary>
        /// <returns>インスタンス内にあるイベント</returns>
        public InsideReceive GetCALL_REQRsvEvent()
        {
            return _CALL_RSPRcvEvent;
        }

        /// <summary>
        /// イベントにリスナー（常設イベント）を追加する。
        /// </summary>
        /// <param name="aplRcvEvent">通常イベント</param>
        public void SetEvent(AplReceive aplRcvEvent)
        {
            // Assignment replaces any earlier acknowledgement handler; with null, acknowledgements
            // are parsed but not delivered.
            _aplRcvEvent = aplRcvEvent;
        }
        /// <summary>
        /// インスタンス内にあるイベントを取得する。
        /// </summary>
        /// <returns>インスタンス内にあるイベント</returns>
        public AplReceive GetEvent()
        {
            return _aplRcvEvent;
        }
    }
}
