namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for the 5-digit add-on: add-on start guard 195, then the five
    /// digits with delimiter 196 between each two, each digit in set A ('0'-'9') or B ('A'-'J').
    /// The sets come from the sum 3 x (digits 1, 3, 5) + 9 x (digits 2, 4) mod 10, by the last
    /// five places of UPC-E's number-system-0 pattern: 0 BBAAA, 1 BABAA, 2 BAABA, 3 BAAAB,
    /// 4 ABBAA, 5 AABBA, 6 AAABB, 7 ABABA, 8 ABAAB, 9 AABAB (see UPCEANGlyphs). In the extended
    /// style (extended 1) the HRTS font draws each digit above its own bars, so the string is the
    /// same as in the plain style; that also keeps an add-on right when the page encodes it
    /// without Extended and shows it in HRTS. Input: the digits are kept and fitted to 5 (leading
    /// zeros when short, cut after 5).
    /// </summary>
    public class EXT5
    {
        private string humanText = "";

        public string encode(string data, int extended)
        {
            return mcode(UPCEANGlyphs.Fit(data, 5));
        }

        /// <summary>
        /// Picks the sets of the five digits by their weighted sum; no digits give "".
        /// </summary>
        private string mcode(string d)
        {
            humanText = d;
            if (d == "") { return ""; }
            int sum = 3 * (d[0] + d[2] + d[4] - 3 * '0') + 9 * (d[1] + d[3] - 2 * '0');
            return UPCEANGlyphs.AddOn(d, UPCEANGlyphs.ParityE[sum % 10] & 31);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
