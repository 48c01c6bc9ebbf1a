/*
 * Declares the handler signature that receives a sender and ReceiveEventArgs.
 */
namespace REPLYCOMMON{
    public delegate void AplReceive(object o, ReceiveEventArgs e);

}
