using System;
using System.Text;
using System.IO;
using System.Threading;

namespace REPLYCOMMON
{
    /// <summary>
    /// エラーログ出力クラス（log\COMMErrorYYYYMMDD.log）
    /// </summary>
    public class ErrorLog
    {
        private static object _syncRoot = new Object();
        private static volatile ErrorLog _instance;
        private static ReaderWriterLock _rw_lock = new ReaderWriterLock();

        private ErrorLog()
        {
            Directory.CreateDirectory(Util.getExecuteDirectoryPath() + @"\log");
        }

        public static ErrorLog Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_syncRoot)
                    {
                        if (_instance == null)
                            _instance = new ErrorLog();
                    }
                }
                return _instance;
            }
        }

        public void WriteLine(string ErrorCode, string method, string Msg)
        {
            _rw_lock.AcquireWriterLock(-1);
            try
            {
                using (StreamWriter sw = new StreamWriter(Util.getExecuteDirectoryPath() + @"\log\COMMError" + DateTime.Now.ToString("yyyyMMdd") + ".log", true, Encoding.GetEncoding("UTF-8")))
                {
                    sw.WriteLine(DateTime.Now.ToString() + " " + ErrorCode + " " + method + " " + Msg);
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
