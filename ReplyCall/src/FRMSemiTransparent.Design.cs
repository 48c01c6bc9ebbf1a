/*
 * Designer layout for the overlay: a borderless, half-opaque 1300×768 form with one hidden picture
 * box, plus disposal of designer components.
 */
namespace ReplyCall
{
    partial class FRMSemiTransparent
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose; the base call runs in
            // both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.picRecvWait = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picRecvWait)).BeginInit();
            this.SuspendLayout();
            // 
            // picRecvWait
            // 
            this.picRecvWait.Location = new System.Drawing.Point(392, 211);
            this.picRecvWait.Name = "picRecvWait";
            this.picRecvWait.Size = new System.Drawing.Size(191, 150);
            this.picRecvWait.TabIndex = 0;
            this.picRecvWait.TabStop = false;
            this.picRecvWait.Visible = false;
            // 
            // FRMSemiTransparent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.ClientSize = new System.Drawing.Size(1300, 768);
            this.Controls.Add(this.picRecvWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FRMSemiTransparent";
            this.Opacity = 0.5D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picRecvWait)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
