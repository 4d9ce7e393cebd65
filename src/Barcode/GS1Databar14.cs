using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for GS1 DataBar Omnidirectional, Truncated, Stacked and Stacked
    /// Omnidirectional (ISO/IEC 24724) from a GTIN-14, and keeps the caption "(01)" plus the 14
    /// digits for the last call. Glyphs (see GS1DatabarWidths): a bar of 1 to 9 modules is '1' to
    /// '9', a space of 1 to 9 modules is 'a' to 'i'; guards, data characters, finder patterns and
    /// separator rows are all written this way, element by element (separator rows as runs of
    /// modules of one colour). Omni and Truncated are one row of 96 modules, starting with the
    /// left guard's space: guard (space 1, bar 1), left outer character, left finder, left inner
    /// character, right inner character, right finder, right outer character, guard (space 1,
    /// bar 1). Truncated has the same elements (its font is lower). Stacked is three rows of 50
    /// modules set apart by "\n": the left half (starts with a space, ends with bar 1, space 1),
    /// the separator row (starts with a space), the right half (starts with bar 1, space 1).
    /// Stacked Omni is five rows: the left half, three separator rows (each starting with a
    /// space), the right half.
    /// </summary>
    public class GS1Databar14
    {
        public enum Variant { Omni, Truncated, Stacked, StackedOmni }

        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText = "";

        // Character groups of the outside characters (0-4) and the inside ones (5-8): first
        // value, t-value, odd and even module counts, widest odd and even element.
        private static readonly int[] gSum = { 0, 161, 961, 2015, 2715, 0, 336, 1036, 1516 };
        private static readonly int[] tValue = { 1, 10, 34, 70, 126, 4, 20, 48, 81 };
        private static readonly int[] oddModules = { 12, 10, 8, 6, 4, 5, 7, 9, 11 };
        private static readonly int[] evenModules = { 4, 6, 8, 10, 12, 10, 8, 6, 4 };
        private static readonly int[] oddWidest = { 8, 6, 4, 3, 1, 2, 4, 6, 8 };
        private static readonly int[] evenWidest = { 1, 3, 5, 6, 8, 7, 5, 3, 1 };

        /// <summary>
        /// The nine finder patterns of the standard, five element widths each, left to right.
        /// </summary>
        private const string finders = "382113551133711319112741125611238111571113911";

        /// <summary>
        /// Checksum weights of the standard: eight per data character, in the order left outer,
        /// left inner, right outer, right inner.
        /// </summary>
        private static readonly int[] weights =
        {
            1, 3, 9, 27, 2, 6, 18, 54, 4, 12, 36, 29, 8, 24, 72, 58,
            16, 48, 65, 37, 32, 17, 51, 74, 64, 34, 23, 69, 49, 68, 46, 59
        };

        /// <summary>
        /// Encodes a GTIN-14 in the given variant. Returns "" (caption "") when the data has no
        /// digits or more than 14.
        /// </summary>
        public string encode(string data, Variant variant)
        {
            humanText = "";
            string gtin = toGtin13(data);
            if (gtin == null)
            {
                return "";
            }
            humanText = "(01)" + gtin + I2of5.mod10(gtin);
            long value = long.Parse(gtin);
            long left = value / 4537077, right = value % 4537077;
            int[][] chars =
            {
                charWidths((int)(left / 1597), true), charWidths((int)(left % 1597), false),
                charWidths((int)(right / 1597), true), charWidths((int)(right % 1597), false)
            };
            int checksum = 0;
            for (int c = 0; c < 4; c++)
            {
                for (int i = 0; i < 8; i++)
                {
                    checksum += weights[c * 8 + i] * chars[c][i];
                }
            }
            checksum %= 79;
            if (checksum >= 8)
            {
                checksum++;
            }
            if (checksum >= 72)
            {
                checksum++;
            }
            int rightFinder = checksum % 9;
            List<int> elements = new List<int> { 1, 1 };
            elements.AddRange(chars[0]);
            elements.AddRange(finder(checksum / 9));
            elements.AddRange(chars[1].Reverse());
            elements.AddRange(chars[3]);
            elements.AddRange(finder(rightFinder).Reverse());
            elements.AddRange(chars[2].Reverse());
            elements.AddRange(new[] { 1, 1 });
            if (variant == Variant.Omni || variant == Variant.Truncated)
            {
                return GS1DatabarWidths.toGlyphs(elements, false);
            }

            // Stacked: the left half closed by bar 1, space 1; the right half opened by them.
            List<int> top = elements.GetRange(0, 23);
            top.AddRange(new[] { 1, 1 });
            List<int> bottom = new List<int> { 1, 1 };
            bottom.AddRange(elements.GetRange(23, 23));
            bool[] topRow = GS1DatabarWidths.toModules(top, false), bottomRow = GS1DatabarWidths.toModules(bottom, true);
            StringBuilder sb = new StringBuilder(GS1DatabarWidths.toGlyphs(top, false));
            if (variant == Variant.Stacked)
            {
                // 5.3.2.1: dark where the rows above and below are both light, light where both
                // are dark, elsewhere the opposite of the module to its left; 4 light modules at
                // the left end and at the right end.
                bool[] sep = new bool[50];
                for (int i = 1; i < 46; i++)
                {
                    sep[i] = topRow[i] == bottomRow[i] ? !topRow[i] : !sep[i - 1];
                }
                sep[1] = sep[2] = sep[3] = false;
                sb.Append('\n').Append(GS1DatabarWidths.rowGlyphs(sep));
            }
            else
            {
                // 5.3.2.2: under the top row and over the bottom row, the opposite of that row
                // with the finder reworked; between them, alternating modules.
                bool[] middle = new bool[50];
                for (int i = 5; i < 46; i += 2)
                {
                    middle[i] = true;
                }
                sb.Append('\n').Append(GS1DatabarWidths.rowGlyphs(omniSeparator(topRow, 18, false)));
                sb.Append('\n').Append(GS1DatabarWidths.rowGlyphs(middle));
                sb.Append('\n').Append(GS1DatabarWidths.rowGlyphs(omniSeparator(bottomRow, 19, rightFinder == 3)));
            }
            sb.Append('\n').Append(GS1DatabarWidths.toGlyphs(bottom, true));
            return sb.ToString();
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The 13 digits of a GTIN-14 without its check digit: a leading "(01)" removed, other
        /// non-digits dropped, a 14th digit (the check digit) dropped, fewer than 13 padded with
        /// leading zeros. Null when no digits are left or more than 14.
        /// </summary>
        internal static string toGtin13(string data)
        {
            data = data ?? "";
            if (data.StartsWith("(01)"))
            {
                data = data.Substring(4);
            }
            string digits = new string(data.Where(c => c >= '0' && c <= '9').ToArray());
            if (digits.Length == 0 || digits.Length > 14)
            {
                return null;
            }
            if (digits.Length == 14)
            {
                digits = digits.Substring(0, 13);
            }
            return digits.PadLeft(13, '0');
        }

        /// <summary>
        /// The eight element widths of a data character, odd elements first: an outside
        /// character (value 0-2840) or an inside one (0-1596).
        /// </summary>
        private static int[] charWidths(int value, bool outside)
        {
            int g = outside ? 0 : 5, last = outside ? 4 : 8;
            while (g < last && value >= gSum[g + 1])
            {
                g++;
            }
            value -= gSum[g];
            int vOdd = outside ? value / tValue[g] : value % tValue[g];
            int vEven = outside ? value % tValue[g] : value / tValue[g];
            int[] odd = GS1DatabarWidths.getWidths(vOdd, oddModules[g], 4, oddWidest[g], outside);
            int[] even = GS1DatabarWidths.getWidths(vEven, evenModules[g], 4, evenWidest[g], !outside);
            return GS1DatabarWidths.interleave(odd, even);
        }

        /// <summary>
        /// The five element widths of finder pattern number n.
        /// </summary>
        private static int[] finder(int n)
        {
            return finders.Substring(5 * n, 5).Select(c => c - '0').ToArray();
        }

        /// <summary>
        /// A Stacked Omni separator row next to a row: modules 4 to 45 the opposite of the row,
        /// except over the 13 modules of the finder from finderStart, where the row's light
        /// modules alternate dark and light from the left and its dark modules stay light. Over
        /// finder value 3 in the bottom row (valueThree) only module finderStart + 10 is dark.
        /// </summary>
        private static bool[] omniSeparator(bool[] row, int finderStart, bool valueThree)
        {
            bool[] sep = new bool[50];
            for (int i = 4; i < 46; i++)
            {
                sep[i] = !row[i];
            }
            bool next = true;
            for (int i = finderStart; i < finderStart + 13; i++)
            {
                sep[i] = valueThree ? i == finderStart + 10 : !row[i] && next;
                next = row[i] || !next;
            }
            return sep;
        }
    }
}
