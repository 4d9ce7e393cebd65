namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for Interleaved 2 of 5: digits only, encoded in pairs, with an
    /// optional modulo-10 check digit. An odd digit count (check digit counted) gets a leading 0.
    /// Glyphs: one glyph per digit pair, by the pair's value v (10 x first digit + second):
    /// v 0-93 is char 33 + v ('!' to '~', e.g. "12" is '-'), v 94-99 is char 192 + (v - 94)
    /// (192-197). Start is char 198, stop is char 199. ITF14 reuses these glyphs.
    /// It also holds the digit filter and modulo-10 check shared by the other digit symbologies.
    /// </summary>
    public class I2of5
    {
        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// chk equal to 1 appends the check digit. Digits are kept, up to 255 (254 with a
        /// check). The caption is the digits encoded, leading 0 and check included. No digits
        /// gives "" and an empty caption.
        /// </summary>
        public string encode(string data, int chk)
        {
            string digits = filterDigits(data, chk == 1 ? 254 : 255);
            if (digits.Length == 0)
            {
                humanText = "";
                return "";
            }
            if (chk == 1) { digits += mod10(digits); }
            if (digits.Length % 2 == 1) { digits = "0" + digits; }
            humanText = digits;
            return pairs(digits);
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Keeps the digits of data, cut to the first max of them.
        /// </summary>
        internal static string filterDigits(string data, int max)
        {
            string digits = "";
            foreach (char c in data)
            {
                if (c >= '0' && c <= '9' && digits.Length < max) { digits += c; }
            }
            return digits;
        }

        /// <summary>
        /// The modulo-10 check digit with weights 3 and 1, the rightmost digit weighing 3: the
        /// digit that brings the weighted sum to a multiple of 10. Also the GS1 check digit.
        /// </summary>
        internal static char mod10(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                sum += (digits[digits.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }

        /// <summary>
        /// The start glyph, one glyph per digit pair, and the stop glyph. digits must be an even
        /// number of digits.
        /// </summary>
        internal static string pairs(string digits)
        {
            string strBAR = ((char)198).ToString();
            for (int i = 0; i < digits.Length; i += 2)
            {
                int v = (digits[i] - '0') * 10 + (digits[i + 1] - '0');
                strBAR += (char)(v < 94 ? 33 + v : 192 + v - 94);
            }
            return strBAR + (char)199;
        }
    }
}
