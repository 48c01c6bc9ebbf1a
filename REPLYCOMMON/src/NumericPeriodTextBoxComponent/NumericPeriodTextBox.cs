/*
 * A TextBox that accepts only digits and periods, checking input on three paths: key presses in
 * OnKeyDown, committed IME text in the WM_IME_COMPOSITION branch of WndProc, and clipboard text in
 * its WM_PASTE branch. A message that fails its check gets a zero result and returns before
 * base.WndProc, so the default text insertion never runs, while messages that pass fall through to
 * base.WndProc.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace NumericPeriodTextBoxComponent
{
    #region テキストボックスコントロールで数値と「.」のみ入力可にするコンポーネント（NumericPeriodTextBox：数値と「.」のみ入力可能）
    /// <summary>
    /// テキストボックスコントロールで数値と「.」のみ入力可にするコンポーネント
    /// </summary>
    public class NumericPeriodTextBox : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// 貼り付けWindowsメッセージ
        /// </summary>
        private const int WM_PASTE = 0x0302;

        #region APIDECLARATION
        /// <summary>
        /// Imm32 functions used to read the committed IME string; the context from ImmGetContext is
        /// released with ImmReleaseContext once the text is read.
        /// </summary>
        [DllImport("Imm32.dll", SetLastError = true)]
        public static extern IntPtr ImmGetContext(IntPtr hWnd);

        [DllImport("Imm32.dll", CharSet = CharSet.Unicode)]
        static extern int ImmGetCompositionStringW(IntPtr himc, int dwIndex, StringBuilder lpBuf, int dwBufLen);

        [DllImport("imm32.dll")]
        public static extern int ImmSetCompositionStringW(IntPtr himc, int dwIndex, IntPtr lpComp, int dw, int lpRead, int dw2);

        [DllImport("Imm32.dll")]
        public static extern bool ImmReleaseContext(IntPtr hWnd, IntPtr himc);

        private const int WM_IME_COMPOSITION = 0x0010f;
        private const int GCS_RESULTSTR = 0x0800;
        #endregion

        #region コンストラクタ
        public NumericPeriodTextBox()
        {
        }

        /// <summary>
        /// Designer-style constructor: adding the control to the container lets the container
        /// dispose it.
        /// </summary>
        public NumericPeriodTextBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
        }
        #endregion

        #region ウィンドウプロシージャ
        /// <summary>
        /// ウィンドウプロシージャ
        /// </summary>
        /// <param name="msg">Windows</param>
        protected override void WndProc(ref System.Windows.Forms.Message message)
        {
            switch (message.Msg)
            {
                case WM_IME_COMPOSITION:
                    {
                        // For this message LParam carries flags saying which parts of the
                        // composition changed; only the committed-result flag is checked, so
                        // in-progress composition text passes through unchecked.
                        int comp = (int)message.LParam;

                        //変換確定じゃないと処理しない
                        if ((comp & GCS_RESULTSTR) > 0)
                        {
                            //IMEの変換IDを取得
                            IntPtr c = ImmGetContext(Handle);

                            //たまに取得に失敗する
                            //失敗したら、入力パターン制限が効かなくなるけど
                            //はじくしかない
                            int s = ImmGetCompositionStringW(c, GCS_RESULTSTR, null, 0);
                            // The first call with a null buffer returns the required size in bytes,
                            // and the second call fills the buffer with no terminator, so only
                            // s / 2 characters are the text.
                            StringBuilder ret = new StringBuilder(s);
                            ImmGetCompositionStringW(c, GCS_RESULTSTR, ret, ret.Capacity);
                            ret.Length = Math.Min(ret.Length, s / 2);
                            ImmReleaseContext(Handle, c);

                            //OnKeyDownで制限をかけようと思ったけど、ダメだった
                            //IMEは変換後、０～９の文字を確定してくる
                            var regString = new Regex(@"^[0-9,.]+$");
                            // Allows one or more digits, commas and periods; an empty result
                            // string fails the + and is rejected too.
                            var mString = regString.Match(ret.ToString());
                            if (!mString.Success)
                            {
                                //数値以外の場合は、どんな場合でもはじく
                                message.Result = System.IntPtr.Zero;
                                // Returning here skips base.WndProc, so the committed text is
                                // never inserted.
                                return;
                            }
                        }
                    }
                    break;
                case WM_PASTE:
                    {
                        IDataObject iData = Clipboard.GetDataObject();
                        // Non-text clipboard content, or no clipboard data at all, skips the check
                        // and goes straight to the default paste.
                        if (iData != null && iData.GetDataPresent(DataFormats.Text))
                        {
                            String target = (string)iData.GetData(DataFormats.Text);

                            // Unlike the IME check, CR, LF and tab are also accepted here, then
                            // stripped along with commas before the paste.
                            var regString = new Regex(@"^[0-9,.\r\n\t]+$");
                            var mString = regString.Match(target);

                            if (mString.Success)
                            {
                                //許可する文字
                                target = target.Replace("\r", "");
                                target = target.Replace("\n", "");
                                target = target.Replace("\t", "");
                                target = target.Replace(",", "");  //カンマは消してもらう（入力管理抜け防止）

                                // Replaces the clipboard contents themselves with the cleaned
                                // text, so base.WndProc pastes that and the clipboard keeps the
                                // cleaned version afterwards; for example "1,234.5\r\n" becomes
                                // "1234.5".
                                Clipboard.SetData(DataFormats.Text, target);
                            }
                            else
                            {
                                //許可されていない文字が含まれていたら無視
                                message.Result = System.IntPtr.Zero;
                                return;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            // Reached for every message not rejected above, including IME and paste messages that
            // passed their checks.
            base.WndProc(ref message);
        }
        #endregion

        /// <summary>
        /// キーダウンイベントハンドラ
        /// </summary>
        /// <param name="e">イベントデータ</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // 数値の場合は続ける
            if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
            {
                // Shift with a number-row key produces symbols on many keyboard layouts, so it is
                // blocked, and SuppressKeyPress also stops the KeyPress that would follow.
                if (e.Shift == false)
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
            else if ((e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9)
                || (e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.Decimal)
                || (e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back)
                || (e.KeyCode == Keys.Tab)
                || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right)
                || (e.KeyCode == Keys.Up) || (e.KeyCode == Keys.Down)
                || (e.KeyCode == Keys.Home) || (e.KeyCode == Keys.End) || e.Control)
            {
                // Navigation and editing keys and the Ctrl shortcuts pass through (a paste is
                // checked in WM_PASTE). Both period keys are allowed, so more than one '.' can be
                // typed.
                e.Handled = false;
            }
            else
            {
                // Every other key is swallowed, and SuppressKeyPress keeps its character from
                // reaching the text.
                e.Handled = true;
                e.SuppressKeyPress = true;
            }
        }

    }
    #endregion

}
