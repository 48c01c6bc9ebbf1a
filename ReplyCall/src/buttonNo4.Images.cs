namespace ReplyCall
{
    partial class buttonNo4
    {
        /// <summary>
        /// The tenkeys that differ from 4 only in their images (buttonNo5, 6, 7). strImage is the
        /// image name without its tier suffix, for example "Tenkey05".
        /// </summary>
        protected buttonNo4(string strName, string strImage)
        {
            pstrFileNameOff = new string[] {
                "image." + strImage + "_l.bmp",
                "image." + strImage + "_m.bmp",
                "image." + strImage + "_s.bmp",
            };
            pstrFileNameOn = new string[] {
                "image." + strImage + "_over_l.bmp",
                "image." + strImage + "_over_m.bmp",
                "image." + strImage + "_over_s.bmp",
            };
            setStyle();
            Name = strName;
        }
    }
}
