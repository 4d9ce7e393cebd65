/*
 * Checks the one-dimensional types through BarcodeFonts: known check characters, filtering of
 * characters a symbology cannot carry, length caps, padding and cutting, and ITF-14 frame glyphs.
 * The Encode helper maps a bool to CheckDigit, takes BarcodeBearers (default TopBottom), and runs
 * encode. HumanText is the main thing checked, and EncodedData is compared wherever its glyphs are
 * known.
 */
using Net.PelriNex.Barcode;
using Xunit;
using static Net.PelriNex.Barcode.BarcodeFonts;

namespace BarcodeSoftware.Tests
{
    public class LinearTests
    {
        private static BarcodeFonts Encode(BarcodeEnum type, string data, bool chk, BearersEnum bearers = BearersEnum.TopBottom)
        {
            var b = new BarcodeFonts { Data = data, BarcodeType = type, CheckDigit = chk ? YesNoEnum.Yes : YesNoEnum.No, BarcodeBearers = bearers };
            b.encode();
            return b;
        }

        // Checks cross-checked with zint 2.11 (Code 39 "CODE39" -> W, I2of5, ITF-14, MSI,
        // Industrial 2 of 5 and POSTNET bars). Pair glyphs: value v -> char 33 + v.
        [Theory]
        [InlineData(BarcodeEnum.Code39, "CODE39", "*CODE39W*", "*CODE39W*")]
        [InlineData(BarcodeEnum.Code39ASCII, "Ab1", "*A+B1K*", "*Ab1K*")]
        [InlineData(BarcodeEnum.I2of5, "1234567", "\u00C6-CYg\u00C7", "12345670")]
        [InlineData(BarcodeEnum.ITF14, "1234567890123", "\u00C8\u00C6-CYo{-@\u00C7\u00C9", "12345678901231")]
        [InlineData(BarcodeEnum.Industrial2of5, "1234567", "\u00C612345670\u00C7", "12345670")]
        [InlineData(BarcodeEnum.ModifiedPlessy, "1234567", "\u00C612345674\u00C7", "12345674")]
        [InlineData(BarcodeEnum.POSTNET, "12345", "\u00C6123455\u00C6", "123455")]
        public void EncodesWithKnownCheck(BarcodeEnum type, string data, string encoded, string caption)
        {
            var b = Encode(type, data, true);
            Assert.Equal(encoded, b.EncodedData);
            Assert.Equal(caption, b.HumanText);
        }

        // Every ASCII code expands per the full-ASCII table (checked against zint's Extended Code 39).
        [Fact]
        public void Code39AsciiExpandsEveryCharacter()
        {
            var b = Encode(BarcodeEnum.Code39ASCII, "\0\u001b;@[`{\u007f$%/+:! -.9Zz\u001a", false);
            Assert.Equal("*%U%A%F%V%K%W%P%T/D/E/O/K/Z/A -.9Z+Z$Z*", b.EncodedData);
        }

        [Theory]
        [InlineData(BarcodeEnum.Code39, "Ab c-1!\u00E9", "*A -1*")]
        [InlineData(BarcodeEnum.Code39ASCII, "a\u00E9b", "*ab*")]
        [InlineData(BarcodeEnum.I2of5, "12-34a", "1234")]
        [InlineData(BarcodeEnum.ModifiedPlessy, "x1y2", "12")]
        [InlineData(BarcodeEnum.Code39, "abc!", "")]
        [InlineData(BarcodeEnum.ITF14, "no digits", "")]
        [InlineData(BarcodeEnum.POSTNET, "1234", "")]
        public void FiltersOutCharactersTheSymbologyCannotCarry(BarcodeEnum type, string data, string caption)
        {
            var b = Encode(type, data, false);
            Assert.Equal(caption, b.HumanText);
            // EncodedData is pinned only in the cases where everything is filtered out, and there
            // it must be "" as well. POSTNET "1234" has fewer than 5 digits, so Postnet.encode
            // returns "".
            if (caption == "") { Assert.Equal("", b.EncodedData); }
        }

