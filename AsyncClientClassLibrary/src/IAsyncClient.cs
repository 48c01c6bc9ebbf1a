using System;

namespace AsyncClientClassLibrary
{
    /// <summary>
    /// クライアントインターフェース
    /// </summary>
    public interface IAsyncClient : IDisposable
    {
        /// <summary>
        /// 接続
        /// </summary>
        event ConnectedHandler Connected;
        /// <summary>
        /// 受信
        /// </summary>
        event ClientMessageReceivedHandler MessageReceived;
        /// <summary>
        /// 送信
        /// </summary>
        event ClientMessageSubmittedHandler MessageSubmitted;
        /// <summary>
        /// 切断
        /// </summary>
        event DisconnectedHandler DisConnected;

        /// <summary>
        /// クライアント開始
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <param name="portNo"></param>
        /// <returns></returns>
        bool StartClient(string ipAddress, int portNo);

        /// <summary>
        /// 接続されているか？
        /// </summary>
        /// <returns></returns>
        bool IsConnected();

        /// <summary>
        /// ソケット受信開始
        /// </summary>
        /// <returns></returns>
        bool Receive();
        /// <summary>
        /// ソケット送信
        /// </summary>
        /// <returns></returns>
        bool Send(string msg, bool close, ref string strError);
    }

}
