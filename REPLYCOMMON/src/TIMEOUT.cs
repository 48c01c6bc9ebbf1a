/*
 * SOF_CS is fixed at compile time, while SETTING is a static field that any code may reassign at
 * run time.
 */
namespace REPLYCOMMON
{
    /**********************************************/
    /* 各種タイムアウト値                         */
    /**********************************************/
    public static class TIMEOUT
    {
        public const int SOF_CS = 1000;
        public static int SETTING = 3000;
    }
}
