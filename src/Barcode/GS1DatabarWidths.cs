using System.Collections.Generic;
using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// What the GS1 DataBar encoders share: the combinatorial width rule of ISO/IEC 24724 that
    /// turns a character value into element widths, and the glyphs the DataBar fonts draw. A bar
    /// of 1 to 9 modules is the glyph '1' to '9'; a space of 1 to 9 modules is 'a' to 'i'. A wider
    /// element is written as several glyphs of its colour, for example a 12-module space as "ic".
    /// Rows of a stacked symbol are set apart by "\n".
    /// </summary>
    public static class GS1DatabarWidths
    {
        /// <summary>
        /// The number of ways to pick r of n, computed without overflow for the sizes DataBar uses.
        /// </summary>
        private static int combins(int n, int r)
        {
            int minDenom, maxDenom;
            if (n - r > r)
            {
                minDenom = r;
                maxDenom = n - r;
            }
            else
            {
                minDenom = n - r;
                maxDenom = r;
            }
            int val = 1;
            int j = 1;
            for (int i = n; i > maxDenom; i--)
            {
                val *= i;
                if (j <= minDenom)
                {
                    val /= j;
                    j++;
                }
            }
            for (; j <= minDenom; j++)
            {
                val /= j;
            }
            return val;
        }

        /// <summary>
        /// The element widths of value val in the set of width patterns with the given number of
        /// elements summing to n modules, no element wider than maxWidth. noNarrow true allows
        /// patterns with no element of width 1; false leaves them out.
        /// </summary>
        public static int[] getWidths(int val, int n, int elements, int maxWidth, bool noNarrow)
        {
            int[] widths = new int[elements];
            int narrowMask = 0;
            int bar;
            for (bar = 0; bar < elements - 1; bar++)
            {
                int elmWidth = 1;
                int subVal = 0;
                narrowMask |= 1 << bar;
                for (; ; elmWidth++, narrowMask &= ~(1 << bar))
                {
                    // The patterns that start with an element of this width.
                    subVal = combins(n - elmWidth - 1, elements - bar - 2);
                    if (!noNarrow && narrowMask == 0 && n - elmWidth - (elements - bar - 1) >= elements - bar - 1)
                    {
                        subVal -= combins(n - elmWidth - (elements - bar), elements - bar - 2);
                    }
                    if (elements - bar - 1 > 1)
                    {
                        int lessVal = 0;
                        for (int mxwElement = n - elmWidth - (elements - bar - 2); mxwElement > maxWidth; mxwElement--)
                        {
                            lessVal += combins(n - elmWidth - mxwElement - 1, elements - bar - 3);
                        }
                        subVal -= lessVal * (elements - 1 - bar);
                    }
                    else if (n - elmWidth > maxWidth)
                    {
                        subVal--;
                    }
                    val -= subVal;
                    if (val < 0)
                    {
                        break;
                    }
                }
                val += subVal;
                n -= elmWidth;
                widths[bar] = elmWidth;
            }
            widths[bar] = n;
            return widths;
        }

        /// <summary>
        /// A data character's element widths from its odd and even subsets: odd first, then
        /// even, alternating.
        /// </summary>
        public static int[] interleave(int[] odd, int[] even)
        {
            int[] widths = new int[odd.Length * 2];
            for (int i = 0; i < odd.Length; i++)
            {
                widths[2 * i] = odd[i];
                widths[2 * i + 1] = even[i];
            }
            return widths;
        }

        /// <summary>
        /// Writes alternating element widths as glyphs, the first a bar when firstIsBar is true.
        /// </summary>
        public static string toGlyphs(IEnumerable<int> widths, bool firstIsBar)
        {
            StringBuilder glyphs = new StringBuilder();
            bool isBar = firstIsBar;
            foreach (int width in widths)
            {
                for (int left = width; left > 0; left -= 9)
                {
                    int part = left > 9 ? 9 : left;
                    glyphs.Append(isBar ? (char)('0' + part) : (char)('a' + part - 1));
                }
                isBar = !isBar;
            }
            return glyphs.ToString();
        }

        /// <summary>
        /// Expands alternating element widths into modules (true is dark), the first a bar when
        /// firstIsBar is true.
        /// </summary>
        public static bool[] toModules(IEnumerable<int> widths, bool firstIsBar)
        {
            List<bool> modules = new List<bool>();
            bool dark = firstIsBar;
            foreach (int width in widths)
            {
                for (int i = 0; i < width; i++)
                {
                    modules.Add(dark);
                }
                dark = !dark;
            }
            return modules.ToArray();
        }

        /// <summary>
        /// Writes a row of modules as glyphs, one element per run of one colour, such as a
        /// separator row of a stacked symbol.
        /// </summary>
        public static string rowGlyphs(bool[] modules)
        {
            List<int> runs = new List<int>();
            for (int i = 0; i < modules.Length; i++)
            {
                if (i > 0 && modules[i] == modules[i - 1])
                {
                    runs[runs.Count - 1]++;
                }
                else
                {
                    runs.Add(1);
                }
            }
            return toGlyphs(runs, modules[0]);
        }
    }
}
