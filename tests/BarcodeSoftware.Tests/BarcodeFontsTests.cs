using Net.PelriNex.Barcode;
using Xunit;

namespace BarcodeSoftware.Tests
{
    public class BarcodeFontsTests
    {
        [Fact]
        public void Code93WithCheckCharactersFramesDataAndShowsChecksInCaption()
        {
            var barcode = new BarcodeFonts { Data = "TEST93", BarcodeType = BarcodeFonts.BarcodeEnum.Code93, CheckDigit = BarcodeFonts.YesNoEnum.Yes };
            // The caption frames Code 93 with '*', while EncodedData uses the font's own start and
            // stop glyphs; the check pair "+6" appears in both.
            barcode.encode();
            Assert.Equal("*TEST93+6*", barcode.HumanText);
            Assert.Equal("\u00C5TEST93+6\u00C6", barcode.EncodedData);
        }

        [Fact]
        public void CodabarPassesTheFilteredDataToTheFont()
        {
            var barcode = new BarcodeFonts { Data = "A12b3456A", BarcodeType = BarcodeFonts.BarcodeEnum.CodeCodabar };
            barcode.encode();
            // Codabar drops the lower-case 'b' from both outputs and keeps the A start and stop
            // letters as typed.
            Assert.Equal("A123456A", barcode.EncodedData);
            Assert.Equal("A123456A", barcode.HumanText);
        }

        // The page reuses one instance: an ISBN line from an earlier EAN-13 must not outlive it.
        [Fact]
        public void EachEncodeSetsAllOutputsAfresh()
        {
            var barcode = new BarcodeFonts { Data = "0-306-40615-2", BarcodeType = BarcodeFonts.BarcodeEnum.EAN13, EANStandards = BarcodeFonts.EANStandardsEnum.ISBN };
            // Before the first encode EncodedData is null, not "".
            Assert.Null(barcode.EncodedData);
            barcode.encode();
            Assert.NotEqual("", barcode.EANText);
            barcode.BarcodeType = BarcodeFonts.BarcodeEnum.Code39;
            barcode.Data = "AB";
            barcode.encode();
            Assert.Equal("", barcode.EANText);
            Assert.Equal("*AB*", barcode.EncodedData);
            Assert.Equal("*AB*", barcode.HumanText);
        }
    }
}
