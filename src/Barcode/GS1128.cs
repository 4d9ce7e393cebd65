using System.Text;
using System.Text.RegularExpressions;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// GS1-128: Code 128 whose data starts with FNC1 and holds GS1 element strings, typed as
    /// "(AI)data(AI)data...", e.g. "(10)12345678". Each AI and its data go in without the
    /// parentheses, and an FNC1 follows every field that is not of predefined length, unless it
    /// is the last. Code sets are chosen as in Code128 Auto (set C wherever the digits allow).
    /// Glyphs are those of Code128 (see its summary): FNC1 is glyph 202, START A/B/C 203-205,
    /// STOP 206, data and check values 0-94 glyph 194 for 0 and v + 32 otherwise, 95-101 glyphs
    /// 195-201. The sample "(10)12345678" gives 205 202 '*' ',' 'B' 'X' 'n' '.' 206.
    /// </summary>
    public class GS1128
    {
        /// <summary>
        /// Known AIs, "first[-last]:format" in the notation of the GS1 General Specifications:
        /// N digits, X characters of GS1 set 82, "..n" up to n, [ ] an optional part. A range
        /// covers every AI of that length between first and last.
        /// </summary>
        private static readonly string[] AITABLE =
        {
            "00:N18", "01-02:N14", "10:X..20", "11-13:N6", "15-17:N6", "20:N2", "21-22:X..20",
            "240-241:X..30", "250-251:X..30", "253:N13[X..17]", "254:X..20", "30:N..8", "37:N..8",
            "3100-3169:N6", "3200-3379:N6", "3400-3579:N6", "3600-3699:N6",
            "3900-3909:N..15", "3910-3919:N3N..15", "3920-3929:N..15", "3930-3939:N3N..15",
            "400-401:X..30", "402:N17", "403:X..30", "410-416:N13", "420:X..20", "421:N3X..9",
            "422:N3", "423:N3[N..12]", "424:N3", "425:N3[N..12]", "426:N3", "427:X..3",
            "7001:N13", "7002:X..30", "7003:N10", "8001:N14", "8002:X..20", "8003:N14[X..16]",
            "8004:X..30", "8005:N6", "8006:N18", "8007:X..34", "8008:N8[N..4]", "8018:N18",
            "8020:X..25", "90:X..30", "91-99:X..90"
        };

        /// <summary>
        /// The two-digit AI prefixes of predefined length, which need no FNC1 after their data.
        /// </summary>
        private const string PREDEFINED = "00 01 02 03 04 11 12 13 14 15 16 17 18 19 20 23 31 32 33 34 35 36 41";

        /// <summary>
        /// GS1 character set 82: ! " % to ? (with the digits) A-Z _ a-z.
        /// </summary>
        private const string CSET82 = "[!\"%-?A-Z_a-z]";

        private string humanText;

        /// <summary>
        /// strict equal to 1 checks each AI against AITABLE and returns "" (caption "") when any
        /// fails. Otherwise the fields are encoded as typed, characters above 127 dropped. Input
        /// that is not a run of (AI)data pairs, or longer than 255 characters, gives "".
        /// </summary>
        public string encode(string data, int strict)
        {
            return mcode(data ?? "", strict == 1);
        }

        private string mcode(string data, bool strict)
        {
            humanText = "";
            if (!strict) { data = Regex.Replace(data, @"[^\x00-\x7F]", ""); }
            if (!Regex.IsMatch(data, @"^(\([^()]+\)[^()]*)+$")) { return ""; }
            StringBuilder text = new StringBuilder();
            StringBuilder caption = new StringBuilder();
            MatchCollection fields = Regex.Matches(data, @"\(([^()]+)\)([^()]*)");
            for (int f = 0; f < fields.Count; f++)
            {
                string ai = fields[f].Groups[1].Value;
                string value = fields[f].Groups[2].Value;
                if (strict && !isValid(ai, value)) { return ""; }
                // FNC1 leads the data and ends a field that has no predefined length.
                if (f == 0 || !isPredefined(fields[f - 1].Groups[1].Value)) { text.Append(Code128.FNC1); }
                text.Append(ai).Append(value);
                caption.Append('(').Append(ai).Append(')').Append(value);
            }
            if (text.Length > 255) { return ""; }
            string strBAR = Code128.encodeSymbol(text.ToString(), Code128.CodeSet.Auto);
            humanText = caption.ToString();
            return strBAR;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// True when the AI starts with one of the PREDEFINED prefixes.
        /// </summary>
        private static bool isPredefined(string ai)
        {
            return ai.Length >= 2 && (" " + PREDEFINED + " ").Contains(" " + ai.Substring(0, 2) + " ");
        }

        /// <summary>
        /// True when the AI is all digits and in AITABLE, and the whole value matches its format.
        /// </summary>
        private static bool isValid(string ai, string value)
        {
            if (!GS1DatabarExpanded.isDigits(ai)) { return false; }
            foreach (string entry in AITABLE)
            {
                string[] parts = entry.Split(':');
                string[] range = parts[0].Split('-');
                string last = range[range.Length - 1];
                if (ai.Length != last.Length || string.CompareOrdinal(ai, range[0]) < 0
                    || string.CompareOrdinal(ai, last) > 0)
                {
                    continue;
                }
                // "N3[N..12]" becomes [0-9]{3}[0-9]{0,12}: a variable part needs at least one
                // character unless it is optional.
                string rx = Regex.Replace(parts[1], @"(\[?)([NX])(\.\.)?(\d+)\]?", m =>
                    (m.Groups[2].Value == "N" ? "[0-9]" : CSET82) + "{"
                    + (m.Groups[3].Success ? (m.Groups[1].Value == "[" ? "0," : "1,") : "")
                    + m.Groups[4].Value + "}");
                return Regex.IsMatch(value, "^" + rx + @"\z");
            }
            return false;
        }
    }
}
