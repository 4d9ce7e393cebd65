/*
 * Encodes text into a Code 93 symbol string. Input is cut down to 7-bit ASCII, and each character
 * becomes one or two symbol characters: either the character itself, or a marker from 193 to 196
 * followed by a letter. The result is framed by the characters 197 and 198. encode hands off to
 * mcode, which calls filterInput, then generateCheckDigit when check characters are requested,
 * then translate for each kept character. generateCheckDigit walks the translated data with
 * getCode93Value to build two modulo-47 sums and turns them back into characters with
 * getCode93Character. mcode also stores a readable copy in humanText, so getHumanText reflects
 * only the last encode call.
 */
using System;
using System.Collections.Generic;

namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// Instances can be reused; each encode call overwrites humanText with the caption for that
    /// call's result.
    /// </summary>
    public class Code93
    {
        /// <summary>
        /// Null until the first encode call. After that it holds the data actually encoded, framed
        /// by '*', with the check characters appended and any of 193 to 196 shown as ($), (%), (/)
        /// or (+).
        /// </summary>
        private string humanText;

        /// <summary>
        /// Only a chk of exactly 1 adds the two check characters; any other value, including 0 or a
        /// negative number, encodes without them. Characters above 127 are dropped silently, and a
        /// null data throws NullReferenceException at data.Length in filterInput.
        /// </summary>
        public string encode(string data, int chk)
        {
            return mcode(data, chk);
        }

        /// <summary>
        /// Builds the symbol string in four steps: filter to ASCII, cap the length, optionally
        /// compute check characters, then translate and frame. The check characters are computed
        /// from the untranslated strData, but generateCheckDigit translates internally, so its sums
        /// include the shift markers. Example: data "AB" with chk 1 gives check characters "V-",
        /// returns 197 + "AB" + "V-" + 198, and sets humanText to "*ABV-*".
        /// </summary>
        private string mcode(string data, int chk)
        {
            // Stays empty when no check is requested, so the framing step puts nothing between the
            // data and the closing 198.
            string strChk = "";
            // Accumulates only the translated data; the framing and check characters are added
            // after the loop.
            string strBAR = "";
            // Readable form of strChk for humanText. The raw check characters can be 193 to 196,
            // and this caption replaces those with bracketed text.
            string strChkCaption = "";
            // filterInput keeps only characters 0 to 127, so every later translate call receives a
            // value that has a case in its switch.
            string strData = filterInput(data);

            // Length after filtering, so dropped characters do not count toward the cap.
            int nLen = strData.Length;

            if (chk == 1)
            {
                // With check characters the data is capped at 254 characters rather than 255. The
                // cap counts input characters, not symbol characters, so a run of lower-case
                // letters still produces about twice as many symbols. Example: 300 filtered
                // characters are cut to the first 254.
                if (nLen > 254) { strData = strData.Remove(254, nLen - 254); }
                // Filtered data keeps translate from returning an empty string, so
                // generateCheckDigit reaches its final return and yields two characters. Empty
                // data gives c = 0 and k = 0, so strChk is "00" and humanText becomes "*00*".
                strChk = generateCheckDigit(strData);

                // Translate Check Digits (exception)
                if (strChk[0] == 193) { strChkCaption += "($)"; }
                else if (strChk[0] == 194) { strChkCaption += "(%)"; }
                else if (strChk[0] == 195) { strChkCaption += "(/)"; }
                else if (strChk[0] == 196) { strChkCaption += "(+)"; }
                else { strChkCaption += strChk[0].ToString(); }
                // The second check character is handled like the first. getCode93Character maps
                // values 43 to 46 onto 193 to 196, and the caption spells these out. Example: a
                // check value of 44 comes back as 194 and appears as "(%)".
                if (strChk[1] == 193) { strChkCaption += "($)"; }
                else if (strChk[1] == 194) { strChkCaption += "(%)"; }
                else if (strChk[1] == 195) { strChkCaption += "(/)"; }
                else if (strChk[1] == 196) { strChkCaption += "(+)"; }
                else { strChkCaption += strChk[1].ToString(); }
            }
            else
            {
                // Without check characters one more data character fits, so the cap is 255.
                if (nLen > 255) { strData = strData.Remove(255, nLen - 255); }
                // no checksum
            }

            // Translates each kept character in order; a two-character result is the shift marker
            // followed by its letter.
            for (int i = 0; i < strData.Length; i++)
            {
                // The char is widened to its code point because translate switches on int values 0
                // to 127.
                int thisChar = strData[i];
                // Inserting at strBAR.Length appends the translated piece.
                strBAR = strBAR.Insert(strBAR.Length, translate(thisChar));
            }

            // Frames the symbol string as 197, then the translated data, then the raw check
            // characters, then 198. The check characters are not passed through translate, because
            // getCode93Character already returns symbol characters, including 193 to 196. With no
            // data and no check, the result is just the two framing characters.
            strBAR = Char.ConvertFromUtf32(197) + strBAR + strChk + Char.ConvertFromUtf32(198);
            // The caption uses the untranslated data, so a lower-case 'a' shows as 'a' here while
            // strBAR holds 196 followed by 'A'.
            humanText = "*" + strData + strChkCaption + "*";

            return strBAR;
        }

        /// <summary>
        /// Returns the caption built by the most recent encode call on this instance, or null if
        /// encode has not been called yet.
        /// </summary>
        public string getHumanText()
        {
            return humanText;
        }

        /// <summary>
        /// Maps a symbol character to its Code 93 value from 0 to 46. Digits give 0 to 9, 'A' to
        /// 'Z' give 10 to 35, the seven punctuation characters give 36 to 42, and the markers 193
        /// to 196 give 43 to 46. Any other input is returned unchanged. translate's output always
        /// falls in one of these groups, so that never happens here.
        /// </summary>
        protected int getCode93Value(int input)
        {
            // Example: 'Q' (81) gives 81 - 55 = 26, and the marker 195 gives 195 - 150 = 45.
            if (input >= 193 && input <= 196) input -= 150;
            else if (input == 32) input = 38;
            else if (input == 36) input = 39;
            else if (input == 37) input = 42;
            else if (input == 43) input = 41;
            else if (input == 45) input = 36;
            else if (input == 46) input = 37;
            else if (input == 47) input = 40;
            else if (input >= 48 && input <= 57) input -= 48;
            else if (input >= 65 && input <= 90) input -= 55;
            return input;
        }

        /// <summary>
        /// Inverse of getCode93Value for 0 to 46; it turns the modulo-47 check values back into
        /// symbol characters. Example: 36 gives '-', 39 gives '$', 41 gives '+', and 44 gives 194.
        /// The range test for 43 to 46 comes first, and the single-value tests for 36 to 42 never
        /// overlap it.
        /// </summary>
        private int getCode93Character(int input)
        {
            if (input >= 43 && input <= 46) input += 150;
            else if (input == 38) input = 32;
            else if (input == 39) input = 36;
            else if (input == 42) input = 37;
            else if (input == 41) input = 43;
            else if (input == 36) input = 45;
            else if (input == 37) input = 46;
            else if (input == 40) input = 47;
            else if (input >= 0 && input <= 9) input += 48;
            else if (input >= 10 && input <= 35) input += 55;
            // Values outside 0 to 46 would come back unchanged. The callers pass only results of %
            // 47 on sums of non-negative products, so that never happens here.
            return input;
        }

        /// <summary>
        /// Computes two check characters. The first pass gives C: it walks the translated data from
        /// the last symbol to the first, multiplies each symbol's value by a weight that runs 1 to
        /// 20 and then restarts at 1, and takes the sum modulo 47. The second pass gives K the same
        /// way with weights up to 15, starting from C already counted at weight 1. Example: "AB"
        /// gives C = 11·1 + 10·2 = 31 ('V') and K = (31 + 11·2 + 10·3) % 47 = 36 ('-').
        /// </summary>
        private string generateCheckDigit(string data)
        {
            // c and k hold the two check values, each from 0 to 46.
            int c, k;
            int checksum = 0;
            int position = 0;
            string charset = "";
            // Carries over from one symbol to the next, so the two characters of a shift pair take
            // two consecutive weights.
            int weight = 1;
            // Value of the current symbol character from getCode93Value, 0 to 46.
            int strVal = 0;

            // Runs right to left because the weights are counted from the end of the symbol
            // sequence.
            for (position = data.Length - 1; position >= 0; position--)
            {
                charset = translate(data[position]);
                // A shift pair is walked letter first, then marker, because the marker sits to the
                // left of its letter in the symbol string. Example: 'a' alone becomes 196 followed
                // by 'A', giving 10·1 + 46·2 = 102 and C = 102 % 47 = 8, which is '8'.
                if (charset.Length == 2)
                {
                    strVal = getCode93Value(charset[1]);
                    // The weight can exceed 20 only right after an increment. This test turns 21
                    // into 1 and leaves 1 to 20 as they are.
                    weight = (weight <= 20) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                    strVal = getCode93Value(charset[0]);
                    weight = (weight <= 20) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                }
                else if (charset.Length == 1)
                {
                    // A directly encoded character takes a single weight.
                    strVal = getCode93Value(charset[0]);
                    weight = (weight <= 20) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                }
                else
                {
                    // An empty translation means a character outside 0 to 127. mcode filters those
                    // out first, so calls from there never take this branch.
                    return "";
                }
            }

            // Empty data leaves checksum at 0, so c is 0.
            c = checksum % 47;
            // Weight 1 of the second pass belongs to C itself, which is why the data symbols start
            // at weight 2.
            weight = 2;

            // Seeds the second sum with C times weight 1; after this line checksum equals c.
            checksum %= 47;
            // Same walk as the first pass, but the weight resets when it reaches 16, so the
            // weights run 2 to 15 and then cycle through 1 to 15.
            for (position = data.Length - 1; position >= 0; position--)
            {
                charset = translate(data[position]);
                if (charset.Length == 2)
                {
                    strVal = getCode93Value(charset[1]);
                    weight = (weight <= 15) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                    strVal = getCode93Value(charset[0]);
                    weight = (weight <= 15) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                }
                else if (charset.Length == 1)
                {
                    strVal = getCode93Value(charset[0]);
                    weight = (weight <= 15) ? weight : 1;
                    checksum += weight * strVal;
                    ++weight;
                }
                else
                {
                    return "";
                }
            }

            // Example: for "AB" the second sum is 31 + 22 + 30 = 83, so k is 83 % 47 = 36.
            k = checksum % 47;

            // C comes first and K second. Values 43 to 46 become characters 193 to 196, which
            // mcode spells out for the caption.
            return ((char)getCode93Character(c)).ToString() + ((char)getCode93Character(k)).ToString();
        }

        /// <summary>
        /// Returns the symbol characters for one ASCII code. Code 93 encodes space, '$', '%', '+',
        /// '-', '.', '/', the digits and the upper-case letters directly, so these return the code
        /// itself. Every other code returns a marker from 193 to 196 followed by a letter. Inputs
        /// outside 0 to 127 match no case and yield an empty string, which generateCheckDigit
        /// treats as a failure.
        /// </summary>
        private string translate(int input)
        {
            string strTemp = "";

            switch (input)
            {
                // Code 0 uses marker 194 with 'U'.
                case 0:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "U");
                    break;
                // Codes 1 to 26 use marker 193 followed by the character 64 + n, so 1 gives 'A'
                // and 26 gives 'Z'.
                case 1:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "A");
                    break;
                case 2:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "B");
                    break;
                case 3:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "C");
                    break;
                case 4:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "D");
                    break;
                case 5:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "E");
                    break;
                case 6:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "F");
                    break;
                case 7:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "G");
                    break;
                case 8:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "H");
                    break;
                case 9:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "I");
                    break;
                case 10:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "J");
                    break;
                case 11:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "K");
                    break;
                case 12:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "L");
                    break;
                case 13:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "M");
                    break;
                case 14:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "N");
                    break;
                case 15:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "O");
                    break;
                case 16:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "P");
                    break;
                case 17:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "Q");
                    break;
                case 18:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "R");
                    break;
                case 19:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "S");
                    break;
                case 20:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "T");
                    break;
                case 21:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "U");
                    break;
                case 22:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "V");
                    break;
                case 23:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "W");
                    break;
                case 24:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "X");
                    break;
                case 25:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "Y");
                    break;
                case 26:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(193));
                    strTemp = strTemp.Insert(strTemp.Length, "Z");
                    break;
                // Codes 27 to 31 use marker 194 with 'A' to 'E'.
                case 27:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "A");
                    break;
                case 28:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "B");
                    break;
                case 29:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "C");
                    break;
                case 30:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "D");
                    break;
                case 31:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "E");
                    break;
                // Space is encoded directly as itself.
                case 32:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(32));
                    break;
                // Codes 33 to 44 use marker 195 with 'A' to 'L', except '$' (36), '%' (37) and '+'
                // (43), which are encoded directly. The letters those codes would take ('D', 'E',
                // 'K') go unused with 195.
                case 33:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "A");
                    break;
                case 34:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "B");
                    break;
                case 35:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "C");
                    break;
                case 36:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(36));
                    break;
                case 37:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(37));
                    break;
                case 38:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "F");
                    break;
                case 39:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "G");
                    break;
                case 40:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "H");
                    break;
                case 41:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "I");
                    break;
                case 42:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "J");
                    break;
                case 43:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(43));
                    break;
                case 44:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "L");
                    break;
                // Codes 45 to 57 ('-', '.', '/' and the digits) map to themselves.
                case 45:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(45));
                    break;
                case 46:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(46));
                    break;
                case 47:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(47));
                    break;
                case 48:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(48));
                    break;
                case 49:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(49));
                    break;
                case 50:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(50));
                    break;
                case 51:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(51));
                    break;
                case 52:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(52));
                    break;
                case 53:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(53));
                    break;
                case 54:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(54));
                    break;
                case 55:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(55));
                    break;
                case 56:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(56));
                    break;
                case 57:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(57));
                    break;
                // Code 58 (':') uses marker 195 with 'Z'.
                case 58:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(195));
                    strTemp = strTemp.Insert(strTemp.Length, "Z");
                    break;
                // Codes 59 to 63 use marker 194 with 'F' to 'J'; code 64 ('@') uses 194 with 'V'.
                case 59:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "F");
                    break;
                case 60:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "G");
                    break;
                case 61:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "H");
                    break;
                case 62:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "I");
                    break;
                case 63:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "J");
                    break;
                case 64:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "V");
                    break;
                // Upper-case letters 65 to 90 map to themselves.
                case 65:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(65));
                    break;
                case 66:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(66));
                    break;
                case 67:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(67));
                    break;
                case 68:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(68));
                    break;
                case 69:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(69));
                    break;
                case 70:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(70));
                    break;
                case 71:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(71));
                    break;
                case 72:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(72));
                    break;
                case 73:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(73));
                    break;
                case 74:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(74));
                    break;
                case 75:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(75));
                    break;
                case 76:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(76));
                    break;
                case 77:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(77));
                    break;
                case 78:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(78));
                    break;
                case 79:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(79));
                    break;
                case 80:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(80));
                    break;
                case 81:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(81));
                    break;
                case 82:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(82));
                    break;
                case 83:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(83));
                    break;
                case 84:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(84));
                    break;
                case 85:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(85));
                    break;
                case 86:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(86));
                    break;
                case 87:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(87));
                    break;
                case 88:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(88));
                    break;
                case 89:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(89));
                    break;
                case 90:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(90));
                    break;
                // Codes 91 to 95 use marker 194 with 'K' to 'O'; code 96 uses 194 with 'W'.
                case 91:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "K");
                    break;
                case 92:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "L");
                    break;
                case 93:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "M");
                    break;
                case 94:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "N");
                    break;
                case 95:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "O");
                    break;
                case 96:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "W");
                    break;
                // Lower-case letters 97 to 122 use marker 196 with the matching upper-case letter,
                // code n - 32; for example, 'q' (113) gives 196 followed by 'Q'.
                case 97:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "A");
                    break;
                case 98:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "B");
                    break;
                case 99:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "C");
                    break;
                case 100:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "D");
                    break;
                case 101:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "E");
                    break;
                case 102:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "F");
                    break;
                case 103:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "G");
                    break;
                case 104:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "H");
                    break;
                case 105:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "I");
                    break;
                case 106:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "J");
                    break;
                case 107:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "K");
                    break;
                case 108:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "L");
                    break;
                case 109:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "M");
                    break;
                case 110:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "N");
                    break;
                case 111:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "O");
                    break;
                case 112:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "P");
                    break;
                case 113:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "Q");
                    break;
                case 114:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "R");
                    break;
                case 115:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "S");
                    break;
                case 116:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "T");
                    break;
                case 117:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "U");
                    break;
                case 118:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "V");
                    break;
                case 119:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "W");
                    break;
                case 120:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "X");
                    break;
                case 121:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "Y");
                    break;
                case 122:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(196));
                    strTemp = strTemp.Insert(strTemp.Length, "Z");
                    break;
                // Codes 123 to 127 use marker 194 with 'P' to 'T'.
                case 123:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "P");
                    break;
                case 124:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "Q");
                    break;
                case 125:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "R");
                    break;
                case 126:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "S");
                    break;
                case 127:
                    strTemp = strTemp.Insert(
                        strTemp.Length, Char.ConvertFromUtf32(194));
                    strTemp = strTemp.Insert(strTemp.Length, "T");
                    break;
            }
            // Holds one or two characters for inputs 0 to 127 and is empty for anything else.
            return strTemp;
        }

        /// <summary>
        /// Keeps characters in their original order and drops any above 127. Because char is
        /// unsigned, the lower bound of the test always holds. Empty input returns an empty string.
        /// </summary>
        private string filterInput(string data)
        {
            string strTemp = "";
            int strlen = data.Length;
            for (int i = 0; i < strlen; i++)
            {
                char thisChar = data[i];
                if (thisChar >= 0 && thisChar <= 127)
                {
                    strTemp = strTemp.Insert(strTemp.Length, thisChar.ToString());
                }
            }
            return strTemp;
        }
    }
}
