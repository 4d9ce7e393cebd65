using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// What the UPC/EAN encoders (EAN13, EAN8, UPCA, UPCE, EXT2, EXT5) share: the glyphs of the
    /// UPCEAN fonts, the input filter and length rule and the parity patterns. Their mod-10
    /// check is I2of5.mod10.
    /// Glyphs (a 1 is a bar module, a 0 a space module):
    /// <list type="bullet">
    /// <item>Set A (odd parity, L code) digit 0-9: '0'-'9'.</item>
    /// <item>Set B (even parity, G code) digit 0-9: 'A'-'J'.</item>
    /// <item>Set C (right hand, R code) digit 0-9: 'a'-'j'.</item>
    /// <item>192 'À' normal guard 101; 193 'Á' centre guard 01010; 194 'Â' UPC-E end guard
    /// 010101; 195 'Ã' add-on start guard 1011; 196 'Ä' add-on delimiter 01.</item>
    /// <item>Extended style only: 200-209 ('È'-'Ñ') the digit 0-9 as human-readable text with no
    /// bars, standing outside the guards; 210-219 ('Ò'-'Û') UPC-A's number system digit 0-9, the
    /// set A bars drawn long like the guards with no digit beneath; 220-229 ('Ü'-'å') UPC-A's
    /// check digit 0-9, the set C bars drawn long with no digit beneath.</item>
    /// </list>
    /// The fonts with human-readable digits draw each set A, B and C glyph with its digit, beneath
    /// the bars (HRBS) or above them (HRTS); the plain fonts draw bars only.
    /// </summary>
    internal static class UPCEANGlyphs
    {
        public const char Guard = (char)192;
        public const char Centre = (char)193;
        public const char EndGuardE = (char)194;
        public const char AddOnStart = (char)195;
        public const char AddOnDelimiter = (char)196;
        /// <summary>
        /// The first glyph of each extended-style range; digit d is the range plus d.
        /// </summary>
        public const int Outside = 200;
        public const int LongA = 210;
        public const int LongC = 220;

        /// <summary>
        /// EAN-13's set pattern of the six left-half digits for each first digit, most significant
        /// of the 6 bits first; a 1 is set B, a 0 set A. For example 1 gives 001011, i.e. AABABB.
        /// </summary>
        public static readonly int[] Parity = { 0x00, 0x0B, 0x0D, 0x0E, 0x13, 0x19, 0x1C, 0x15, 0x16, 0x1A };

        /// <summary>
        /// UPC-E's set pattern of its six digits for number system 0 by the check digit, written
        /// as Parity (number system 1 takes the complement). For example 0 gives 111000, BBBAAA.
        /// EXT 5 uses the last five places by its weighted sum.
        /// </summary>
        public static readonly int[] ParityE = { 0x38, 0x34, 0x32, 0x31, 0x2C, 0x26, 0x23, 0x2A, 0x29, 0x25 };

        /// <summary>
        /// Keeps the digits of data and fits them to count: leading zeros pad short input, and
        /// long input is cut after the first count digits. Input with no digit gives "".
        /// </summary>
        public static string Fit(string data, int count)
        {
            string s = I2of5.filterDigits(data, count);
            return s == "" ? "" : s.PadLeft(count, '0');
        }

        /// <summary>
        /// The glyphs of the digits in sets A and B: the bits of mask, most significant first, say
        /// which digit takes set B. A mask of -1 puts every digit in set C.
        /// </summary>
        public static string Digits(string digits, int mask)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[i] - '0';
                if (mask < 0) { sb.Append((char)('a' + d)); }
                else if (((mask >> (digits.Length - 1 - i)) & 1) == 1) { sb.Append((char)('A' + d)); }
                else { sb.Append((char)('0' + d)); }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The two-half layout of EAN-13, EAN-8 and UPC-A: normal guard, the left digits in sets A
        /// and B by mask, centre guard, the right digits in set C, normal guard.
        /// </summary>
        public static string Halves(string left, int mask, string right)
        {
            return Guard + Digits(left, mask) + Centre + Digits(right, -1) + Guard;
        }

        /// <summary>
        /// The glyph of digit c in one of the extended-style ranges: Outside (200), LongA (210) or
        /// LongC (220).
        /// </summary>
        public static string Text(char c, int range)
        {
            return ((char)(range + c - '0')).ToString();
        }

        /// <summary>
        /// An add-on symbol (EXT 2 or EXT 5): the start guard, then the digits in sets A and B by
        /// mask, with the delimiter between each two digits.
        /// </summary>
        public static string AddOn(string digits, int mask)
        {
            string glyphs = Digits(digits, mask);
            StringBuilder sb = new StringBuilder();
            sb.Append(AddOnStart);
            for (int i = 0; i < glyphs.Length; i++)
            {
                if (i > 0) { sb.Append(AddOnDelimiter); }
                sb.Append(glyphs[i]);
            }
            return sb.ToString();
        }
    }
}
