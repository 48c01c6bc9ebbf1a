/*
 * Runs the application as a single instance. A named mutex stops a second copy from starting. Then
 * one CommunicationCommon is built, and its serial, server and andon objects are exposed through
 * static fields so the main form and other code can reach them through Program. These fields are
 * filled before FRMMain is constructed, so the form can use them from its constructor onward.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;
using System.Net.Sockets;
using System.Media;

namespace ReplyCall
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool flgCreatedNew_;
            // The mutex is requested with initial ownership. flgCreatedNew_ comes back false when
            // another process already holds the name "ReplyCall", and Main then returns without
            // showing a window.
            System.Threading.Mutex mt = new Mutex(true, "ReplyCall", out flgCreatedNew_ );
            if (!flgCreatedNew_)
            {
                // すでに起動していると判断して終了
                return;
            }

            // Code page 20932 (the andon board's EUC-JP) for Mono.
            System.Text.Encoding.RegisterProvider(new EucJpEncodingProvider());

            // The three handles below are read from this one instance, so it must be created
            // first.
            commCmn = new ReplyCall.CommunicationCommon();

            apiSerial = commCmn.apiSerial;

            serverComApi = commCmn.serverComApi;

            andonServerComApi = commCmn.andonServerComApi;
            
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            FRMMain FMain = new FRMMain();
            Application.Run(FMain);
            // Reached only after Application.Run returns, which happens when the main form closes.
            mt.ReleaseMutex();
        }

        public static REPLYCOMMON.DtObjCommonParam refDataParam = new REPLYCOMMON.DtObjCommonParam();
        public static REPLYCOMMON.REPLYSerial apiSerial = null ;

        public static ClassServerComm.ServerComAPI serverComApi = null;

        public static ReplyCall.CommunicationCommon commCmn = null;

        public static AndonCommuAPI andonServerComApi = null;

    }
}
