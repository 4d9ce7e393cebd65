namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for Code 39: the start symbol, the filtered data, an optional
    /// modulo-43 check character, and the stop symbol. It also keeps a caption for the last call.
    /// Glyphs: each of the 43 symbol characters (0-9, A-Z, '-', '.', space, '$', '/', '+', '%')
    /// is drawn by the glyph of that same character, the check character included; '*' (42) is
    /// the start and the stop symbol. Example: "CODE39" with a check gives "*CODE39W*".
    /// </summary>
    public class Code39
    {
        /// <summary>
        /// The 43 symbol characters in value order: a character's index is its value in the
        /// modulo-43 sum, e.g. 'W' is 32.
        /// </summary>
        internal const string CHARSET = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// chk equal to 1 appends the check character. Characters outside the 43 (lowercase
        /// letters included) are dropped, and the rest are cut to 255 characters, or 254 with a
        /// check. Nothing left to encode gives "" and an empty caption.
        /// </summary>
        public string encode(string data, int chk)
        {
            string strData = "";
            foreach (char c in data)
            {
                if (CHARSET.IndexOf(c) >= 0) { strData += c; }
            }
            int max = chk == 1 ? 254 : 255;
            if (strData.Length > max) { strData = strData.Substring(0, max); }
            if (strData.Length == 0)
            {
                humanText = "";
                return "";
            }
            string strChk = chk == 1 ? checkCharacter(strData).ToString() : "";
            humanText = "*" + strData + strChk + "*";
            return humanText;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The modulo-43 check character: the sum of the symbols' values modulo 43, as the
        /// symbol character of that value. symbols must hold only CHARSET characters.
        /// </summary>
        internal static char checkCharacter(string symbols)
        {
            int sum = 0;
            foreach (char c in symbols)
            {
                sum += CHARSET.IndexOf(c);
            }
            return CHARSET[sum % 43];
        }
    }
}
