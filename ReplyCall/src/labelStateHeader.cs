/*
 * A Label that shows one header bitmap with no on/off state. setStyle shows the index 0 bitmap at
 * its exact size. setOperationMode loads the bitmap for the index from ResizeFrm.getResoIdx and
 * makes the label two pixels larger than it. It then repositions the label through
 * ResizeFrm.chgLocation.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    internal class labelStateHeader : Label
    {
        string[] pstrFileName = {
              "image.StateHeader_l.bmp"                 // sp0
            , "image.StateHeader_m.bmp"                 // sp1
            , "image.StateHeader_s.bmp"                 // sp2
        };
        public labelStateHeader()
        {
            setStyle();
        }

        public void setStyle()
        {
            this.Name = "labelStateHeader";
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileName[0]);
            // Unlike setOperationMode, no margin is added here.
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width, BackupBitmap.Size.Height);


            this.Image = BackupBitmap;
        }
        public void setOperationMode()
        {
            // getResoIdx must return 0, 1 or 2, and each call loads a fresh bitmap.
            Bitmap BackupBitmap = new Bitmap(this.GetType(), pstrFileName[ResizeFrm.getResoIdx()]);

            this.Image = BackupBitmap;
            this.Size = new System.Drawing.Size(BackupBitmap.Size.Width + 2, BackupBitmap.Size.Height + 2);
            ResizeFrm.chgLocation(this, 1u);
        }
    }
}
