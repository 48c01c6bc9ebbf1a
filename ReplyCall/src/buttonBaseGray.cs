/*
 * A Button subclass that adds no members, so it behaves exactly as Button.
 */
using System.Windows.Forms;

namespace ReplyCall
{
    internal class buttonBaseGray : Button
    {
    }
}
