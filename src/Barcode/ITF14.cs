namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for ITF-14: 14 digits as Interleaved 2 of 5, framed by bearer glyphs.
    /// Glyphs: the pair, start and stop glyphs of I2of5 (pair value v 0-93 is char 33 + v,
    /// 94-99 is char 192 + (v - 94), start 198, stop 199). Bearers: TopBottom puts char 200 on
    /// the left and 201 on the right (bars above and below the symbol); Rectangle puts char 202
    /// on the left and 203 on the right (a full box around it).
    /// </summary>
    public class ITF14
    {
        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText;

        /// <summary>
        /// chk equal to 1 takes the first 13 digits, padded with leading zeros, and computes the
        /// 14th as the GS1 check digit. Otherwise the first 14 digits are encoded as typed,
        /// padded to 14. The caption is the 14 digits. No digits gives "" and an empty caption.
        /// </summary>
        public string encode(string data, int chk, BarcodeFonts.BearersEnum bearers)
        {
            int len = chk == 1 ? 13 : 14;
            string digits = I2of5.filterDigits(data, len);
            if (digits.Length == 0)
            {
                humanText = "";
                return "";
            }
            digits = digits.PadLeft(len, '0');
            if (chk == 1) { digits += I2of5.mod10(digits); }
            humanText = digits;
            int left = bearers == BarcodeFonts.BearersEnum.Rectangle ? 202 : 200;
            return (char)left + I2of5.pairs(digits) + (char)(left + 1);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
