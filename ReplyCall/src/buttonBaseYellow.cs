/*
 * Plain Button subclass with no added styling or behaviour.
 */
using System.Drawing.Text;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonBaseYellow : Button
    {
        public buttonBaseYellow()
        {
        }
    }
}
