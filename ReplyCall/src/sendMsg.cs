using System;
using System.Data;
using System.IO;
using System.Text;
using REPLYCOMMON;

namespace ReplyCall
{
    /// <summary>
    /// The fixed messages (DispMessage.csv in the program folder, one "code,message" line each).
    /// A missing file is an empty list.
    /// </summary>
    public class sendMsg
    {
        public const string COL_CD = "コード";
        public const string COL_MSG = "メッセージ";

        /// <summary>
        /// The list bound to the message tiles and the maintenance list.
        /// </summary>
        public DataTable Table { get; private set; }

        public sendMsg()
        {
            Table = new DataTable();
            Table.Columns.Add(COL_CD, typeof(string));
            Table.Columns.Add(COL_MSG, typeof(string));
            readCsv();
        }

        private static string getFilePath()
        {
            return Util.getExecuteDirectoryPath() + "\\" + INI_DEF.DISPMSG_FILENAME;
        }

        /// <summary>
        /// Reloads the list from the file.
        /// </summary>
        public void readCsv()
        {
            Table.Rows.Clear();
            if (!File.Exists(getFilePath()))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(getFilePath(), Encoding.UTF8))
            {
                int comma = line.IndexOf(',');
                if (comma > 0)
                {
                    Table.Rows.Add(line.Substring(0, comma).Trim(), line.Substring(comma + 1));
                }
            }
        }

        /// <summary>
        /// Adds a message, or replaces the text of the one with the same code.
        /// strDispCd is the code as typed; the list keeps strMsgCd, the form that is sent.
        /// </summary>
        public void addLine(string strDispCd, string strMsgCd, string strMsg)
        {
            DataRow row = findRow(strMsgCd);
            if (row != null)
            {
                row[COL_MSG] = strMsg;
                return;
            }
            Table.Rows.Add(strMsgCd, strMsg);
        }

        public void delLine(string strMsgCd)
        {
            DataRow row = findRow(strMsgCd);
            if (row != null)
            {
                Table.Rows.Remove(row);
            }
        }

        /// <summary>
        /// true when the code is already in the list.
        /// </summary>
        public bool chkMsgCd(string strMsgCd)
        {
            return findRow(strMsgCd) != null;
        }

        public bool writeCsv()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                foreach (DataRow row in Table.Rows)
                {
                    sb.Append(row[COL_CD]).Append(',').Append(row[COL_MSG]).Append("\r\n");
                }
                Directory.CreateDirectory(Util.getExecuteDirectoryPath());
                File.WriteAllText(getFilePath(), sb.ToString(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception e)
            {
                ErrorLog.Instance.WriteLine(ECODE.F90000005, "sendMsg_writeCsv", e.Message);
                return false;
            }
        }

        private DataRow findRow(string strMsgCd)
        {
            foreach (DataRow row in Table.Rows)
            {
                if ((string)row[COL_CD] == strMsgCd)
                {
                    return row;
                }
            }
            return null;
        }
    }
}
