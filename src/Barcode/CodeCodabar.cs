/*
 * Filters text down to the 20 characters in CODECODABARMAP: digits, 'A' to 'D' and six punctuation
 * marks. It caps the result at 255 characters and returns it unchanged, both as the encoded result
 * and as the caption for getHumanText. No framing or check characters are added.
 */
using System.Collections.Generic;

namespace Net.PelriNex.Barcode
{
    public class CodeCodabar
    {
        /// <summary>
        /// Position gives each character its index; only membership in the array is used.
        /// </summary>
        private static char[] CODECODABARMAP = {
    '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
    'A', 'B', 'C', 'D', '-', '.', '$', '/', '+', ':'
    };
        private string humanText;

        public string encode(string data)
        {
            return mcode(data);
        }

        private string mcode(string data)
        {
            string strBAR = "";
            string strData = filterInput(data);

            int nLen = strData.Length;
            // The cap applies after filtering, so dropped characters do not count toward it.
            if (nLen > 255) { strData = strData.Remove(255, nLen - 255); }

            strBAR = strData;

            humanText = strBAR;

            return strBAR;
        }

        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Returns the index in CODECODABARMAP, or -1 when the character is not supported.
        /// </summary>
        private int getCodeCodabarValue(char inputchar)
        {
            for (int i = 0; i < CODECODABARMAP.Length; i++)
            {
                if (CODECODABARMAP[i] == inputchar)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Each character is looked up linearly, and the match is case-sensitive, so lower-case 'a'
        /// to 'd' are dropped.
        /// </summary>
        private string filterInput(string data)
        {
            string strTemp = "";
            int strlen = data.Length;
            for (int i = 0; i < strlen; i++)
            {
                char thisChar = data[i];
                if (getCodeCodabarValue(thisChar) != -1)
                {
                    strTemp = strTemp.Insert(strTemp.Length, thisChar.ToString());
                }
            }
            return strTemp;
        }
    }
}
