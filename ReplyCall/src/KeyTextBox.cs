using System;

namespace ReplyCall
{
    /// <summary>
    /// Text box that opens the on-screen keyboard when clicked.
    /// </summary>
    class KeyTextBox : System.Windows.Forms.TextBox
    {
        public const string SCRKEYBOARD_PROC = @"C:\Program Files\Common Files\microsoft shared\ink\TabTip.exe";
        /// <summary>
        /// Checked once per process. Every later instance reuses the result of the first existence
        /// check.
        /// </summary>
        private static bool m_fExistChk = false;
        private static bool m_fExistKeyProcFile = false;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern int FindWindow(
            string lpClassName,
            string lpWindowName);
        public const int WM_COPYDATA = 0x4A;
        public const int WM_USER = 0x400;
        public const int WM_SYSCOMMAND = 0x0112;
        public const int SC_MINIMIZE = 0xF020;
        public const int SC_CLOSE = 0xF060;

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int SendMessage(
                int hWnd, // handle to destination window 
                int Msg, // message 
                int wParam, // first message parameter 
                int lParam // second message parameter 
                );
        public KeyTextBox()
            : base()
        {
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            if (!m_fExistChk)
            {
                m_fExistChk = true;
                if (System.IO.File.Exists(SCRKEYBOARD_PROC))
                {
                    m_fExistKeyProcFile = true;
                }
            }
        }
        public void stopProcess_KeyBord()
        {
            if (!m_fExistKeyProcFile)
            {
                return;
            }
            KeyBordHide();
        }
        public static void KeyBordHide()
        {
            int Handle;
            // Finds the on-screen keyboard window by class name and closes it with SC_CLOSE. If it
            // is not open, nothing is sent.
            Handle = KeyTextBox.FindWindow("IPTip_Main_Window", "");
            if (Handle != 0)
            {
                KeyTextBox.SendMessage(Handle, KeyTextBox.WM_SYSCOMMAND, KeyTextBox.SC_CLOSE, 0);
            }
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // The keyboard opens only when getIniOpeMode() returns 0, and only if the executable
            // was found.
            if (ResizeFrm.getIniOpeMode() == 0) //点灯確認の場合のみキーボードを表示させる
            {
                if (!m_fExistKeyProcFile)
                {
                    return;
                }
                try
                {
                    System.Diagnostics.ProcessStartInfo p = new System.Diagnostics.ProcessStartInfo(SCRKEYBOARD_PROC);
                    p.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    // Failures to start the keyboard are ignored, so a click never raises an
                    // exception to the form.
                    System.Diagnostics.Process.Start(p);
                }
                catch
                { }
            }
        }
    }
}
