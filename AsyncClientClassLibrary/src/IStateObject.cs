using System.Net.Sockets;

namespace AsyncClientClassLibrary
{
    /// <summary>
    /// 受信状態インターフェース
    /// </summary>
    public interface IStateObject
    {
        /// <summary>
        /// 受信バッファサイズ
        /// </summary>
        int BufferSize { get; }
        /// <summary>
        /// 受信バッファ
        /// </summary>
        byte[] Buffer { get; }
        /// <summary>
        /// ソケット
        /// </summary>
        Socket Listener { get; }
        /// <summary>
        /// 受信文字列
        /// </summary>
        string Text { get; }
        /// <summary>
        /// 受信文字列追加
        /// </summary>
        void Append(string text);
        /// <summary>
        /// 受信文字列クリア
        /// </summary>
        void Reset();
    }
}
