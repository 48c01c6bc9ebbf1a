using System;

using System.Windows.Forms;
using ReplyCall;

namespace ReplyCall
{
	/// <summary>
	/// メッセージボックスクラス
	/// </summary>
	internal class ReplyMessageBox
	{
		/// <summary>
		/// OKボタンによるBOXの終了
		/// </summary>
		public const int RETURN_OK = 0;
		/// <summary>
		/// CANCELボタンによるBOXの終了
		/// </summary>
		public const int RETURN_CANCEL = 1;

		/// <summary>
		/// One form instance is shared by every call. Each method overwrites Type, Button_Mode and
		/// Message before showing it, so every entry point must set all three. Type 0 is info, 1
		/// warning and 2 error. Button_Mode 0 is OK and 1 is OK/Cancel.
		/// </summary>
		private static FRMMessageBox _formMessageBox = null;

        /// <summary>
        /// メッセージボックスフォーム取得
        /// </summary>
        /// <returns>メッセージボックスフォーム</returns>
		private static FRMMessageBox getMessageBoxForm()
		{
			if (_formMessageBox == null)
			{
				_formMessageBox = new FRMMessageBox();
			}
			return _formMessageBox;
		}

        /// <summary>
        /// メッセージボックスフォーム破棄
        /// </summary>
        /// <param name="formMessageBox">メッセージボックスフォーム</param>
		private static void disposeMessageBoxForm(FRMMessageBox formMessageBox)
		{
			// Only the local parameter is set to null. The static field keeps the instance, so the
			// next call reuses the same form.
			if (formMessageBox != null)
			{
				formMessageBox = null;
			}
		}

		/// <summary>
        /// System Infoメッセージウィンドウを表示する
        /// </summary>
		/// <param name="message">表示するメッセージ</param>
		public static void InformationMessageBoxOk(string message)
		{
			FRMMessageBox formMessageBox = getMessageBoxForm();

			// System Info
			formMessageBox.Type = 0;

			// OKボタン
			formMessageBox.Button_Mode = 0;

			// 表示メッセージ
			formMessageBox.Message = message;

            //メッセージボックス出力
            SetBackColorBlack(formMessageBox);

            //メッセージボックスフォーム破棄
			disposeMessageBoxForm(formMessageBox);
		}

		/// <summary>
        /// System Info（OK/CANCEL付き）メッセージウィンドウを表示する
        /// </summary>
		/// <param name="message">表示するメッセージ</param>
		/// <returns></returns>
		public static int InformationMessageBoxOkCancel(string message)
		{
			// Return is read after the dialog has closed. Callers compare it with RETURN_OK or
			// RETURN_CANCEL.
			FRMMessageBox formMessageBox = getMessageBoxForm();

			// System Info
			formMessageBox.Type = 0;

			// OK/CANCELボタン
			formMessageBox.Button_Mode = 1;

			// 表示メッセージ
			formMessageBox.Message = message;

            //メッセージボックス出力
            SetBackColorBlack(formMessageBox);

            //表示フォーム終了（ボタンが押された）時、押されたボタンを判断
			int intReturn = formMessageBox.Return;

            //メッセージボックスフォーム破棄
			disposeMessageBoxForm(formMessageBox);

			// 押されたボタンを返す
			return intReturn;
		}

		/// <summary>
        /// System Warningメッセージウィンドウを表示する
        /// </summary>
		/// <param name="message">表示するメッセージ</param>
		public static void WarningMessageBoxOk(string message)
		{
			FRMMessageBox formMessageBox = getMessageBoxForm();

			// System Warning
			formMessageBox.Type = 1;

			// OKボタン
			formMessageBox.Button_Mode = 0;

			// 表示メッセージ
			formMessageBox.Message = message;

            //メッセージボックス出力
            SetBackColorBlack(formMessageBox);

            //メッセージボックスフォーム破棄
			disposeMessageBoxForm(formMessageBox);
		}

