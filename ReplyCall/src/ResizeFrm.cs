/*
 * Scales Windows Forms controls, fonts and bitmaps from the resolution tier a screen was designed
 * at (uintOwnResolution: 1 = 1920×1080, 2 = 1366×768, any other value = 960×540) to the tier in
 * use. The tier in use and the operation mode are read from the INI file through
 * GetPrivateProfileInt and cached in static fields on the first read; a resolution of 0 picks the
 * tier from the primary screen instead. Most resize methods take a width-only percentage from
 * getRatio and return early at 100. Button and Panel resizing use getRatio's millionth-based width
 * and height factors, and chgForm uses the fixed thousandth table in getRatio2. The operation mode
 * decides between full-screen and windowed behaviour in chgForm, chgFullScreen and
 * SetBackColorBlack.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using REPLYCOMMON;

namespace ReplyCall
{
    /// <summary>
    /// アプリケーションの画面サイズに関する共通関数を定義します。
    /// </summary>
    public class ResizeFrm
    {
        #region プロパティ宣言

        /// <summary>
        /// Cache flags shared by every caller. They are set before the INI read, so a read that
        /// throws is not retried and its fallback value stays cached for the whole process.
        /// </summary>
        static private bool m_IniOpeGet;
        static private bool m_IniResoGet;
        /// <summary>
        /// Cached values. m_uiResolution can also be lowered later by getIniResolution(true), and
        /// every caller after that sees the lowered tier.
        /// </summary>
        static private uint m_uiOpeMode;
        static private uint m_uiResolution;

        /// <summary>
        /// Design tier of a control's coordinates (1: large).
        /// </summary>
        public enum SIZETYPE : uint { NORMAL = 1 }

        // サイズに関する定数
        public const int FORM_SIZE_WIDTH_LARGE = 1920;      // ﾌｫｰﾑｻｲｽﾞ(強制サイズ大) W
        public const int FORM_SIZE_WIDTH_MIDDLE = 1366;     // ﾌｫｰﾑｻｲｽﾞ(強制サイズ中) W
        public const int FORM_SIZE_WIDTH_SMALL = 960;       // ﾌｫｰﾑｻｲｽﾞ(強制サイズ小) W

        public const int FORM_SIZE_HEIGHT_LARGE = 1080;     // ﾌｫｰﾑｻｲｽﾞ(強制サイズ大) H
        public const int FORM_SIZE_HEIGHT_MIDDLE = 768;     // ﾌｫｰﾑｻｲｽﾞ(強制サイズ中) H
        public const int FORM_SIZE_HEIGHT_SAMLL = 540;      // ﾌｫｰﾑｻｲｽﾞ(強制サイズ小) H
        #endregion


        #region APIによるiniファイル操作定義

        /// <summary>
        /// Win32 call that reads an integer key from an INI file; it returns nDefault (0 in both
        /// calls here) when the key is missing.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileInt(
               string lpAppName,
               string lpKeyName,
               int nDefault,
               string lpFileName
        );
        #endregion

        #region 動作モード取得
        /// <summary>
        /// 動作モードの取得を行う。
        /// </summary>
        /// <param></param>
        /// <returns>
        /// 0:フルスクリーンモード
        /// 1:窓モード
        /// </returns>
        public static uint getIniOpeMode()
        {
            // Only the first call reads the file. Callers only compare the result with 0, so any
            // other value counts as windowed.
            if (!m_IniOpeGet)
            {
                m_IniOpeGet = true;
                try
                {
                    string sINIFile = Util.getINIFilePath();
                    // 動作モードの取得
                    m_uiOpeMode = GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.OPERATION_MODE, 0, sINIFile);
                }
                catch
                {
                    // A failing read falls back to full-screen mode (0).
                    m_uiOpeMode=0;
                }
            }
            return (m_uiOpeMode);
        }
        #endregion

        #region 画面解像度の取得

        //------------------------------------------------------------------------------
        /// <summary>
        /// iniファイルから解像度を取得する。
        /// </summary>
        /// <param name="bAutoFlag">bool:true=現在解像度とiniファイルの数値"0"を比較し取得した解像度が小さい場合は現在の解像度を返す。</param>
        /// <returns>
        /// 1:大
        /// 2:中
        /// 3:小
        /// </returns>
        public static uint getIniResolution(bool bAutoFlag=false)
        {
            // The first call decides the cached resolution; bAutoFlag on this first call then
            // lowers a non-zero setting to fit the screen, as on later calls.
            if (!m_IniResoGet)
            {
                // Set before reading, so a failing read is not repeated; the catch then fixes the
                // tier at small (3).
                m_IniResoGet = true;
                try
                {
                    string sINIFile = Util.getINIFilePath();
                    // 解像度の取得
                    m_uiResolution = GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.RESOLUTION, 0, sINIFile);
                }
                catch
                {
                    m_uiResolution = 3;
                }
                // Example: a 1600×900 screen is below 1920×1080 but at least 1366×768, so it
                // becomes tier 2. Both width and height must reach a tier's size for that tier to
                // be chosen.
                if (m_uiResolution == 0)
                {
                    int iScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    int iScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                    // 外部 ("0"の場合はその場の情報に合わせて取得)
                    // 現解像度 ≧ 大(1080,1920) ⇒ 解像度大(1)
                    if ((iScreenWidth >= FORM_SIZE_WIDTH_LARGE) && (iScreenHeight >= FORM_SIZE_HEIGHT_LARGE))
                    {
                        m_uiResolution = 1;
                    }
                    // 大(1080,1920) ＞ 現解像度 ≧ 中(768,1366) ⇒ 解像度中(2)
                    else if ((iScreenWidth >= FORM_SIZE_WIDTH_MIDDLE) && (iScreenHeight >= FORM_SIZE_HEIGHT_MIDDLE))
                    {
                        m_uiResolution = 2;
                    }
                    // 中(768,1366) ＞ 現解像度 ⇒ 解像度小(3)
                    else
                    {
                        m_uiResolution = 3;
                    }

                }
                // Without bAutoFlag the first call returns here.
                if (!bAutoFlag)
                {
                    return (m_uiResolution);
                }
            }
            // bAutoFlag can only lower the cached tier to fit the screen, never raise it, and the
            // lowered value stays cached for every later caller.
            if (bAutoFlag)
            {
                // 外部 ("0"の場合はその場の情報に合わせて取得)
                int iScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                // Example: a cached tier 1 on a 1366×768 screen becomes 2, and a tier 2 on a
                // 1280×1024 screen becomes 3 because 1280 is below 1366.
                int iScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

                // 設定"大(1920)"の場合
                if (m_uiResolution == 1)
                {
                    // 現解像度 ≧ 大(1920) ⇒ 解像度大
                    if ((iScreenWidth >= FORM_SIZE_WIDTH_LARGE) && (iScreenHeight >= FORM_SIZE_HEIGHT_LARGE))
                    {
                        m_uiResolution = 1;
                    }
                    // 大(1920) ＞ 現解像度 ≧ 中(1366) ⇒ 解像度中
                    else if ((iScreenWidth >= FORM_SIZE_WIDTH_MIDDLE) && (iScreenHeight >= FORM_SIZE_HEIGHT_MIDDLE))
                    {
                        m_uiResolution = 2;
                    }
                    // 中(1366) ＞ 現解像度 ⇒ 解像度小
                    else
                    {
                        m_uiResolution = 3;
                    }
                }

                // 設定"中(1366)"の場合
                else if (m_uiResolution == 2)
                {
                    // 現解像度 ≧ 中(1366) ⇒ 解像度中
                    if ((iScreenWidth >= FORM_SIZE_WIDTH_MIDDLE) && (iScreenHeight >= FORM_SIZE_HEIGHT_MIDDLE))
                    {
                        m_uiResolution = 2;
                    }
                    // 中(1366) ＞ 現解像度 ⇒ 解像度小
                    else
                    {
                        m_uiResolution = 3;
                    }
                }
            }
            // Values other than 1 and 2, including 3 or any other number read from the INI, pass
            // through unchanged here. getRatio and getResoIdx treat all of them as the small tier.
            return (m_uiResolution);
        }
        #endregion

        #region オブジェクトのサイズ変更

        #region Label
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(Label)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(Label lblResize, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Example: designed at tier 3 and shown at tier 1, getRatio gives 1920 × 100 / 960 =
            // 200, so a label at (10, 20) sized 100×30 moves to (20, 40) and becomes 200×60.
            // Results are truncated integers. The font is scaled with tier 3 as its design tier
            // and without bAutoFlag, whatever uintOwnResolution is.
            int iPercent = getRatio(uintOwnResolution, bAutoFlag);
            if (iPercent == 100) return;          // 変更なし
            // ラベル位置の更新
            lblResize.Location = new System.Drawing.Point(lblResize.Location.X * iPercent / 100,
                                                          lblResize.Location.Y * iPercent / 100);
            // ラベルサイズの設定
            lblResize.Size = new System.Drawing.Size(lblResize.Size.Width * iPercent / 100,
                                                     lblResize.Size.Height * iPercent / 100);
            // フォント変更
            lblResize.Font = chgFont(lblResize.Font, 3);
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトの位置変更(Label)
        //------------------------------------------------------------------------------
        /// <param name="control:lblResizeオブジェクト">object型</param>
        /// <param name="uintOwnResolution:lblResizeオブジェクト最大スタイルのリソース">uint型</param>
        /// <returns></returns>
        public static void chgLocation(Label lblResize, uint uintOwnResolution = 3)
        {
            // Moves the label only; its size and font stay as designed. bAutoFlag is not passed,
            // so the cached tier is used as it is.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            // ラベル位置の更新
            lblResize.Location = new System.Drawing.Point(lblResize.Location.X * iPercent / 100,
                                                          lblResize.Location.Y * iPercent / 100);
        }
 
        #endregion
        
        #region ComboBox
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(ComboBox)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(ComboBox cmbResize, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Same scaling as the Label overload: position and size by the width percentage, and
            // the font through chgFont with tier 3.
            int iPercent = getRatio(uintOwnResolution, bAutoFlag);
            if (iPercent == 100) return;          // 変更なし

            // ラベル位置の更新
            cmbResize.Location = new System.Drawing.Point(cmbResize.Location.X * iPercent / 100,
                                                          cmbResize.Location.Y * iPercent / 100);
            // ラベルサイズの設定
            cmbResize.Size = new System.Drawing.Size(cmbResize.Size.Width * iPercent / 100,
                                                     cmbResize.Size.Height * iPercent / 100);
            // フォント変更
            cmbResize.Font = chgFont(cmbResize.Font, 3);
        }
        #endregion
    
        #region Button
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(Button)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(Button btnResize, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // This percentage only decides whether to scale at all. The actual scaling below uses
            // separate width and height factors in millionths.
            int iPercent = getRatio(uintOwnResolution, bAutoFlag);
            if (iPercent == 100) return;          // 変更なし
            int iWidthPercent;
            int iHeightPercent;
            // Example: tier 3 to tier 1 gives iWidthPercent 1920 × 1000000 / 960 = 2000000 and
            // iHeightPercent 1080 × 1000000 / 540 = 2000000, so X 10 becomes 20. Each product of a
            // coordinate and its factor has to fit in an int, which at 2000000 holds for values up
            // to 1073.
            iPercent = getRatio(out iWidthPercent, out iHeightPercent, uintOwnResolution, bAutoFlag);
            // This getRatio overload returns 100 only when the design and current heights match,
            // and the check above has already ruled that out. In the other branch the scale is 100
            // / 100, which leaves the button unchanged.
            if (iPercent != 100)
            {
                // ラベル位置の更新
                btnResize.Location = new System.Drawing.Point(btnResize.Location.X * iWidthPercent / 1000000,
                                                          btnResize.Location.Y * iHeightPercent / 1000000);
                // ラベルサイズの設定
                btnResize.Size = new System.Drawing.Size(btnResize.Size.Width * iWidthPercent / 1000000,
                                                         btnResize.Size.Height * iHeightPercent / 1000000);
            }
            else
            {
                // ラベル位置の更新
                btnResize.Location = new System.Drawing.Point(btnResize.Location.X * iPercent / 100,
                                                          btnResize.Location.Y * iPercent / 100);
                // ラベルサイズの設定
                btnResize.Size = new System.Drawing.Size(btnResize.Size.Width * iPercent / 100,
                                                         btnResize.Size.Height * iPercent / 100);
            }

            // フォント変更
            btnResize.Font = chgFont(btnResize.Font, 3);
        }
        #endregion

        #region TextBox
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(TextBox)
        //------------------------------------------------------------------------------
        /// <param name="txtResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(TextBox txtResize, uint uintOwnResolution = 3)
        {
            // No bAutoFlag parameter, so a text box is always scaled from the cached tier.
            // Position, size and font change together.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            txtResize.Location = new System.Drawing.Point(txtResize.Location.X * iPercent / 100,
                                                          txtResize.Location.Y * iPercent / 100);
            txtResize.Size = new System.Drawing.Size(txtResize.Size.Width * iPercent / 100,
                                                     txtResize.Size.Height * iPercent / 100);
            txtResize.Font = chgFont(txtResize.Font, 3);
        }
        #endregion

        #region PictureBox
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(PictureBox)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(PictureBox pctResize, uint uintOwnResolution = 3)
        {
            // Picture boxes get position and size only; this method leaves the image itself alone,
            // and chgBitmap resizes images.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            pctResize.Location = new System.Drawing.Point(pctResize.Location.X * iPercent / 100,
                                                          pctResize.Location.Y * iPercent / 100);
            pctResize.Size = new System.Drawing.Size(pctResize.Size.Width * iPercent / 100,
                                                     pctResize.Size.Height * iPercent / 100);
        }
        #endregion

        #region Panel
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(Panel)
        //------------------------------------------------------------------------------
        /// <param name="pnlResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(Panel pnlResize, uint uintOwnResolution = 3)
        {
            // Scales both axes by the width percentage. chgPanel is different: it uses separate
            // width and height factors and leaves the location alone.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            pnlResize.Location = new System.Drawing.Point(pnlResize.Location.X * iPercent / 100,
                                                          pnlResize.Location.Y * iPercent / 100);
            pnlResize.Size = new System.Drawing.Size(pnlResize.Size.Width * iPercent / 100,
                                                     pnlResize.Size.Height * iPercent / 100);
        }
        #endregion

        #region Form
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(Form)
        //------------------------------------------------------------------------------
        /// <param name="frmResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgForm(Form frmResize, bool iCenterFlag, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            int iPercent = 100;
            int iWidthPercent;
            int iHeightPercent;
            // getRatio2 returns thousandths. Example: designed at tier 3 and shown at tier 1 gives
            // 2000 wide and 1950 high, so a 960×540 form becomes 1920×1053.
            iPercent = getRatio2(out iWidthPercent, out iHeightPercent, uintOwnResolution, bAutoFlag);
            // In the equal-tier case getRatio2 also sets both factors to 100, which as thousandths
            // would shrink the form to a tenth. That is why this check must stay ahead of the
            // multiplication.
            if (iPercent != 100)
            {
                // パネルサイズの設定
                frmResize.Size = new System.Drawing.Size(frmResize.Size.Width * iWidthPercent / 1000,
                                                         frmResize.Size.Height * iHeightPercent / 1000);
            }

            // 0:フルスクリーンモード
            if (ResizeFrm.getIniOpeMode() == 0)
            {
                // Full-screen mode: the form is borderless and always centred on the primary
                // screen. On an axis where the form is larger than the screen, it is placed at 0.
                frmResize.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

                int iScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int iScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                int iX = 0;
                // Example: a 1366-wide form on a 1920-wide screen gets X = (1920 − 1366) / 2 =
                // 277.
                if (iScreenWidth > frmResize.Size.Width)
                {
                    iX = (iScreenWidth - frmResize.Size.Width) / 2;
                }
                int iY = 0;
                if (iScreenHeight > frmResize.Size.Height)
                {
                    iY = (iScreenHeight - frmResize.Size.Height) / 2;
                }
                frmResize.Location = new Point(iX, iY);
            }
            // 1:窓モード
            else
            {
                // Windowed mode: the form gets a fixed dialog border, and it is moved only when
                // iCenterFlag is set; otherwise its location is left as it is.
                frmResize.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

                if (iCenterFlag)
                {
                    int iScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    int iScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                    int iX = 0;
                    if (iScreenWidth > frmResize.Size.Width)
                    {
                        iX = (iScreenWidth - frmResize.Size.Width) / 2;
                    }
                    int iY = 0;
                    if (iScreenHeight > frmResize.Size.Height)
                    {
                       iY = (iScreenHeight - frmResize.Size.Height) / 2;
                    }
                    frmResize.Location = new Point(iX, iY);
                }
            }
        }
        #endregion

        #region TabCtrl
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(TabControl)
        //------------------------------------------------------------------------------
        /// <param name="tbcResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgTabCtrl(TabControl tbcResize, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Position and size only; the tab pages inside and their controls are not touched
            // here.
            int iPercent = 100;
            iPercent = getRatio(uintOwnResolution, bAutoFlag);
            if (iPercent == 100) return;          // 変更なし
            tbcResize.Location = new System.Drawing.Point(tbcResize.Location.X * iPercent / 100,
                                                          tbcResize.Location.Y * iPercent / 100);
            tbcResize.Size = new System.Drawing.Size(tbcResize.Size.Width * iPercent / 100,
                                                     tbcResize.Size.Height * iPercent / 100);
        }
        #endregion

        #region TabPage
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(TabPage)
        //------------------------------------------------------------------------------
        /// <param name="tbpResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgTabPage(TabPage tbpResize, uint uintOwnResolution = 3)
        {
            int iPercent = 100;
            iPercent = getRatio(uintOwnResolution);
        }
        #endregion

        #region DataGridView
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(DataGridView)
        //------------------------------------------------------------------------------
        /// <param name="clsResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(DataGridView clsResize, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Unlike the Label overload, the fonts here are scaled from uintOwnResolution rather
            // than from tier 3, and all three cell styles are updated.
            int iPercent = getRatio(uintOwnResolution, bAutoFlag);
            if (iPercent == 100) return;          // 変更なし
            // 位置の更新
            clsResize.Location = new System.Drawing.Point(clsResize.Location.X * iPercent / 100,
                                                          clsResize.Location.Y * iPercent / 100);
            // サイズの設定
            clsResize.Size = new System.Drawing.Size(clsResize.Size.Width * iPercent / 100,
                                                     clsResize.Size.Height * iPercent / 100);

            // フォント変更
            clsResize.ColumnHeadersDefaultCellStyle.Font = chgFont(clsResize.ColumnHeadersDefaultCellStyle.Font, uintOwnResolution);
            clsResize.DefaultCellStyle.Font = chgFont(clsResize.DefaultCellStyle.Font, uintOwnResolution);
            clsResize.RowsDefaultCellStyle.Font = chgFont(clsResize.RowsDefaultCellStyle.Font, uintOwnResolution);

            // Header height and row template height are scaled as well, so rows added later take
            // the scaled height. Rows already in the grid keep their height.
            clsResize.ColumnHeadersHeight = clsResize.ColumnHeadersHeight * iPercent / 100;
            clsResize.RowTemplate.Height = clsResize.RowTemplate.Height * iPercent / 100;

            // 列サイズ
            for (int i = 0; i < clsResize.ColumnCount; i++)
            {
                // Hidden columns keep their width, so if they are shown later they appear at their
                // design width.
                if (clsResize.Columns[i].Visible == true)
                {
                    clsResize.Columns[i].Width = clsResize.Columns[i].Width * iPercent / 100;
                }
            }
        }
        
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(DataGridView)
        //------------------------------------------------------------------------------
        /// <param name="clsResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgDataGridObject(DataGridView clsResize, uint uintOwnResolution = 3)
        {
            // Same as the DataGridView chgObject overload, but without bAutoFlag and without
            // scaling the header or row heights.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし

            // 位置の更新
            clsResize.Location = new System.Drawing.Point(clsResize.Location.X * iPercent / 100,
                                                          clsResize.Location.Y * iPercent / 100);
            // サイズの設定
            clsResize.Size = new System.Drawing.Size(clsResize.Size.Width * iPercent / 100,
                                                     clsResize.Size.Height * iPercent / 100);

            // フォント変更
            clsResize.ColumnHeadersDefaultCellStyle.Font = chgFont(clsResize.ColumnHeadersDefaultCellStyle.Font, uintOwnResolution);
            clsResize.DefaultCellStyle.Font = chgFont(clsResize.DefaultCellStyle.Font, uintOwnResolution);
            clsResize.RowsDefaultCellStyle.Font = chgFont(clsResize.RowsDefaultCellStyle.Font, uintOwnResolution);

            // 列サイズ
            for (int i = 0; i < clsResize.ColumnCount; i++)
            {
                if (clsResize.Columns[i].Visible == true)
                {
                    clsResize.Columns[i].Width = clsResize.Columns[i].Width * iPercent / 100;
                }
            }
        }
        #endregion

        #region 透過を無効
        //------------------------------------------------------------------------------
        /// <summary>
        /// 0:フルスクリーンモード
        /// 画面内容を黒にする画面を表示させます。
        /// </summary>
        /// <param name="frm">Form型</param>
        /// <param name="parentfrm">Form型</param>
        public static void SetBackColorBlack(Form frm,Form parentfrm)
        {
            // Full-screen mode shows frm through FRMSemiTransparent. Windowed mode shows it as a
            // modal dialog owned by parentfrm, so this call blocks until the dialog closes.
            if (ResizeFrm.getIniOpeMode() == 0)
            {
                // 半透明専用フォームを作って表示する
                FRMSemiTransparent frmAlt = new FRMSemiTransparent(frm);
                frmAlt.Disp();
            }
            // 1:窓モード
            else
            {
                frm.ShowDialog(parentfrm);
            }
        }
        #endregion
        #endregion
        #region フォントサイズの変更

        //------------------------------------------------------------------------------
        /// <summary>
        ///フォントサイズの変更を行います。
        //------------------------------------------------------------------------------
        /// <param name="clsFont">Font型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>
        /// Font
        /// </returns>
        public static System.Drawing.Font chgFont(System.Drawing.Font clsFont, uint uintOwnResolution=3)
        {
            // Returns the same Font instance when no scaling is needed, so callers must not
            // dispose the result separately from the original. A style with no font of its own
            // (null) keeps inheriting one.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100 || clsFont == null) return clsFont;          // 変更なし
 
            // GetHeight is the font's line spacing in pixels. It is scaled in float arithmetic, so
            // nothing is truncated here.
            float w = clsFont.GetHeight()* iPercent /100;       
            
            // The scaled line spacing is turned back into an em size by multiplying by EmHeight
            // over LineSpacing in design units, and the new font is in pixels whatever unit the
            // original used. Example: 16 px line spacing at 200% gives 32 px, so the em size
            // becomes 32 × EmHeight / LineSpacing.
            Font f = new Font(clsFont.FontFamily, w * clsFont.FontFamily.GetEmHeight(clsFont.Style) / clsFont.FontFamily.GetLineSpacing(clsFont.Style), clsFont.Style, GraphicsUnit.Pixel);
            return f;
        }
        #endregion

        #region 画像のサイズ変更
        /// <summary>
        ///画像のサイズ変更(Image)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static System.Drawing.Image chgBitmap(System.Drawing.Image bmp, uint uintOwnResolution = 3)
        {
            // At 100% the same instance comes back; otherwise a new bitmap is returned, and the
            // caller still owns the original.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100)
            {
                // 変更なし
                return (bmp);
            }

            // Passing the int percentage selects the Image, int overload below.
            return (chgBitmap(bmp, iPercent));
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///画像のサイズ変更(Image)
        //------------------------------------------------------------------------------
        /// <param name="lblResize">Image型</param>
        /// <param name="uintOwnResolution">int型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static System.Drawing.Image chgBitmap(System.Drawing.Image bmp, int iImagePercent)
        {
            // 画像がnullの場合は復帰
            if (bmp == null)
            {
                return (bmp);
            }
            // 指定されたサイズを取得
            int iX = bmp.Width * iImagePercent / 100;
            // Sizes are truncated, so a 10×10 image at 71% becomes 7×7. A size that truncates to 0
            // makes the Bitmap constructor throw.
            int iY = bmp.Height * iImagePercent / 100;
            // 再度、リサイズしたImageオブジェクトを作成
            System.Drawing.Bitmap resizeBmp = new System.Drawing.Bitmap(iX, iY);
            // リサイズしたImageオブジェクト上に新しく描画する
            Graphics gr = Graphics.FromImage(resizeBmp);
            // ImageをiX * iYにリサイズ
            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            // Nearest-neighbour sampling copies pixels without blending them, so edges stay hard
            // and the result looks blockier.
            gr.DrawImage(bmp, 0, 0, iX, iY);
            // Only the Graphics is disposed; the new bitmap goes to the caller, who owns it.
            gr.Dispose();
            return (resizeBmp);
        }

        //------------------------------------------------------------------------------
        /// <summary>
        /// 画像に描かれているメッセージをリサイズする
        //------------------------------------------------------------------------------
        /// <param name="bmp">Bitmap型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>
        /// Image
        /// </returns>
        public static System.Drawing.Bitmap chgBitmap(System.Drawing.Bitmap bmp, uint uintOwnResolution = 3)
        {
            // Bitmap version of the same check, so callers that pass a Bitmap also get a Bitmap
            // back.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100)
            {
                // 変更なし
                return (bmp);
            }

            return (chgBitmap(bmp, iPercent));
        }

        /// <summary>
        /// Unlike the Image overload there is no null check, so a null bmp throws at bmp.Width.
        /// </summary>
        public static System.Drawing.Bitmap chgBitmap(System.Drawing.Bitmap bmp, int iImagePercent)
        {
            // 指定されたサイズを取得
            int iW = bmp.Width * iImagePercent / 100;
            int iH = bmp.Height * iImagePercent / 100;

            // 再度、リサイズしたImageオブジェクトを作成
            System.Drawing.Bitmap resultBmp = new Bitmap(iW, iH);
            // リサイズしたImageオブジェクト上に新しく描画する
            Graphics gr = Graphics.FromImage(resultBmp);
            // ImageをiW * iHにリサイズ
            // メッセージを描画するため、InterpolationModeを変更
            gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            gr.DrawImage(bmp, 0, 0, iW, iH);
            gr.Dispose();
            return (resultBmp);
        }
        #endregion
 
        #region 画面サイズの変更
        //------------------------------------------------------------------------------
        /// <summary>
        /// 現在のスタイルを取得します。(大：0、中：1、小：2)
        //------------------------------------------------------------------------------
        public static uint getResoIdx()
        {
            // Maps tiers 1 and 2 to indexes 0 and 1, and every other value to 2. Passing false
            // reads the cached tier without the screen-based lowering.
            switch (getIniResolution(false))
            {
                case 1:
                    return (0);
                case 2:
                    return (1);
                default:
                    return (2);
            }
        }

        ///
        /// <summary>
        ///フルスクリーン変更を行います
        //------------------------------------------------------------------------------
        /// <param name="frmMain">Form型</param>
        /// <param name="pnlContent">Panel型</param>
        public static void chgFullScreen(Form frmMain, Panel pnlContent)
        {
            // iniファイルからモードを取得
            // 0:フルスクリーンモード
            if (ResizeFrm.getIniOpeMode() == 0)
            {
                // ----------------
                // Formの状態を制御
                if (frmMain.WindowState == FormWindowState.Maximized)
                {
                    // Leaving Maximized first matters: assigning Maximized while the form is
                    // already maximized changes nothing, so the form is maximized again only after
                    // its border has been removed.
                    frmMain.WindowState = FormWindowState.Normal;
                }
                frmMain.FormBorderStyle = FormBorderStyle.None;
                frmMain.WindowState = FormWindowState.Maximized;

                int iScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                int iScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                int iX = 0;
                // The check compares the panel with the screen, but the offset is taken from the
                // form's size after maximizing. A panel larger than the screen on an axis stays at
                // 0 on that axis.
                if (iScreenWidth >= pnlContent.Size.Width)
                {
                    iX = (frmMain.Size.Width - pnlContent.Size.Width) / 2;
                }
                int iY = 0;
                if (iScreenHeight >= pnlContent.Size.Height)
                {
                    iY = (frmMain.Size.Height - pnlContent.Size.Height) / 2;
                }
                Point pOrg = new Point(iX, iY);

                pnlContent.Location = pOrg;
            }
        }

        #region Panel
        //------------------------------------------------------------------------------
        /// <summary>
        ///パネルサイズの変更を行います
        //------------------------------------------------------------------------------
        /// <param name="pnlResize">Panel型</param>
        /// <param name="uintOwnResolution">uint型</param>
        public static void chgPanel(System.Windows.Forms.Panel pnlResize, uint uintOwnResolution = 3)
        {
            // Changes only the panel's size, using separate width and height factors in
            // millionths; the location stays. Example: tier 2 to tier 1 gives 1920 × 1000000 /
            // 1366 = 1405563 and 1080 × 1000000 / 768 = 1406250, so a 1366×768 panel becomes
            // 1919×1080 after truncation.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            int iWidthPercent;
            int iHeightPercent;
            iPercent = getRatio(out iWidthPercent, out iHeightPercent, uintOwnResolution);
            // パネルサイズの設定
            pnlResize.Size = new System.Drawing.Size(pnlResize.Size.Width * iWidthPercent / 1000000,
                                                     pnlResize.Size.Height * iHeightPercent / 1000000);
        }
        #endregion

        #region UserControl
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(UserControl)
        //------------------------------------------------------------------------------
        /// <param name="objResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(UserControl objResize, uint uintOwnResolution = 3)
        {
            // Size is set before location here; both use the width percentage, and the font is
            // left alone.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            objResize.Size = new System.Drawing.Size(objResize.Size.Width * iPercent / 100,
                                                     objResize.Size.Height * iPercent / 100);
            objResize.Location = new System.Drawing.Point(objResize.Location.X * iPercent / 100,
                                                          objResize.Location.Y * iPercent / 100);
        }
        #endregion
        #endregion

        #region 倍率取得
        //------------------------------------------------------------------------------
        /// <summary>
        ///倍率取得(rusourcesとの倍率)
        //------------------------------------------------------------------------------
        /// <param name="uintOwnResolution">uint型:デザイン時のリソース（3：小、2：中、1：大）</param>
        /// <param name="bAutoFlag">bool:true表示画面の最大解像度による取得、 false:自送通知によるリサイズ</param>
        /// <returns>100%:変更なし</returns>
        private static int getRatio(uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Example: designed at tier 2 and shown at tier 3 gives 960 × 100 / 1366 = 70 (70.27
            // truncated), and the other way round gives 1366 × 100 / 960 = 142. Only widths are
            // compared, so both axes get the same factor.
            int iBaseReso;

            switch (uintOwnResolution)
            {
                // 1:LargeForm
                case 1:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    break;
            }
            int iUseReso;
            // Passing bAutoFlag through can lower the cached tier for every later caller, as
            // getIniResolution does.
            switch (getIniResolution(bAutoFlag))
            {
                // 1:LargeForm
                case 1:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    break;
            }

            // 倍率の取得
            if (iBaseReso == iUseReso)
            {
                // 等倍
                return (100);
            }
            // 解像度による変化は、横幅の比率となる。
            return(iUseReso * 100 / iBaseReso);
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///倍率取得(rusourcesとの倍率)
        //------------------------------------------------------------------------------
        /// <param name="iWidth">out:横倍率(1000000分率)</param>
        /// <param name="iHeight">out:縦倍率(1000000分率)</param>
        /// <param name="uintOwnResolution">デザイン時のリソース（1:大、2:中、3:小）</param>
        /// <param name="bAutoFlag">bool:MainForm起動時の画面解像度で取得する場合はtrue,</param>
        /// <returns>100%:変更なし</returns>
        private static int getRatio(out int iWidth, out int iHeight, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Factors here are in millionths, which avoids the truncation of the percentage form;
            // the largest product, 1920 × 1000000, still fits in an int.
            int iUseHeight;
            int iBaseHeight;
            int iUseReso;
            int iBaseReso;
            // 登録解像度サイズ
            switch (uintOwnResolution)
            {
                // 1:LargeForm
                case 1:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_SAMLL;
                    break;
            }

            // 現在の解像度サイズ
            switch (getIniResolution(bAutoFlag))
            {
                // 1:LargeForm
                case 1:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_SAMLL;
                    break;
            }

            // 倍率の取得
            if (iBaseHeight == iUseHeight)
            {
                // 等倍
                iWidth = 100;
                // In the equal case the out values are 100 rather than 1000000, so callers must
                // check the return value before using them.
                iHeight = 100;
                return (100);
            }

            // The return value is the width factor in millionths, which equals 100 only in the
            // equal case above.
            iWidth = iUseReso * 1000000 / iBaseReso;
            iHeight = iUseHeight * 1000000 / iBaseHeight;

            // 解像度による変化は、横幅の比率となる。
            return(iWidth);
        }

        //------------------------------------------------------------------------------
        /// <summary>
        ///倍率取得(デザインリソースとの倍率)
        //------------------------------------------------------------------------------
        /// <param name="iWidth">out:横倍率789/1000の場合は789が戻る</param>
        /// <param name="iHeight">out:縦倍率789/1000の場合は789が戻る</param>
        /// <param name="uintOwnResolution">デザイン時のリソース（1:大、2:中、3:小）</param>
        /// <param name="bAutoFlag">bool:MainForm起動時の画面解像度で取得する場合はtrue,</param>
        /// <returns>100:変更なし</returns>
        private static int getRatio2(out int iWidth, out int iHeight, uint uintOwnResolution = 3, bool bAutoFlag = false)
        {
            // Returns fixed thousandth factors for each pair of tiers instead of computing them.
            // chgForm only tests the return value against 100.
            int iUseHeight;
            int iBaseHeight;
            int iUseReso;
            int iBaseReso;
            // 登録解像度サイズ
            switch (uintOwnResolution)
            {
                // 1:LargeForm
                case 1:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iBaseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    iBaseHeight = ResizeFrm.FORM_SIZE_HEIGHT_SAMLL;
                    break;
            }

            // 現在の解像度サイズ
            switch (getIniResolution(bAutoFlag))
            {
                // 1:LargeForm
                case 1:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_LARGE;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_LARGE;
                    break;
                // 2:MiddleForm
                case 2:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_MIDDLE;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_MIDDLE;
                    break;
                // 3:SmallForm
                default:
                    iUseReso = ResizeFrm.FORM_SIZE_WIDTH_SMALL;
                    iUseHeight = ResizeFrm.FORM_SIZE_HEIGHT_SAMLL;
                    break;
            }

            // 倍率の取得
            if (iBaseHeight == iUseHeight)
            {
                // 等倍
                iWidth = 100;
                iHeight = 100;
                return (100);
            }

            // 1920 - 1366
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_LARGE && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_MIDDLE)
            {
                // Design 1920 shown at 1366: a 1920×1080 form becomes 1344×754 (1920 × 700 / 1000
                // and 1080 × 699 / 1000).
                iWidth = 700; 
                iHeight = 699; 
                return (700);
            }

            // 1920 - 960
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_LARGE && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_SMALL)
            {
                iWidth = 500;
                iHeight = 500;
                return (500);
            }

            // 1366 - 960
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_MIDDLE && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_SMALL)
            {
                iWidth = 700;
                iHeight = 699;
                return (700);
            }

            // 1366 - 1920
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_MIDDLE && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_LARGE)
            {
                iWidth = 1415;
                iHeight = 1400;
                return (1400);
            }

            // 960 - 1920
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_SMALL && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_LARGE)
            {
                // Design 960 shown at 1920: a 960×540 form becomes 1920×1053.
                iWidth = 2000;
                iHeight = 1950;
                return (1998);
            }
            
            // 960 - 1366
            if (iBaseReso == ResizeFrm.FORM_SIZE_WIDTH_SMALL && iUseReso == ResizeFrm.FORM_SIZE_WIDTH_MIDDLE)
            {
                iWidth = 1415;
                iHeight = 1399;
                return (1399);
            }

            // Reached only for a pair not listed above; with three tiers, every unequal pair has
            // its own entry.
            iWidth = 100;
            iHeight = 100;
            return (100);
        }
        #endregion

        #region オブジェクトのサイズ変更

        #region RichTextBox
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(RichTextBox)
        //------------------------------------------------------------------------------
        /// <param name="objResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(RichTextBox objResize, uint uintOwnResolution = 3)
        {
            // Size, location and font are all scaled; the font again uses tier 3 as its design
            // tier.
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            objResize.Size = new System.Drawing.Size(objResize.Size.Width * iPercent / 100,
                                                     objResize.Size.Height * iPercent / 100);
            objResize.Location = new System.Drawing.Point(objResize.Location.X * iPercent / 100,
                                                          objResize.Location.Y * iPercent / 100);

            // フォント変更
            objResize.Font = chgFont(objResize.Font, 3);
        }
        #endregion
        #endregion

        #region MonthCalendar
        //------------------------------------------------------------------------------
        /// <summary>
        ///オブジェクトのサイズ変更(MonthCalendar)
        //------------------------------------------------------------------------------
        /// <param name="objResize">object型</param>
        /// <param name="uintOwnResolution">uint型</param>
        /// <returns>0:Form　1:LargeForm</returns>
        public static void chgObject(MonthCalendar objResize, uint uintOwnResolution = 3)
        {
            int iPercent = getRatio(uintOwnResolution);
            if (iPercent == 100) return;          // 変更なし
            // ClientSize is set from the scaled outer Size, so any border is added on top of the
            // scaled value. Location and font are scaled after it.
            objResize.ClientSize = new System.Drawing.Size(objResize.Size.Width * iPercent / 100,
                                                     objResize.Size.Height * iPercent / 100);
            objResize.Location = new System.Drawing.Point(objResize.Location.X * iPercent / 100,
                                                          objResize.Location.Y * iPercent / 100);

            // フォント変更
            objResize.Font = chgFont(objResize.Font, 3);
        }
        #endregion
    }
}
