/*
 * Appends timestamped error messages to a per-day file in a "log" folder under the directory from
 * Util.getExecuteDirectoryPath, through one lazily created shared instance. The constructor runs
 * Init to create that folder, and each WriteLine takes a class-wide writer lock, builds the day's
 * file name and appends one line, discarding any exception.
 */
using System;
using System.Text;
using System.IO;
using System.Threading;

namespace REPLYCOMMON
{
    public class AndonErrorLog
    {

        private static object _syncRoot = new Object();
        /// <summary>
        /// Marked volatile so the unlocked check in Instance reads a fully published object from
        /// other threads.
        /// </summary>
        private static volatile AndonErrorLog _instance;
        /// <summary>
        /// Static, so appends from every thread in the process are serialized; the telegram log
        /// keeps its own lock.
        /// </summary>
        private static ReaderWriterLock _rw_lock = new ReaderWriterLock();
        // 생성자
        private AndonErrorLog()
        {
            this.Init();
        }

        public static AndonErrorLog Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                            _instance = new AndonErrorLog();
                    }
                }
                return _instance;

            }
        }

        public void WriteLine(string Msg)
        {
            _rw_lock.AcquireWriterLock(-1);
            try
            {
                // The name is rebuilt per call, so writes after midnight go to the next day's
                // file; true appends rather than overwrites.
                using (StreamWriter sw = new StreamWriter(this.getTgmLogFName(), true, Encoding.GetEncoding("UTF-8")))
                {
                    sw.WriteLine(DateTime.Now.ToString() + " " + Msg);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception) { }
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

            if ( Directory.Exists(folderPath) == false)
            {
                Directory.CreateDirectory(folderPath);
            }

        }
        private string getTgmLogFName()
        {
            string directoryPath = Util.getExecuteDirectoryPath();

            string logPath = "log";

            string folderPath = directoryPath + @"\" + logPath;

            // The yyyyMMdd stamp is eight digits, so each calendar day gets its own file.
            return folderPath + @"\ANDON_COMMError" + DateTime.Now.ToString("yyyyMMdd") + ".log";

        }
    }
}
