using System.Collections.Generic;
using System.Text;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Code 128 (ISO/IEC 15417) in code set A, B or C, or Auto, which picks the start set and the
    /// CODE and SHIFT changes that give the fewest symbol characters. Every symbol is the start
    /// character, the data, the modulo-103 check character and the stop character, one glyph
    /// each. Glyphs by symbol value v:
    /// <list type="bullet">
    /// <item>v = 0 (space in A and B, "00" in C): glyph 194.</item>
    /// <item>v = 1 to 94: glyph v + 32, i.e. '!' to '~', the set B character of that value.</item>
    /// <item>v = 95 to 106: glyph v + 100, i.e. 195 to 206: 95 DEL (B) or US (A) or "95" (C),
    /// 96 FNC3, 97 FNC2, 98 SHIFT, 99 CODE C, 100 CODE B (FNC4 in B), 101 CODE A (FNC4 in A),
    /// 102 FNC1, 103 START A, 104 START B, 105 START C, 106 STOP.</item>
    /// </list>
    /// The check character uses the same glyphs as data. For example "ABC" in set B is
    /// 204 'A' 'B' 'C' '!' 206 (check value 1).
    /// </summary>
    public class Code128
    {
        public enum CodeSet { A, B, C, Auto }

        /// <summary>
        /// Stands for FNC1 in the text given to encodeSymbol. It is above 127, so no filtered
        /// input can contain it; GS1128 puts it where GS1 needs an FNC1.
        /// </summary>
        internal const char FNC1 = '\u00F1';

        /// <summary>
        /// Cost that marks a code set that cannot take the next character, or that a fixed-set
        /// symbol never uses.
        /// </summary>
        private const int NONE = 1 << 20;

        private string humanText;

        /// <summary>
        /// Encodes data in the given code set, or in the shortest mix of sets for Auto. Characters
        /// the set cannot carry are dropped and the rest trimmed to 255; set C pads an odd digit
        /// count with a leading 0. Returns "" (and caption "") when nothing is left to encode.
        /// </summary>
        public string encode(string data, CodeSet set)
        {
            return mcode(data ?? "", set);
        }

        private string mcode(string data, CodeSet set)
        {
            string strData = filterInput(data, set);
            if (strData.Length > 255) { strData = strData.Remove(255); }
            if (set == CodeSet.C && strData.Length % 2 == 1) { strData = "0" + strData; }
            string strBAR = encodeSymbol(strData, set);
            // The caption is the data as encoded, without start, check or stop.
            humanText = strBAR.Length == 0 ? "" : strData;
            return strBAR;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// The glyph that draws symbol value v (0 to 106), as listed in the class summary.
        /// </summary>
        private static char glyph(int v)
        {
            return (char)(v == 0 ? 194 : v < 95 ? v + 32 : v + 100);
        }

        /// <summary>
        /// Builds the whole symbol for text, which holds ASCII 0 to 127 and FNC1 marks. A fixed
        /// set expects text it can carry (set C: an even number of digits). Auto plans the
        /// shortest encoding first. Returns "" for empty text.
        /// </summary>
        internal static string encodeSymbol(string text, CodeSet set)
        {
            int n = text.Length;
            if (n == 0) { return ""; }
            int[,] cost = plan(text, set);
            List<int> vals = new List<int>();
            // Sets are numbered 0 = A, 1 = B, 2 = C. Start with the cheapest; on a tie C only
            // for four or more leading digits, else A or B as ISO/IEC 15417 Annex E suggests.
            int pa = preferA(text, 0) ? 0 : 1;
            int[] order = digitRun(text, 0) >= 4 ? new int[] { 2, pa, 1 - pa } : new int[] { pa, 1 - pa, 2 };
            int s = order[0];
            foreach (int t in order)
            {
                if (step(text, 0, t, cost) < step(text, 0, s, cost)) { s = t; }
            }
            vals.Add(103 + s);
            int i = 0;
            while (i < n)
            {
                // Change set when staying costs more, or on a tie for C before four or more
                // digits (Annex E); prefer C, then A or B by Annex E.
                if (step(text, i, s, cost) > cost[i, s]
                    || (s != 2 && digitRun(text, i) >= 4 && digitRun(text, i) % 2 == 0 && 1 + step(text, i, 2, cost) == cost[i, s]))
                {
                    pa = preferA(text, i) ? 0 : 1;
                    foreach (int t in new int[] { 2, pa, 1 - pa })
                    {
                        if (t != s && 1 + step(text, i, t, cost) == cost[i, s])
                        {
                            // CODE A is 101, CODE B 100, CODE C 99 in every set.
                            vals.Add(101 - t);
                            s = t;
                            break;
                        }
                    }
                }
                char ch = text[i];
                if (ch == FNC1) { vals.Add(102); i++; }
                else if (s == 2) { vals.Add((ch - '0') * 10 + text[i + 1] - '0'); i += 2; }
                else
                {
                    int t = inSet(ch, s) ? s : 1 - s;
                    if (t != s) { vals.Add(98); }
                    vals.Add(ch < 32 ? ch + 64 : ch - 32);
                    i++;
                }
            }
            // Modulo-103 check: the start value plus each value times its position.
            int sum = vals[0];
            for (int k = 1; k < vals.Count; k++) { sum += k * vals[k]; }
            vals.Add(sum % 103);
            vals.Add(106);
            StringBuilder sb = new StringBuilder();
            foreach (int v in vals) { sb.Append(glyph(v)); }
            return sb.ToString();
        }

        /// <summary>
        /// cost[i, s]: the fewest symbol characters that encode text from i on, being in set s
        /// at i (set changes included). Sets other than a fixed set are never used.
        /// </summary>
        private static int[,] plan(string text, CodeSet set)
        {
            int n = text.Length;
            int[,] cost = new int[n + 1, 3];
            for (int s = 0; s < 3; s++)
            {
                cost[n, s] = (set == CodeSet.Auto || (int)set == s) ? 0 : NONE;
            }
            for (int i = n - 1; i >= 0; i--)
            {
                for (int s = 0; s < 3; s++)
                {
                    int best = step(text, i, s, cost);
                    if (set == CodeSet.Auto)
                    {
                        for (int t = 0; t < 3; t++)
                        {
                            if (t != s) { best = System.Math.Min(best, 1 + step(text, i, t, cost)); }
                        }
                    }
                    cost[i, s] = (set == CodeSet.Auto || (int)set == s) ? best : NONE;
                }
            }
            return cost;
        }

        /// <summary>
        /// The cost of encoding the character at i in set s without a CODE change, plus the cost
        /// of the rest from there: one pair of digits in C, one character in A or B (a SHIFT
        /// first when it belongs to the other of the two). NONE when C cannot take it.
        /// </summary>
        private static int step(string text, int i, int s, int[,] cost)
        {
            char ch = text[i];
            if (ch == FNC1) { return 1 + cost[i + 1, s]; }
            if (s == 2)
            {
                return digitRun(text, i) >= 2 ? 1 + cost[i + 2, 2] : NONE;
            }
            return (inSet(ch, s) ? 1 : 2) + cost[i + 1, s];
        }

        /// <summary>
        /// Set A carries ASCII 0 to 95, set B 32 to 127.
        /// </summary>
        private static bool inSet(char ch, int s)
        {
            return s == 0 ? ch < 96 : ch >= 32 && ch < 128;
        }

        /// <summary>
        /// The number of digits in a row from i.
        /// </summary>
        private static int digitRun(string text, int i)
        {
            int k = i;
            while (k < text.Length && text[k] >= '0' && text[k] <= '9') { k++; }
            return k - i;
        }

        /// <summary>
        /// True when a control character (set A only) comes before any lower-case character
        /// (set B only) from i on.
        /// </summary>
        private static bool preferA(string text, int i)
        {
            for (; i < text.Length; i++)
            {
                if (text[i] < 32) { return true; }
                if (text[i] >= 96 && text[i] < 128) { return false; }
            }
            return false;
        }

        /// <summary>
        /// Keeps the characters the set can carry: ASCII 0 to 95 for A, 32 to 127 for B, digits
        /// for C and ASCII 0 to 127 for Auto.
        /// </summary>
        private static string filterInput(string data, CodeSet set)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char ch in data)
            {
                bool keep = set == CodeSet.C ? ch >= '0' && ch <= '9'
                    : set == CodeSet.Auto ? ch < 128 : inSet(ch, (int)set);
                if (keep) { sb.Append(ch); }
            }
            return sb.ToString();
        }
    }
}
