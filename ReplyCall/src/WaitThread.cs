/*
 * Starts a delegate on a new thread and keeps the calling UI thread pumping messages until the
 * worker calls setEnd on the same WaitThread instance. Start therefore does not return before
 * setEnd runs, and it never returns if setEnd is never called.
 */
using System.Windows.Forms;
using System.Threading;

namespace ReplyCall
{
    public class WaitThread
    {
        public delegate void ThreadFunc();

        private bool m_fWaitThread;

        /// <summary>
        /// スレッドを起動して、同期を実行する。
        /// </summary>
        /// <param name="vProc">起動するスレッド</param>
        public void Start(ThreadFunc vProc)
        {
            //ビジー状態
            m_fWaitThread = true;

            //新規にスレッドを開始
            Thread th = new Thread(new ThreadStart(vProc));
            th.Start();

            //解除されるまでループ
            while (m_fWaitThread == true)
            {
                // DoEvents keeps the form painting and handling input while the loop polls
                // m_fWaitThread.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// ビジー状態を解除
        /// </summary>
        public void setEnd()
        {
            m_fWaitThread = false;
        }
    }
}
