/*
 * Restricts a TextBox to ASCII digits by filtering at three points. OnKeyDown drops every key
 * except digits and editing or navigation keys. WndProc rejects an IME result string that is not
 * all digits, and it rewrites or rejects clipboard text before a paste. A rejected message returns
 * without calling base.WndProc, so the TextBox never receives it.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace NumericTextBoxComponent
{
    public class NumericTextBox : TextBox
    {
        private const int WM_PASTE = 0x302;
        private const int WM_IME_COMPOSITION = 0x010F;
        private const int GCS_RESULTSTR = 0x0800;

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public NumericTextBox()
        {
        }

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        /// <param name="container"></param>
        public NumericTextBox(IContainer container)
        {
            // Adding the box to the container means the container disposes it along with its other
            // components.
            container.Add(this);
        }

        #region WndProc
        [DllImport("Imm32.dll", SetLastError = true)]
        public static extern IntPtr ImmGetContext(IntPtr hWnd) ;

        [DllImport("Imm32.dll", CharSet = CharSet.Unicode)]
        private static extern int ImmGetCompositionStringW(IntPtr himc, int dwIndex, StringBuilder lpBuf, int dwBufLen);

        [DllImport("imm32.dll")]
        public static extern int ImmSetCompositionStringW(IntPtr himc, int dwIndex, IntPtr lpComp, int dw, int lpRead, int dw2);

        [DllImport("Imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr himc);

        /// <summary>
        /// Window Message処理.
        /// </summary>
        /// <param name="message"></param>
        protected override void WndProc(ref Message message)
        {
            switch (message.Msg)
            {
                case (WM_IME_COMPOSITION):
                    // GCS_RESULTSTR in lParam marks a committed composition. Intermediate
                    // composition updates pass straight to the base.
                    int dwGCS = (int)message.LParam;
                    if ((dwGCS & GCS_RESULTSTR) != 0)
                    {
                        IntPtr hIMC = ImmGetContext(this.Handle);
                        // With a null buffer the call returns the result's size in bytes, for
                        // example 4 for two characters. The StringBuilder thus gets room for twice
                        // the characters needed.
                        int dwSize = ImmGetCompositionStringW(hIMC, GCS_RESULTSTR, null, 0);
                        StringBuilder buffer = new StringBuilder(dwSize);
                        ImmGetCompositionStringW(hIMC, GCS_RESULTSTR, buffer, buffer.Capacity);
                        // The text has no terminator: only its dwSize / 2 characters count.
                        buffer.Length = Math.Min(buffer.Length, dwSize / 2);
                        ImmReleaseContext(this.Handle, hIMC);

                        // [0-9] matches only ASCII digits, so full-width digits from the IME are
                        // refused, as is an empty result.
                        Regex objAlphaPattern = new Regex(@"^[0-9]+$");
                        Match objMatch = objAlphaPattern.Match(buffer.ToString());
                        if (objMatch.Success == false)
                        {
                            // not convert;
                            message.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    break;

                case (WM_PASTE):
                    // Check whether the clipboard contains a numeric.
                    IDataObject data = Clipboard.GetDataObject();
                    if (data != null && data.GetDataPresent(DataFormats.Text))
                    {
                        string clipString = (string)data.GetData(DataFormats.Text);

                        // Allowed text is digits plus comma, CR, LF and tab. The separators are
                        // stripped and the cleaned text is written back to the clipboard, so
                        // base.WndProc pastes it and the clipboard keeps it afterwards. For
                        // example, "1,234\r\n" becomes "1234".
                        Regex objAlphaPattern = new Regex(@"^[0-9,\r\n\t]+$");
                        Match objMatch = objAlphaPattern.Match(clipString);
                        if (objMatch.Success == true)
                        {
                            clipString = clipString.Replace("\r", "");
                            clipString = clipString.Replace("\n", "");
                            clipString = clipString.Replace("\t", "");
                            clipString = clipString.Replace(",", "");
                            Clipboard.SetData(DataFormats.Text, clipString);
                        }
                        else
                        {
                            // Any other character, or empty text, cancels the paste. Clipboard
                            // data that is not text goes on to the base untouched.
                            message.Result = IntPtr.Zero;
                            return;
                        }
                    }
                    break;
            }
            base.WndProc(ref message);
        }

        #endregion

        #region OnKeyDown
        /// <summary>
        /// OnKeyDown
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // 0～9と TenKeyの0～9 は入力する
            if ((Keys.D0 <= e.KeyCode) && (e.KeyCode <= Keys.D9))
            {
                // Shift with a top-row digit key is blocked, while the NumPad digits below are
                // allowed whatever the modifiers.
                if (e.Shift)
                {
                    // SuppressKeyPress also keeps the character out of KeyPress and out of the
                    // text, which Handled alone does not do.
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                else
                {
                    e.Handled = false;
                }
                return;
            }
            if ((Keys.NumPad0 <= e.KeyCode) && (e.KeyCode <= Keys.NumPad9))
            {
                e.Handled = false;
                return;
            }

            // Del と Backspace は入力する
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                e.Handled = false;
                return;
            }
            // Tab を入力する
            if (e.KeyCode == Keys.Tab)
            {
                e.Handled = false;
                return;
            }
            // カーソル移動キー, and the Ctrl shortcuts (a paste is checked in WM_PASTE)
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                || e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
                || e.KeyCode == Keys.Home || e.KeyCode == Keys.End || e.Control)
            {
                // Any key held with Ctrl passes, so Ctrl+V goes on to the WM_PASTE check above.
                e.Handled = false;
                return;
            }
            // それ以外は入力しない
            e.Handled = true;
            // Keys not listed, such as minus, period or letters, stop here. No branch calls
            // base.OnKeyDown, so KeyDown handlers attached to this box are not raised.
            e.SuppressKeyPress = true;
        }
        #endregion

    }
}
