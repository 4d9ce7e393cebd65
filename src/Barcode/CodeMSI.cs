namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for MSI (Modified Plessey): the start glyph, the digits, an
    /// optional modulo-10 check digit, and the stop glyph.
    /// Glyphs: each digit, check included, is its own character '0'-'9'; start is char 198 and
    /// stop is char 199.
    /// </summary>
    public class CodeMSI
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
            if (chk == 1) { digits += checkDigit(digits); }
            humanText = digits;
            return (char)198 + digits + (char)199;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The MSI modulo-10 (Luhn) check digit: from the rightmost digit, every other digit is
        /// doubled (its two digits added when over 9), and the check brings the sum to a
        /// multiple of 10.
        /// </summary>
        private static char checkDigit(string digits)
        {
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                int d = digits[digits.Length - 1 - i] - '0';
                if (i % 2 == 0) { d = d * 2 > 9 ? d * 2 - 9 : d * 2; }
                sum += d;
            }
            return (char)('0' + (10 - sum % 10) % 10);
        }
    }
}