		/// <summary>
        /// System Warning（OK/CANCEL付き）メッセージウィンドウを表示する
        /// </summary>
		/// <param name="message">表示するメッセージ</param>
		/// <returns></returns>
		public static int WarningMessageBoxOkCancel(string message)
		{
			FRMMessageBox formMessageBox = getMessageBoxForm();

			// System Warning
			formMessageBox.Type = 1;

			// OK/CANCELボタン
			formMessageBox.Button_Mode = 1;
			// 表示メッセージ
			formMessageBox.Message = message;

            //メッセージボックス出力
            SetBackColorBlack(formMessageBox);

            //表示フォーム終了（ボタンが押された）時、押されたボタンを判断
			int intReturn = formMessageBox.Return;

            //メッセージボックスフォーム破棄
			disposeMessageBoxForm(formMessageBox);

			// 押されたボタンを返す
			return intReturn;
		}

		/// <summary>
        /// System Errorメッセージウィンドウを表示する
        /// </summary>
		/// <param name="message">表示するメッセージ</param>
		public static void ErrorMessageBoxOk(string message)
		{
			FRMMessageBox formMessageBox = getMessageBoxForm();

			// System Error
			formMessageBox.Type = 2;

			// OKボタン
			formMessageBox.Button_Mode = 0;

			// 表示メッセージ
			formMessageBox.Message = message;

            //メッセージボックス出力
            SetBackColorBlack(formMessageBox);

            //メッセージボックスフォーム破棄
			disposeMessageBoxForm(formMessageBox);
		}

		/// <summary>
        /// API後のエラーメッセージを表示します。
        /// 
        /// ※ボタン1つ				
        /// </summary>
		public static void AfterApiMessageBoxOk()
		{
			// 発生したワーニングまたはエラーコード
			string errorCode = REPLYCOMMON.LastError.GetCode();

			// 発生したワーニングまたはエラーメッセージ
			string errorMessage = REPLYCOMMON.LastError.GetMessage();

			// A null code means no error was recorded, and nothing is shown. Codes starting with
			// "W" get a warning dialog; any other code, including an empty one, gets an error
			// dialog.
			if (errorCode == null)
			{
				return;
			}
			else if (errorCode.StartsWith("W"))
			{
				// Warningの場合は、警告ダイアログで表示
				WarningMessageBoxOk(errorMessage);
			}
			else
			{
				// Warning以外の場合は、エラーダイアログで表示
				ErrorMessageBoxOk(errorMessage);
			}
		}

        /// <summary>
        /// メッセージボックスの出力
        /// </summary>
        /// <param name="formMessageBox">メッセージボックスフォーム</param>
        private static void SetBackColorBlack(FRMMessageBox formMessageBox)
        {
            // In mode 0 the box is shown through a semi-transparent overlay. In any other mode it
            // is shown modally with a tool-window border. That border setting stays on the shared
            // instance for later calls.
            if (global::ReplyCall.ResizeFrm.getIniOpeMode() == 0)
            {
                FRMSemiTransparent frmTrans = new FRMSemiTransparent(formMessageBox);
                frmTrans.Disp();
            }
            else
            {
                formMessageBox.FormBorderStyle = FormBorderStyle.FixedToolWindow;
                formMessageBox.ShowDialog();
            }
        }

        /// <summary>
        /// System Infoメッセージ表示ダミーウィンドウを表示する
        /// （仕方なく無理矢理出力：オブジェクトの破棄とクリアは行わない）
        /// </summary>
        /// <param name="message">表示するメッセージ</param>
        public static void InformationMessageBox_dummy(string message)
        {
            // This uses the warning type despite the name.
            FRMMessageBox formMessageBox = getMessageBoxForm();

            // System Warning
            formMessageBox.Type = 1;

            // OKボタン
            formMessageBox.Button_Mode = 0;

            // 表示メッセージ
            formMessageBox.Message = message;

            // The dummy display runs only in mode 0. In other modes this method shows nothing.
            if (global::ReplyCall.ResizeFrm.getIniOpeMode() == 0)
            {
                // do dummy
                FRMSemiTransparent frmTrans = new FRMSemiTransparent(formMessageBox);
                frmTrans.Dispdummy();
            }
            //メッセージボックスフォーム破棄
            disposeMessageBoxForm(formMessageBox);
        }
	}
}
