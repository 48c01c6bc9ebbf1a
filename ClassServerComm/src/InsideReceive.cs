/*
 * Declares the handler type used for internal receive events.
 */
using System.Net.Sockets;
using System.Windows.Forms;


namespace ClassServerComm
{
    public delegate void InsideReceive(object o, InsideRcvEventArgs e);
}
