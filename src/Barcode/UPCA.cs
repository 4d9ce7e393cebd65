namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for UPC-A: normal guard 192, the number system digit and five more
    /// in set A ('0'-'9'), centre guard 193, five digits and the mod-10 check in set C ('a'-'j'),
    /// normal guard 192. Extended style (extended 1, the HRBS fonts): the number system digit's
    /// outside glyph (200-209) before the left guard and the check digit's (200-209) after the
    /// right guard, and, inside the guards, those two digits' long-bar glyphs without a digit
    /// beneath (210-219 for the number system in set A, 220-229 for the check in set C); see
    /// UPCEANGlyphs. Input: the digits are kept and fitted to 11 (leading zeros when short, cut
    /// after 11 when long, so a typed 12th digit gives way to the computed check).
    /// </summary>
    public class UPCA
    {
        private string humanText = "";

        public string encode(string data, int extended)
        {
            return mcode(UPCEANGlyphs.Fit(data, 11), extended);
        }

        /// <summary>
        /// Adds the check to the 11 digits and lays out the glyphs; no digits give "".
        /// </summary>
        private string mcode(string digits, int extended)
        {
            humanText = "";
            if (digits == "") { return ""; }
            humanText = digits + I2of5.mod10(digits);
            string s = humanText;
            if (extended != 1)
            {
                return UPCEANGlyphs.Halves(s.Substring(0, 6), 0, s.Substring(6));
            }
            return UPCEANGlyphs.Text(s[0], UPCEANGlyphs.Outside) + UPCEANGlyphs.Guard
                + UPCEANGlyphs.Text(s[0], UPCEANGlyphs.LongA) + UPCEANGlyphs.Digits(s.Substring(1, 5), 0)
                + UPCEANGlyphs.Centre + UPCEANGlyphs.Digits(s.Substring(6, 5), -1)
                + UPCEANGlyphs.Text(s[11], UPCEANGlyphs.LongC) + UPCEANGlyphs.Guard
                + UPCEANGlyphs.Text(s[11], UPCEANGlyphs.Outside);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
