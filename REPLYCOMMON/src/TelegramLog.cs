using System;
using System.Text;
using System.IO;
using System.Threading;

namespace REPLYCOMMON
{
    /// <summary>
    /// シリアル電文ログ出力クラス（log\COMMYYYYMMDD.log）
    /// </summary>
    public class TelegramLog
    {
        private static object _syncRoot = new Object();
        private static volatile TelegramLog _instance;
        private static ReaderWriterLock _rw_lock = new ReaderWriterLock();

        private TelegramLog()
        {
            Directory.CreateDirectory(Util.getExecuteDirectoryPath() + @"\log");
        }

        public static TelegramLog Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                            _instance = new TelegramLog();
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
                using (StreamWriter sw = new StreamWriter(Util.getExecuteDirectoryPath() + @"\log\COMM" + DateTime.Now.ToString("yyyyMMdd") + ".log", true, Encoding.GetEncoding("UTF-8")))
                {
                    sw.WriteLine(DateTime.Now.ToString() + " " + Msg);
                }
            }
            catch (Exception) { }
            finally
            {
                _rw_lock.ReleaseWriterLock();
            }
        }
    }
}
