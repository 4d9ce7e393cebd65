namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for Industrial (standard) 2 of 5: the start glyph, one glyph per
    /// digit, an optional modulo-10 check digit (weights 3 and 1), and the stop glyph.
    /// Glyphs: each digit, check included, is its own character '0'-'9'; start is char 198 and
    /// stop is char 199.
    /// </summary>
    public class Industrial2of5
    {
        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// chk equal to 1 appends the check digit. Digits are kept, up to 255 (254 with a
        /// check). The caption is the digits and check. No digits gives "" and an empty caption.
        /// </summary>
        public string encode(string data, int chk)
        {
            string digits = I2of5.filterDigits(data, chk == 1 ? 254 : 255);
            if (digits.Length == 0)
            {
                humanText = "";
                return "";
            }
            if (chk == 1) { digits += I2of5.mod10(digits); }
            humanText = digits;
            return (char)198 + digits + (char)199;
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