        // The leading 0 is decided with the check digit counted.
        [Theory]
        [InlineData("123", false, "0123", "\u00C6\"8\u00C7")]
        [InlineData("123", true, "1236", "\u00C6-E\u00C7")]
        [InlineData("1234", true, "012348", "\u00C6\"8Q\u00C7")]
        [InlineData("939499", false, "939499", "\u00C6~\u00C0\u00C5\u00C7")]
        public void I2of5PadsOddDigitCounts(string data, bool chk, string caption, string encoded)
        {
            // The pad is decided after the check is added. "123" without a check is 3 digits and
            // becomes 0123. With a check it is 1236, already even. "1234" plus check 8 is 5 digits
            // and becomes 012348.
            var b = Encode(BarcodeEnum.I2of5, data, chk);
            Assert.Equal(caption, b.HumanText);
            Assert.Equal(encoded, b.EncodedData);
        }

        [Theory]
        [InlineData(BarcodeEnum.Code39, "*CODE39*", "*CODE39W*")]
        [InlineData(BarcodeEnum.Code39ASCII, "*Ab1*", "*Ab1K*")]
        [InlineData(BarcodeEnum.Industrial2of5, "1234567", "12345670")]
        [InlineData(BarcodeEnum.ModifiedPlessy, "1234567", "12345674")]
        [InlineData(BarcodeEnum.ITF14, "12345678901234", "12345678901231")]
        public void CheckDigitNoLeavesTheCheckOut(BarcodeEnum type, string without, string with)
        {
            // Trim('*') strips the Code 39 frame so the same raw data feeds both calls. With the
            // check on, each caption gains exactly one character, and for ITF-14 the typed 14th
            // digit 4 gives way to the computed 1.
            Assert.Equal(without, Encode(type, without.Trim('*'), false).HumanText);
            Assert.Equal(with, Encode(type, without.Trim('*'), true).HumanText);
        }

        [Theory]
        [InlineData(BarcodeEnum.Code39, false, 255)]
        [InlineData(BarcodeEnum.Code39, true, 254)]
        [InlineData(BarcodeEnum.Code39ASCII, true, 254)]
        [InlineData(BarcodeEnum.I2of5, false, 256)]
        [InlineData(BarcodeEnum.Industrial2of5, false, 255)]
        [InlineData(BarcodeEnum.ModifiedPlessy, true, 254)]
        public void CapsOverLongInput(BarcodeEnum type, bool chk, int kept)
        {
            // The input is 300 ones. The '*' frame is removed before counting, and the check adds
            // one character when it is on. Code 39 therefore totals 255 characters both ways, and
            // I2of5 keeps an even 256.
            string caption = Encode(type, new string('1', 300), chk).HumanText;
            Assert.Equal(kept + (chk ? 1 : 0), caption.Replace("*", "").Length);
        }

        [Theory]
        [InlineData("1234567890", "1234567895")]
        [InlineData("123456789012345", "123456789014")]
        [InlineData("12-3456", "123455")]
        public void PostnetCutsToTheLongestValidLength(string data, string caption)
        {
            // Traced through Postnet.encode. Ten digits cut to nine, and 1+…+9 = 45 gives check 5.
            // Fifteen digits are first held to 11 by filterDigits, and 12345678901 sums to 46,
            // giving check 4. "12-3456" keeps 6 digits, cut to 5, giving check 5.
            Assert.Equal(caption, Encode(BarcodeEnum.POSTNET, data, false).HumanText);
        }

        [Theory]
        [InlineData("123", true, "00000000001236")]
        [InlineData("123", false, "00000000000123")]
        [InlineData("1234567890123456", false, "12345678901234")]
        [InlineData("1234567890123456", true, "12345678901231")]
        public void Itf14PadsAndCutsToFourteenDigits(string data, bool chk, string caption)
        {
            // With the check on, ITF-14 pads or cuts to 13 digits and appends the check:
            // 1234567890123 weighs to 109, giving check 1. Without the check it pads or cuts
            // straight to 14.
            Assert.Equal(caption, Encode(BarcodeEnum.ITF14, data, chk).HumanText);
        }

        [Fact]
        public void Itf14BearerStylesPickDifferentFrameGlyphs()
        {
            string top = Encode(BarcodeEnum.ITF14, "1234567890123", true, BearersEnum.TopBottom).EncodedData;
            string box = Encode(BarcodeEnum.ITF14, "1234567890123", true, BearersEnum.Rectangle).EncodedData;
            Assert.Equal("\u00CA" + top.Substring(1, top.Length - 2) + "\u00CB", box);
        }
    }
}
