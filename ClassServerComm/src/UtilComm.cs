/*
 * Static helpers: an ini-file reader import, a per-user data folder path, IP address checking,
 * whole-file reading from that folder, and deep copying through serialization. getSoundData builds
 * its path with getExecuteDirectoryPath; the other helpers stand alone.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ClassServerComm
{
    public class UtilComm
    {
        // 引数のAppName, KeyNameで指定される情報を、iniファイル中より探して、
        // lpReturnedStringにコピーします。
        // 必ず、64kbytesより小さい値を返します。
        // 見つかった場合、lpReturnedString中の列の長さを返します。
        // そうでない場合、lpDefaultで指定される値を返します。
        // アプリケーション開発のリファレンス「LPReturnedString」
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern uint GetPrivateProfileString(
            string lpAppName,                        // セクション名の入った文字列へのポインタ
            string lpKeyName,                        // エントリ名の入った文字列へのポインタ
            string lpDefault,                        // デフォルト文字列のポインタ
            System.Text.StringBuilder lpReturnedString, // 受け取るバッファのポインタ
            uint nSize,             // 受け取るバッファのサイズ
            string lpFileName    // 初期化ファイル名のポインタ
        );
 


        //カレントパスを返す
        public static string getExecuteDirectoryPath()
        {
            // Per-user local application data folder followed by the product name, with no
            // trailing backslash.
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\" + System.Windows.Forms.Application.ProductName;
        }

        //IPアドレスが正しいかチェックし結果を返す
        public static bool isIPAddress(string strIP)
        {
            bool bRet;

            try
            {
                // Any exception from Parse, whether from null or badly formed text, yields false;
                // short forms such as "10.1" also parse, so true means parseable text, not
                // necessarily four dotted parts.
                System.Net.IPAddress.Parse(strIP);
                bRet = true;
            }
            catch
            {
                bRet = false;
            }

            return bRet;
        }

        public enum PRTDAY
        {
            SYSTEM=0,//０：システム日
            BEFORE=1,//１：前日
            NEXT=2,  //２：翌日

        }

        //対象のファイルをバイナリで読込
        public static byte[] getSoundData(string strFileName)
        {
            // strFileName is relative to the data folder; any failure, such as a missing file,
            // returns null.
            string strExectuteDirectoryPass = UtilComm.getExecuteDirectoryPath() + @"\" + strFileName;
            byte[] bytesData;

            try
            {
                System.IO.FileStream fileSream = new System.IO.FileStream(strExectuteDirectoryPass, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                bytesData = new byte[fileSream.Length];

                fileSream.Read(bytesData, 0, bytesData.Length);
                fileSream.Close();
            }
            catch
            {
                bytesData = null;
            }
            return bytesData;

        }

        //ディープコピー
        public static object DeepClone(object source)
        {
            //深いコピーの結果として返されるオブジェクト
            object targetDeepCopyObj = null;
            //オブジェクトをシリアル化してメモリストリームに格納し、
            //別のオブジェクトにデシリアライズする
            using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter b =
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Every object in the graph must be serializable, or Serialize throws to the
                // caller.
                b.Serialize(memoryStream, source);
                // Rewinds the stream so Deserialize reads from the start of what was written.
                memoryStream.Position = 0;
                targetDeepCopyObj = b.Deserialize(memoryStream);
            }
            //コピーしたオブジェクトを返す
            return targetDeepCopyObj;
        }


    }
}
