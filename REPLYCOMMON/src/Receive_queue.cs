/*
 * Buffers received byte records so one side can copy records in and signal a waiting consumer,
 * while the other side takes them out in arrival order. SetReceiveEvent must be called first,
 * because RcvEnqueue sets the registered event after every record. Count, RcvEnqueue and
 * RcvDequeue all lock on one static object, so they are serialized across every instance of the
 * class.
 */
using System.Collections.Generic;

namespace REPLYCOMMON
{
    /// <summary>
    /// 受信QUE処理
    /// </summary>
    public class Receive_queue
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Receive_queue()
        {
            _queue_Receive = new Queue<byte[]>();
        }

        /// <summary>
        /// 受信セットイベント登録
        /// </summary>
        /// <param name="CatchReceiveEvent">イベント引数</param>
        public void SetReceiveEvent(System.Threading.AutoResetEvent CatchReceiveEvent)
        {
            // Each Set on this AutoResetEvent wakes at most one waiter. If RcvEnqueue runs before
            // this method has been called, the field is null and the Set call throws.
            _CatchReceiveEvent = CatchReceiveEvent;
        }

        /// <summary>
        /// デストラクク処理
        /// </summary>
        ~Receive_queue()
        {
            _queue_Receive = null;
        }

        // スレッドでの受信QUEへのEnqueue処理、アプリケーション側でのDequeue処理排他制御用
        private static object _ReceiveQueue_Lock = new object();

        /// <summary>
        /// Holds private copies of records, oldest first; it is read and written only inside the
        /// static lock.
        /// </summary>
        private Queue<byte[]> _queue_Receive;
        private System.Threading.AutoResetEvent _CatchReceiveEvent;

        /// <summary>
        /// 受信QUEの件数取得
        /// </summary>
        /// <returns>件数</returns>
        public int Count()
        {
            int iCount;
            lock (_ReceiveQueue_Lock)
            {
                iCount = _queue_Receive.Count;
            }
            return iCount;
        }

        // -------------
        // ^受信QUEへのEnqueue処理
        // -------------
        /// <summary>
        /// 受信QUPへのEnqueue処理
        /// </summary>
        /// <param name="record">受信データ</param>
        /// <param name="record_length">受信データ長</param>
        /// <returns>0:正常</returns>
        public uint RcvEnqueue(ref byte[] record, int record_length)
        {
            byte[] queue_record;
            int i;

            lock(_ReceiveQueue_Lock)
            {
                // Copies the first record_length bytes, so later reuse of the caller's buffer does
                // not touch the queued record. A record_length of 0 queues an empty array, and one
                // larger than record.Length throws IndexOutOfRangeException partway through the
                // copy, before anything is enqueued.
                queue_record = new byte[record_length];
                for (i = 0; i < record_length; i++)
                {
                    queue_record[i] = record[i];
                }
                _queue_Receive.Enqueue(queue_record);
                // The event is set inside the lock and after Enqueue, so a woken consumer finds
                // the record. An AutoResetEvent does not count signals, so one wake may find
                // several records waiting.
                _CatchReceiveEvent.Set();
            }
            // Returns 0 on every path that does not throw.
            return 0;
        }


        // -------------
        // 受信QUEからの取り出し
        // -------------
        /// <summary>
        /// 受信QUEからの取り出し
        /// </summary>
        /// <returns>バイトデータ配列</returns>
        public byte[] RcvDequeue()
        {
            byte[] queue_record;

            lock (_ReceiveQueue_Lock)
            {
                // Queue.Dequeue throws InvalidOperationException on an empty queue. Count, taken
                // under the same lock, shows whether a record is waiting.
                queue_record = _queue_Receive.Dequeue();
            }
            return queue_record;
        }
    }
}
