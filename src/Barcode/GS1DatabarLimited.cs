using System.Collections.Generic;
using System.Linq;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Builds the font string for GS1 DataBar Limited (ISO/IEC 24724) from a GTIN-14 whose first
    /// digit is 0 or 1, and keeps the caption "(01)" plus the 14 digits for the last call.
    /// Glyphs (see GS1DatabarWidths): a bar of 1 to 9 modules is '1' to '9', a space of 1 to 9
    /// modules is 'a' to 'i'. One row of 74 modules, 46 elements starting with a space: left
    /// guard (space 1, bar 1), left data character (14 elements), check character (14 elements),
    /// right data character (14 elements), right guard (space 1, bar 1).
    /// </summary>
    public class GS1DatabarLimited
    {
        /// <summary>
        /// Set by each encode call and read through getHumanText.
        /// </summary>
        private string humanText = "";

        // Character groups of the standard: first value, t-value (even subsets), odd and even
        // module counts, widest odd and even element.
        private static readonly int[] gSum = { 0, 183064, 820064, 1000776, 1491021, 1979845, 1996939 };
        private static readonly int[] tEven = { 28, 728, 6454, 203, 2408, 1, 16632 };
        private static readonly int[] oddModules = { 17, 13, 9, 15, 11, 19, 7 };
        private static readonly int[] evenModules = { 9, 13, 17, 11, 15, 7, 19 };
        private static readonly int[] oddWidest = { 6, 5, 3, 5, 4, 8, 1 };
        private static readonly int[] evenWidest = { 3, 4, 6, 4, 5, 1, 8 };

        /// <summary>
        /// Checksum weights of the standard: 14 for the left character, then 14 for the right.
        /// </summary>
        private static readonly int[] weights =
        {
            1, 3, 9, 27, 81, 65, 17, 51, 64, 14, 42, 37, 22, 66,
            20, 60, 2, 6, 18, 54, 73, 41, 34, 13, 39, 28, 84, 74
        };

        /// <summary>
        /// The 89 check character patterns of the standard, 12 element widths each; every
        /// pattern ends with two more elements of width 1.
        /// </summary>
        private const string checks =
            "111111111133111111111232111111111331111111121132111111121231111111131131111112111132" +
            "111112111231111112121131111113111131111211111132111211111231111211121131111212111131" +
            "111311111131121111111132121111111231121111121131121112111131121211111131131111111131" +
            "111111112123111111112222111111112321111111122122111111122221111111132121111112112122" +
            "111112112221111112122121111113112121111211112122111211112221111211122121111212112121" +
            "111311112121121111112122121111112221121111122121121112112121121211112121131111112121" +
            "111111113113111111113212111111123112111211113112121111113112111111211123111111211222" +
            "111111211321111111221122111211211122111211211221111211221121111212211121111311211121" +
            "121111211122121111211221121211211121111121111123111121111222111121111321111121121122" +
            "111121121221111122111122121121111122121121111221121121121121121122111121121221111121" +
            "131121111121112111111123112111111222112111111321112111121122112111121221112111131121" +
            "112112111122112112111221112211111122211111111222211111111321211111121122211111121221" +
            "211111131121211112111221211112121121211211111221211111112212";

        /// <summary>
        /// Encodes a GTIN-14. Returns "" (caption "") when the data has no digits or more than
        /// 14, or when the first of the 13 digits is not 0 or 1.
        /// </summary>
        public string encode(string data)
        {
            humanText = "";
            string gtin = GS1Databar14.toGtin13(data);
            if (gtin == null || gtin[0] > '1')
            {
                return "";
            }
            humanText = "(01)" + gtin + I2of5.mod10(gtin);
            long value = long.Parse(gtin);
            int[] left = charWidths((int)(value / 2013571)), right = charWidths((int)(value % 2013571));
            int checksum = 0;
            for (int i = 0; i < 14; i++)
            {
                checksum += weights[i] * left[i] + weights[i + 14] * right[i];
            }
            checksum %= 89;
            List<int> elements = new List<int> { 1, 1 };
            elements.AddRange(left);
            elements.AddRange(checks.Substring(12 * checksum, 12).Select(c => c - '0'));
            elements.AddRange(new[] { 1, 1 });
            elements.AddRange(right);
            elements.AddRange(new[] { 1, 1 });
            return GS1DatabarWidths.toGlyphs(elements, false);
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The 14 element widths of a data character (value 0-2013570), odd elements first.
        /// </summary>
        private static int[] charWidths(int value)
        {
            int g = 6;
            while (value < gSum[g])
            {
                g--;
            }
            value -= gSum[g];
            int[] odd = GS1DatabarWidths.getWidths(value / tEven[g], oddModules[g], 7, oddWidest[g], true);
            int[] even = GS1DatabarWidths.getWidths(value % tEven[g], evenModules[g], 7, evenWidest[g], false);
            return GS1DatabarWidths.interleave(odd, even);
        }
    }
}
