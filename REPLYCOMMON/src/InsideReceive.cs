/*
 * Declares the handler signature that receives a sender and InsideRcvEventArgs.
 */
namespace REPLYCOMMON{

    public delegate void InsideReceive(object o, InsideRcvEventArgs e);
}
