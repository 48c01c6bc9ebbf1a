/*
 * Holds request and connection settings as properties of a MarshalByRefObject, so remote callers
 * work on this one instance through a proxy rather than on copies.
 */
using System;

namespace REPLYCOMMON
{
    public class MidObject : MarshalByRefObject
    {       
        public int iResetReqest{get;set;}

        public int iTestType{get;set;}
        public int iAnswer{get;set;}
        public string strPortName {get;set;}
        public string strHostName { get; set; }
        public string strServerIP { get; set; }
        public string strServerPort { get; set; }
        public string strIniFolder { get; set; }

        /// <summary>
        /// A null lease means the remoting lease never expires.
        /// </summary>
        public override object InitializeLifetimeService()
        {
           return null;
        }
    }
}
