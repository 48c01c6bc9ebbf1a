/*
 * Records communication telegrams as timestamped lines in a per-day file in a "log" folder,
 * through one lazily created shared instance. Init creates the folder when the instance is built,
 * and WriteLine appends under a class-wide writer lock. Unlike the error log, a failed write
 * throws to the caller after the lock is released.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

namespace REPLYCOMMON
{
    public class AndonTelegramLog
    {

        private static object _syncRoot = new Object();
        /// <summary>
        /// Volatile so the double-checked test in Instance never returns a partly constructed
        /// object.
        /// </summary>
        private static volatile AndonTelegramLog _instance;
        private static ReaderWriterLock _rw_lock = new ReaderWriterLock();
        // 생성자
        private AndonTelegramLog()
        {
            this.Init();
        }

        public static AndonTelegramLog Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        // Second check inside the lock stops two threads that both passed the
                        // first check from each building an instance.
                        if (_instance == null)
                            _instance = new AndonTelegramLog();
                    }
                }
                return _instance;

            }
        }

        public void WriteLine(string Msg)
        {
            // A timeout of -1 waits indefinitely; the lock is static, so it is shared by all
            // callers.
            _rw_lock.AcquireWriterLock(-1);
            try
            {
                using (StreamWriter sw = new StreamWriter(this.getTgmLogFName(), true, Encoding.GetEncoding("UTF-8")))
                {
                    sw.WriteLine(DateTime.Now.ToString() + " " + Msg);
                    sw.Flush();
                    sw.Close();
                }
            }
            finally
            {
                _rw_lock.ReleaseWriterLock();
            }

        }
        public void Init()
        {
            string logPath = "log";
            string directoryPath = Util.getExecuteDirectoryPath();

            string folderPath = directoryPath + @"\" + logPath;

            if (Directory.Exists(folderPath) == false)
            {
                Directory.CreateDirectory(folderPath);
            }

        }
        private string getTgmLogFName()
        {
            string directoryPath = Util.getExecuteDirectoryPath();

            string logPath = "log";

            string folderPath = directoryPath + @"\" + logPath;

            // The ANDON_COMM prefix and yyyyMMdd stamp give one file per day, separate from the
            // error log's files.
            return folderPath + @"\ANDON_COMM" + DateTime.Now.ToString("yyyyMMdd") + ".log";

        }
    }
}
