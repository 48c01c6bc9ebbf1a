namespace ReplyCall
{
    /// <summary>
    /// On-screen tenkey "6": buttonNo4 with the Tenkey06 images.
    /// </summary>
    class buttonNo6 : buttonNo4
    {
        public buttonNo6() : base("buttonNo6", "Tenkey06")
        {
        }
    }
}
