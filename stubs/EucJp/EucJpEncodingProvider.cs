// Stand-in for the Windows code page table 20932 (EUC-JP), which Mono does not have
// (not part of the product). Hands 20932 on to the runtime's own "euc-jp" encoding.
// ReplyCall's Program.Main registers it once, before CommunicationCommon is built.
using System.Text;

namespace ReplyCall
{
    public class EucJpEncodingProvider : EncodingProvider
    {
        public const int CODEPAGE_EUCJP = 20932;

        public override Encoding GetEncoding(int codepage)
        {
            return codepage == CODEPAGE_EUCJP ? Encoding.GetEncoding("euc-jp") : null;
        }

        public override Encoding GetEncoding(string name)
        {
            return null;
        }
    }
}
