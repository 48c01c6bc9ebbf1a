/*
 * Holds the state of one socket's receive: a fixed 1024-byte buffer for each read, and a growing
 * text that collects what has been appended until Reset clears it.
 */
using System.Net.Sockets;
using System.Text;

namespace AsyncClientClassLibrary
{
    /// <summary>
    /// 受信状態
    /// </summary>
    public sealed class StateObject : IStateObject
    {
        private const int BUFFER_SIZE = 1024;
        private readonly StringBuilder sb = new StringBuilder();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="listener">ソケット</param>
        /// <param name="id">識別番号（-1:未使用、保持しない）</param>
        public StateObject(Socket listener, int id)
        {
            Listener = listener;
            Buffer = new byte[BUFFER_SIZE];
        }

        public int BufferSize { get { return BUFFER_SIZE; } }
        public byte[] Buffer { get; private set; }
        public Socket Listener { get; private set; }
        /// <summary>
        /// Builds a new string from everything appended since the last Reset, or an empty string
        /// before any Append.
        /// </summary>
        public string Text { get { return sb.ToString(); } }

        public void Append(string text)
        {
            sb.Append(text);
        }

        public void Reset()
        {
            // Clears only the collected text, not the bytes in Buffer.
            sb.Clear();
        }
    }
}
