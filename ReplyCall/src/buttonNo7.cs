namespace ReplyCall
{
    /// <summary>
    /// On-screen tenkey "7": buttonNo4 with the Tenkey07 images.
    /// </summary>
    class buttonNo7 : buttonNo4
    {
        public buttonNo7() : base("buttonNo7", "Tenkey07")
        {
        }
    }
}
