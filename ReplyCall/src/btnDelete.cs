/*
 * Delete button labelled "削除" with a trash-can icon. The constructor shows the last of the three
 * images; setOperationMode swaps in the image picked by the current resolution index and hands the
 * button to ResizeFrm.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    class btnDelete : buttonBasePink
    {
        private String[] pstrFileName = {"image.trash_can_l.png",
                                         "image.trash_can.png",
                                         "image.trash_can_s.png"};
        public btnDelete()
        {
            setStyle();
        }
        private void setStyle()
        {
            String filename = pstrFileName[2];
            this.Image = new Bitmap(this.GetType(), filename);
            this.Name = "btnDelete";
            this.Text = "削除";
        }

        public void setOperationMode()
        {
            // getResoIdx must return 0, 1 or 2 to index the three file names.
            String filename = pstrFileName[ResizeFrm.getResoIdx()];
            this.Image = new Bitmap(this.GetType(), filename);
            ResizeFrm.chgObject(this, 3, false);
        }

    }
}
