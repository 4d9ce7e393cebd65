namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for full-ASCII Code 39: every ASCII character 0-127 becomes its
    /// Code 39 symbol, or a shift symbol ('$', '%', '/' or '+') followed by a letter, per the
    /// standard full-ASCII table (e.g. 'a' is "+A", '!' is "/A", NUL is "%U"). An optional
    /// modulo-43 check character is computed over those expanded symbols.
    /// Glyphs, as in Code39: each of the 43 symbol characters, shifts and check included, is
    /// drawn by the glyph of that same character, and '*' is the start and stop symbol.
    /// Example: "Ab1" with a check gives "*A+B1K*" and the caption "*Ab1K*".
    /// </summary>
    public class Code39ASCII
    {
        /// <summary>
        /// The ASCII codes written with the '%' shift, in order, and below them the letter that
        /// follows the shift for each (NUL %U, ESC-US %A-%E, ';'-'?' %F-%J, '@' %V, '['-'_'
        /// %K-%O, '`' %W, '{'-DEL %P-%T).
        /// </summary>
        private const string PERCENT_CODES = "\0\u001b\u001c\u001d\u001e\u001f;<=>?@[\\]^_`{|}~\u007f";
        private const string PERCENT_LETTERS = "UABCDEFGHIJVKLMNOWPQRST";

        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// chk equal to 1 appends the check character. Characters above 127 are dropped and the
        /// rest are cut to 255 source characters, or 254 with a check (shift pairs make the bar
        /// longer). The caption is the kept text and the check between asterisks. Nothing left to
        /// encode gives "" and an empty caption.
        /// </summary>
        public string encode(string data, int chk)
        {
            string strData = "";
            foreach (char c in data)
            {
                if (c <= 127) { strData += c; }
            }
            int max = chk == 1 ? 254 : 255;
            if (strData.Length > max) { strData = strData.Substring(0, max); }
            if (strData.Length == 0)
            {
                humanText = "";
                return "";
            }
            string strBAR = "";
            foreach (char c in strData)
            {
                strBAR += expand(c);
            }
            string strChk = chk == 1 ? Code39.checkCharacter(strBAR).ToString() : "";
            humanText = "*" + strData + strChk + "*";
            return "*" + strBAR + strChk + "*";
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Maps one ASCII code 0-127 to its full-ASCII Code 39 symbols: the character itself
        /// (digits, capitals, '-', '.', space) or a shift and a capital letter.
        /// </summary>
        private static string expand(char c)
        {
            if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || c == '-' || c == '.' || c == ' ')
                return c.ToString();
            if (c >= 'a' && c <= 'z')
                return "+" + (char)(c - 32);
            if (c >= 1 && c <= 26)
                return "$" + (char)(c + 64);
            // '!' to ',' , '/' and ':' are /A to /L, /O and /Z.
            if ((c >= '!' && c <= ',') || c == '/' || c == ':')
                return "/" + (char)(c + 32);
            return "%" + PERCENT_LETTERS[PERCENT_CODES.IndexOf(c)];
        }
    }
}
