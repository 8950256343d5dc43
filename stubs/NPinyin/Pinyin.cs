// Stand-in for NPinyin (Pinyin.GetInitials): written from the callers in src/, computed from the pinyin order of GB2312 level-1 characters.
using System.Text;

namespace NPinyin
{
    public static class Pinyin
    {
        // The first GB2312 level-1 character of each initial; level-1 characters are in pinyin order.
        private const string Anchors = "啊芭擦搭蛾发噶哈击喀垃妈拿哦啪期然撒塌挖昔压匝";
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        private const int Level1End = 0xD7F9;

        private static readonly Encoding Gb2312;
        private static readonly int[] Starts;

        static Pinyin()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gb2312 = Encoding.GetEncoding(936);
            Starts = new int[Anchors.Length];
            for (int i = 0; i < Anchors.Length; i++)
            {
                Starts[i] = Code(Anchors[i]);
            }
        }

        private static int Code(char c)
        {
            var b = Gb2312.GetBytes(new[] { c });
            return b.Length == 2 ? (b[0] << 8) | b[1] : -1;
        }

        /// <summary>
        /// Upper-case pinyin initial of each Chinese character; other characters (and Chinese ones
        /// outside the GB2312 level-1 range) are kept as they are.
        /// </summary>
        public static string GetInitials(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            var sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                sb.Append(Initial(c));
            }
            return sb.ToString();
        }

        private static char Initial(char c)
        {
            if (c < 0x4E00 || c > 0x9FA5)
            {
                return c;
            }
            int code = Code(c);
            if (code < Starts[0] || code > Level1End)
            {
                return c;
            }
            for (int i = Starts.Length - 1; i >= 0; i--)
            {
                if (code >= Starts[i])
                {
                    return Letters[i];
                }
            }
            return c;
        }
    }
}
