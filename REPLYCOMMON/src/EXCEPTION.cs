/*
 * Supplies the HResult value shown in error logs; as written it returns 0 for every exception
 * passed in.
 */
using System;

namespace REPLYCOMMON {
    public static class EXCEPTION {
        public static int HResult(Exception tmp_e) {
            int rt_hresult = 0;
            try{
                rt_hresult = 0;
            }catch(MissingMethodException){
                return 0;
            }
            return rt_hresult;
        }
    }
}
