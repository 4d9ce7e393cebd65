using System.Collections.Generic;
using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for GS1 DataBar Expanded and Expanded Stacked (ISO/IEC 24724) from
    /// element strings typed with their AIs in parentheses, e.g. "(01)90012345678908(3103)001750".
    /// The glyphs are the DataBar glyphs of GS1DatabarWidths: a bar of 1 to 9 modules is '1' to
    /// '9', a space of 1 to 9 modules is 'a' to 'i', a wider element is several glyphs of its
    /// colour. Every row, guards, check character, data characters and finder patterns included,
    /// is written as its run of element widths from left to right; rows are set apart by "\n".
    /// An Expanded symbol is one row that starts with a space (left guard: space 1, bar 1). In an
    /// Expanded Stacked symbol odd rows start with a space, even rows with a bar (they are the
    /// right-to-left rows when the segments per row are a multiple of 4), except the special last
    /// row of 7.2.8, which starts with a 2-module space. Between two rows come three separator
    /// rows (the one below the upper row, the alternating middle one, the one above the lower
    /// row), each the full symbol width and starting with a space. Input that is not a series of
    /// element strings, or that needs more than 22 symbol characters, gives "" and caption "".
    /// </summary>
    public class GS1DatabarExpanded
    {
        /// <summary>
        /// Set by each encode call: the element strings as typed, or "" when nothing was encoded.
        /// </summary>
        private string humanText = "";

        // Data character groups (7.2.4, table 13): smallest value, combinations of the even
        // subset, modules and widest element of the odd and even subsets.
        private static readonly int[] GSUM = { 0, 348, 1388, 2948, 3988 };
        private static readonly int[] TEVEN = { 4, 20, 52, 104, 204 };
        private static readonly int[] MODODD = { 12, 10, 8, 6, 4 };
        private static readonly int[] MODEVEN = { 5, 7, 9, 11, 13 };
        private static readonly int[] WIDEODD = { 7, 5, 4, 3, 1 };
        private static readonly int[] WIDEEVEN = { 2, 4, 5, 6, 8 };

        /// <summary>
        /// Finder patterns A to F, left to right; the "2" version of each is the mirror image.
        /// </summary>
        private static readonly int[] FINDERS = { 1, 8, 4, 1, 1, 3, 6, 4, 1, 1, 3, 4, 6, 1, 1, 3, 2, 8, 1, 1, 2, 6, 5, 1, 1, 2, 2, 9, 1, 1 };

        /// <summary>
        /// Finder pattern sequences for 2 to 11 finders; 2n-1 stands for pattern n version 1
        /// (A1 = 1), 2n for its version 2 (A2 = 2).
        /// </summary>
        private static readonly int[][] SEQUENCES = {
            new[] { 1, 2 }, new[] { 1, 4, 3 }, new[] { 1, 6, 3, 8 }, new[] { 1, 10, 3, 8, 5 },
            new[] { 1, 10, 3, 8, 7, 12 }, new[] { 1, 10, 3, 8, 9, 12, 11 },
            new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 1, 2, 3, 4, 5, 6, 7, 10, 9 },
            new[] { 1, 2, 3, 4, 5, 6, 7, 10, 11, 12 }, new[] { 1, 2, 3, 4, 5, 8, 7, 10, 9, 12, 11 }
        };

        private const string ALPHAPUNCS = "*,-./";
        private const string ISOPUNCS = "!\"%&'()*+,-./:;<=>?_ ";
        private const int NUMERIC = 1, ALPHA = 2, ISO = 3;
        /// <summary>Stands for FNC1 inside the reduced data string.</summary>
        private const char FNC1 = '[';

        /// <summary>
        /// segmentsPerRow is the number of symbol characters in each row: 22 (or more) gives the
        /// one-row Expanded symbol, 2 to 20 an Expanded Stacked one. Odd counts are rounded down.
        /// </summary>
        public string encode(string data, int segmentsPerRow)
        {
            humanText = "";
            string strData = filterInput(data ?? "");
            string reduced = reduce(strData);
            if (reduced == null)
            {
                return "";
            }
            int perRow = segmentsPerRow < 2 ? 2 : (segmentsPerRow > 22 ? 22 : segmentsPerRow & ~1);
            string bits = binaryString(reduced, perRow);
            if (bits == null)
            {
                return "";
            }
            humanText = strData;
            return symbol(bits, perRow / 2);
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Keeps the characters an element string can hold (digits, letters, the ISO/IEC 646
        /// punctuation of the general-purpose field) and the parentheses around the AIs.
        /// </summary>
        private string filterInput(string data)
        {
            StringBuilder kept = new StringBuilder();
            foreach (char c in data)
            {
                if (charType(c) != 0 && c != FNC1)
                {
                    kept.Append(c);
                }
            }
            return kept.ToString();
        }

        /// <summary>
        /// Turns "(AI)data(AI)data..." into the AIs and data run together, with FNC1 after each
        /// element string of variable length that is not the last. Returns null when the input
        /// is not element strings: no parentheses structure, an AI not 2 to 4 digits, empty data,
        /// data of the wrong length for a predefined-length AI, or a (01) that is not a GTIN-14
        /// with its check digit (method "1" leaves the check digit out).
        /// </summary>
        private string reduce(string data)
        {
            StringBuilder reduced = new StringBuilder();
            string lastAi = null;
            int i = 0;
            if (data.Length == 0)
            {
                return null;
            }
            while (i < data.Length)
            {
                int close = data.IndexOf(')', i);
                if (data[i] != '(' || close < 0)
                {
                    return null;
                }
                string ai = data.Substring(i + 1, close - i - 1);
                int next = data.IndexOf('(', close);
                if (next < 0)
                {
                    next = data.Length;
                }
                string value = data.Substring(close + 1, next - close - 1);
                if (ai.Length < 2 || ai.Length > 4 || !isDigits(ai) || value.Length == 0 || value.IndexOf(')') >= 0)
                {
                    return null;
                }
                int fixedLength = predefinedLength(ai);
                if ((fixedLength > 0 && ai.Length + value.Length != fixedLength) || (ai == "01" && !isGtin(value)))
                {
                    return null;
                }
                if (lastAi != null && predefinedLength(lastAi) == 0)
                {
                    reduced.Append(FNC1);
                }
                reduced.Append(ai).Append(value);
                lastAi = ai;
                i = next;
            }
            return reduced.ToString();
        }

        /// <summary>
        /// The length, AI included, of the element strings with a predefined length (AIs 00-04,
        /// 11-20, 31-36, 41), which need no FNC1 after them; 0 for the other AIs.
        /// </summary>
        private static int predefinedLength(string ai)
        {
            int p = (ai[0] - '0') * 10 + ai[1] - '0';
            return p == 0 ? 20 : p <= 3 ? 16 : p == 4 ? 18 : (p >= 11 && p <= 19) ? 8 : p == 20 ? 4 : (p >= 31 && p <= 36) ? 10 : p == 41 ? 16 : 0;
        }

        internal static bool isDigits(string s)
        {
            foreach (char c in s)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 14 digits whose last one is the mod-10 check digit of the other 13.
        /// </summary>
        private static bool isGtin(string s)
        {
            return s.Length == 14 && isDigits(s) && I2of5.mod10(s.Substring(0, 13)) == s[13];
        }

        /// <summary>
        /// The general-purpose class of a character: NUMERIC (digits and FNC1), ALPHA (upper case
        /// and "*,-./"), ISO (the rest of ISO/IEC 646 subset), 0 when it cannot be encoded.
        /// Parentheses count as ISO here so that filterInput keeps them.
        /// </summary>
        private static int charType(char c)
        {
            if ((c >= '0' && c <= '9') || c == FNC1)
            {
                return NUMERIC;
            }
            if ((c >= 'A' && c <= 'Z') || ALPHAPUNCS.IndexOf(c) >= 0)
            {
                return ALPHA;
            }
            return (c >= 'a' && c <= 'z') || ISOPUNCS.IndexOf(c) >= 0 ? ISO : 0;
        }

        /// <summary>Appends value as a big-endian field of count bits.</summary>
        private static void put(StringBuilder bits, int value, int count)
        {
            for (int i = count - 1; i >= 0; i--)
            {
                bits.Append((value >> i & 1) == 1 ? '1' : '0');
            }
        }

        private static int num(string s, int start, int length)
        {
            return int.Parse(s.Substring(start, length));
        }

        /// <summary>
        /// The binary string of 7.2.5: linkage flag 0, the encodation method with its compressed
        /// field, the general-purpose field, the odd digit, padding and the variable-length
        /// symbol field. Returns null for data beyond 21 data characters. Methods: "1" for (01)
        /// followed by other AIs, "00" for any AIs, and the compressed "0100", "0101",
        /// "0111xxx" ((01) with (310x)/(320x), with or without a date), "01100"/"01101" ((392x)/(393x)).
        /// </summary>
        private string binaryString(string s, int perRow)
        {
            StringBuilder bits = new StringBuilder("0");
            // method: 1 for "1", 2 for "00", else the value of the method field itself: 4 "0100",
            // 5 "0101", 12 "01100", 13 "01101", 56 to 63 "0111000" to "0111111". read is where
            // the general-purpose field starts, vls where the variable-length symbol field sits.
            int method = 2, read = 0, vls = 3;
            if (s.Length >= 16 && s.StartsWith("01"))
            {
                method = 1;
                read = 16;
                vls = 2;
            }
            if (method == 1 && s.Length >= 21 && s[2] == '9' && s[16] == '3' && isDigits(s.Substring(16, 4)))
            {
                char kind = s[17], unit = s[19];
                bool sixDigits = s.Length >= 26 && s[18] == '0' && s[20] == '0' && isDigits(s.Substring(20, 6));
                bool dated = s.Length == 34 && s[26] == '1' && isDigits(s.Substring(28, 6)) && num(s, 30, 2) >= 1 && num(s, 30, 2) <= 12 && num(s, 32, 2) <= 31;
                int date = dated ? "1357".IndexOf(s[27]) : -1;
                if (sixDigits && (kind == '1' || kind == '2') && date >= 0)
                {
                    method = 56 + 2 * date + kind - '1';
                }
                else if (sixDigits && s.Length == 26 && kind == '1' && unit == '3' && num(s, 20, 6) <= 32767)
                {
                    method = 4;
                }
                else if (sixDigits && s.Length == 26 && kind == '2' && ((unit == '2' && num(s, 20, 6) <= 9999) || (unit == '3' && num(s, 20, 6) <= 22767)))
                {
                    method = 5;
                }
                else if (sixDigits && s.Length == 26 && (kind == '1' || kind == '2'))
                {
                    method = 56 + kind - '1';
                }
                else if (kind == '9' && (s[18] == '2' || s[18] == '3') && unit <= '3' && (s[18] == '2' || (s.Length > 23 && isDigits(s.Substring(20, 3)))))
                {
                    method = s[18] == '2' ? 12 : 13;
                    read = s[18] == '2' ? 20 : 23;
                    vls = 6;
                }
            }
            if (method == 1)
            {
                bits.Append("1XX");
                put(bits, s[2] - '0', 4);
            }
            else if (method == 2)
            {
                bits.Append("00XX");
            }
            else
            {
                put(bits, method, method < 8 ? 4 : (method < 16 ? 5 : 7));
                if (method == 12 || method == 13)
                {
                    bits.Append("XX");
                }
            }
            if (method != 2)
            {
                for (int i = 3; i < 15; i += 3)
                {
                    put(bits, num(s, i, 3), 10);
                }
            }
            if (method == 4 || method == 5)
            {
                put(bits, num(s, 20, 6) + (method == 5 && s[19] == '3' ? 10000 : 0), 15);
                read = s.Length;
            }
            else if (method >= 56)
            {
                put(bits, (s[19] - '0') * 100000 + num(s, 21, 5), 20);
                put(bits, s.Length == 34 ? num(s, 28, 2) * 384 + (num(s, 30, 2) - 1) * 32 + num(s, 32, 2) : 38400, 16);
                read = s.Length;
            }
            else if (method == 12 || method == 13)
            {
                put(bits, s[19] - '0', 2);
                if (method == 13)
                {
                    put(bits, num(s, 20, 3), 10);
                }
            }
            int mode = NUMERIC;
            char lastDigit = generalField(s.Substring(read), bits, ref mode);
            int chars = symbolChars(bits.Length, perRow);
            int remainder = 12 * (chars - 1) - bits.Length;
            if (lastDigit != '\0')
            {
                if (remainder >= 4 && remainder <= 6)
                {
                    put(bits, lastDigit - '0' + 1, 4);
                }
                else
                {
                    put(bits, 11 * (lastDigit - '0') + 18, 7);
                }
                chars = symbolChars(bits.Length, perRow);
                remainder = 12 * (chars - 1) - bits.Length;
            }
            if (bits.Length > 252 || chars > 22)
            {
                return null;
            }
            // Padding (7.2.5.5.4): a latch to alphanumeric if needed, then "00100" repeated.
            StringBuilder pad = new StringBuilder(mode == NUMERIC ? "0000" : "");
            while (pad.Length < remainder)
            {
                pad.Append("00100");
            }
            bits.Append(pad.ToString(0, remainder));
            if (method < 4 || method == 12 || method == 13)
            {
                bits[vls] = (chars & 1) == 1 ? '1' : '0';
                bits[vls + 1] = chars > 14 ? '1' : '0';
            }
            return bits.ToString();
        }

        /// <summary>
        /// Symbol characters (check included) for a binary string of that many bits: at least
        /// 4, and one more when a stacked last row would hold a single character.
        /// </summary>
        private static int symbolChars(int length, int perRow)
        {
            int chars = (length + 11) / 12 + 1;
            if (chars % perRow == 1)
            {
                chars++;
            }
            return chars < 4 ? 4 : chars;
        }

        /// <summary>
        /// General-purpose data compaction (7.2.5.5.1 to 7.2.5.5.3) in numeric, alphanumeric
        /// and ISO/IEC 646 modes. Returns a final odd digit left for the caller, else '\0'.
        /// </summary>
        private static char generalField(string g, StringBuilder bits, ref int mode)
        {
            int i = 0;
            while (i < g.Length)
            {
                char c = g[i];
                int type = charType(c);
                if (mode == NUMERIC)
                {
                    if (type != NUMERIC || (i + 1 < g.Length && charType(g[i + 1]) != NUMERIC))
                    {
                        bits.Append("0000");
                        mode = ALPHA;
                    }
                    else if (i + 1 == g.Length)
                    {
                        return c;
                    }
                    else
                    {
                        put(bits, 11 * digit(c) + digit(g[i + 1]) + 8, 7);
                        i += 2;
                    }
                }
                else if (c == FNC1)
                {
                    bits.Append("01111");
                    mode = NUMERIC;
                    i++;
                }
                else if (mode == ALPHA)
                {
                    int left = g.Length - i;
                    if (type == ISO)
                    {
                        bits.Append("00100");
                        mode = ISO;
                    }
                    else if (run(g, i, 6, NUMERIC, NUMERIC) || (left >= 4 && left <= 5 && run(g, i, left, NUMERIC, NUMERIC)))
                    {
                        bits.Append("000");
                        mode = NUMERIC;
                    }
                    else
                    {
                        putChar(bits, c, false);
                        i++;
                    }
                }
                else
                {
                    bool noIso = true;
                    for (int j = i; j < g.Length && j < i + 10; j++)
                    {
                        noIso &= charType(g[j]) != ISO;
                    }
                    if (noIso && run(g, i, 4, NUMERIC, NUMERIC))
                    {
                        bits.Append("000");
                        mode = NUMERIC;
                    }
                    else if (noIso && run(g, i, 5, ALPHA, NUMERIC))
                    {
                        bits.Append("00100");
                        mode = ALPHA;
                    }
                    else
                    {
                        putChar(bits, c, true);
                        i++;
                    }
                }
            }
            return '\0';
        }

        private static int digit(char c)
        {
            return c == FNC1 ? 10 : c - '0';
        }

        /// <summary>True when the count characters from i exist and are all of type a or b.</summary>
        private static bool run(string g, int i, int count, int a, int b)
        {
            if (i + count > g.Length)
            {
                return false;
            }
            for (int j = i; j < i + count; j++)
            {
                int t = charType(g[j]);
                if (t != a && t != b)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// One character in alphanumeric mode (digit 5 bits, letter and punctuation 6 bits) or
        /// ISO/IEC 646 mode (digit 5 bits, letters 7 bits, punctuation 8 bits).
        /// </summary>
        private static void putChar(StringBuilder bits, char c, bool iso)
        {
            if (c >= '0' && c <= '9')
            {
                put(bits, c - 43, 5);
            }
            else if (!iso)
            {
                put(bits, c >= 'A' && c <= 'Z' ? c - 33 : ALPHAPUNCS.IndexOf(c) + 58, 6);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                put(bits, c - 1, 7);
            }
            else if (c >= 'a' && c <= 'z')
            {
                put(bits, c - 7, 7);
            }
            else
            {
                put(bits, ISOPUNCS.IndexOf(c) + 232, 8);
            }
        }

        /// <summary>
        /// The 8 element widths of a 12-bit symbol character value, odd and even subset widths
        /// alternating (7.2.4).
        /// </summary>
        private static int[] character(int value)
        {
            int g = 0;
            while (g < 4 && value >= GSUM[g + 1])
            {
                g++;
            }
            int[] odd = GS1DatabarWidths.getWidths((value - GSUM[g]) / TEVEN[g], MODODD[g], 4, WIDEODD[g], false);
            int[] even = GS1DatabarWidths.getWidths((value - GSUM[g]) % TEVEN[g], MODEVEN[g], 4, WIDEEVEN[g], true);
            return GS1DatabarWidths.interleave(odd, even);
        }

        /// <summary>
        /// Lays out the symbol characters: the check character (7.2.6, mod 211 over weights
        /// 3^n mod 211 set by each character's finder pattern and side), then the pairs of
        /// character, finder pattern and mirrored character, split into rows of cols pairs
        /// with separator rows between them (7.2.8). Returns the glyphs of all rows.
        /// </summary>
        private string symbol(string bits, int cols)
        {
            int chars = bits.Length / 12 + 1;
            int pairs = (chars + 1) / 2;
            int[] sequence = SEQUENCES[pairs - 2];
            int[][] widths = new int[chars][];
            int checksum = 0;
            for (int c = 1; c < chars; c++)
            {
                widths[c] = character(System.Convert.ToInt32(bits.Substring(12 * (c - 1), 12), 2));
                int row = 2 * (sequence[c / 2] - 1) + c % 2 - 1;
                int weight = 1;
                for (int n = 0; n < 8 * row; n++)
                {
                    weight = weight * 3 % 211;
                }
                for (int j = 0; j < 8; j++)
                {
                    checksum += widths[c][j] * weight;
                    weight = weight * 3 % 211;
                }
            }
            widths[0] = character(211 * (chars - 4) + checksum % 211);
            // Each pair: left character, finder, right character mirrored (zeros if missing).
            int[][] blocks = new int[pairs][];
            for (int p = 0; p < pairs; p++)
            {
                int[] block = new int[21];
                int finder = sequence[p];
                for (int j = 0; j < 8; j++)
                {
                    block[j] = widths[2 * p][j];
                    block[20 - j] = 2 * p + 1 < chars ? widths[2 * p + 1][j] : 0;
                }
                for (int j = 0; j < 5; j++)
                {
                    block[8 + j] = FINDERS[(finder - 1) / 2 * 5 + (finder % 2 == 1 ? j : 4 - j)];
                }
                blocks[p] = block;
            }
            int rows = (pairs + cols - 1) / cols;
            List<bool[]> lines = new List<bool[]>();
            bool[] previous = null;
            int width = 0;
            for (int r = 1; r <= rows; r++)
            {
                int first = (r - 1) * cols;
                int count = System.Math.Min(cols, pairs - first);
                bool special = r == rows && count != cols && r % 2 == 0 && cols % 2 == 0 && count % 2 == 1;
                bool leftToRight = cols % 2 == 1 || r % 2 == 1 || special;
                List<int> elements = new List<int> { special ? 2 : 1, 1 };
                for (int b = 0; b < count; b++)
                {
                    int[] block = blocks[leftToRight ? first + b : first + count - 1 - b];
                    for (int j = 0; j < 21; j++)
                    {
                        elements.Add(block[leftToRight ? j : 20 - j]);
                    }
                }
                elements.Add(1);
                elements.Add(1);
                bool[] modules = GS1DatabarWidths.toModules(elements, !(r % 2 == 1 || special));
                if (r == 1)
                {
                    width = modules.Length;
                }
                if (previous != null)
                {
                    bool[] middle = new bool[width];
                    for (int j = 5; j < 49 * cols && j < width; j += 2)
                    {
                        middle[j] = true;
                    }
                    lines.Add(middle);
                    bool oddLast = r == rows && chars % 2 == 1;
                    lines.Add(separator(modules, width, count, special ? 1 : 0, leftToRight, oddLast, (first & 1) == 1));
                }
                lines.Add(modules);
                if (r < rows)
                {
                    lines.Add(separator(modules, width, count, 0, leftToRight, false, (first & 1) == 1));
                }
                previous = modules;
            }
            StringBuilder glyphs = new StringBuilder();
            foreach (bool[] line in lines)
            {
                if (glyphs.Length > 0)
                {
                    glyphs.Append('\n');
                }
                glyphs.Append(GS1DatabarWidths.rowGlyphs(line));
            }
            return glyphs.ToString();
        }

        /// <summary>
        /// The separator row next to a data row (7.2.8): the complement of the row from module
        /// 4 to 4 before its end, except over each finder pattern, where the 13 modules over its
        /// light and wide elements alternate dark and light over the light modules.
        /// </summary>
        private static bool[] separator(bool[] row, int width, int count, int special, bool leftToRight, bool oddLast, bool v2)
        {
            bool[] sep = new bool[width];
            for (int j = 4 + special; j < row.Length - 4; j++)
            {
                sep[j] = !row[j];
            }
            bool light = false;
            for (int c = 0; c < count; c++, v2 = !v2)
            {
                int k = 49 * c + 19 + special - (!leftToRight && oddLast ? 17 : 0);
                for (int n = 0; n < 13; n++)
                {
                    int j = k + (leftToRight ? (v2 ? 2 : 0) + n : (v2 ? 14 : 12) - n);
                    if (row[j])
                    {
                        sep[j] = false;
                        light = false;
                    }
                    else
                    {
                        sep[j] = !light;
                        light = !light;
                    }
                }
            }
            return sep;
        }
    }
}
