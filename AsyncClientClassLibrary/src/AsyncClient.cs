using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AsyncClientClassLibrary
{
    /// <summary>
    /// 受信デリゲート
    /// </summary>
    /// <param name="a"></param>
    /// <param name="msg"></param>
    public delegate void ClientMessageReceivedHandler(IAsyncClient a, string msg);
    /// <summary>
    /// 送信デリゲート
    /// </summary>
    /// <param name="a"></param>
    /// <param name="close"></param>
    public delegate void ClientMessageSubmittedHandler(IAsyncClient a, bool close);
    /// <summary>
    /// 接続デリゲート
    /// </summary>
    /// <param name="a"></param>
    public delegate void ConnectedHandler(IAsyncClient a);
    /// <summary>
    /// 切断デリゲート
    /// </summary>
    /// <param name="a"></param>
    /// <param name="msg"></param>
    /// <param name="iErrorNo"></param>
    public delegate void DisconnectedHandler(IAsyncClient a, string msg, int iErrorNo);
    /// <summary>
    /// 非同期クラス
    /// </summary>
    public sealed class AsyncClient : IAsyncClient
    {
        // The port number for the remote device.
        private const ushort Port = 8080;
        // ManualResetEvent instances signal completion.
        private readonly ManualResetEvent connected = new ManualResetEvent(false);
        private readonly ManualResetEvent sent = new ManualResetEvent(false);
        private readonly ManualResetEvent received = new ManualResetEvent(false);

        /// <summary>
        /// ソケット
        /// </summary>
        private Socket listener;
        /// <summary>
        /// EUC-JP decoder of the running receive loop
        /// </summary>
        private Decoder decoder;
  
        /// <summary>
        /// 接続
        /// </summary>
        public event ConnectedHandler Connected;
        /// <summary>
        /// 受信
        /// </summary>
        public event ClientMessageReceivedHandler MessageReceived;
        /// <summary>
        /// 送信
        /// </summary>
        public event ClientMessageSubmittedHandler MessageSubmitted;
        /// <summary>
        /// 切断
        /// </summary>
        public event DisconnectedHandler DisConnected;
        /// <summary>
        /// クライアント開始
        /// </summary>
        /// <param name="szAddress"></param>
        /// <param name="iPortNo"></param>
        /// <returns></returns>
        public bool StartClient(string szAddress, int iPortNo)
        {
            // タイムアウト設定 100ms
            var TimeOut = TimeSpan.FromMilliseconds(100);
            try
            {
                // Establish the remote endpoint for the socket.
                var remoteEp = new IPEndPoint(IPAddress.Parse(szAddress), iPortNo);

                // A socket left from an earlier start is released first.
                Close();
                // Create a TCP/IP socket.
                listener = new Socket(AddressFamily.InterNetwork,
                    SocketType.Stream, ProtocolType.Tcp);

                // Connect to the remote endpoint.
                connected.Reset();
                listener.BeginConnect(remoteEp, OnConnectCallback, listener);

                // Waits at most 100 ms for OnConnectCallback to set the event. A slower connect is
                // treated as failure and the socket is dropped. The event is reset before each
                // connect, so only this connect can end the wait.
                if (connected.WaitOne(TimeOut, false) == false)
                {
                    // タイムアウト
                    try
                    {
                        // The socket is closed so a late connect completion fails with
                        // ObjectDisposedException, which OnConnectCallback swallows.
                        listener.Close();
                        listener.Dispose();
                        listener = null;
                    }
                    catch
                    {                        
                    }
                    return false;                    
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// 接続されているか？
        /// </summary>
        /// <returns></returns>
        public bool IsConnected()
        {
            if (listener == null)
            {
                return false;
            }
            try
            {
                // A socket still counts as connected when nothing is pending to read, or when data
                // is waiting. A readable socket with zero bytes available means the peer closed,
                // and this returns false. Polling waits up to 100 microseconds.
                return listener.Poll(100, SelectMode.SelectRead) == false || listener.Available != 0;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// コールバック
        /// </summary>
        /// <param name="result"></param>
        private void OnConnectCallback(IAsyncResult result)
        {
            // Async Stateを取得します。
            var client = (Socket)result.AsyncState;
            try
            {
                // End the operation.
                client.EndConnect(result);
                // connect signal.
                this.connected.Set();
                // コールバック
                var connected = Connected;
                // Handlers run on the I/O completion thread, not on the caller's thread. Copying
                // the event to a local first avoids a race with unsubscription.
                if (connected != null)
                {
                    connected(this);
                }

            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                // Socket and disposal errors from the connect are swallowed, so StartClient
                // reports them only as a timeout. Other errors reach DisConnected with error
                // number 0.
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, e.Message, 0);
                }
            }
        }
        /// <summary>
        /// ソケット受信開始
        /// </summary>
        /// <returns></returns>
        public bool Receive()
        {
            try
            {
                // Receive uses the socket as it is at call time. StartClient must have succeeded
                // first, or listener is null and the call fails, returning false.
                var state = new StateObject(listener, -1);
                decoder = Encoding.GetEncoding(20932).GetDecoder();
                // Async Receive
                state.Listener.BeginReceive(state.Buffer, 0, state.BufferSize, 0, ReceiveCallback, state);
            }
            catch (SocketException)
            {
                Console.WriteLine("SocketException");
                return false;
            }
            catch (System.IO.IOException)
            {
                Console.WriteLine("IOException" );
                return false;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// ソケット受信
        /// </summary>
        /// <param name="result"></param>        
        private void ReceiveCallback(IAsyncResult result)
        {
            // Async Stateを取得します。
            var state = (IStateObject)result.AsyncState;
            // Every receive completion pauses its I/O thread for 10 ms before EndReceive. This
            // gives the sender time to deliver more bytes, but it also slows each read.
            Thread.Sleep(10);
            try
            {
                // 受信バイト数を取得します
                var size = state.Listener.EndReceive(result);
                if (size > 0)
                {
                    // Code page 20932 is EUC-JP. The decoder keeps the first bytes of a multibyte
                    // character split across two receives until the rest arrives.
                    var chars = new char[decoder.GetCharCount(state.Buffer, 0, size)];
                    decoder.GetChars(state.Buffer, 0, size, chars, 0);
                    state.Append(new string(chars));
                    // 受信コールバック
                    var received = MessageReceived;
                    // A chunk that only starts a character has no text yet, and is not the
                    // empty text of a closed link.
                    if (received != null && chars.Length > 0)
                    {
                        received(this, state.Text);
                    }
                    // バッファをクリア
                    state.Reset();
                    // receive signal.
                    this.received.Set();
                    // Async Receive
                    state.Listener.BeginReceive(state.Buffer, 0, state.BufferSize, 0, ReceiveCallback, state);
                }
                else
                {
                    // 受信コールバック
                    var received = MessageReceived;
                    // A zero-byte receive means the peer shut down gracefully. Handlers get an
                    // empty string, and no further BeginReceive is posted, so the receive loop
                    // stops here.
                    if (received != null)
                    {
                        received(this, "");
                    }
                    // バッファをクリア
                    state.Reset();
                    // receive signal.
                    this.received.Set();
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, e.Message, 0);
                }
            }
        }
        /// <summary>
        /// ソケット送信
        /// </summary>
        /// <returns></returns>
        public bool Send(string msg, bool close, ref string strErrMsg)
        {
            // Sends are refused while IsConnected sees the link as down. The reason goes back
            // through strErrMsg.
            if (IsConnected() == false)
            {
                strErrMsg = "未接続";
                return false;
            }

            try
            {
                // Async Send
                var data = Encoding.GetEncoding(20932).GetBytes(msg);
                // The flag travels with its own send, so overlapping sends each report their own.
                listener.BeginSend(data, 0, data.Length, 0, SendCallback, Tuple.Create(listener, close));
            }
            catch (SocketException)
            {
                strErrMsg = "SocketException";
                return false;
            }
            catch (ObjectDisposedException)
            {
                strErrMsg = "ObjectDisposedException";
                return false;
            }
            catch (System.IO.IOException)
            {
                strErrMsg = "IOException";
                return false;
            }
            catch (Exception)
            {
                strErrMsg = "Exception";
                return false;
            }

            return true;
        }
        /// <summary>
        /// コールバック
        /// </summary>
        /// <param name="result"></param>
        private void SendCallback(IAsyncResult result)
        {
            try
            {
                // Async Stateを取得します。
                var sendState = (Tuple<Socket, bool>)result.AsyncState;
                var client = sendState.Item1;
                // End the operation.
                client.EndSend(result);
                // コールバック
                var messageSubmitted = MessageSubmitted;
                if (messageSubmitted != null)
                {
                    // The close flag is only passed through to the handler. This class does not
                    // close the socket after the send.
                    messageSubmitted(this, sendState.Item2);
                }
                // send signal.
                if (sent != null)
                {
                    sent.Set();
                }
            }
            catch (SocketException se)
            {
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, se.Message, se.ErrorCode);
                }
            }
            catch (ObjectDisposedException oe)
            {
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, oe.Message, 0);
                }
            }
            catch (Exception e)
            {
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, e.Message, 0);
                }
            }
        }
        /// <summary>
        /// クローズ
        /// </summary>
        private void Close()
        {
            try
            {              
                // 受信を無効化
                if (IsConnected() == false)
                {
                    // Nothing to shut down, but the socket is still released.
                    if (listener != null)
                    {
                        listener.Close();
                    }
                    return;
                }
                // Shutdown
                listener.Shutdown(SocketShutdown.Both);
                // Close
                listener.Close();
            }
            catch(SocketException se)
            {
                // 10057 is the WinSock code for a socket that is not connected. Shutdown on an
                // already-dropped link is ignored instead of being reported.
                if( se.ErrorCode != 10057 )
                {
                    var disConnected = DisConnected;
                    if (disConnected != null)
                    {
                        disConnected(this, se.Message, se.ErrorCode);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch( Exception e)
            {
                var disConnected = DisConnected;
                if (disConnected != null)
                {
                    disConnected(this, e.Message, 0);
                }
            }

        }
        /// <summary>
        /// 解放
        /// </summary>
        public void Dispose()
        {
            // The wait handles are released before Close runs, and Close can still raise
            // DisConnected. Any callback that fires later and calls Set on a disposed event throws
            // ObjectDisposedException.
            connected.Dispose();
            sent.Dispose();
            received.Dispose();
            Close();
        }
    }
}
