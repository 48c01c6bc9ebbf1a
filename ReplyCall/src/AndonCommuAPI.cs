/*
 * Drives a TCP link to an andon display through a small state machine. StartClientComm opens an
 * AsyncClient, and the Connected callback then moves the phase from waiting-for-initialize to
 * waiting-to-send. SendData wraps a message in STX/ETX and waits up to 2 s for a reply, which the
 * receive callback matches against the phase as a five-byte ACK or NAK. After an acknowledged
 * display, an optional timer sends an erase command and waits 2 s for its reply. A timeout, NAK,
 * empty read or disconnect drops the client, and a one-shot 10 s timer reconnects with the stored
 * address. The timer handlers, SendData and the connect and receive callbacks share phase, event
 * number and timers, and they serialize on one static lock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ClassServerComm;
using REPLYCOMMON;

using System.Timers;
using System.Threading;
using AsyncClientClassLibrary;

namespace ReplyCall
{
    public class AndonCommuAPI
    {

        /// <summary>
        /// Event numbers for the state machine. The handlers store the current one in m_eventData,
        /// and it appears only in matrix error log lines through DicMatrixEvent.
        /// </summary>
        public enum matrixEvent : int
        {
            eventNoEvent = 0,                // 未定義
            eventReceiveResponseOK = 1,
            eventReceiveResponseNG = 2,
            eventInitialize = 3,
            eventSendDisplaydata = 4,
            eventWaitTimeoutData = 5,
            eventErasureWaitTimeout = 6,
            eventSokectDisconnect = 7,
            eventWaitTimeoutErasure = 8,
            eventReceiveResponseData = 9,
        };

        /// <summary>
        /// Connection phases. S1 is waiting for a connect, S2 is connected and idle, S3 is waiting
        /// for the reply to display data, and S4 is waiting for the reply to the erase command.
        /// </summary>
        public enum matrixPhase : int
        {
            phaseWaitForInitialize = 0,
            phaseWaitSend = 1,
            phaseWaitSendResponse = 2,
            phaseWaitErazeResponse = 3,
        };

        /// <summary>
        /// Raised only from the receive callback, in phase S3, with "OK" for an ACK reply or "NG"
        /// for a NAK reply.
        /// </summary>
        public event AndonMessageReceivedHandler MessageReceived;

        #region - プロパティ -
        /// <summary>
        /// STX and ETX frame every outgoing message. ACK and NAK are compared with the fourth byte
        /// of a reply.
        /// </summary>
        private const string STX = "\u0002";
        private const string ETX = "\u0003";
        // レスポンス電文
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        private const byte ERRORSTATUS = 0xFF;

        // 行燈表示器装置No.
        private string strGDviceNo = "01";

        // サーバIPアドレス
        private string strGServerIp = "";

        /// <summary>
        /// The keys 0 to 3 and 0 to 9 match the numeric values of matrixPhase and matrixEvent.
        /// Every enum value has a label, so the lookups in GetMatrixErrorMessage find a key for any
        /// stored phase or event.
        /// </summary>
        public Dictionary<int, string> DicMatrixPhase { get; set; }
        public Dictionary<int, string> DicMatrixEvent { get; set; }
        #endregion

        #region -- タイマー定義 --

        // データ送信後のレスポンスウェイト
        private System.Timers.Timer Timer_DataWait2 = new System.Timers.Timer();
        protected AutoResetEvent TimeoutEv_DataWait2 = new AutoResetEvent(false);

        // 消去コマンド用ウェイトタイマ
        private System.Timers.Timer Timer_ErazeWait2 = new System.Timers.Timer();
        protected AutoResetEvent TimeoutEv_ErazeWait2 = new AutoResetEvent(false);

        // 定周期消去データイベント用タイマ
        private System.Timers.Timer TimerEvent_Eraze = new System.Timers.Timer();
        protected AutoResetEvent TimeoutEv_Eraze = new AutoResetEvent(false);

        // 行燈切断後の再コネクト用タイマ
        private System.Timers.Timer Timer_Wait10 = new System.Timers.Timer();
        protected AutoResetEvent TimeoutEv_Wait10 = new AutoResetEvent(false);

        #endregion

        #region " SetupTimer "

        /// <summary>
        /// タイマーに関する初期設定
        /// </summary>

        // 消去表示時間  	
        private int iGErazeTimeValue = 0;

        // ポート番号
        private int iGServerPort = 0;

        // 行燈状態
        private int iGServerStatus = 0;

        /// <summary>
        /// iAndonDisplayTime is in seconds and gives how long a display stays before the erase
        /// command is sent; 0 disables that cycle. Every timer here has AutoReset false, so each
        /// Start gives a single Elapsed call.
        /// </summary>
        public AndonCommuAPI(int iAndonDisplayTime)
        {
         
            this.iGErazeTimeValue = iAndonDisplayTime;

            // データ送信→レス間タイマ設定
            {
                // 定周期表示設定タイマイベント
                // 2000(ms)

                // OCX保有のタイマが優良だが，装置別制御となるため，使用しない。
                Timer_ErazeWait2.Interval = 2000;
                // Handlers are attached once here; later code only calls Start and Stop on these
                // timers.
                Timer_ErazeWait2.Elapsed += new System.Timers.ElapsedEventHandler(Timer_2_ErazeTimeout);
                Timer_ErazeWait2.AutoReset = false;
            }
            {
                // 定周期消去イベントタイマ（iAndonDisplayTime=0で無効）
                if (iAndonDisplayTime > 0)
                {
                    // For example, 5 gives 5000 ms. When the value is 0, no handler is attached,
                    // and every later Stop or Start of this timer checks iGErazeTimeValue first.
                    TimerEvent_Eraze.Interval = iAndonDisplayTime * 1000;
                    TimerEvent_Eraze.Elapsed += new System.Timers.ElapsedEventHandler(Timer_Eraze_Timeout);
                    TimerEvent_Eraze.AutoReset = false;
                }
            }
            {
                Timer_DataWait2.Interval = 2000;
                Timer_DataWait2.Elapsed += new System.Timers.ElapsedEventHandler(Timer_2_DataTimeout);
                Timer_DataWait2.AutoReset = false;
            }
            {
                // 行燈表示器切断後の再コネクトは， 固定10s とする
                Timer_Wait10.Interval = 10000;
                Timer_Wait10.Elapsed += new System.Timers.ElapsedEventHandler(Timer_10_Timeout);
                Timer_Wait10.AutoReset = false;
            }

            DicMatrixPhase = new Dictionary<int, string>()
            {
                { 0, "(S1)" },
                { 1, "(S2)" },
                { 2, "(S3)" },
                { 3, "(S4)" },
            };

            DicMatrixEvent = new Dictionary<int, string>()
            {
                { 0, "(E0)"},
                { 1, "(E1)"},
                { 2, "(E2)"},
                { 3, "(E3)" },
                { 4, "(E4)" },
                { 5, "(E5)" },
                { 6, "(E6)" },
                { 7, "(E7)" },
                { 8, "(E8)" },
                { 9, "(E9)" }
            };

            bTimer10Start = false;
        }

        #endregion

        /// <summary>
        /// Builds a log text from the labels. For example, event 5 in phase 1 gives "(E5),(S2)"
        /// inside the brackets.
        /// </summary>
        private string GetMatrixErrorMessage(int ieventNo, int iPhase)
        {
            string strMessage = "マトリックスエラー（";
            string strEvent = this.DicMatrixEvent[ieventNo];
            string strPhase = this.DicMatrixPhase[iPhase];

            strMessage += strEvent + "," + strPhase + "）";
            return strMessage;
        }

        // 通信で受ける時間であるから， (public メソッド)
        public void Timer_2_DataTimeout(object sender, EventArgs e)
        {


            // Each timer handler takes the same lock as the receive callback, so a reply and its
            // timeout cannot both act on the phase.
            lock (_Mutex)
            {


                m_eventData = (int)matrixEvent.eventWaitTimeoutData;
                // The timeout counts only if no reply has moved the phase on. The link is then
                // dropped, and reconnection is left to Timer_Wait10.
                if (m_phase == (int)matrixPhase.phaseWaitSendResponse)
                {
                    EndClientComm();
                    Timer_Wait10.Start();
                }
                else
                {
                    string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                }
            }
        }

        public void Timer_2_ErazeTimeout(object sender, EventArgs e)
        {
            lock (_Mutex)
            {
                m_eventData = (int)matrixEvent.eventWaitTimeoutErasure;
                // As with the data timeout, an erase reply that never arrived in S4 drops the
                // client and schedules a reconnect. In any other phase it is only logged.
                if (m_phase == (int)matrixPhase.phaseWaitErazeResponse)
                {
                    EndClientComm();
                    Timer_Wait10.Start();
                }
                else
                {

                    string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                }
            }
        }

        public void Timer_Eraze_Timeout(object sender, EventArgs e)
        {
            lock (_Mutex)
            {
                m_eventData = (int)matrixEvent.eventErasureWaitTimeout;
                // The erase command is sent only when the link is idle in S2. The phase becomes S4
                // before the send, so the reply, which needs this lock, is handled as an erase
                // reply.
                if (m_phase == (int)matrixPhase.phaseWaitSend)
                {
                    m_phase = (int)matrixPhase.phaseWaitErazeResponse;
                    this.SendErazeData();
                    Timer_ErazeWait2.Start();   // 消去用ウェイト開始
                }
                else
                {
                    string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                }
            }
        }

        /// <summary>
        /// Re-entry guard for Timer_10_Timeout.
        /// </summary>
        bool bTimer10Start;

        public void Timer_10_Timeout(object sender, EventArgs e)
        {
            lock (_Mutex)
            {
                // The flag is set and cleared inside the lock, so it only turns away a call that
                // re-enters on the same thread during a reconnect.
                if (bTimer10Start)
                    return;
                bTimer10Start = true;
                if (iGErazeTimeValue != 0)
                {
                    TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
                }
                m_eventData = (int)matrixEvent.eventInitialize;
                // Reconnects only from S1, with the address stored by the last StartClientComm. On
                // failure, StartClientComm restarts Timer_Wait10 itself, so attempts repeat every
                // 10 s until one succeeds.
                if (m_phase == (int)matrixPhase.phaseWaitForInitialize)
                {
                    if (StartClientComm(strGDviceNo, strGServerIp, iGServerPort))
                    {
                    }
                }
                else
                {
                    string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                }
                bTimer10Start = false;
            }
        }
        #region " StartClientComm "			

        /// <summary>
        /// Creates a fresh AsyncClient on every call, after disposing one that is left. The
        /// address is kept so the 10 s timer can reconnect later.
        /// </summary>
        public bool StartClientComm(string strDviceNo, string strServerIp, int iServerPort)
        {
            // The address is stored before any check, so a failed attempt still leaves it for the
            // timed retry.
            this.iGServerPort = iServerPort;
            this.strGServerIp = strServerIp;

            if (iGErazeTimeValue != 0)
            {
                TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
            }
            Timer_Wait10.Stop();

            Timer_ErazeWait2.Stop();

            // The phase is set to S1 before StartClient, so the Connected callback finds S1 and
            // moves it to S2.
            m_phase = (int)matrixPhase.phaseWaitForInitialize;

            m_eventData = (int)matrixEvent.eventInitialize;
            // The client of a failed earlier attempt is released before the next one.
            if (asyncClient != null)
            {
                asyncClient.Dispose();
            }
            asyncClient = new AsyncClient();
            // These handlers are attached to the new client only; the disposed one is not unhooked
            // here.
            asyncClient.Connected += tClient_OnConnected;
            asyncClient.MessageReceived += tClient_OnReceiveData;
            asyncClient.MessageSubmitted += tClient_OnSendSubmitted;
            asyncClient.DisConnected += tClient_OnDisConnected;
            strGDviceNo = strDviceNo;

            // サーバーにソケットをつなぐ                                                                                              
            bool ret = asyncClient.StartClient(strServerIp, iServerPort);
            // A false result means the socket could not be started, and the retry is scheduled 10
            // s later. The Connected callback, not this return value, marks the link as usable.
            if (!ret)
            {
                // 接続エラー(サーバー無応答)
                AndonErrorLog.Instance.WriteLine("接続エラー(サーバー無応答)");
                // 255 marks that the last attempt failed, so the next successful StartClient
                // writes one recovery line and resets the value to 0.
                iGServerStatus = 255;

                Timer_Wait10.Start();  // 接続失敗("10s後にSTARTCLIENTCOMM")次回接続
                return false;
            }
            else
            {
                if (iGServerStatus == 255)
                {
                    iGServerStatus = 0;

                    AndonErrorLog.Instance.WriteLine("接続復旧しました。");
                }
            }

            return true;
        }

        #endregion
        #region " EndClientComm "

        /// <summary>
        /// Drops the client and returns to S1, but leaves Timer_Wait10 alone. Callers that want a
        /// reconnect start that timer right after this call.
        /// </summary>
        public void EndClientComm()
        {
            if (iGErazeTimeValue != 0)
            {
                TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
            }
            Timer_DataWait2.Stop();   // データ伝文送信レスウェイト停止

            Timer_ErazeWait2.Stop();

            m_phase = (int)matrixPhase.phaseWaitForInitialize;

            if (this.asyncClient != null)
            {
                this.asyncClient.Dispose();
            }
            asyncClient = null;

        }

        /// <summary>
        /// Same as EndClientComm but also stops Timer_Wait10, so no reconnect follows. This is the
        /// shutdown path.
        /// </summary>
        public void ClosingClientComm()
        {
            if (iGErazeTimeValue != 0)
            {
                TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
            }
            Timer_Wait10.Stop();
            Timer_DataWait2.Stop();   // データ伝文送信レスウェイト停止

            Timer_ErazeWait2.Stop();

            m_phase = (int)matrixPhase.phaseWaitForInitialize;

            if (this.asyncClient != null)
            {
                this.asyncClient.Dispose();
            }
            asyncClient = null;

        }

        /// <summary>
        /// Reports false in S1 even if a socket exists, because the link only counts once the
        /// Connected callback has moved the phase on.
        /// </summary>
        public bool ClientConnectCheck()
        {
            if (this.asyncClient == null)
                return false;

            if (m_phase == (int)matrixPhase.phaseWaitForInitialize)
            {
                return false;
            }

            return this.asyncClient.IsConnected();
        }


        #endregion
        #region " SendData "

        public bool SendData(string strMsg)
        {
            lock (_Mutex)
            {
                m_eventData = (int)matrixEvent.eventSendDisplaydata;

                // Whatever phase the link is in, a new send takes over. The pending erase cycle or
                // reply wait is stopped, and the phase ends as S3.
                if (m_phase == (int)matrixPhase.phaseWaitSend)
                {
                    if (iGErazeTimeValue != 0)
                    {
                        TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
                    }
                }
                else if (m_phase == (int)matrixPhase.phaseWaitSendResponse)
                {
                    Timer_DataWait2.Stop();
                    Timer_ErazeWait2.Stop();
                }
                else if (m_phase == (int)matrixPhase.phaseWaitErazeResponse)
                {
                    Timer_DataWait2.Stop();
                    Timer_ErazeWait2.Stop();
                }

                // (装置番号)(表示圧着装置CD)(行番号)(表示設定設定文字)
                m_phase = (int)matrixPhase.phaseWaitSendResponse;
            }
            // The 2 s reply wait starts here. Timer_2_DataTimeout drops the link if no ACK or NAK
            // arrives by then.
            Timer_DataWait2.Start(); // データ送信レス間タイマ開始


            // The framed text is what is sent. The log gets a readable copy from
            // Util.ChangeControlDataToASC.
            strMsg = STX + strMsg + ETX;
            string strReport = Util.ChangeControlDataToASC(strMsg);

            AndonTelegramLog.Instance.WriteLine("SEND " + strReport);

            string errorMessage = "";

            // With no client, the method returns false after the phase and timer have been set.
            if (this.asyncClient == null)
                return false;

            // クライアントから接続先へメッセージを送信する
            bool ret = asyncClient.Send(strMsg, true, ref errorMessage);
            if (!ret)
            {
                if (errorMessage != null)
                {
                    AndonErrorLog.Instance.WriteLine("送信エラー(" + errorMessage + ")");
                }
            }

            return ret;
        }

        /// <summary>
        /// Sends the erase command for strGDviceNo. It is called only from Timer_Eraze_Timeout,
        /// inside the lock, after the phase has been set to S4.
        /// </summary>
        private bool SendErazeData()
        {
            // STX,装置No.,('cA'),ETX
            string strMsg = STX + this.strGDviceNo + "cA" + ETX;
            string errorMessage = "";

            if (this.asyncClient == null)
                return false;

            // クライアントから接続先へメッセージを送信する
            bool ret = asyncClient.Send(strMsg, true, ref errorMessage);
            if (!ret)
            {
                if (errorMessage != null)
                {
                    AndonErrorLog.Instance.WriteLine("送信エラー(" + errorMessage + ")");
                }
            }
            else
            {
                // Only a successful erase send is written to the telegram log; a failure goes to
                // the error log.
                string strReport = Util.ChangeControlDataToASC(strMsg);
                AndonTelegramLog.Instance.WriteLine("SEND " + strReport);
            }

            return ret;

        }


        #endregion

        #region ソケット通信

        /// <summary>
        ///	送信終了イベント
        /// 送信は行わない。
        /// </summary>
        private void tClient_OnSendSubmitted(IAsyncClient asyncClient, bool close)
        {
        }

        /// <summary>
        ///	接続イベント
        /// </summary>
        private void tClient_OnConnected(IAsyncClient asyncClient)
        {
            // Reading starts before the phase check, so replies are received even when the phase
            // is unexpected.
            asyncClient.Receive();
            // The phase is checked and set under one lock.
            lock (_Mutex)
            {
                if (m_phase == (int)matrixPhase.phaseWaitForInitialize)
                {

                    m_phase = (int)matrixPhase.phaseWaitSend;

                }
                else
                {

                    string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                }
            }

        }

        /// <summary>
        ///	切断イベント
        /// 切断処理を行う。
        /// </summary>
        private void tClient_OnDisConnected(IAsyncClient asyncClient, string strErrMessage, int iErrNo)
        {
            // Stops only the timers that can be running in the current phase before EndClientComm
            // stops them all and a 10 s reconnect is scheduled.
            if (m_phase == (int)matrixPhase.phaseWaitSend)
            {
                if (iGErazeTimeValue != 0)
                {
                    TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
                }
            }
            else if (m_phase == (int)matrixPhase.phaseWaitErazeResponse || m_phase == (int)matrixPhase.phaseWaitSendResponse)
            {
                Timer_DataWait2.Stop();
                Timer_ErazeWait2.Stop();
            }

            AndonTelegramLog.Instance.WriteLine("Disconnect");
            EndClientComm();
            Timer_Wait10.Start();   // 10s 後にクライアント再生成

        }

        /// <summary>
        ///	受信イベント
        /// </summary>
        private void tClient_OnReceiveData(IAsyncClient asyncClient, string strWork)
        {
            // Runs on the socket thread: the same lock as SendData and the timer handlers
            // keeps phase and timers from changing under a timeout.
            lock (_Mutex)
            {
                try
                {
                    // A reply is expected only in S3 or S4. Its wait timer is stopped first, so
                    // the timeout cannot fire after the reply is handled.
                    if (m_phase == (int)matrixPhase.phaseWaitErazeResponse || m_phase == (int)matrixPhase.phaseWaitSendResponse)
                    {
                        if (m_phase == (int)matrixPhase.phaseWaitErazeResponse)
                            Timer_ErazeWait2.Stop();
                        else
                            Timer_DataWait2.Stop();


                        //　レスポンス(正常はACK,異常はNAK)を受けた場合
                        byte[] resArray = System.Text.Encoding.GetEncoding("euc-jp").GetBytes(strWork);
                        // A valid reply is exactly five bytes in EUC-JP, with ACK or NAK as the
                        // fourth byte. Any other length falls through to the empty or unknown
                        // cases.
                        if (resArray.Length == 5 && resArray[3] == ACK)
                        {
                            m_eventData = (int)matrixEvent.eventReceiveResponseOK;

                            // Only a data reply restarts the erase cycle and reports "OK". An
                            // erase ACK in S4 just returns the link to S2 silently.
                            if (this.m_phase == (int)matrixPhase.phaseWaitSendResponse)
                            {
                                if (iGErazeTimeValue != 0)
                                {
                                    TimerEvent_Eraze.Start();	// 定周期データ送信用タイマ
                                }
                            
                                // 呼び出し元である AndonCall に ok メッセージを伝える
                                // AndonCall が RecvResponceData を実行すると RecvResponceData が ok メッセージを
                                // Parsed メソッドへ伝える。 これがOCX での ResponceData に対応する部分
                                var handler = this.MessageReceived;
                                if (handler != null)
                                {
                                    handler(this, "OK");
                                }
                            }

                            // Both ACK cases end in S2, the idle phase from which the next
                            // SendData or erase cycle starts.
                            m_phase = (int)matrixPhase.phaseWaitSend;

                            string strReport = Util.ChangeControlDataToASC(strWork);
                            AndonTelegramLog.Instance.WriteLine("RECV " + strReport);
                        }
                        else if (resArray.Length == 5 && resArray[3] == NAK)
                        {
                            m_eventData = (int)matrixEvent.eventReceiveResponseNG;

                            if (this.m_phase == (int)matrixPhase.phaseWaitSendResponse)
                            {
                                // 呼び出し元である AndonCall に ng メッセージを伝える
                                var handler = this.MessageReceived;
                                if (handler != null)
                                {
                                    handler(this, "NG");
                                }
                            }
                            string strReport = Util.ChangeControlDataToASC(strWork);
                            AndonTelegramLog.Instance.WriteLine("RECV " + strReport);

                            // A NAK in either phase ends the connection. The client is rebuilt
                            // after 10 s.
                            m_phase = (int)matrixPhase.phaseWaitForInitialize;
                            this.EndClientComm();
                            Timer_Wait10.Start();   // 10s 後にクライアント再生成
                        


                        }
                        else if (strWork == "")
                        {
                            // 行燈表示器との切断処理を行う。
                            AndonTelegramLog.Instance.WriteLine("RECV 電文無し");
                            m_eventData = (int)matrixEvent.eventSokectDisconnect;
                            m_phase = (int)matrixPhase.phaseWaitForInitialize;
                            EndClientComm();
                            Timer_Wait10.Start();   // 10s 後にクライアント再生成
                        }
                        else
                        {
                            // An unrecognized reply is only logged. The phase stays S3 or S4, and
                            // its wait timer has already been stopped above.
                            string strReport = Util.ChangeControlDataToASC(strWork);
                            AndonTelegramLog.Instance.WriteLine("RECV " + strReport);

                            string strMessage = "受信電文エラー:{" + strReport + "}";

                            AndonErrorLog.Instance.WriteLine(strMessage);
                        }

                    }
                    else
                    {
                        // Data arriving in S1 or S2 stops every timer, including the erase cycle,
                        // before it is classified.
                        Timer_ErazeWait2.Stop();
                        Timer_DataWait2.Stop();
                        if (iGErazeTimeValue != 0)
                        {
                            TimerEvent_Eraze.Stop();    // 定周期データ送信用タイマ
                        }
                        if (strWork == "")
                        {
                            //　行燈表示器との切断処理を行う。
                            m_eventData = (int)matrixEvent.eventSokectDisconnect;
                            m_phase = (int)matrixPhase.phaseWaitForInitialize;
                            EndClientComm();
                            Timer_Wait10.Start();   //　10s 後にクライアント再生成
                            string strMessage = "受信電文0Byte受信（行燈表示器から通信切断）";
                            AndonErrorLog.Instance.WriteLine(strMessage);
                        }
                        else
                        {
                            // Non-empty unsolicited data is recorded as event E9 and logged twice:
                            // as a matrix error and with the readable telegram. The connection is
                            // kept.
                            m_eventData = (int)matrixEvent.eventReceiveResponseData;
                            string strMessage = GetMatrixErrorMessage(m_eventData, m_phase);
                            REPLYCOMMON.AndonErrorLog.Instance.WriteLine(strMessage);
                        
                            string strReport = Util.ChangeControlDataToASC(strWork);
                            AndonTelegramLog.Instance.WriteLine("RECV " + strReport);

                            strMessage = "マトリックス異常の受信電文:{" + strReport + "}";
                            AndonErrorLog.Instance.WriteLine(strMessage);
                        }



                    }

                }
                catch (Exception e)
                {
                    // Any exception in handling, including one thrown by a MessageReceived
                    // subscriber, resets to S1 and reconnects.
                    REPLYCOMMON.AndonErrorLog.Instance.WriteLine("例外異常受信電文:(" + e.Message + ")");
                    m_phase = (int)matrixPhase.phaseWaitForInitialize;
                    EndClientComm();    // timer 含めて初期化をかける

                    // Stopping before Start makes the 10 s count begin afresh even if the timer
                    // was already running.
                    Timer_Wait10.Stop();   // 念のため停止して
                    Timer_Wait10.Start();   //　10s 後にクライアント再生成
                
                }
            }
        }

        #endregion
        /// <summary>
        /// The phase is kept as an int, not as matrixPhase, so it can index DicMatrixPhase
        /// directly.
        /// </summary>
        protected int m_phase = (int)matrixPhase.phaseWaitForInitialize;
        /// <summary>
        /// Last event seen; it is read only when a matrix error message is built.
        /// </summary>
        protected int m_eventData = (int)matrixEvent.eventNoEvent;
        /// <summary>
        /// Static, so every instance of this class serializes on the same lock.
        /// </summary>
        static object _Mutex = new object();
        private IAsyncClient asyncClient = null;
    }
}
