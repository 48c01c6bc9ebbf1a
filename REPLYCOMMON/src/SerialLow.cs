/*
 * Drives one serial port at 38400 baud, sending request telegrams and reassembling received ones
 * byte by byte. The port's DataReceived handler feeds each byte into a state machine that expects
 * ST (0xFE), a LEN of 4, one of three command bytes, four data bytes and an XOR check byte,
 * building the telegram in _record. A telegram that passes the check is logged and handed to the
 * Receive_queue given to the constructor. A one-second timer started at each ST injects a timeout
 * event from its own thread, and both threads enter the machine through ReceiveData_Matrix under
 * one lock. Every rejected byte or timeout logs and returns the machine to waiting for ST;
 * OpenCOMPort must succeed before DataSend, and port methods return 0 on success or 1 after
 * setting LastError.
 */
using System;
using System.IO.Ports;
using System.Timers;

namespace REPLYCOMMON
{
    public class SerialLow
    {
        // ===========================================
        //  定数定義
        // ===========================================
        private const int BAUD_RATE = 38400;
        /// <summary>
        /// Start-of-frame byte. ReceiveData_Matrix routes it as the ST event in every state, and
        /// the state handlers decide whether it starts a telegram, aborts one, or counts as
        /// ordinary data or check byte.
        /// </summary>
        private const int DATA_ST = 254;                //=0xfe;

        private const int DATA_CULM_SOF = 0;            // STLoの電文累積位置(SOF)
        /// <summary>
        /// Offset of the LEN byte inside _record; ReceivedDataS3E2 reads the stored LEN back
        /// through it.
        /// </summary>
        private const int DATA_CULM_LEN = 1;            // STLoの電文累積位置(LEN)
        private const int DATA_CULM_CMD0 = 2;           // STLoの電文累積位置(CMD0)
        private const int DATA_CULM_CMD1 = 3;           // STLoの電文累積位置(CMD1)

        /// <summary>
        /// States advance in telegram order: ST, LEN, CMD0, data, check byte. Any error or timeout
        /// sends the machine back to STATUS_WAIT_ST, and after construction _state changes only
        /// inside handlers reached through ReceiveData_Matrix.
        /// </summary>
        private const int STATUS_WAIT_ST = 1;           // 待機状態
        private const int STATUS_WAIT_LEN = 2;          // LEN待ち状態
        private const int STATUS_WAIT_CMD0 = 3;         // CMD待ち状態
        private const int STATUS_WAIT_DATA = 5;         // データ受信中状態
        private const int STATUS_WAIT_CS = 6;           // CS待ち状態

        private const int PORT_NUMBER_MIN = 0;          // COM Port番号の最小数(実際には1)
        private const int PORT_NUMBER_MAX = 9;          // COM Port番号の最大数(今回は4以下)

        // ===========================================
        //  変数定義
        // ===========================================
        private int       _state = STATUS_WAIT_ST;      // 現在のステータス
        /// <summary>
        /// Port wrapper behind getbIsOpen, getbDispose and setbDispose; Dispose sets it to null.
        /// </summary>
        private pritadorSerialPort  _serialPort;
        /// <summary>
        /// Holds one telegram from ST to check byte, with _record_leng as the next free index. A
        /// complete telegram fills indices 0 to 7, and the indices restart at 0 on each ST.
        /// </summary>
        private byte[]    _record;                      // 電文受信バッファ
        private int       _record_leng;                 // 電文受信バッファの長さ
        /// <summary>
        /// Count of data bytes stored for the current telegram, 0 to 4; reset at ST and again when
        /// LEN is accepted.
        /// </summary>
        private int       _data_culm;                   // データ受信累積表示
        /// <summary>
        /// Expected data length, copied from the LEN byte only once it equals PROTOCOL.DATA_LEN, so
        /// it is 4 whenever the data state runs.
        /// </summary>
        private int       _data_size;                   // データ受信サイズ          



        /// <summary>
        /// Destination for each telegram that passes the check byte; supplied by the owner and not
        /// created here.
        /// </summary>
        private Receive_queue _Receive_queue;
        /// <summary>
        /// One-second timeout bounding the whole telegram: started at ST and not restarted per
        /// byte, so all eight bytes must arrive within about a second of the ST.
        /// </summary>
        private System.Timers.Timer _Timer;
        /// <summary>
        /// Send buffer of PROTOCOL.MAX_LEN bytes filled by CALL_REQMsg.ToByteArray; _data_length is
        /// how many of its bytes DataSend writes.
        /// </summary>
        private byte[] _data;
        private int _data_length;
        /// <summary>
        /// Serialises the port's receive thread and the timer thread, so a byte and a timeout never
        /// update _state, _record or the counters at the same time.
        /// </summary>
        private readonly object _MatrixLock = new object();


