namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for UPC-E: normal guard 192, the six digits in sets A ('0'-'9') and
    /// B ('A'-'J'), UPC-E end guard 194. The number system and check digit have no bars; they
    /// choose the sets: number system 0 takes UPCEANGlyphs.ParityE of the check digit (check 0
    /// gives BBBAAA, 1 BBABAA, 2 BBAABA, 3 BBAAAB, 4 BABBAA, 5 BAABBA, 6 BAAABB, 7 BABABA,
    /// 8 BABAAB, 9 BAABAB), number system 1 its complement (check 0 gives AAABBB). The check is
    /// the mod-10 check of the expanded UPC-A (see expand). Extended style (extended 1, the HRBS
    /// fonts): the number system's outside glyph (200-209) before the left guard and the check
    /// digit's (200-209) after the end guard; see UPCEANGlyphs. Input: the digits are kept; up to
    /// 6 are padded with leading zeros to 6 and take number system 0; 7 are the number system and
    /// 6 digits; 8 or more are cut after 7, so a typed check gives way to the computed one. A
    /// number system other than 0 or 1 encodes nothing ("").
    /// </summary>
    public class UPCE
    {
        private string humanText = "";

        public string encode(string data, int extended)
        {
            // Fit pads to 7, so up to 6 typed digits take a leading 0 as their number system.
            string digits = UPCEANGlyphs.Fit(data, 7);
            return mcode(digits, extended);
        }

        /// <summary>
        /// Lays out the number system and six digits of s, with the check of their expansion.
        /// </summary>
        private string mcode(string s, int extended)
        {
            humanText = "";
            if (s == "" || s[0] > '1') { return ""; }
            char chk = I2of5.mod10(expand(s));
            humanText = s + chk;
            int mask = UPCEANGlyphs.ParityE[chk - '0'];
            string bars = UPCEANGlyphs.Guard + UPCEANGlyphs.Digits(s.Substring(1), s[0] == '0' ? mask : ~mask & 63)
                + UPCEANGlyphs.EndGuardE;
            return extended == 1
                ? UPCEANGlyphs.Text(s[0], UPCEANGlyphs.Outside) + bars + UPCEANGlyphs.Text(chk, UPCEANGlyphs.Outside)
                : bars;
        }

        /// <summary>
        /// The 11 UPC-A digits (without check) that number system n and digits d1-d6 stand for,
        /// by the last digit d6: 0-2 give n d1 d2 d6 0000 d3 d4 d5; 3 gives n d1 d2 d3 00000 d4 d5;
        /// 4 gives n d1 d2 d3 d4 00000 d5; 5-9 give n d1 d2 d3 d4 d5 0000 d6.
        /// </summary>
        private static string expand(string s)
        {
            char last = s[6];
            if (last <= '2') { return s.Substring(0, 3) + last + "0000" + s.Substring(3, 3); }
            if (last == '3') { return s.Substring(0, 4) + "00000" + s.Substring(4, 2); }
            if (last == '4') { return s.Substring(0, 5) + "00000" + s[5]; }
            return s.Substring(0, 6) + "0000" + last;
        }

        public string getHumanText()
        {
            return humanText;
        }
    }
}
