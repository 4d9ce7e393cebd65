/*
 * Checks GS1 DataBar Expanded and Expanded Stacked through BarcodeFonts. The data is a bracketed
 * element string, and HumanText must equal it unchanged. EncodedData is a run of width glyphs,
 * with one line per row for the stacked form. NumSegmentsPerRow sets how many characters a stacked
 * row holds. Malformed or overlong strings leave both outputs empty.
 */
using Net.PelriNex.Barcode;
using Xunit;

namespace BarcodeSoftware.Tests
{
    public class GS1DatabarExpandedTests
    {
        /// <summary>
        /// Weight and Dated are shared by the single-row and stacked tests, so each stacked result
        /// can be set beside its single-row form.
        /// </summary>
        private const string Weight = "(01)90012345678908(3103)001750";
        private const string Dated = "(01)98898765432106(3202)012345(15)991231";

        private static BarcodeFonts Encode(string data, BarcodeFonts.BarcodeEnum type, int segments = 2)
        {
            var b = new BarcodeFonts { Data = data, BarcodeType = type, NumSegmentsPerRow = segments };
            b.encode();
            return b;
        }

        // Widths checked module by module against zint 2.11.1 (-b 31 --dump), which picks the same
        // methods: 0100 (3103), 0111101 (3202 + 15), 1 + general purpose, 00 (no (01)).
        [Theory]
        [InlineData(Weight, "a1a3b1e1b2a8d1a3d1b2c1a1a4a3b2c1a4f3b1a3c3a3a4a1a4c2c6d1a1a2d1b5a1a")]
        [InlineData(Dated, "a1b1d2c2a2a8d1a3d2b1a1c2a1f2c1a1a6d3a1b3f1b1a1b5a3b2c6d1a3a2e1b1b1c4b1a2c1a8b3c2a4a1d1a1")]
        [InlineData("(01)90012345678908(10)ABC123", "a1c2c1a3c1a8d1a1b1c5b2a1a4b2a5a1a5f2c1a2d2a3c4a2a1a4c6d1a3c2b1d1a1b3a6a2a1a8b3b1a2a6a3b2a3b1a5c4f1a1a")]
        [InlineData("(10)X", "a1a1b1g1b2a8d1a1c1g1a2a3a1a2a6b1a4h1a3b2a1e2a1")]
        public void ExpandedIsOneRowOfKnownWidths(string data, string glyphs)
        {
            var b = Encode(data, BarcodeFonts.BarcodeEnum.GS1DatabarExpanded);
            Assert.Equal(glyphs, b.EncodedData);
            Assert.Equal(data, b.HumanText);
        }

        // Checked against zint 2.11.1 -b 81 --cols=2: row 2 reversed (bar first), separators between;
        // Weight's 3 pairs end in the special last row that starts with a 2-module space.
        [Theory]
        [InlineData(Dated, "a1b1d2c2a2a8d1a3d2b1a1c2a1f2c1a1a6d3a1b3f1b1a1\ne4b3b1b1h1a1b1c4b2a1a3b1a6b3a1a1f1a1d1a2c6a1d\ne1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1d\nd3a1d1b3d1h1a3b1a2d3a2a2a5b1c1b1a1f1a1b2c1e2d\n1a1d1a4a2c3b8a1c2a1b4c1b1b1e2a3a1d6c2b3a5b1a1a")]
        [InlineData(Weight, "a1a3b1e1b2a8d1a3d1b2c1a1a4a3b2c1a4f3b1a3c3a3a1\nf2a5a2b1h1a1b1c4a2b3a1a1d1c2b3a1d1a1a1d2a1c3c1e\ne1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1a1d\nh1a1d3b1a1f1a1b1a1b4a2iiiiiib\nb1a4a1a4c2c6d1a1a2d1b5a1a")]
        public void StackedFourSegmentsPerRow(string data, string glyphs)
        {
            var b = Encode(data, BarcodeFonts.BarcodeEnum.GS1DatabarExpandedStacked, 4);
            Assert.Equal(glyphs, b.EncodedData);
            Assert.Equal(data, b.HumanText);
        }

        [Fact]
        public void StackedTwoSegmentsPerRowGivesFourRows()
        {
            // Only the outer rows are pinned here. Row 0 shares the single-row Dated symbol's
            // opening glyphs, and row 12 ends with its closing ones.
            string[] rows = Encode(Dated, BarcodeFonts.BarcodeEnum.GS1DatabarExpandedStacked, 2).EncodedData.Split('\n');
            Assert.Equal(13, rows.Length); // 4 rows of 2 characters, 3 separator rows between each two
            Assert.Equal("a1b1d2c2a2a8d1a3d2b1a1c1a", rows[0]);
            Assert.Equal("1a1c4b1a2c1a8b3c2a4a1d1a1", rows[12]);
        }

        /// <summary>
        /// Each case breaks one rule against the valid samples: no opening bracket, a non-digit
        /// identifier, an empty field, a (01) whose last digit 9 differs from Weight's 8, a (3103)
        /// field of four digits where Weight has six, and an over-long field.
        /// </summary>
        [Theory]
        [InlineData("")]
        [InlineData("01)90012345678908")]
        [InlineData("(0A)123")]
        [InlineData("(10)")]
        [InlineData("(01)90012345678909")]
        [InlineData("(01)90012345678908(3103)1750")]
        [InlineData("(10)12345678901234567890123456789012345678901234567890123456789012345678901234")]
        public void MalformedOrTooLongEncodesNothing(string data)
        {
            var b = Encode(data, BarcodeFonts.BarcodeEnum.GS1DatabarExpanded);
            Assert.Equal("", b.EncodedData);
            Assert.Equal("", b.HumanText);
        }
    }
}