        // ===========================================
        //  コンストラクタ
        // ===========================================
        public SerialLow(Receive_queue rcvQue)
        {
            // Stored before the try, so the queue reference is kept even if port or timer setup
            // throws.
            _Receive_queue = rcvQue;

            // If any step below throws, the exception is only logged; fields assigned after the
            // failing step stay null and later calls that use them fail.
            try
            {
                // 領域初期化
                _record = new byte[SERIALPORT.RECEIVE_BUFFER_MAX];           // 受信バッファは1024バイトで確保
                _record_leng = 0;                   // 受信カウンタの初期化
                _data_size = 0;                     // データ受信サイズ
                _data_culm = 0;                     // データ受信累積
                
                // SerialPortクラス生成
                _serialPort = new pritadorSerialPort();

                // SerialPortクラスの受信バッファサイズ設定
                _serialPort.ReadBufferSize = 1024 * 1024 * 64;

                //割り込みイベントハンドラ生成
                _serialPort.DataReceived += new SerialDataReceivedEventHandler(ReceivedData);
                // Line errors such as framing or overrun are only logged by ErrorReceived and do
                // not reset the state machine; a corrupted telegram is then rejected by the check
                // byte or the timeout.
                _serialPort.ErrorReceived += new SerialErrorReceivedEventHandler(ErrorReceived);

                // タイムアウトタイマ初期化
                _Timer = new System.Timers.Timer(1000);     // タイマー間隔 [per_sec]
                // Elapsed runs Catch_Timeout on a thread-pool thread, apart from the DataReceived
                // thread, hence _MatrixLock. The timer is created stopped, and only
                // ReceivedDataS1E1 starts it.
                _Timer.Elapsed += new ElapsedEventHandler(Catch_Timeout);
                
                
                //SerialLowReceive用バッファを作成する
                _data = new byte[PROTOCOL.MAX_LEN];
            }
            catch (Exception e)
            {
                // OZSTlowシリアル通信スレッドの初期化で例外が発生。 common/serial_com_l.c 465行目
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
            }
        }
        
        // ===========================================
        //  シリアルデータの処理
        // ===========================================

        //ストリームを解放する
        public void Dispose() {
            // After this _serialPort is null, so getbIsOpen, getbDispose and setbDispose on this
            // instance throw NullReferenceException; Dispose must be the last call.
            _serialPort.Dispose();
            _serialPort = null;
            // The timeout timer is released with the port.
            _Timer.Dispose();
        }

        //オブジェクトの内部プロパティを参照する
        public bool getbIsOpen()
        {
            return _serialPort.getbIsOpen();
        }

        //オブジェクトの内部プロパティを参照する
        public bool getbDispose()
        {
            return _serialPort.getbDispose();
        }

        //オブジェクトの内部プロパティを変更する
        public void setbDispose()
        {
            // Sets the wrapper's dispose flag to true; the failure paths of OpenCOMPort and
            // DataSend call this too.
            _serialPort.setbDispose(true);
        }


		// 箇所：serial_com_l.c  Open_COM_Port
		// 処理名：Open_COM_Port
        // 通信ポートをオープンする
        public uint OpenCOMPort(string PortName)
        {
            // Returns 0 once the port is open at 38400 baud, or 1 after flagging dispose and
            // setting LastError; the exception is only logged, never rethrown.
            try
            {
                // SerialPort refuses a PortName change on an open port, so any earlier connection
                // is closed first.
                _serialPort.Close();
                _serialPort.PortName = PortName;
                _serialPort.BaudRate = BAUD_RATE;               // 通信速度：38400ボー
                // Open throws if the name does not exist or the port is already in use, and both
                // cases end in the catch below with result 1.
                _serialPort.Open();                             // COMポートオープン
                return 0;
            }
            catch(Exception e)
            {
                // Marks the wrapper as disposed, so getbDispose reports the failed open.
                setbDispose();

                // E0002 Windows標準関数のエラー：シリアル通信用のポートをオープンできませんでした。
                LastError.Set("F90000005");
				LastError.SetMessage("受信機等との通信ができません。\r\n電源、接続設定を確認して再度送信してください。\r\n");

                //すでに対称のポートは利用済みの可能性。エラーを吐露
                ErrorLog.Instance.WriteLine("F90000002", "OpenCOMPort:001", "SerialPortオブジェクトのポートをOpenで例外発生。");
				
                // RALREDEXLowリアル通信スレッドの初期化で例外が発生。 common/serial_com_l.c  494行目
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                return 1;
            }
        }


