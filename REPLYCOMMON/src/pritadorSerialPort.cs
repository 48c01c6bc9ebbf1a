/*
 * Wraps SerialPort so that the stream opened by Open is closed explicitly during Dispose, and an
 * UnauthorizedAccessException from that close is logged instead of thrown. bDispose is cleared on
 * Open. It is set once that stream has been closed or its close has failed with that exception.
 */
using System;
using System.IO.Ports; //System.IO.Portsnamaspace追加

namespace REPLYCOMMON
{
    /// <summary>
    /// Each instance keeps the stream and the flag of its own port.
    /// </summary>
    class pritadorSerialPort:SerialPort
    {
        private System.IO.Stream openedBaseStream;
        private bool bDispose;

        /// <summary>
        /// シリアルポート強制ボードを外したかどうか
        /// </summary>
        /// <returns></returns>
        public bool getbDispose()
        {
            return bDispose;
        }
        /// <summary>
        /// シリアルポート強制ボードを外したかどうか
        /// </summary>
        /// <param name="bdispose">Trueのときはシリアルポートボードを外した</param>
        public void setbDispose(bool bdispose)
        {
            bDispose = bdispose;
        }
        public pritadorSerialPort()
        {
            openedBaseStream = null;
        }
        //openメソッドを包含
        public bool getbIsOpen()
        {
            return this.IsOpen;
        }

        /// <summary>
        /// new hides SerialPort.Open rather than overriding it, so a call through a
        /// SerialPort-typed reference skips the stream capture and the flag reset.
        /// </summary>
        public new void Open()
        {
            base.Open();//C#のシリアルポートのOpen()メソッドをコール
            openedBaseStream = base.BaseStream;//C#のシリアルポートのストリームを保持する
            bDispose = false;//強制シリアルポートボードムキ検知フラグをOFFにする
        }

        //Disposeメソッドを包含
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Dispose can run more than once, for example from Close and then again from
                // Dispose. After a normal close the field is null, so later runs skip the close.
                if (openedBaseStream != null)
                {

                    //オープンしているシリアポートの通信ストリームを抽出してclose：シリアルポートを
                    openedBaseStream.Close();
                    bDispose = true;
                }

                openedBaseStream = null;
            }
            catch (System.UnauthorizedAccessException)
            {
                //ケーブルが抜かれた
                //ログ出力：System.UnauthorizedAccessExceptionは上位Exception
                ErrorLog.Instance.WriteLine("F90000002", "Disposeメソッド:001", "Disposeメソッドでケーブルが抜かれた時に発生する例外発生。:UnauthorizedAccessException");
                // On this path openedBaseStream is not cleared, so a later Dispose tries to close
                // it again.
                bDispose = true; //クローズ出来たので、強制終了フラグを立てる
            }
                // Any other exception from the close leaves the method before base.Dispose runs.
                base.Dispose(disposing);
        }
    }
}
