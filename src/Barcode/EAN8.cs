namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for EAN-8: normal guard 192, four digits in set A ('0'-'9'),
    /// centre guard 193, three digits and the mod-10 check in set C ('a'-'j'), normal guard 192
    /// (see UPCEANGlyphs). EAN-8 has no digit outside its guards, so the extended style (extended
    /// 1, the HRBS fonts, which draw each digit beneath its bars) gives the same string as the
    /// plain one. Input: the digits are kept and fitted to 7 (leading zeros when short, cut after
    /// 7 when long, so a typed 8th digit gives way to the computed check).
    /// </summary>
    public class EAN8
    {
        private string humanText = "";

        public string encode(string data, int extended)
        {
            return mcode(UPCEANGlyphs.Fit(data, 7));
        }

        /// <summary>
        /// Adds the check to the 7 digits and lays out the glyphs; no digits give "".
        /// </summary>
        private string mcode(string digits)
        {
            humanText = "";
            if (digits == "") { return ""; }
            humanText = digits + I2of5.mod10(digits);
            return UPCEANGlyphs.Halves(humanText.Substring(0, 4), 0, humanText.Substring(4));
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
