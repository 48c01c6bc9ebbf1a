using System;
using System.Windows.Forms;

namespace ReplyCall {
    public partial class FRMMain {
        /// <summary>
        /// .NET centres a CenterScreen form before the Load handlers, which then place it
        /// (MainForm_Load: the saved MyLocation, or ResizeFrm.chgForm). Mono centres it after them
        /// and so moves it off the saved position: the form is placed by hand on both.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            this.StartPosition = FormStartPosition.Manual;
            base.OnLoad(e);
        }
    }
}
