using Net.PelriNex.Barcode;
using Xunit;

namespace BarcodeSoftware.Tests
{
    // Expected symbols cross-checked with zint (-b 20, -b 60, -b 16); set A and non-strict GS1,
    // which zint 2.11 cannot make, by hand. Glyphs: value 0 is \u00C2,
    // 1-94 are value + 32, 95-106 are value + 100 (CODE B \u00C8, SHIFT \u00C6, FNC1 \u00CA,
    // START A/B/C \u00CB/\u00CC/\u00CD, STOP \u00CE).
    public class Code128Tests
    {
        private static BarcodeFonts Encode(string data, BarcodeFonts.BarcodeEnum type, BarcodeFonts.YesNoEnum strict = BarcodeFonts.YesNoEnum.Yes)
        {
            var barcode = new BarcodeFonts { Data = data, BarcodeType = type, GS1Compliance = strict };
            barcode.encode();
            return barcode;
        }

        // A drops lower case (check value 0), B keeps the space (value 0), C drops the dash and
        // pads the odd digit count with a leading 0.
        [Theory]
        [InlineData("ABCabc", BarcodeFonts.BarcodeEnum.Code128A, "\u00CBABC\u00C2\u00CE", "ABC")]
        [InlineData("Code 128", BarcodeFonts.BarcodeEnum.Code128B, "\u00CCCode\u00C2128`\u00CE", "Code 128")]
        [InlineData("123-45", BarcodeFonts.BarcodeEnum.Code128C, "\u00CD!7Mq\u00CE", "012345")]
        public void FixedSetEncodesOnlyWhatTheSetCarries(string data, BarcodeFonts.BarcodeEnum type, string encoded, string caption)
        {
            var barcode = Encode(data, type);
            Assert.Equal(encoded, barcode.EncodedData);
            Assert.Equal(caption, barcode.HumanText);
        }

        // Start C then CODE B; SHIFT for one control character; B, CODE C after the first digit
        // of an odd run, back to B.
        [Theory]
        [InlineData("1234A", "\u00CD,B\u00C8A\u00CA\u00CE")]
        [InlineData("a\tb", "\u00CCa\u00C6ib8\u00CE")]
        [InlineData("X12345Y", "\u00CCX1\u00C77M\u00C8YX\u00CE")]
        public void AutoPicksTheShortestSetChanges(string data, string encoded)
        {
            var barcode = Encode(data, BarcodeFonts.BarcodeEnum.Code128Auto);
            Assert.Equal(encoded, barcode.EncodedData);
            Assert.Equal(data, barcode.HumanText);
        }

        [Fact]
        public void NothingEncodableGivesEmptyOutput()
        {
            var barcode = Encode("abc", BarcodeFonts.BarcodeEnum.Code128C);
            Assert.Equal("", barcode.EncodedData);
            Assert.Equal("", barcode.HumanText);
        }

        // The page's sample; FNC1 after the variable (10) but not after the fixed (17).
        [Theory]
        [InlineData("(10)12345678", "\u00CD\u00CA*,BXn.\u00CE")]
        [InlineData("(10)ABC(21)123", "\u00CC\u00CA10ABC\u00CA2\u00C7+7<\u00CE")]
        [InlineData("(17)250101(10)AB", "\u00CD\u00CA19!!*\u00C8AB'\u00CE")]
        public void GS1StrictEncodesElementStrings(string data, string encoded)
        {
            var barcode = Encode(data, BarcodeFonts.BarcodeEnum.UCCEAN);
            Assert.Equal(encoded, barcode.EncodedData);
            Assert.Equal(data, barcode.HumanText);
        }

        [Theory]
        [InlineData("(01)1234")]
        [InlineData("(14)123456")]
        [InlineData("(10)AB#C")]
        [InlineData("10)123")]
        [InlineData("(311A)123456")]
        [InlineData("(17)250101\n")]
        public void GS1StrictRefusesMalformedInput(string data)
        {
            var barcode = Encode(data, BarcodeFonts.BarcodeEnum.UCCEAN);
            Assert.Equal("", barcode.EncodedData);
            Assert.Equal("", barcode.HumanText);
        }

        [Fact]
        public void GS1NonStrictEncodesFieldsAsTyped()
        {
            var barcode = Encode("(01)1234", BarcodeFonts.BarcodeEnum.UCCEAN, BarcodeFonts.YesNoEnum.No);
            Assert.Equal("\u00CD\u00CA!,Bh\u00CE", barcode.EncodedData);
            Assert.Equal("(01)1234", barcode.HumanText);
        }
    }
}
