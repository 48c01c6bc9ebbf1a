/*
 * Declares delegate signatures for Andon message receipt, mouse-move notification and a
 * parameterless close callback.
 */
using System;

using System.Net.Sockets;

using System.Windows.Forms;

using ClassServerComm;

namespace ReplyCall
{
    public delegate void AndonMessageReceivedHandler(AndonCommuAPI a, string msg);

    public delegate void MouseMoveEventHandler(object sender, EventArgs e);
    public delegate void ProcClose();
}
