/*
 * Defines a black, non-focusable 160 by 80 button with no text that centers its image; the
 * constructor applies this style through setStyle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ReplyCall
{
    class buttonBaseTenKey : Button  { 

        public buttonBaseTenKey() { 

            // スタイル
            setStyle();
        }

        public void setStyle() {

            // 画面上の名称
            this.Name = "buttonBaseTenKey";
            
            // フォーカス禁止（キーボードタッチ、マウスタッチでフォーカスが移動するため）
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            
            // 画像の左右中央ボタン上下中央
            this.Size = new System.Drawing.Size(160, 80);
            this.BackColor = Color.Black;
            this.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 標準の見た目
            this.FlatStyle = System.Windows.Forms.FlatStyle.Standard;

            // テキストなし
            this.Text = "";

        }

        // 枠線は表示したくない
        protected override bool ShowFocusCues {
            // Returning false suppresses the dotted focus rectangle even if the control does
            // receive focus.
            get { return false; }
        }
    }
}
