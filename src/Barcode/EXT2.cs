namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for the 2-digit add-on: add-on start guard 195, the first digit,
    /// delimiter 196, the second digit, each in set A ('0'-'9') or B ('A'-'J') by the value mod 4:
    /// 0 AA, 1 AB, 2 BA, 3 BB (see UPCEANGlyphs). In the extended style (extended 1) the HRTS
    /// font draws each digit above its own bars, so the string is the same as in the plain style;
    /// that also keeps an add-on right when the page encodes it without Extended and shows it in
    /// HRTS. Input: the digits are kept and fitted to 2 (leading zeros when short, cut after 2).
    /// </summary>
    public class EXT2
    {
        private string humanText = "";

        public string encode(string data, int extended)
        {
            return mcode(UPCEANGlyphs.Fit(data, 2));
        }

        /// <summary>
        /// Picks the sets of the two digits by their value mod 4; no digits give "".
        /// </summary>
        private string mcode(string digits)
        {
            humanText = digits;
            return digits == "" ? "" : UPCEANGlyphs.AddOn(digits, int.Parse(digits) % 4);
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
