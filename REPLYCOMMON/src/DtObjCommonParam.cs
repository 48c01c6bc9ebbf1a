/*
 * Carries settings values and a communication status as public fields, with no logic or
 * validation. Any code holding the instance can change any value.
 */
namespace REPLYCOMMON
{
    public class DtObjCommonParam
    {
        #region カキン通信状態
        /// <summary>
        /// These are plain int values for iCommSts. Nothing ties the field to them, so any int is
        /// accepted.
        /// </summary>
        public const int COMM_STS_INIT = 0;
        public const int COMM_STS_PORTEMPTY = 1;
        public const int COMM_STS_PORTOPEN = 2;
        public const int COMM_STS_CONNNECTION = 3;
        #endregion


        public int iResLatency;
        public int iRetryCount;
        public string strComPort;
        public int iOperationMode;
        public int iResolution;
        public int iSendMsgDisp;
        public int iLocalRemote;
        public int iMsgMaxCount;
        public int iSpecificMsgCodeType;
        public string strHostName;
        public string strServerIP;
        public string strServerPort;
        public string strRemoteComPort;

        public int iCommSts;

        public string strAndonRegisterCode;
        public string strAndonServerIPAddress;
        public string strAndonServerPort;
        public string strAndonDiviceNo;
        public string strAndonCharAttribute;
        public int iAndonDisplayTime;
    }
}
