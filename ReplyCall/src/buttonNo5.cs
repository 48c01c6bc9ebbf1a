namespace ReplyCall
{
    /// <summary>
    /// On-screen tenkey "5": buttonNo4 with the Tenkey05 images.
    /// </summary>
    class buttonNo5 : buttonNo4
    {
        public buttonNo5() : base("buttonNo5", "Tenkey05")
        {
        }
    }
}
