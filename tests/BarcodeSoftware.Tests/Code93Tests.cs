using Net.PelriNex.Barcode;
using Xunit;

namespace BarcodeSoftware.Tests
{
    public class Code93Tests
    {
        [Fact]
        public void EncodeWithCheckCharactersFramesDataAndShowsChecksInCaption()
        {
            var barcode = new BarcodeFonts { Data = "TEST93", BarcodeType = BarcodeFonts.BarcodeEnum.Code93, CheckDigit = BarcodeFonts.YesNoEnum.Yes };
            barcode.encode();
            Assert.Equal("*TEST93+6*", barcode.HumanText);
            Assert.Equal("\u00C5TEST93+6\u00C6", barcode.EncodedData);
        }
    }
}
