/*
 * Keeps the server's list of client connection entries and lets the listener side and ServerComAPI
 * update them under one static lock. Entries are matched by reference and carry a phase in
 * comphase: 4 marks a disconnected entry, 0 entries are neither counted nor touched by AlldelList,
 * and 2 or more (except 4) may receive a call. setCallReqest writes a call into every such entry,
 * getCallReqest reads it back one entry at a time, and resetCallReqest or delList clears it.
 * Disconnected entries stay in the list marked 4, and addList drops socketless ones that share the
 * new entry's IP address.
 */
namespace ClassServerComm
{
    using REPLYCOMMON;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SubpcDictList
    {
        // スレッド排他用
        private static Object _SubpcDictList_Mutex = new Object();
        /// <summary>
        /// Guarded by the static mutex, which all instances share.
        /// </summary>
        private List<StateObject> arrList;

        //コンストラクタ
        public SubpcDictList()
        {
            arrList = new List<StateObject>();
        }

        //リストに追加
        public int addList(StateObject stateObject)
        {
            int ilistCount;

            lock (_SubpcDictList_Mutex)
            {

                //通信状態無し　且つ同一IPアドレスが存在したら古い方を削除し最新の情報を保持する
                for (int i = 0; i < arrList.Count(); i++)
                {
                    // Example: with list [A(ip1, no socket), B(ip1, socket)], adding C with ip1
                    // removes A, keeps B and returns 2.
                    if ((arrList[i].strIPaddress == stateObject.strIPaddress) && (arrList[i].workSocket == null))
                    {
                        // The index steps back, so the entry that moves into slot i is checked too.
                        arrList.RemoveAt(i);
                        i--;
                    }
                }

                // The new entry is added even when an entry with the same IP address and a live
                // socket remains.
                arrList.Add(stateObject);
                ilistCount = arrList.Count;
            }

            return ilistCount;
        }

        //リストに削除
        public void delList(StateObject stateObject)
        {
            lock (_SubpcDictList_Mutex)
            {
                if (arrList == null)
                    return;

                for (int i = 0; i < arrList.Count(); i++)
                {
                    // Keeps the entry but marks it 4 and clears its call, so later calls to
                    // setCallReqest skip it.
                    if (arrList[i] == stateObject)
                    {
                        arrList[i].iCallReqestflag = 0;
                        arrList[i].strRecvNo = "";
                        arrList[i].strMessage = "";
                        //切断で通信状態無しに更新
                        arrList[i].comphase = 4;
                    }
                }
            }
        }

        public void AlldelList()
        {
            lock (_SubpcDictList_Mutex)
            {
                if (arrList == null)
                    return;


                for (int i = 0; i < arrList.Count(); i++)
                {
                    // Entries at phase 0 are left unchanged.
                    if (arrList[i].comphase != 0)
                    {
                        arrList[i].iCallReqestflag = 0;
                        arrList[i].strRecvNo = "";
                        arrList[i].strMessage = "";
                        //切断で通信状態無しに更新
                        if (arrList[i].workSocket != null)
                        {
                            try
                            {
                                // An entry already at 4 is not disconnected again;
                                // Disconnect(false) does not let the socket be reused.
                                if (arrList[i].comphase != 4)
                                {
                                    arrList[i].workSocket.Disconnect(false);
                                    arrList[i].comphase = 4;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing Disconnect is logged and the loop goes on; that entry
                                // keeps its old phase but still loses its PC name.
                                ErrorLog.Instance.WriteLine(SERVERLOG_ERROR.ERROR_EXCEPTION, "[" + ex.Source + ":" + ex.StackTrace + "]", "[" + EXCEPTION.HResult(ex).ToString("X8") + "]" + ex.Message);
                                TraceLog.Instance.WriteLine(SERVERLOG_ERROR.TRACE, "★★" + "AlldelList", "Disconnectで例外発生");
                            }
                        }
                        arrList[i].strPCName = "";
                    }
                }
            }
        }

        public void AllClearList()
        {
            if (arrList == null)
                return;

            lock (_SubpcDictList_Mutex)
            {
                // Removes every entry without touching its socket, unlike AlldelList.
                arrList.Clear();
            }
        }


        //発番情報に対するキューを取得
        public int getCallReqest(StateObject stateObject, out string strRecvNo, out string strMessage)
        {
            lock (_SubpcDictList_Mutex)
            {
                //リストを全て参照し指定のオブジェクトがあれば発番情報に対するキューを取得
                foreach (StateObject callstateObject in arrList)
                {
                    if (callstateObject == stateObject)
                    {
                        strRecvNo = callstateObject.strRecvNo;
                        strMessage = callstateObject.strMessage;
                        // Returns 1 after setCallReqest and 0 after a reset; an entry not in the
                        // list gives 0 and empty strings.
                        return callstateObject.iCallReqestflag;
                    }
                }

                strRecvNo = "";
                strMessage = "";
                return 0;

            }
        }

        //番号を呼出すキューをリスト内の全てにセットする
        public bool setCallReqest(string strRecvNo, string strMessage)
        {
            bool blSetending = false;

            lock (_SubpcDictList_Mutex)
            {
                for (int i = 0; i < arrList.Count(); i++)
                {
                    // Phases 2 and 3 and any above 4 take the call; phases 0, 1 and 4 are skipped.
                    if (arrList[i].comphase != 4 && arrList[i].comphase >= 2)//接続状態の物のみキューからセット
                    {
                        arrList[i].strRecvNo = strRecvNo;
                        arrList[i].strMessage = strMessage;
                        arrList[i].iCallReqestflag = 1;
                        blSetending = true;
                    }
                }
            }

            // Returns false when no entry took the call, and ServerComAPI's worker then ends a
            // retry as a timeout.
            return blSetending;
        }

        //番号を呼出すキューをリセットする
        public void resetCallReqest(StateObject stateObject)
        {
            lock (_SubpcDictList_Mutex)
            {
                for (int i = 0; i < arrList.Count(); i++)
                {
                    if (arrList[i] == stateObject)
                    {
                        arrList[i].iCallReqestflag = 0;
                        arrList[i].strRecvNo = "";
                        arrList[i].strMessage = "";
                    }
                }
            }
        }

        //リスト内の時間を変更する
        public void setTime(StateObject stateObject)
        {
            lock (_SubpcDictList_Mutex)
            {
                // strTime holds the same instant in the current culture's long time form.
                DateTime dateTime = System.DateTime.Now;

                for (int i = 0; i < arrList.Count(); i++)
                {
                    if (arrList[i] == stateObject)
                    {
                        arrList[i].strTime = dateTime.ToLongTimeString();
                        arrList[i].dateTime = dateTime;
                    }
                }
            }
        }

        //リスト内の状態フェース(comphase)を変更する
        public void setComphase(StateObject stateObject, int icomphase)
        {
            lock (_SubpcDictList_Mutex)
            {
                for (int i = 0; i < arrList.Count(); i++)
                {
                    if (arrList[i] == stateObject)
                    {
                        // Sets the phase on every reference-equal entry; an entry not in the list
                        // changes nothing.
                        arrList[i].comphase = icomphase;
                    }
                }
            }
        }

        //PC名を変更する
        public void setPCName(StateObject stateObject, string strPCName)
        {
            lock (_SubpcDictList_Mutex)
            {
                for (int i = 0; i < arrList.Count(); i++)
                {
                    if (arrList[i] == stateObject)
                    {
                        arrList[i].strPCName = strPCName;
                    }
                }
            }
        }

        //PC名を取得する
        public string getPCName(StateObject stateObject)
        {
            lock (_SubpcDictList_Mutex)
            {
                for (int i = 0; i < arrList.Count(); i++)
                {
                    if (arrList[i] == stateObject)
                    {
                        return arrList[i].strPCName;
                    }
                }
                // Returns an empty string both for an entry not in the list and for one whose name
                // was cleared.
                return "";
            }
        }

        //全接続情報を取得する
        public List<StateObject> getAllList()
        {
            lock (_SubpcDictList_Mutex)
            {
                List<StateObject> list = new List<StateObject>();

                for (int i = 0; i < arrList.Count(); i++)
                {
                    StateObject state = new StateObject();

                    // A phase above 1 includes disconnected entries at 4, which getClientCount
                    // leaves out.
                    if (arrList[i].comphase > 1)
                    {
                        // Returns new objects that carry neither workSocket nor the call fields,
                        // so callers cannot change the list through them.
                        state.strPCName = arrList[i].strPCName;
                        state.strIPaddress = arrList[i].strIPaddress;
                        state.comphase = arrList[i].comphase;
                        state.dateTime = arrList[i].dateTime;
                        state.strTime = arrList[i].strTime;

                        list.Add(state);
                    }
                }
                return list;
            }
        }

        //接続確認
        public int getClientCount()
        {
            int ilistCount=0;
            lock (_SubpcDictList_Mutex)
            {

                for (int i = 0; i < arrList.Count(); i++)
                {
                    // Counts phases 1, 2, 3 and any above 4; phases 0 and 4 are left out.
                    if (arrList[i].comphase != 4 && arrList[i].comphase != 0)
                    {
                        ilistCount++;
                    }
                }
                return ilistCount;
            }
        }
    }
}
