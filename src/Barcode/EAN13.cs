using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for EAN-13: normal guard 192, six digits in sets A ('0'-'9') and B
    /// ('A'-'J') as the first digit's parity pattern says (0 AAAAAA, 1 AABABB, 2 AABBAB,
    /// 3 AABBBA, 4 ABAABB, 5 ABBAAB, 6 ABBBAA, 7 ABABAB, 8 ABABBA, 9 ABBABA), centre guard 193,
    /// five digits and the mod-10 check in set C ('a'-'j'), normal guard 192. The first digit has
    /// no bars of its own.
    /// Extended style (extended 1, the HRBS fonts): the first digit's outside glyph (200-209, see
    /// UPCEANGlyphs) comes before the left guard; the rest is as in the plain style. Input: the
    /// digits are kept, and fitted to 12 (leading zeros when short, cut after 12 when long, so a
    /// typed 13th digit gives way to the computed check). ISSN, ISBN and ISBN13 map Data to its
    /// EAN-13 first (see mapStandard).
    /// </summary>
    public class EAN13
    {
        private string humanText = "";
        private string eanText = "";

        /// <summary>
        /// The ISSN or ISBN line above the bars: "ISSN " or "ISBN " and the number as typed with
        /// its check character recomputed; "" for None or when nothing was encoded.
        /// </summary>
        public string getEANText()
        {
            return eanText;
        }

        public string encode(string data, int extended, BarcodeFonts.EANStandardsEnum standard)
        {
            humanText = "";
            eanText = "";
            string digits = standard == BarcodeFonts.EANStandardsEnum.None
                ? UPCEANGlyphs.Fit(data, 12) : mapStandard(data, standard);
            return digits == "" ? "" : mcode(digits, extended);
        }

        /// <summary>
        /// Adds the check to the 12 digits and lays out the glyphs.
        /// </summary>
        private string mcode(string digits, int extended)
        {
            string full = digits + I2of5.mod10(digits);
            humanText = full;
            string bars = UPCEANGlyphs.Halves(full.Substring(1, 6), UPCEANGlyphs.Parity[full[0] - '0'], full.Substring(7));
            return extended == 1 ? UPCEANGlyphs.Text(full[0], UPCEANGlyphs.Outside) + bars : bars;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Reads Data as an ISSN (8 characters), an ISBN-10 (10) or an ISBN-13 (13). Dashes are
        /// allowed, and for ISSN and ISBN a final X; other characters are dropped. The 12 digits
        /// returned are 977 + the ISSN's first 7 digits + 00, 978 + the ISBN's first 9 digits, or
        /// the ISBN-13's first 12; the wrong number of characters gives "". It also sets the EAN
        /// text, whose check is recomputed mod 11 (X for 10) for ISSN and ISBN-10, mod 10 for
        /// ISBN-13. For example ISBN 0-306-40615-2 gives 978030640615, ISSN 0317-8471 gives
        /// 977031784700.
        /// </summary>
        private string mapStandard(string data, BarcodeFonts.EANStandardsEnum standard)
        {
            bool isbn13 = standard == BarcodeFonts.EANStandardsEnum.ISBN13;
            bool issn = standard == BarcodeFonts.EANStandardsEnum.ISSN;
            int need = issn ? 8 : isbn13 ? 13 : 10;
            StringBuilder typed = new StringBuilder();
            foreach (char c in data.ToUpperInvariant())
            {
                if (char.IsAsciiDigit(c) || c == '-' || (c == 'X' && !isbn13)) { typed.Append(c); }
            }
            // An X counts only as the final character.
            string t = typed.ToString();
            int last = t.LastIndexOfAny("0123456789X".ToCharArray());
            if (last < 0) { return ""; }
            t = t.Substring(0, last).Replace("X", "") + t.Substring(last);
            last = t.LastIndexOfAny("0123456789X".ToCharArray());
            string body = t.Replace("-", "");
            if (body.Length != need) { return ""; }
            body = body.Substring(0, need - 1);
            char chk = isbn13 ? I2of5.mod10(body) : check11(body);
            eanText = (issn ? "ISSN " : "ISBN ") + t.Substring(0, last) + chk + t.Substring(last + 1);
            return isbn13 ? body : issn ? "977" + body + "00" : "978" + body;
        }

        /// <summary>
        /// The mod-11 check of an ISSN or ISBN-10: weights from n + 1 on the first of n digits
        /// down to 2 on the last; 11 minus the sum mod 11, where 10 is X and 11 is 0.
        /// </summary>
        private static char check11(string digits)
        {
            int n = digits.Length;
            int sum = 0;
            for (int i = 0; i < n; i++)
            {
                sum += (n + 1 - i) * (digits[i] - '0');
            }
            int r = (11 - sum % 11) % 11;
            return r == 10 ? 'X' : (char)('0' + r);
        }
    }
}
