/*
 * A dimmed, borderless overlay covers the primary screen, either behind another form or around a
 * centered wait image. The constructor stores the form to display and restyles the overlay to sit
 * at 0,0 at full-screen size, replacing the designer's centered 1300×768 layout. Disp shows the
 * overlay modelessly, runs the stored form as a modal dialog, then queues FormClose through
 * CloseProc and disposes the overlay. DispProc instead shows the overlay itself modally with an
 * embedded GIF. FormClose is the shared close path and does nothing once the overlay is disposed.
 */
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    public partial class FRMSemiTransparent : System.Windows.Forms.Form
    {
        #region イベント
        /// <summary>
        /// Form shown modally over the overlay; FormClose also closes it.
        /// </summary>
        private Form formInfo = null;

        private delegate void DispeFrmProcDele();//フォーム表示処理デリゲート
        private delegate void closeFrmProcDele();//フォームClose処理デリゲート

        /// <summary>
        /// Indexed by ResizeFrm.getResoIdx(), so that index must be 0 to 2 or DispProc throws.
        /// </summary>
        private string[] pstrFileName = new string[3]{"image.RecvWait_l.gif"
			                                        ,"image.RecvWait_l.gif"
			                                        ,"image.RecvWait_l.gif"} ;
        #endregion



        public FRMSemiTransparent(Form getFormInfo)
        {
            //
            // Windows フォーム デザイナ サポートに必須です。
            //
            InitializeComponent();

            //formInfoにフォームを格納
            formInfo = getFormInfo;

            //メインフォームスタイル取得処理
            setMainFormStyle();
        }

        #region メインフォームスタイル取得処理
        /// <summary>
        /// メインフォームスタイル取得処理
        /// </summary>
        private void setMainFormStyle()
        {
            //メッセージ表示をオフ
            picRecvWait.Visible = false;

            //フォームを表示位置を左上とする
            this.Left = 0;
            // StartPosition is set to Manual below, so this position and DesktopLocation are kept
            // rather than recentered.
            this.Top = 0;

            //Opacityプロパティをセット
            Opacity = 0.5;

            //BackColorプロパティをセット
            this.BackColor = Color.Black;

            //StartPositionプロパティをセット
            StartPosition = FormStartPosition.Manual;

            //DesktopLocationプロパティをセット
            DesktopLocation = new Point(0, 0);

            //ControlBoxプロパティをセット
            ControlBox = true;

            //ShowInTaskbarプロパティをセット
            ShowInTaskbar = false;

            //FormBorderStyleプロパティをセット
            FormBorderStyle = FormBorderStyle.None;

            //Sizeプロパティをセット
            Size = new System.Drawing.Size(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width
                                          ,System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
        }
        #endregion


        #region フォーム表示処理
        /// <summary>
        /// フォーム表示処理
        /// </summary>
        public void Disp(){
			// Any exception still leads to the same close-and-dispose cleanup.
			try {
	            //クロススレッド判定
	            if (InvokeRequired){
	                //クロススレッド
	                DispeFrmProcDele FrmProc = new DispeFrmProcDele(ShowProc);
	                BeginInvoke(FrmProc);
	            }else{
	                //シングルスレッド
	                Show();
	                // ShowDialog blocks here until the stored form closes; only then does cleanup
	                // run.
	                formInfo.ShowDialog();
	            }
	
	            // FREEメモリの破棄
	            CloseProc();
	            // CloseProc only queues FormClose; when it runs after this Dispose, the IsDisposed
	            // check makes it return.
	            this.Dispose();
			}catch{
				CloseProc();
	            this.Dispose();
			}
        }
		private void ShowProc(){
            Show();
            formInfo.ShowDialog();
		}
        #endregion

        #region フォーム表示処理_リソースの解除用ダミー
        /// <summary>
        /// フォーム表示処理_リソースの解除用ダミー
        /// </summary>
        public void Dispdummy(){
            Show();
            // Blocks the calling thread for 1000 ms while the overlay is visible.
            System.Threading.Thread.Sleep(1000);
            Close();
            this.Dispose();
       }
        #endregion

        #region フォーム表示処理 単体版

        /// <summary>
        /// フォーム表示処理 単体版
        /// </summary>
        public void DispProc()
        {
            System.Drawing.Bitmap bmpRecvWait;

            uint resoIdx = ResizeFrm.getResoIdx();

            // Loads an embedded resource whose name is scoped by this type's namespace.
            bmpRecvWait = new System.Drawing.Bitmap(this.GetType(), pstrFileName[resoIdx]);
            picRecvWait.Size = new System.Drawing.Size(bmpRecvWait.Size.Width, bmpRecvWait.Size.Height);
            picRecvWait.Image = bmpRecvWait;
            picRecvWait.Visible = true;

                // Centers the image on the full-screen form, e.g. 1920×1080 with a 191×150 image
                // gives (864, 465) by integer division.
                picRecvWait.Location = new Point(
                    (Size.Width - picRecvWait.Size.Width) / 2, (Size.Height - picRecvWait.Size.Height) / 2);

            // Modal on the overlay itself; the bitmap is disposed only after this returns.
            ShowDialog();
            // The picture box does not release its image itself.
            bmpRecvWait.Dispose();
        }
        #endregion

        #region フォームClose処理
        /// <summary>
        /// フォームClose処理
        /// </summary>
        public void CloseProc()
        {
            try
            {
                //クロススレッド
                closeFrmProcDele FrmProc = new closeFrmProcDele(FormClose);
                // BeginInvoke throws when no window handle exists; the empty catch ignores that.
                BeginInvoke(FrmProc);
            }
            catch
            {
            }
        }

        /// <summary>
        /// 指定した画面をClose
        /// </summary>
        private void FormClose()
        {
            // Mono still runs a close queued before Disp() disposed the overlay; the shared dialog stays.
            if (IsDisposed)
            {
                return;
            }
            if (formInfo != null)
            {
                // Closes the stored dialog first, which lets its ShowDialog call in Disp return.
                formInfo.Close();
            }
            Close();
        }
        #endregion


        private System.Windows.Forms.PictureBox picRecvWait;
    }
}