		// 箇所：serial_com_l.c  Close_COM_Port
		// 処理名：Close_COM_Port
        // 通信ポートをクローズする
        public uint CloseCOMPort()
        {
            try
            {
                _serialPort.Close();
				// ここでクローズした程度のことでは処理を継続しても良い
                return 0;
            }
            catch (Exception e)
            {
                // A failed close sets LastError and returns 1 but, unlike a failed open, does not
                // flag the wrapper as disposed.
                LastError.Set("F90000005");
                LastError.SetMessage("ローカルＣＯＭポートがクローズできませんでした。");
                
                // OZSTlowシリアル通信スレッドの初期化で例外が発生。 common/serial_com_l.c 562行目
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                return 1;
            }
        }

        
		// 箇所：serial_com_l.c  Data_Send
		// 処理名：Data_Send
        // 通信部にデータを送信する
        public uint DataSend(ref CALL_REQMsg SREQ_Msg)
        {
            // Returns 0 after the whole telegram is written and logged as hex, or 1 after setting
            // LastError. The three catch blocks differ only in message and in whether the wrapper
            // is flagged.
            try
            {
                string strTelegram = "";
                // ToByteArray fills _data and sets _data_length through ref; the same buffer is
                // reused on every send.
                SREQ_Msg.ToByteArray(ref _data, ref _data_length);
                // Writes only the first _data_length bytes; SerialPort.Write throws
                // TimeoutException if they cannot be written within the port's write timeout.
                _serialPort.Write(_data, 0, _data_length);
                // Logs only after the write returns, so a telegram that failed to send never
                // appears in the telegram log.
                ByteArrayToString(_data, _data_length, ref strTelegram);
                TelegramLog.Instance.WriteLine("SerialLow_Send," + strTelegram);

                return 0;
            }
            catch (System.InvalidOperationException e)
            {
                // InvalidOperationException here means the port is not open; only this case flags
                // the wrapper as disposed.
                setbDispose();

                //ここは上のような設定でクリアできる問題ではないので本来のエラー報知処理とする
                LastError.Set("F90000005");
                LastError.SetMessage("指定したローカルＣＯＭポートが開いていません");

                //エラーログに何かエラーを残す
                ErrorLog.Instance.WriteLine("F90000002", "DataSend:001", "指定したポートが開いていません。");

                // O-ZSTLOWシリアル通信スレッドの送信部で例外が発生しました。
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);

                return 1;                  // 例外キャッチ時の戻り値
            }
            catch (System.TimeoutException e)
            {
                // A write timeout returns 1 but leaves the dispose flag untouched.
                LastError.Set("F90000005");
                LastError.SetMessage("時間内にローカルＣＯＭポートへ電文を書き込めませんでした。");

                ErrorLog.Instance.WriteLine("F90000002", "DataSend:002", "タイムアウト時間内に操作が完了しません");

                // O-ZSTLOWシリアル通信スレッドの送信部で例外が発生しました。
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);

