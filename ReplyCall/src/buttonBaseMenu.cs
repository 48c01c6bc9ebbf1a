/*
 * A flat black 64x64 Button that cannot take focus and draws no focus cues. The constructor
 * applies the whole look through setStyle, which can be called again to restore it.
 */
using System.Windows.Forms;

namespace ReplyCall
{
    internal class buttonBaseMenu : Button
    {
        public buttonBaseMenu()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "buttonBaseMenu";
            // Turning Selectable off keeps the button from taking focus when it is clicked.
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.Size = new System.Drawing.Size(64, 64);
            this.BackColor = System.Drawing.Color.Black;
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            // Text is cleared so only the image, centred by ImageAlign, shows on the black face.
            this.Text = "";
        }
        protected override bool ShowFocusCues
        {
            get
            {
                return false;
            }
        }
    }
}
