using System.Resources;
using System.Windows.Forms;
using System.Drawing;

namespace ReplyCall
{
    class labelSendMsgTitle : Label
    {
        private string[] pstrFileName = 
        {
            "image.MessageHeader_l.bmp",
            "image.MessageHeader_m.bmp",
            "image.MessageHeader_s.bmp"
        };

        /// <summary>
        /// 説    明：
        ///     コンストラクタ処理
        /// 引　　数：
        /// 戻 り 値：
        /// </summary>
        public labelSendMsgTitle()
        {
            setStyle();
        }

        /// <summary>
        /// 説    明：
        ///     スタイルの設定
        /// 引　　数：
        /// 戻 り 値：
        /// </summary>
        public void setStyle()
        {
            this.Name = "labelSendMsgTitle";
            this.SetStyle(ControlStyles.Selectable, false);
            this.ImageAlign = ContentAlignment.TopLeft;
            this.Text = "";
            this.AutoSize = false;

            // The first entry is loaded by resource name against this type, so the bitmap must be
            // embedded under that name or construction fails.
            Bitmap wkBitmap = new Bitmap(this.GetType(), pstrFileName[0]);

            this.Size = new Size(wkBitmap.Size.Width, wkBitmap.Size.Height);
            this.Image = wkBitmap;
        }
        /// <summary>
        /// 説    明：
        ///     解像度に合わせた背景表示
        /// 引　　数：
        /// 戻 り 値：
        /// </summary>
        public void setOperationMode()
        {
            // The index from ResizeFrm.getResoIdx() must stay within 0 to 2, matching the three
            // entries of pstrFileName, or the array lookup throws.
            Bitmap wkBitmap = new Bitmap(this.GetType(), pstrFileName[ResizeFrm.getResoIdx()]);

            // The image it replaces is released.
            Image oldImage = this.Image;
            this.Image  = wkBitmap;
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            // The label is made two pixels wider and taller than the image, which is drawn from
            // the top left.
            this.Size   = new Size(wkBitmap.Size.Width+2,wkBitmap.Size.Height+2);
            ResizeFrm.chgLocation(this, 1u);
        }
    }
}
