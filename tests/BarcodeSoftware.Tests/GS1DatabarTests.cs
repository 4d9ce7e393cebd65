/*
 * Checks the fixed-length GS1 DataBar types through BarcodeFonts. Each type takes a GTIN, shows it
 * as "(01)" plus 14 digits with a recomputed check digit, and returns width glyphs with rows split
 * by '\n'. Input a type cannot carry leaves both outputs empty.
 */
using Net.PelriNex.Barcode;
using Xunit;

namespace BarcodeSoftware.Tests
{
    public class GS1DatabarTests
    {
        private static BarcodeFonts Encode(string data, BarcodeFonts.BarcodeEnum type)
        {
            var b = new BarcodeFonts { Data = data, BarcodeType = type };
            b.encode();
            return b;
        }

        // Expected glyphs checked by hand against zint --dump (-b 29, 79, 80, 30): bars '1'-'9',
        // spaces 'a'-'i', rows set apart by "\n".
        [Theory]
        [InlineData(BarcodeFonts.BarcodeEnum.GS1Databar14, "12401234567898",
            "a19b6e7fbb6d184f3feb0ba914bd08842b03011212b8d8")]
        [InlineData(BarcodeFonts.BarcodeEnum.GS1DatabarTruncated, "12401234567898",
            "a19b6e7fbb6d184f3feb0ba914bd08842b03011212b8d8")]
        [InlineData(BarcodeFonts.BarcodeEnum.GS1DatabarStacked, "15012345678907",
            "a1a2a1f1b2b3h1a2a2a1b5a1a\ne1a1a1a1a1a1b1d1a1a3b1b1b1a2h\n1a4a4a1a2a1a8c2a2a2e3a1a1")]
        [InlineData(BarcodeFonts.BarcodeEnum.GS1DatabarStackedOmni, "83012345678953",
            "a1a1b5c1b1c3g1a3c1a1a1d1a\nd2e3a2a1a1c1a1a1a1a1c3a1a1a2d\n"
            + "e1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1d\nd1a2d3a1a1b1a1a1a1d5b1b1a2d\n1a1b1b4c1a1a2h3e2a2a1c1a1")]
        [InlineData(BarcodeFonts.BarcodeEnum.GS1DatabarLimited, "15012345678907",
            "a1c2b2c2a2a1a1b3a1b1a1a2a1b2a1b1b1a2c2a3b2b2a1")]
        public void EncodesSampleAsZintDoes(BarcodeFonts.BarcodeEnum type, string gtin, string glyphs)
        {
            var b = Encode(gtin, type);
            Assert.Equal(glyphs, b.EncodedData);
            // The caption is expected to be "(01)" plus the sample unchanged, so every sample GTIN
            // already ends in its correct check digit.
            Assert.Equal("(01)" + gtin, b.HumanText);
        }

        // A leading "(01)" and non-digits are dropped, a wrong check digit is recomputed, and
        // 13 digits or fewer get the check digit (padded with leading zeros).
        [Theory]
        [InlineData("(01)12401234567891")]
        [InlineData("1240-1234-56789")]
        public void CleansInputAndRecomputesCheckDigit(string data)
        {
            // Both inputs reduce to 1240123456789 plus a check. Weights 3,1 from the right sum to
            // 112, so the check is 8: the first input's wrong final 1 becomes 8, and the second's
            // 13 digits get 8 appended.
            var b = Encode(data, BarcodeFonts.BarcodeEnum.GS1Databar14);
            Assert.Equal("a19b6e7fbb6d184f3feb0ba914bd08842b03011212b8d8", b.EncodedData);
            Assert.Equal("(01)12401234567898", b.HumanText);
        }

        [Fact]
        public void PadsShortInputWithZeros()
        {
            var b = Encode("123", BarcodeFonts.BarcodeEnum.GS1Databar14);
            Assert.Equal("a1a1a1b1h1c5e1a7b1a1a1a2b1a1c1d1a8c2a8a2a1a1a1", b.EncodedData);
            // "123" pads to 0000000000123; 3×3+2+1×3 = 14 gives check 6.
            Assert.Equal("(01)00000000001236", b.HumanText);
        }

        [Theory]
        [InlineData("123456789012345", BarcodeFonts.BarcodeEnum.GS1Databar14)]
        [InlineData("22401234567895", BarcodeFonts.BarcodeEnum.GS1DatabarLimited)]
        public void RefusesWhatItCannotEncode(string data, BarcodeFonts.BarcodeEnum type)
        {
            // 15 digits are one more than a GTIN holds. The Limited case has a correct check (5),
            // so its refusal does not come from the check digit.
            var b = Encode(data, type);
            Assert.Equal("", b.EncodedData);
            Assert.Equal("", b.HumanText);
        }
    }
}
