namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for POSTNET: a frame bar, 5, 9 or 11 digits, the correction digit,
    /// and a frame bar. The correction digit brings the sum of all digits to a multiple of 10.
    /// Glyphs: each digit, correction included, is its own character '0'-'9'; the frame bar (a
    /// full-height bar) is char 198 at both ends.
    /// </summary>
    public class Postnet
    {
        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// Keeps the digits and cuts them to the longest valid length, 11, 9 or 5, not above
        /// their count. Fewer than 5 digits give "" and an empty caption. The caption is the
        /// digits and the correction digit.
        /// </summary>
        public string encode(string data)
        {
            string digits = I2of5.filterDigits(data, 11);
            int len = digits.Length == 11 ? 11 : digits.Length >= 9 ? 9 : digits.Length >= 5 ? 5 : 0;
            digits = digits.Substring(0, len);
            if (len == 0)
            {
                humanText = "";
                return "";
            }
            int sum = 0;
            foreach (char c in digits)
            {
                sum += c - '0';
            }
            digits += (char)('0' + (10 - sum % 10) % 10);
            humanText = digits;
            return (char)198 + digits + (char)198;
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
