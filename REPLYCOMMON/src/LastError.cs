/*
 * Keeps one process-wide last error as a code string and a message string in static fields, with
 * no locking, so the latest writer from any thread wins. SetWin32 fills both halves from the Win32
 * error of the last P/Invoke call that recorded one. Set and SetMessage each write one half, so
 * callers that want a matching pair call both.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace REPLYCOMMON
{
    public static class LastError
    {
        private const int FORMAT_MESSAGE_FROM_SYSTEM = 0x00001000;

        private static string _strLastError;
        private static string _strLastError_Msg;

        [DllImport("kernel32.dll", EntryPoint = "Beep", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool Beep(UInt32 dwFreq, UInt32 dwDuration);

        [DllImport("kernel32.dll", EntryPoint = "FormatMessage", CharSet = CharSet.Auto)]
        public static extern int FormatMessage(
            int dwFlags,
            string lpSource,
            int dwMessageId,
            int dwLanguageId,
            StringBuilder lpBuffer,
            int nSize,
            string[] Arguments
            );

        public static void SetWin32()
        {
            int lastError;

            lastError = Marshal.GetLastWin32Error();
            // Prefixes F to the error written as eight uppercase hex digits, e.g. error 5 becomes
            // F00000005.
            _strLastError = "F" + lastError.ToString("X8");

            StringBuilder sb = new StringBuilder(255);

            // Asks the system for the message text in the default language (0) into a
            // 255-character buffer; the return value is not checked, so a code the system cannot
            // describe leaves the message empty.
            FormatMessage(FORMAT_MESSAGE_FROM_SYSTEM
                , null
                , lastError
                , 0
                , sb
                , sb.Capacity
                , null);

            _strLastError_Msg = sb.ToString();
        }
        public static void Set(string error_code)
        {
            _strLastError = error_code;

        }
        public static string GetCode()
        {
            return _strLastError;
        }
        public static string GetMessage()
        {
            return _strLastError_Msg;
        }
        public static void SetMessage(string Message)
        {
            _strLastError_Msg = Message;
        }
    }
}