                return 1;                  // 例外キャッチ時の戻り値
            }
            catch (Exception e)
            {
                // Any other exception also returns 1 without flagging dispose.
                LastError.Set("F90000005");
                LastError.SetMessage("電文書き込み中にローカルＣＯＭポート例外エラーが発生しました。");

                // O-ZSTLOWシリアル通信スレッドの送信部で例外が発生しました。
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                
                return 1;                  // 例外キャッチ時の戻り値
            }
        }

        
		// 箇所：serial.c  RALREDEXLowSrife_Callback_ReceivedData
		// 処理名：RALREDEXLowSrife_Callback_ReceivedData
        // データ受信イベントハンドラ
        private void ReceivedData(object sender, EventArgs e)
        {
            // Runs on the port's event thread. All bytes pending at this moment are read in one
            // call and fed to the state machine one at a time, so one event may finish one
            // telegram and start the next.
            try
            {
                // 受信バイト数を格納し、その数(bytesToRead)だけデータを読み込む
                int bytesToRead = _serialPort.BytesToRead;

                // 読み込んだデータを格納するための配列を宣言
                byte[] bufferdRead = new byte[bytesToRead];

                //バッファからデータを読み込み (only the bytes Read returns are data)
                Array.Resize(ref bufferdRead, _serialPort.Read(bufferdRead, 0, bytesToRead));

                // The value 3 only marks a non-timeout call: any value other than 2 makes a non-ST
                // byte the ordinary-byte event.
                foreach (byte singleByte in bufferdRead){ 
                    ReceiveData_Matrix(singleByte, 3);
                }
            }
            catch (Exception ex)
            {
                // RALREDEXLowシリアル通信スレッドの受信バッファイベントで例外発生。 serial.c  155行目
                ErrorLog.Instance.WriteLine("F90000005", "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
            }
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_Receive_Data_Matrix
		// 処理名：OZSTlow_Ctl_Receive_Data_Matrix
        // 電文のデータを処理
        private void ReceiveData_Matrix(byte receive_data, uint Timeout)
        {
            // Sorts each byte into one of three events: E1 for the ST byte, E3 for a timeout, and
            // E2 for any other byte. It then dispatches on the current state, under a lock shared
            // by the receive thread and the timeout.
            lock (_MatrixLock)
            {
                try{
                    // The ST check comes first, so a call carrying 0xFE is the ST event even if
                    // Timeout is 2; Catch_Timeout passes byte 0, so its call always reaches the
                    // timeout branch.
                    if (receive_data == DATA_ST ){   
                        ReceiveData_Matrix_ST(receive_data);
                        return;
                    }

                    if (Timeout == 2){
                        ReceiveData_Matrix_Timeout(receive_data);
                        return;
                    }

                    // Everything else, including data and check bytes, is the ordinary-byte event.
                    ReceiveData_Matrix_NotST(receive_data);
                    return;
                }
                catch (Exception e)
                {
                    // O-ZSTLOWシリアル通信スレッドの受信部で例外が発生しました。common/serial_ctl_l.c 269行目
                    ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                }
            }
        }

        // ===========================================
        //  受信イベント処理
        // ===========================================

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_Receive_Data_Matrix
		// 処理名：OZSTlow_Ctl_Receive_Data_Matrix
        private void ReceiveData_Matrix_ST(byte receive_data)
        {
            // In LEN or CMD0 state an ST byte aborts the telegram and returns to waiting, and that
            // ST itself is dropped, so the next telegram needs a further ST. In data or check-byte
            // state, 0xFE is accepted as content.
            switch(_state){
                case STATUS_WAIT_ST:                                                    // 状態：SOF待機状態
                    ReceivedDataS1E1(receive_data, ref _Timer);                         // データ受信イベントハンドラ
                    break;

                case STATUS_WAIT_LEN:                                                   // 状態：長さ待機状態         
                    ReceivedDataS2E1(receive_data);                                     // LEN以外のデータ受信に移行(SOF以外のデータもタイムアウトで処理)
                    break;

                case STATUS_WAIT_CMD0:                                                  // 状態：コマンド待機状態
                    ReceivedDataS3E1(receive_data);
                    break;

                case STATUS_WAIT_DATA:                                                  // 状態：データ部受信中状態
                    // Passes _data_culm by ref, so the shared data handler advances the field
                    // directly.
                    ReceivedDataS5E1(receive_data, _data_size, ref _data_culm);
                    break;

                case STATUS_WAIT_CS:                                                    // 状態：取り出しサム待機状態
                    ReceivedDataS6E1(receive_data);                                     // S6E1 E2の処理が同じ
                    break;

                default:
                    // 不明なステータスを検出。
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceiveData_Matrix_SOF:001", "SOF受信イベントにおけるステータスが不正です[" + _state + "]");
                    break;
            }
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_Receive_Data_Matrix
		// 処理名：OZSTlow_Ctl_Receive_Data_Matrix
        private void ReceiveData_Matrix_Timeout(byte receive_data)
        {
            // Reached only from Catch_Timeout, which has already stopped the timer, so none of
            // these handlers stops it again. Each one logs and returns to waiting for ST,
            // discarding the partial telegram.
            switch(_state){
                case STATUS_WAIT_ST:                                                    // 状態：SOF待機状態
                    ReceivedDataS1E3(receive_data);
                    break;

                case STATUS_WAIT_LEN:                                                   // 状態：長さ待機待ち         
                    ReceivedDataS2E3(receive_data);                                     // LEN以外のデータ受信に移行(SOF以外のデータもタイムアウトで処理)
                    break;

                case STATUS_WAIT_CMD0:                                                  // 状態：コマンド待機状態
                    ReceivedDataS3E3(receive_data);
                    break;
               
                case STATUS_WAIT_DATA:                                                  // 状態：データ部受信中状態
                    ReceivedDataS5E3(receive_data);
                    break;

                case STATUS_WAIT_CS:                                                    // 状態：取り出しサム待機状態
                    ReceivedDataS6E3(receive_data);
                    break;

                default:
                    // 不明なステータスを検出。
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceiveData_Matrix_Timeout:001", "タイムアウト発生イベントにおけるステータスが不正です[" + _state + "]");
                    break;
            }
        }

        private void ReceiveData_Matrix_NotST(byte receive_data)
        {
            switch(_state){
                case STATUS_WAIT_ST:                                                    // 状態：SOF待機状態
                    ReceivedDataS1E2(receive_data);
                    break;

                case STATUS_WAIT_LEN:                                                   // 状態：長さ待機状態         
                    // Passes _data_size and _data_culm by ref, so ReceivedDataS2E2 can initialise
                    // them once LEN is accepted.
                    ReceivedDataS2E2(receive_data, ref _data_size, ref _data_culm);
                    break;

                case STATUS_WAIT_CMD0:                                                  // 状態：コマンド待機状態            
                    ReceivedDataS3E2(receive_data);                                     // コマンド1
                    break;

                case STATUS_WAIT_DATA:                                                  // 状態：データ部受信中状態
                    ReceivedDataS5E2(receive_data, _data_size, ref _data_culm);
                    break;

                case STATUS_WAIT_CS:                                                    // 状態：取り出しサム待機状態          
                    ReceivedDataS6E2(receive_data);                                     // S6E1 E2の処理が同じ
                    break;

                default:
                    // 不明なステータスを検出。
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceiveData_Matrix_NotSOF:001", "SOF以外受信イベントにおけるステータスが不正です[" + _state + "]");
                    break;
            }
        }


        // ===========================================
        //  状態に対応した受信処理
        // ===========================================

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState1Event1
		// 処理名：OZSTlow_Ctl_ReceivedState1Event1
        // 現在の状態：SOF待機状態     in/out引数：差分
        //     現在データ: ST          _state      ==> SERIAL_CTL_S2_WAIT_LEN
        //                 _record_leng     ==> 1
        //                 _data_culm       ==> 0
        private void ReceivedDataS1E1(byte data, ref System.Timers.Timer Timer)
        {
            // Resets the buffer pointers so that a new ST always starts a fresh telegram at offset
            // 0. _data_length belongs to the send path and is left alone.
            _record_leng = 0;                                           // 電文受信バッファ初期化
            _data_culm = 0;                                             // データ累積位置初期化
            try
            {
                // The ST goes to index 0, which the check-byte XOR later skips by starting at
                // index 1.
                _record[_record_leng] = data;                           // 電文を記録        
                _record_leng++;
                // Opens the one-second window for the rest of the telegram; every later return to
                // waiting for ST, other than a timeout, stops it.
                Timer.Start();                                          // タイムアウトタイマスタート
                _state = STATUS_WAIT_LEN;                               // 状態移行
            }
            catch (Exception e)
            {
                // STATUS_WAIT_ST受信ステータス メモリーの確保に失敗しました。common/serial_ctl_l.c  315 行目
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
            }
        }
        
		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState1Event2
		// 処理名：OZSTlow_Ctl_ReceivedState1Event2
        // 現在の状態：SOF待機状態             
        //     現在データ: 
        private void ReceivedDataS1E2(byte data)
        {
            // A non-ST byte while idle is logged and dropped; bytes before the first ST, or after
            // an aborted telegram, arrive here one by one.
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS1E2:001", "異常状態を検出　data=" + ByteToString(data));
            
            _Timer.Stop();                                              // タイムアウトタイマ停止
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState1Event3
		// 処理名：OZSTlow_Ctl_ReceivedState1Event3
        // 現在の状態：SOF待機状態
        //     現在データ: 
        private void ReceivedDataS1E3(byte data)
        {
            // A timeout while idle, for instance an Elapsed already raised when a completed
            // telegram stopped the timer, is only logged.
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS1E3:001", "異常状態を検出　data=" + ByteToString(data));
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState2Event1
		// 処理名：OZSTlow_Ctl_ReceivedState2Event1
        // 現在の状態：LEN待機状態
        //     現在データ：ST
        private void ReceivedDataS2E1(byte data)
        {
            // ToString("D2") prints the byte in decimal, so 0xFE appears as 254 in this log,
            // unlike the hex used elsewhere.
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS2E1:001", "異常状態を検出:LENエラー data=" + data.ToString("D2"));
            _Timer.Stop();                                              // タイムアウトタイマ停止
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState2Event2
		// 処理名：OZSTlow_Ctl_ReceivedState2Event2
        // 現在の状態：LEN待機状態
        //     現在データ：STの1バイト目以外は全てここに来る
        private void ReceivedDataS2E2(byte data, ref int data_size, ref int data_culm)
        {
            // Only LEN 4 is accepted, and any other value aborts before it is recorded. Example:
            // ST then 0x04 leaves _record as FE 04, _record_leng 2 and data_size 4.
            if (data != PROTOCOL.DATA_LEN){                 // LEN値が受信データ

                ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceivedDataS2E2:001", "LEN待ちでLEN値が異常値=" + data.ToString("D2"));

                _Timer.Stop();                              // タイムアウトタイマ停止
                _state = STATUS_WAIT_ST;                    // 状態移行
                return;
            }

            _record[_record_leng] = data;                   // LEN値の入った電文を記録
            _record_leng++;
            data_size = data;                            // データサイズ初期化 :１電文のデータ部の長さ(4)
            data_culm = 0;                               // データサイズ初期化
            _state = STATUS_WAIT_CMD0;                      // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState2Event3
		// 処理名：OZSTlow_Ctl_ReceivedState2Event3
        // 現在の状態：LEN待機状態
        //     現在データ：
        private void ReceivedDataS2E3(byte data)
        {
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS2E3:001", "異常状態を検出　data=" + ByteToString(data));
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState3Event1
		// 処理名：OZSTlow_Ctl_ReceivedState3Event1
        // 現在の状態：CMD0待機状態
        //     現在データ：
        private void ReceivedDataS3E1(byte data)
        {
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS3E1:001", "CMD待ちで異常状態を検出　data=" + ByteToString(data));
            _Timer.Stop();                                              // タイムアウトタイマ停止
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState3Event2
		// 処理名：OZSTlow_Ctl_ReceivedState3Event2
        // 現在の状態：CMD0待機状態
        //     現在データ：
        private void ReceivedDataS3E2(byte data)
        {          
            // Only command bytes 0x82, 0x41 and 0x81 continue to the data state; any other value
            // aborts the telegram.
            if (data == 0x82 ||                                      //0x82
                data == 0x41 ||                                      //0x41 : 受付完了
                data == 0x81 ){                                      //0x81

                _record[_record_leng] = data;               // CMD値の入った電文を記録
                _record_leng++;
                _state = STATUS_WAIT_DATA;                  // 状態移行
                
                // Re-reads the LEN stored at offset 1; if it is not 4, the telegram is aborted
                // even though the command byte was accepted.
                if (_record[DATA_CULM_LEN] != PROTOCOL.DATA_LEN)
                {
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceivedDataS2E2:002", "LEN待ちでLEN値が4以外 LEN=" + _record[1].ToString("D2"));
                    _Timer.Stop();                          // タイムアウトタイマ停止
                    _state = STATUS_WAIT_ST;                // 状態移行
                }
            } else {
                ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS3E2:001", "CMD0待ち data=" + ByteToString(data));
                _Timer.Stop();                              // タイムアウトタイマ停止
                _state = STATUS_WAIT_ST;                    // 状態移行
            }
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState3Event3
		// 処理名：OZSTlow_Ctl_ReceivedState3Event3
        // 現在の状態：CMD0待機状態
        //     現在データ：
        private void ReceivedDataS3E3(byte data)
        {
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS3E3:001", "異常状態を検出　data=" + ByteToString(data));
            _state = STATUS_WAIT_ST;                // 状態移行
        }

        private void ReceivedDataS4E1(byte data)
        {
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS4E1:001", "CMD1待ちで異常状態を検出　data=" + ByteToString(data));
            _Timer.Stop();                                              // タイムアウトタイマ停止
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

        private void ReceivedDataS4E3(byte data)
        {
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS4E3:001", "異常状態を検出　data=" + ByteToString(data));
            _state = STATUS_WAIT_ST;                                    // 状態移行
        }

        // 受信データがカウントされるイベント
		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState5
		// 処理名：OZSTlow_Ctl_ReceivedState5
        // 現在の状態：データ部受信中状態
        private void ReceivedDataS5E1(byte data, int data_size, ref int data_culm)
        {
            ReceivedDataS5E1_E2( data, data_size, ref data_culm );
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState5
		// 処理名：OZSTlow_Ctl_ReceivedState5
        // 現在の状態：データ部受信中状態
        private void ReceivedDataS5E2(byte data, int data_size, ref int data_culm)
        {
            ReceivedDataS5E1_E2( data, data_size, ref data_culm);
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState5Event1_2
		// 処理名：OZSTlow_Ctl_ReceivedState5Event1_2
        // 現在の状態：データ部受信中状態
        private void ReceivedDataS5E1_E2(byte data, int data_size, ref int data_culm)
        {
            // With data_size 4, the first three data bytes (data_culm 0, 1, 2 before storing) take
            // this branch. The fourth arrives with data_culm 3, fails 3 + 1 < 4 and takes the else
            // branch, leaving _record_leng at 7: ST, LEN, CMD0 and four data bytes.
            if (data_culm + 1  < data_size){    // 超過チェック時

                if (data_culm > PROTOCOL.DATA_LEN)
               {
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceivedDataS5E1_E2:001", "データ:LEN長が不正 LEN=" + data.ToString());
                    _Timer.Stop();                                              // タイムアウトタイマ停止
                    _state = STATUS_WAIT_ST;                                    // 状態移行
                    return;
                }
                _record[_record_leng] = data;                                   // 電文を記録
                _record_leng++;
                data_culm = data_culm + 1;                                      // データ累積位置加算
            } else {
                // The last data byte is stored like the others, then the machine waits for the
                // check byte while the timer keeps running.
                _record[_record_leng] = data;                                   // 電文を記録
                _record_leng++;
                data_culm = data_culm + 1;                                      // データ累積位置加算
                _state = STATUS_WAIT_CS;                                        // 状態移行
            }
        }

        private void ReceivedDataS5E3(byte data)
        {
            // A timeout mid-data discards the stored bytes, and the next telegram starts over from
            // ST.
            ErrorLog.Instance.WriteLine("F90000004", "SerialLow_ReceivedDataS5E3:001", "データ受信中で、異常状態を検出" + ByteToString(data));
            _state = STATUS_WAIT_ST;                                            // 状態移行
        }

        // 受信データの検算が行われるイベント
		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState6
		// 処理名：OZSTlow_Ctl_ReceivedState6
        // 現在の状態：取り出しサム待機状態
        private void ReceivedDataS6E1(byte data)
        {
            ReceivedDataS6E1_E2( data );
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState6
		// 処理名：OZSTlow_Ctl_ReceivedState6
        // 現在の状態：取り出しサム待機状態
        private void ReceivedDataS6E2(byte data)
        //E1 と E2の処理が同じなので呼び出しを追加します
        {
            ReceivedDataS6E1_E2( data );
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState6Event1_2
		// 処理名：OZSTlow_Ctl_ReceivedState6Event1_2
        // 現在の状態：取り出しサム待機状態
        private void ReceivedDataS6E1_E2(byte data)
        {
            try{
                // AとBのXORをとってチェックサムを確認
                byte fcs = 0;

                // XOR of indices 1 through 6, covering LEN, CMD0 and the four data bytes but not
                // ST. Example: 04 41 01 00 00 00 gives 0x04 ^ 0x41 ^ 0x01 = 0x44, so the check
                // byte must be 0x44.
                for (int i = 1; i < _record_leng; i++){
                    fcs ^= _record[i];
                }
                // A mismatch drops the whole telegram without queuing it; only the received and
                // computed check values are logged.
                if (fcs != data){                       // XORチェック結果異常
                    ErrorLog.Instance.WriteLine("F90000003", "SerialLow_ReceivedDataS6E1_E2:001", ":CSチェックエラー：data=" + ByteToString(data) + " fcs=" + ByteToString(fcs));
                    _Timer.Stop();                      // タイムアウトタイマ停止
                    _state = STATUS_WAIT_ST;            // 状態移行
                }else{
                    string strTelegram = "";
                    // The check byte is appended at index 7, so the logged and queued telegram is
                    // 8 bytes: ST, LEN, CMD0, four data bytes, check byte.
                    _record[_record_leng] = data;       // 電文を記録
                    _record_leng++;
                    _Timer.Stop();                      // タイムアウトタイマ停止
                    ByteArrayToString(_record, _record_leng, ref strTelegram);
                    TelegramLog.Instance.WriteLine("Receive,       " + strTelegram);
                    // The state returns to waiting before enqueueing, so the machine is ready for
                    // the next ST even if RcvEnqueue throws; that exception is logged by the catch
                    // below.
                    _state = STATUS_WAIT_ST;            // 状態移行

                    //リングバッファに受信データをセットする
                    _Receive_queue.RcvEnqueue(ref _record, _record_leng);
                }
             }
            catch(Exception e){
                ErrorLog.Instance.WriteLine("F90000005", "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
            }
        }

		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_ReceivedState6
		// 処理名：OZSTlow_Ctl_ReceivedState6
        // 現在の状態：取り出しサム待機状態
        private void ReceivedDataS6E3(byte data)
        {
            // A timeout while waiting for the check byte discards all seven stored bytes.
            ErrorLog.Instance.WriteLine("F90000004","SerialLow_ReceivedDataS6E3:001","CS待ちで異常を検出しました。data=" + ByteToString(data));
            _state = STATUS_WAIT_ST;                                            // 状態移行
        }





        // ===========================================
        //  受信関数　タイムアウト、エラー受信時のイベントハンドラ
        // ===========================================
		// 箇所：serial_ctl_l.c  OZSTlow_Ctl_Timeout
		// 処理名：OZSTlow_Ctl_Timeout
        // タイムアウト処理
        public void Catch_Timeout(object sender, EventArgs e){
            // System.Timers.Timer repeats by default, so stopping it first keeps one expired
            // telegram from raising a timeout every second.
            _Timer.Stop();                                  // タイムアウトタイマ停止    
            // This runs on a timer thread; ReceiveData_Matrix takes the lock ReceivedData takes.
            ReceiveData_Matrix(0, 2);                       // S1-E3:dummy parameter 処理は上位でツリー構造判断済
        }


        //RS232cで通信する時にエラーになった時に入ります
        public void ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Only logs the error kind; the port stays open and the receive state is left
            // unchanged.
            switch (e.EventType)
            {
                case SerialError.Frame:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:001", "SerialPortオブジェクトのエラーを検出:Frameエラー");
                    break;
                case SerialError.Overrun:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:002", "SerialPortオブジェクトのエラーを検出:Overrunエラー");
                    break;
                case SerialError.RXOver:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:003", "SerialPortオブジェクトのエラーを検出:RXOverエラー");
                    break;
                case SerialError.RXParity:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:004", "SerialPortオブジェクトのエラーを検出:RXParityエラー");
                    break;
                case SerialError.TXFull:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:005", "SerialPortオブジェクトのエラーを検出:TXFullエラー");
                    break;

                default:
                    ErrorLog.Instance.WriteLine("F90000002", "SerialLow_ErrorReceived:006", "SerialPortオブジェクトのエラーを検出:想定外エラー:" + e.EventType);
                    break;
            }
        }

        // ===========================================
        //  その他
        // ===========================================
        public static void ByteArrayToString(byte[] data, int leng, ref string str){

            // Renders bytes as 0x-prefixed hex joined by colons, e.g. FE 04 41 gives
            // 0xFE:0x04:0x41. data[0] is read before the loop, so data must hold at least one
            // byte.
            str = ByteToString(data[0]);

            for (int i = 1; i < leng; i++){
                str = str + ":" + ByteToString(data[i]);
            }
        }

        public static string ByteToString(byte data){

            // X2 pads to two uppercase hex digits: 5 gives 0x05 and 254 gives 0xFE.
            string str = "0x" + data.ToString("X2");

            return str;
        }
    }
}
