/*
 * Static helpers shared by the applications: input checks for text boxes and strings (required,
 * full-width, katakana, Shift_JIS range, hex, IP address), paging filters and date labels, and
 * reading settings from a per-user INI file into a DtObjCommonParam. It also has combo box
 * binding, image, sound and colour helpers, and conversion of a 1-bit BMP into packed rows. The
 * INI path is built from the per-user application data folder, and getIniFileData reports failures
 * through LastError and ErrorLog and returns FuncResult codes rather than throwing. The BMP
 * conversion ends by calling chgBmpUpSideDown.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace REPLYCOMMON
{
    public class Util
    {
        /// <summary>
        /// INIファイルにて、指定されたセクションのキーの値を取得します(文字列)。
        /// </summary>
        /// <param name="lpAppName">[in]セクション名を指定します。</param>
        /// <param name="lpKeyName">[in]キー名を指定します。</param>
        /// <param name="lpDefault">[in]キーが見つからなかった時に返される初期値を指定します。</param>
        /// <param name="lpReturnedString">[ou]キーの値が返されるバッファを指定します。</param>
        /// <param name="nSize">[in]lpReturnedStringのバッファサイズを指定します。</param>
        /// <param name="lpFileName">[in]INIファイルの名前を指定します。</param>
        /// <returns>lpReturnedStringにコピーされた文字列の文字数を返します。</returns>
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);


        /// <summary>
        /// INIファイルにて、指定されたセクションのキーの値を取得します(数値)。
        /// </summary>
        /// <param name="lpAppName">[in]セクション名を指定します。</param>
        /// <param name="lpKeyName">[in]キー名を指定します。</param>
        /// <param name="lpDefault">[in]キーが見つからなかった時に返される初期値を指定します。</param>
        /// <param name="lpFileName">[in]INIファイルの名前を指定します。</param>
        /// <returns>整数値を返します。</returns>
        [DllImport("kernel32.dll")]
        private static extern uint GetPrivateProfileInt(
            string lpAppName,
            string lpKeyName,
            int nDefault,
            string lpFileName);


        /// <summary>
        /// Values 0, 1 and 2 in order; setPryDay compares its int flag against them.
        /// </summary>
        public enum PRTDAY
        {
            SYSTEM,
            BEFORE,
            NEXT
        }

        /// <summary>
        /// tbModeの必須チェック
        /// </summary>
        /// <param name="txtobj">対象オブジェクト</param>
        /// <returns>false:NG, true：OK</returns>
        public static bool chkHissu(TextBox txtobj)
        {
            // Puts focus back on the empty box; whitespace-only text counts as filled.
            if ("" == txtobj.Text)
            {
                txtobj.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 全角のチェック(Shift-JIS前提）
        /// </summary>
        /// <param name="strChkMoji">対象文字列</param>
        /// <returns>全角の場合：True　半角等の場合：False</returns>
        public static bool chkZenkaku(string strChkMoji)
        {
            Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
            // Every character must take exactly 2 bytes in Shift_JIS: "ＡＢ" is 2 characters and 4
            // bytes, so true; "Aあ" is 3 bytes, so false. An empty string gives 0 = 0 and returns
            // true.
            int len = sjisEnc.GetByteCount(strChkMoji);     // バイト数を取得

            if (len != (strChkMoji.Length * 2))
            {
                // バイト数が文字数の2倍でないので、半角文字を含む
                return false;
            }
            return true;
        }

        /// <summary>
        /// 全角のカタカナチェック
        /// </summary>
        /// <param name="strChkMoji">対象文字列</param>
        /// <returns>全角の場合：True　全角カタカナ以外の場合：False</returns>
        public static bool chkZenKata(string strChkMoji)
        {
            // The class runs from small ァ to the long-vowel mark ー, which also takes in ・ between
            // them; half-width katakana and hiragana fail, and so does an empty string because of
            // the +.
            return Regex.IsMatch(strChkMoji, "^[ァ-ー]+$");
        }

        /// <summary>
        /// ページングに使用するFilterとページ情報の取得
        /// </summary>
        /// <param name="iCurrentPage">現在ページ</param>
        /// <param name="iPageLineMax">一ページ最大数</param>
        /// <param name="iTotalPage">トータルページ数</param>
        /// <param name="strFilter">Bindingに使用するFilter</param>
        /// <param name="strPageInfo">ページ情報画面の文字列</param>
        public static void getPageInfo(int iCurrentPage, int iPageLineMax, int iTotalPage, ref string strFilter, ref string strPageInfo)
        {

            //Filterの取得
            int iMinLineNo = (iCurrentPage - 1) * iPageLineMax + 1;
            // Rows are numbered by a sortkey column from 1: page 3 with 20 rows per page gives
            // "sortkey >= 41 and sortkey <= 60". The filter is set even when iTotalPage is 0 or
            // less; then only the page text is cleared.
            int iMaxLineNo = (iCurrentPage) * iPageLineMax;

            strFilter = "sortkey >= " + iMinLineNo.ToString() + " and sortkey <= " + iMaxLineNo.ToString();

            //ページ情報の取得
            if (iTotalPage > 0)
            {
                // StrConv Wide turns the digits full-width, so total 12 and page 3 appear as １２
                // and ３.
                strPageInfo = "全 "
                             + Strings.StrConv(iTotalPage.ToString(), VbStrConv.Wide, 0)
                             + "ページ中...　"
                              + Strings.StrConv(iCurrentPage.ToString(), VbStrConv.Wide, 0)
                              + "ページ目を表示";
            }
            else
            {
                strPageInfo = "";
                return;
            }
        }

         /// <summary>
        /// 設定日の取得処理
        /// </summary>
        /// <param name="iDayCtlFlg">照会日範囲制御フラグ</param>
        /// <param name="prtDateTime">設定日格納先</param>
        public static void setPryDay(int iDayCtlFlg, ref DateTime prtDateTime, out string strDate)
        {
            // Any flag other than 0 or 1 takes the next-day branch. SYSTEM ignores the incoming
            // date, while BEFORE and NEXT move the caller's date by one day, so repeated calls
            // keep stepping.
            if (iDayCtlFlg == (int)PRTDAY.SYSTEM)
            {
                // 0:システム日の設定
                prtDateTime = DateTime.Today;
            }
            else if (iDayCtlFlg == (int)PRTDAY.BEFORE)
            {
                //1:前日の設定
                prtDateTime = prtDateTime.AddDays(-1);
            }
            else
            {
                //2:翌日の設定
                prtDateTime = prtDateTime.AddDays(1);
            }
            // The day-of-week part (ddd) comes from the current culture.
            strDate = prtDateTime.ToString("yyyy年MM月dd日(ddd)");
        }

        /// <summary>
        /// シフトJISのチェック
        /// </summary>
        /// <param name="strObj">対象文字列</param>
        /// <param name="strNg">NG文字を返すView変数</param>
        /// <returns>true:OK,false:NG</returns>
        public static bool chkShiftJis(string strObj, ref string strNg)
        {
            // Walks the Shift_JIS bytes two at a time and joins each pair big-endian, so bytes
            // 0x82 0xA0 become 0x82A0, which must lie from INI_DEF.SHIFTJIS_FROM to SHIFTJIS_TO.
            // Pairs are taken from the start of the byte array. An odd byte count leaves one byte,
            // returned in strNg as NG; an empty string returns true.
            strNg = string.Empty;

            //変換処理
            byte[] cBytes;
            Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS"); 

            cBytes = sjisEnc.GetBytes(strObj);
            

            for (int i = 0; i < cBytes.Length; i += 2)
            {
                if (i + 1 >= cBytes.Length)
                {
                    //1バイト文字が残った場合はNG
                    strNg = Encoding.GetEncoding(932).GetString(cBytes, i, 1);
                    return false;
                }
                ushort usTmp = (ushort)((cBytes[i] << 8) + cBytes[i+1]);
                if(usTmp < INI_DEF.SHIFTJIS_FROM || usTmp > INI_DEF.SHIFTJIS_TO)
                {
                    //エラー文字を変換して、表示する
                    byte[] cErrBytes = new byte[2];
                    cErrBytes[0] = cBytes[i];
                    cErrBytes[1] = cBytes[i+1];
                    // Code page 932 is the Windows Shift_JIS variant; the failing pair is decoded
                    // back to text so the caller can show which character was rejected.
                    strNg = Encoding.GetEncoding(932).GetString(cErrBytes);

                    return false;

                }
            }
            return true;
        }

        /// <summary>
        /// 16進数文字列チェック
        /// </summary>
        /// <param name="strChkMoji">判定文字列</param>
        /// <returns>true:全て１６進数文字,false:１６進数文字以外の文字列あり</returns>
        public static bool chkHexString(string strChkMoji)
        {
            // Null and empty both fail; Uri.IsHexDigit accepts 0-9, a-f and A-F, so "1aF" is true
            // and "0x1F" false.
            if (string.IsNullOrEmpty(strChkMoji))
            {
                return false;
            }
            foreach (char cChar in strChkMoji)
            {
                if (!Uri.IsHexDigit(cChar))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// アプリケーションデータ保存ディレクトリを取得する
        /// ※インストーラ(msi)ではディレクトリパスを直接記載。
        /// </summary>
        /// <returns>文字列</returns>
        public static string getExecuteDirectoryPath()
        {
            // Joins the per-user local application data folder with Application.ProductName, so
            // each product gets its own folder for that user.
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + Application.ProductName;
            //フォルダパス
            //・xpの場合
            //C:\Documents and Settings\[ユーザ名]\Local Settings\Application Data
            //・Winsows 7の場合
            //C:\Users\[ユーザ名]\AppData\Local
        }


        /// <summary>
        /// iniファイルのパスを取得する。
        /// </summary>
        /// <returns></returns>
        public static string getINIFilePath()
        {
            //ドキュメントフォルダ等、ユーザ権限の所在が確認できるファイルなら何処でもOK；
            // 現在は情報開示先を分けるため、ユーザディレクトリの下にAppの名前でフォルダを作ってその下に置くようにしている。
            return getExecuteDirectoryPath() + "\\" + INI_DEF.INI_FILENAME;
        }


        /// <summary>
        /// IPAddressの書式チェック
        /// </summary>
        /// <param name="strIP">IPアドレス</param>
        /// <returns></returns>
        public static bool isIPAddress(string strIP)
        {
            // IPAddress.Parse also accepts IPv6 text and shortened IPv4 forms such as "10.1", so
            // this is looser than CheckIpString, which requires four dotted decimal parts.
            try
            {
                System.Net.IPAddress.Parse(strIP);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// INIファイルから必要な値と取得
        /// </summary>
        /// <param name="refDataParam"></param>
        /// <returns></returns>
        public static uint getIniFileData( DtObjCommonParam refDataParam)
        {
            // Each Int read falls back to its default when the key or file is missing, and each
            // String read to its default text. Only operation mode, resolution and send-message
            // display are range-checked; a failing check sets LastError and returns F_NG at once,
            // leaving refDataParam holding the values read before it.
            String strFilePath = "";

            // One 64-character buffer is reused for every string read; a longer value is cut short
            // by GetPrivateProfileString to fit it.
            var output = new StringBuilder(64);      // 結果を受け取るためのStringBuilderのインスタンス（文字列のバッファを渡す）

            strFilePath = getINIFilePath();


            try
            {
                //動作モード
                int iOperationMode = (int)GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.OPERATION_MODE, 0, strFilePath);
                if (iOperationMode != INI_DEF.DEF_OPERATIN_MODE_FULL && iOperationMode != INI_DEF.DEF_OPERATIN_MODE_WINDOW)
                {
                    LastError.Set("W90001020");
                    LastError.SetMessage("iniファイルの動作モードに想定外の値が設定されていました。\r\niniファイルが壊れている可能性があります。");
                    return (uint)FuncResult.F_NG;
                }
                refDataParam.iOperationMode = iOperationMode;

                //動作画面解像度
                int iResolution = (int)GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.RESOLUTION, 0, strFilePath);
                if (iResolution != INI_DEF.DEF_RESOLUTION_AUTO && iResolution != INI_DEF.DEF_RESOLUTION_LARGE && iResolution != INI_DEF.DEF_RESOLUTION_MIDDLE && iResolution != INI_DEF.DEF_RESOLUTION_SMALL)
                {
                    LastError.Set("W90001021");
                    LastError.SetMessage("iniファイルの画面モードに想定外の値が設定されていました。\r\niniファイルが壊れている可能性があります。");
                    return (uint)FuncResult.F_NG;
                }
                refDataParam.iResolution = iResolution;


                //確認メッセージ表示
                int iSendMsgDisp = (int)GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.SEND_MSG_DISP, 1, strFilePath);
                if (iSendMsgDisp != INI_DEF.DEF_SEND_MSG_MODE_DISP && iSendMsgDisp != INI_DEF.DEF_SEND_MSG_MODE_NODISP)
                {
                    LastError.Set("W90001022");
                    LastError.SetMessage("iniファイルの確認メッセージ表示有無に想定外の値が設定されていました。\r\niniファイルが壊れている可能性があります。");
                    return (uint)FuncResult.F_NG;
                }
                //確認メッセージ表示
                refDataParam.iSendMsgDisp = iSendMsgDisp;



                // Communication settings default to 10 and 3, and the message maximum below to
                // 500; none of these is range-checked.
                int iResLatency = (int)GetPrivateProfileInt(INI_DEF.COMM_INFO, INI_DEF.RES_LATENCY, 10, strFilePath);
                refDataParam.iResLatency = iResLatency;

                int iRetryCount = (int)GetPrivateProfileInt(INI_DEF.COMM_INFO, INI_DEF.RETRY_COUNT, 3, strFilePath);
                refDataParam.iRetryCount = iRetryCount;

                int iMsgMaxCount = (int)GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.MSGMAXCOUNT, 500, strFilePath);
                refDataParam.iMsgMaxCount = iMsgMaxCount;

                int iSpecificMsgCodeType = (int)GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.MSGCODETYPE, 0, strFilePath);
                refDataParam.iSpecificMsgCodeType = iSpecificMsgCodeType;

                //遠隔ホスト関連
                GetPrivateProfileString(INI_DEF.REMOTE_INFO, INI_DEF.HOST_NAME, "", output, (uint)output.Capacity, strFilePath);
                String strHostName = output.ToString();
                refDataParam.strHostName = strHostName;

                GetPrivateProfileString(INI_DEF.REMOTE_INFO, INI_DEF.SERVER_IP, "", output, (uint)output.Capacity, strFilePath);
                String strServerIP = output.ToString();
                refDataParam.strServerIP = strServerIP;

                GetPrivateProfileString(INI_DEF.REMOTE_INFO, INI_DEF.SERVER_PORT, "", output, (uint)output.Capacity, strFilePath);
                String strServerPort = output.ToString();
                refDataParam.strServerPort = strServerPort;

                //動作録遠隔区分
                uint iLocalRemote = GetPrivateProfileInt(INI_DEF.ETC_INFO, INI_DEF.LOCAL_REMOTE, 0, strFilePath);
                // GetPrivateProfileInt returns uint, so the value is cast to int when stored.
                refDataParam.iLocalRemote = (int)iLocalRemote;

                //アンドン制御関連
                GetPrivateProfileString(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_REGISTERCODE, "", output, (uint)output.Capacity, strFilePath);
                String strAndonRegisterCode = output.ToString();
                refDataParam.strAndonRegisterCode = strAndonRegisterCode;
                
                GetPrivateProfileString(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_SERVER_IP, "", output, (uint)output.Capacity, strFilePath);
                String strAndonServerIPAddress = output.ToString();
                refDataParam.strAndonServerIPAddress = strAndonServerIPAddress;

                // The andon port is the only string read with a non-empty default, "4001".
                GetPrivateProfileString(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_SERVER_PORT, "4001", output, (uint)output.Capacity, strFilePath);
                String strAndonServerPort = output.ToString();
                refDataParam.strAndonServerPort = strAndonServerPort; 

                GetPrivateProfileString(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_DIVICE_No, "", output, (uint)output.Capacity, strFilePath);
                String strAndonDiviceNo = output.ToString();
                refDataParam.strAndonDiviceNo = strAndonDiviceNo;

                GetPrivateProfileString(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_CHAR_ATTRIBUTE, "", output, (uint)output.Capacity, strFilePath);
                String strAndonCharAttribute = output.ToString();
                refDataParam.strAndonCharAttribute = strAndonCharAttribute;

                uint iAndonDisplayTime = GetPrivateProfileInt(INI_DEF.ANDON_CONTROLITEM, INI_DEF.ANDON_DISPLAY_TIME, 0, strFilePath);
                refDataParam.iAndonDisplayTime = (int)iAndonDisplayTime;      

            }
            catch (Exception e)
            {
                ErrorLog.Instance.WriteLine("F00000000", "getIniFileData", e.Message);
                LastError.Set(ECODE.F90000005);
                LastError.SetMessage("エクセプションを検出");
                return (uint)FuncResult.F_NG;
            }

            // The COM port is read in its own try, so a missing port is reported as
            // F_COM_PORT_NOT_SELECT rather than F_NG; every other setting is already stored by
            // then. A stored value of 3 becomes "COM3".
            try
            {
                //COM設定
                GetPrivateProfileString(INI_DEF.COMM_INFO, INI_DEF.COM_PORT, "", output, (uint)output.Capacity, strFilePath);
                String strComPort = output.ToString();
                if (strComPort.Equals(String.Empty))
                {
                    refDataParam.strComPort = "";
                    LastError.Set("W90001023");
                    LastError.SetMessage("接続ＣＯＭポートが未選択です。");
                    return (uint)FuncResult.F_COM_PORT_NOT_SELECT;
                }
                refDataParam.strComPort = "COM" + strComPort;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.WriteLine(ECODE.F90000005, "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                LastError.Set(ECODE.F90000005);
                LastError.SetMessage("エクセプションを検出");
                return (uint)FuncResult.F_NG;
            }
            // F_OK is returned only after every setting and the COM port were read.
            return (uint)FuncResult.F_OK;
   

        }


        /// <summary>
        /// 全角文字をint型にnewします。
        /// </summary>
        /// <param name="strWideString"></param>
        /// <returns></returns>
        public static int convWideStrToInt(string strWideString)
        {
            // StrConv Narrow turns full-width digits into ASCII first: "１２３" becomes "123" and
            // then 123. int.Parse throws FormatException for anything that is not a number after
            // conversion.
            String strNarrowString = Strings.StrConv(strWideString, VbStrConv.Narrow, 0);
            return int.Parse(strNarrowString);
        }



        /// <summary>
        /// ComboBoxにSNOのデータセットを行います。
        /// </summary>
        /// <param name="cmbMakeCmb">コンボボックスの名称</param>
        /// <param name="strDataArray">コンボデータの入っている配列(第一添字：必要データ数 第二添字：ID/Name)</param>
        /// <param name="strSelectItem">コンボ初期表示で選択する項目</param>
        public static void setCmbBoxList(ComboBox cmbMakeCmb, string[,] strDataArray, string strSelectItem)
        {
            System.Data.DataTable dt = new System.Data.DataTable();

            //数値エリアに数値(int)型をセットしたいときは便宜的に配列添字２に数値(int)型を入れる
            dt.Columns.Add("ID", System.Type.GetType("System.String"));     //表示値
            dt.Columns.Add("NAME", System.Type.GetType("System.String"));    //表示名


            // Row i takes column 0 of the array as ID and column 1 as NAME; any further columns
            // are ignored.
            for (int i = 0; i < strDataArray.GetLength(0); i++)
            {
                System.Data.DataRow dr = dt.NewRow();
                dr["ID"] = strDataArray[i, 0];
                dr["NAME"] = strDataArray[i, 1];

                dt.Rows.Add(dr);
            }

            dt.AcceptChanges();


            cmbMakeCmb.DataSource = dt;
            cmbMakeCmb.DisplayMember = "NAME";          //表示名
            cmbMakeCmb.ValueMember = "ID";                 //表示値

            // Set after DataSource and ValueMember, so it is matched against the ID column.
            cmbMakeCmb.SelectedValue = strSelectItem;
        }


        /// <summary>
        /// ファイルから取得してimgを作る
        /// </summary>
        /// <param name="filename">対象フォルダ</param>
        /// <returns></returns>
        public static System.Drawing.Image CreateImage(string filename)
        {
            System.Drawing.Image img;
            // An image from a stream needs that stream for its whole life: a copy is returned, so
            // the file is closed on every path.
            using (System.IO.FileStream fs = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            using (System.Drawing.Image src = System.Drawing.Image.FromStream(fs))
            {
                // The file is opened read-only and nothing here catches errors, so a missing or
                // unreadable file throws to the caller.
                img = new System.Drawing.Bitmap(src);
            }
            return img;
        }

        /// <summary>
        /// ビットマップのデータサイズを取得する処理
        /// </summary>
        /// <param name="bmp">[in]ビットマップ</param>
        /// <returns>データサイズ</returns>
        public static long getBitmapDataSize(System.Drawing.Bitmap bmp)
        {
            long size = 0;
            System.Drawing.ImageConverter conv = new System.Drawing.ImageConverter();

            // ImageConverter encodes the bitmap into the bytes of an image file.
            byte[] bf = (byte[])conv.ConvertTo(bmp, typeof(byte[]));

            // Reads the 4-byte little-endian value at offset 10, which in a BMP file header is
            // where pixel data starts, and subtracts it from the total length: an offset of 1078
            // in a 9078-byte file gives 8000.
            size = bf.Length - BitConverter.ToUInt32(bf, 10);
            return size;
        }


        /// <summary>
        /// サウンドデータを取得する
        /// </summary>
        /// <param name="strFileName">ファイル名</param>
        /// <returns>サウンドデータ</returns>
        public static byte[] getSoundData(string strFileName)
        {
            byte[] bfData;
            // The sound file is looked up in the per-user application data folder, not next to the
            // executable.
            string strFilePath = getExecuteDirectoryPath() + "\\" + strFileName;
            try
            {
                System.IO.FileStream fs = new System.IO.FileStream(strFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                bfData = new byte[fs.Length];
                fs.Read(bfData, 0, bfData.Length);
                fs.Close();
            }
            catch
            {
                // Any failure, from a missing file to a read error, yields null, so callers have
                // to check for null rather than catch.
                bfData = null;
            }
            return bfData;

        }


        /// <summary>
        /// 色を選択する
        /// </summary>
        /// <param name="initColor">デフォルト色</param>
        /// <returns>選択した色</returns>
        public static System.Drawing.Color SelectColor(System.Drawing.Color initColor)
        {
            using (var colorDialog = new ColorDialog())
            {
                //色の初期値を設定する
                colorDialog.Color = initColor;
                //純色から色を選択することはできない
                colorDialog.AllowFullOpen = false;
                //純色のみを設定できないように指定
                colorDialog.SolidColorOnly = true;

                // ダイアログを表示する
                colorDialog.ShowDialog();

                // The DialogResult is not examined; cancelling leaves Color at initColor, so the
                // caller gets the initial colour back.
                return colorDialog.Color;
            }
        }



        /// <summary>
        /// BMP白黒の24BitデータをOZV用に変換する処理
        /// </summary>
        /// <param name="bBmp">[in]BMPファイルのフルデータ</param>
        /// <param name="bCnvDat">[out]パレットを除いて並び順を上下反転させたデータ</param>
        /// <returns>F_OK：正常 F_NG：異常</returns>
        public static uint convBMPBWtoPritador(byte[] bBmpWB, out byte[] bCnvDat)
        {
            // Reads the BMP header fields directly: width at offset 18, signed height at 22 and
            // pixel-data offset at 10. The row math treats each pixel as 1 bit, since width is
            // divided by 8.
            bool fReverse = false;

            bCnvDat = null;

            // 横幅を取得
            uint uiWidth = BitConverter.ToUInt32(bBmpWB, 18);

            int iTemp = BitConverter.ToInt32(bBmpWB, 22);

            // 高さを取得
            if (iTemp < 0)
            {
                // A negative height marks a top-down bitmap; the absolute value is the row count,
                // and fReverse tells chgBmpUpSideDown the rows are already top to bottom.
                iTemp = Math.Abs(iTemp);
                fReverse = true;
            }

            uint uiHeight = (uint)iTemp;

            // 画像データの開始位置を取得
            uint uiOffset = BitConverter.ToUInt32(bBmpWB, 10);


            // ビットマップデータサイズの取得 (whole bytes per row)
            uint uiBitmapSize = ((uiWidth + 7) / 8) * uiHeight;

            //データ取得領域を初期化
            bCnvDat = new byte[(int)uiBitmapSize];

            // 出力用の一時バッファを初期化
            int iOutPotsion = 0;
            int iPoints = 0;
            // iMod is the number of data bytes per row, rounded up, so a last byte that is only
            // partly used is kept. BMP rows are padded to 4 bytes. For example width 40 gives iMod
            // 5 and iLoopOver 8, and width 33 the same.
            int iMod = ((int)uiWidth + 7) / 8;
            int iLoopOver = ((iMod % 4) == 0) ? iMod : ((iMod / 4) + 1) * 4;

            // Walks every byte after the pixel offset; the position iPoints % iLoopOver inside a
            // padded row decides whether it is data or padding. With width 33 and height 2, iMod
            // is 5 and iLoopOver 8, so source bytes 0-4 and 8-12 are copied and 5-7 and 13-15
            // dropped, leaving 10 bytes.
            while (iPoints < bBmpWB.Length - uiOffset)
            {
                int iPadingPots = iPoints % iLoopOver;
                if (iPadingPots < iMod)
                {
                    bCnvDat[iOutPotsion] = bBmpWB[uiOffset + iPoints];
                    iPoints++;
                    iOutPotsion++;
                }
                else
                {
                    iPoints++;
                }
            }

            // BMP rows are normally stored bottom row first; this reorders them so the top row
            // comes first, unless the header already said top-down.
            uint ret = chgBmpUpSideDown(fReverse, uiHeight, ref bCnvDat);

            if (ret != (uint)FuncResult.F_OK)
            {
                ErrorLog.Instance.WriteLine("F00000000", "UtilPritador_convBMPBWtoPritador:001", "");
                return (uint)FuncResult.F_NG;
            }

            return (uint)FuncResult.F_OK;
        }


        /// <summary>
        /// OZV用にBMPデータの反転メソッド
        /// </summary>
        /// <param name="bBmp">[in]ビットマップ</param>
        /// <returns>自トレイトの正常性 F_OK：正常 F_NG：異常</returns>
        private static uint chgBmpUpSideDown(bool fReverse, uint uiHeight, ref byte[] bBmp)
        {
            try
            {
                // Top-down data is already in the wanted order and is left as it is.
                if (fReverse)
                {
                    return (uint)FuncResult.F_OK;
                }

                // Row width comes from the buffer, not the header: 10 bytes over height 2 gives 5
                // per row. A height of 0 throws DivideByZeroException here, which the catch turns
                // into F_NG.
                uint uiLine = (uint)bBmp.Length / uiHeight;

                byte[] bTemp = new byte[bBmp.Length];
                uint ui;
                uint uj;
                uint uk;

                for (ui = 0; ui < uiHeight; ui++)
                {
                    // Output row ui comes from source row (height - 1 - ui): with height 3, output
                    // row 0 copies source row 2 and output row 2 copies source row 0.
                    uj = uiLine * ((uiHeight - 1) - ui);

                    for (uk = 0; uk < uiLine; uk++)
                    {
                        bTemp[(ui * uiLine) + uk] = bBmp[uj + uk];
                    }
                }

                // Replaces the caller's array through ref with the reordered copy.
                bBmp = bTemp;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.WriteLine(ECODE.F90000005, "[" + e.Source + ":" + e.StackTrace + "]", "[" + EXCEPTION.HResult(e).ToString("X8") + "]" + e.Message);
                LastError.Set(ECODE.F90000005);
                LastError.SetMessage("エクセプションを検出[" + ECODE.F90000005 + "]" + e.Message);
                return (uint)FuncResult.F_NG;
            }

            return (uint)FuncResult.F_OK;
        }

        /// <summary>
        /// 標示領域を含まないメッセージの文字列バイト数取得処理
        /// コントローラへ送信する文字列の情報量を数えるため
        /// </summary>
        /// <param name="strChkring">数えたい文字列</param>
        /// <returns>バイト数</returns>
        public static int getByteCount(string strChkring)
        {
            // Under Shift_JIS a full-width character counts 2 bytes and an ASCII character 1, so
            // "AＢ" gives 3.
            return System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(strChkring);
        }

        /// <summary>
        /// 文字列に制御コードが含まれていたら16進2桁表記文字列に変え"[]"で包む
        /// 制御コードの代表例として無線装置への項目評価Noに制御コードが含まれていると、ログに思わぬ影響が出ることがあったため処理を追加した
        /// </summary>
        /// <param name="stext">修正対象文字列</param>
        /// <returns>文字列変更結果</returns>
        public static string ChangeControlDataToASC(string stext)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < stext.Length; i++)
            {
                string s = stext.Substring(i, 1);
                char c = s[0];
                // Covers control characters 0 to 31 and DEL (127): "A\nB" becomes "A[0A]B".
                // Characters above 127 pass through unchanged.
                if ((('\0' <= c) && (c <= 31)) || (c == (char)127))
                {
                    byte b = System.Convert.ToByte(c);
                    string sasc = ToHexString(b);
                    sb.Append("[" + sasc + "]");
                }
                else
                {
                    sb.Append(s);
                }
            }

            // An empty input leaves sb empty, so the original string is returned; any non-empty
            // input is rebuilt in full.
            if (sb.Length > 0)
            {
                stext = sb.ToString();
            }
            return stext;
        }

        /// <summary>
        /// byte値を16進2桁表記文字列に変える処理
        /// </summary>
        /// <param name="bytes">数値（たいして16を超える領域は見ていないので注意）</param>
        /// <returns>16進2桁表記文字列</returns>
        public static string ToHexString(byte bytes)
        {
            StringBuilder sb = new StringBuilder();
            sb.Capacity = 2;
            // Pads a single hex digit to two: 10 gives "0A" and 255 gives "FF", so the result is
            // always two characters.
            if (bytes < (byte)16)
            {
                sb.Append('0');
            }
            string s16 = bytes.ToString("X");
            sb.Append(s16);
            return sb.ToString();
        }

        /// <summary>
        /// IPアドレス文字列が正しく記載されているかチェックする処理
        /// </summary>
        /// <param name="str">文字列</param>
        /// <returns>true:OK false:NG</returns>
        public static bool  CheckIpString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            if ((str.Length < 7) || 15 < str.Length)
            {
                return false;
            }

            // 適当な正規表現でIP文字列っぼいか判定する
            const string PATTERN = @"^(\d+)\.(\d+)\.(\d+)\.(\d+)$";
            var match = System.Text.RegularExpressions.Regex.Match(str, PATTERN);
            if (match.Success)
            {
                for (var i = 1; i < 5; ++i)
                {
                    if (!isInByteRange(match.Groups[i].Value)) return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 文字列がbyteの範囲の数値か判定する
        /// </summary>
        /// <returns>true:範囲内 false:範囲外</returns>
        private static bool isInByteRange(string block)
        {
            byte blockByte;
            // byte.TryParse accepts 0 to 255, including leading zeros such as "001"; anything
            // else, including overflow, returns false.
            return byte.TryParse(block, out blockByte);
        }
    }
}
