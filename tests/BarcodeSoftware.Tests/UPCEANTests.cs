/*
 * Checks the UPC/EAN types and add-ons through BarcodeFonts. It covers check digits, glyph layout
 * in sets A, B and C, input fitting, ISSN and ISBN mapping to EAN-13 with the EANText line, UPC-E
 * expansion for its check, and the extended style. Encode maps a bool to Extended and takes an
 * EANStandards value that defaults to None.
 */
using Net.PelriNex.Barcode;
using Xunit;
using B = Net.PelriNex.Barcode.BarcodeFonts;

namespace BarcodeSoftware.Tests
{
    // Glyphs: set A '0'-'9', set B 'A'-'J', set C 'a'-'j', guard \u00C0, centre \u00C1,
    // UPC-E end \u00C2, add-on start \u00C3, delimiter \u00C4, outside digit \u00C8 + d,
    // UPC-A long bars \u00D2 + d (set A) and \u00DC + d (set C). Every bar string below was
    // turned into modules by hand and matched against zint --dump.
    public class UPCEANTests
    {
        private static B Encode(B.BarcodeEnum type, string data, bool extended = false,
            B.EANStandardsEnum standard = B.EANStandardsEnum.None)
        {
            var b = new B { Data = data, BarcodeType = type, EANStandards = standard,
                Extended = extended ? B.YesNoEnum.Yes : B.YesNoEnum.No };
            b.encode();
            return b;
        }

        [Theory]
        [InlineData(B.BarcodeEnum.EAN13, "590123412345", "5901234123457", "\u00C09AB23E\u00C1bcdefh\u00C0")]
        [InlineData(B.BarcodeEnum.EAN8, "1234567", "12345670", "\u00C01234\u00C1fgha\u00C0")]
        [InlineData(B.BarcodeEnum.UPCA, "03600029145", "036000291452", "\u00C0036000\u00C1cjbefc\u00C0")]
        [InlineData(B.BarcodeEnum.UPCE, "0123456", "01234565", "\u00C0B23EF6\u00C2")]
        [InlineData(B.BarcodeEnum.EXT2, "98", "98", "\u00C3J\u00C48")]
        [InlineData(B.BarcodeEnum.EXT5, "52495", "52495", "\u00C3F\u00C42\u00C4E\u00C49\u00C45")]
        public void EncodesKnownCheckAndGlyphs(B.BarcodeEnum type, string data, string human, string encoded)
        {
            // UPC-A traced: 03600029145 weighs 3,1 from the left to 58, giving check 2. Halves
            // puts 036000 in set A and 291452 in set C as "cjbefc". UPC-E 0123456 ends in 6, so it
            // expands to 01234500006, with check 5. ParityE[5] = 100110 puts digits 1, 4 and 5 in
            // set B, giving "B23EF6".
            var b = Encode(type, data);
            Assert.Equal(human, b.HumanText);
            Assert.Equal(encoded, b.EncodedData);
        }

        [Theory]
        [InlineData(B.EANStandardsEnum.ISSN, "0317-8471", "9770317847001", "ISSN 0317-8471")]
        [InlineData(B.EANStandardsEnum.ISSN, "0317-8479", "9770317847001", "ISSN 0317-8471")]
        [InlineData(B.EANStandardsEnum.ISBN, "0-306-40615-2", "9780306406157", "ISBN 0-306-40615-2")]
        [InlineData(B.EANStandardsEnum.ISBN, "0-8044-2957-5", "9780804429573", "ISBN 0-8044-2957-X")]
        [InlineData(B.EANStandardsEnum.ISBN13, "978-0-306-40615-0", "9780306406157", "ISBN 978-0-306-40615-7")]
        [InlineData(B.EANStandardsEnum.None, "590123412345", "5901234123457", "")]
        [InlineData(B.EANStandardsEnum.ISSN, "0317-847", "", "")]
        [InlineData(B.EANStandardsEnum.ISBN, "12345678901", "", "")]
        public void MapsIssnAndIsbnAndSetsEanText(B.EANStandardsEnum standard, string data, string human, string eanText)
        {
            // The last assert ties an empty caption to an empty EncodedData. A wrong typed check
            // is recomputed in both lines: ISSN 8479 is shown as 8471 and ISBN-13 …0 as …7. An
            // ISBN-10 check of 10 is shown as X.
            var b = Encode(B.BarcodeEnum.EAN13, data, false, standard);
            Assert.Equal(human, b.HumanText);
            Assert.Equal(eanText, b.EANText);
            Assert.Equal(human == "", b.EncodedData == "");
        }

        // The check comes from the expanded UPC-A, so each last-digit group gives its own check.
        [Theory]
        [InlineData("0123450", "01234505")]
        [InlineData("0123453", "01234531")]
        [InlineData("0123454", "01234543")]
        [InlineData("0123457", "01234572")]
        public void UpcEExpandsByLastDigitForItsCheck(string data, string human)
        {
            // For 0123450 the last digit 0 is in the 0–2 group, so expand gives 01200000345.
            // Weighted 3,1 from the left, that sums to 35, giving check 5.
            Assert.Equal(human, Encode(B.BarcodeEnum.UPCE, data).HumanText);
        }

        [Theory]
        [InlineData(B.BarcodeEnum.UPCE, "1123452", "11234520", "\u00C0123EFC\u00C2")]
        [InlineData(B.BarcodeEnum.UPCE, "654321", "06543217", "\u00C0G5E3C1\u00C2")]
        [InlineData(B.BarcodeEnum.UPCE, "06543219", "06543217", "\u00C0G5E3C1\u00C2")]
        [InlineData(B.BarcodeEnum.UPCE, "26543210", "", "")]
        [InlineData(B.BarcodeEnum.EAN13, "5901-2341-2345-0", "5901234123457", "\u00C09AB23E\u00C1bcdefh\u00C0")]
        [InlineData(B.BarcodeEnum.EAN13, "7", "0000000000079", "\u00C0000000\u00C1aaaahj\u00C0")]
        [InlineData(B.BarcodeEnum.UPCA, "036000291459999", "036000291452", "\u00C0036000\u00C1cjbefc\u00C0")]
        [InlineData(B.BarcodeEnum.EXT2, "abc", "", "")]
        public void FiltersPadsAndCutsInput(B.BarcodeEnum type, string data, string human, string encoded)
        {
            // 1123452 has number system 1, so the complement of ParityE[0], 000111, gives
            // "123EFC". 654321 is padded to 0654321, and 06543219 is cut after 7 digits, so both
            // give the same symbol. Number system 2 encodes nothing. EAN-13 "7" pads to
            // 000000000007, and the long UPC-A input is cut after 11 digits.
            var b = Encode(type, data);
            Assert.Equal(human, b.HumanText);
            Assert.Equal(encoded, b.EncodedData);
        }

        // Sets by 3 x (digits 1, 3, 5) + 9 x (digits 2, 4) mod 10: 0 BBAAA, 7 ABABA, 1 BABAA.
        [Theory]
        [InlineData("00000", "\u00C3A\u00C4A\u00C40\u00C40\u00C40")]
        [InlineData("90000", "\u00C39\u00C4A\u00C40\u00C4A\u00C40")]
        [InlineData("12345", "\u00C3B\u00C42\u00C4D\u00C44\u00C45")]
        public void Ext5ChoosesSetsByWeightedSum(string data, string encoded)
        {
            Assert.Equal(encoded, Encode(B.BarcodeEnum.EXT5, data).EncodedData);
        }

        [Theory]
        [InlineData(B.BarcodeEnum.EAN13, "590123412345", "\u00CD\u00C09AB23E\u00C1bcdefh\u00C0")]
        [InlineData(B.BarcodeEnum.UPCA, "03600029145", "\u00C8\u00C0\u00D236000\u00C1cjbef\u00DE\u00C0\u00CA")]
        [InlineData(B.BarcodeEnum.UPCE, "0123456", "\u00C8\u00C0B23EF6\u00C2\u00CD")]
        [InlineData(B.BarcodeEnum.EAN8, "1234567", "\u00C01234\u00C1fgha\u00C0")]
        [InlineData(B.BarcodeEnum.EXT2, "98", "\u00C3J\u00C48")]
        public void ExtendedAddsOutsideDigits(B.BarcodeEnum type, string data, string encoded)
        {
            var yes = Encode(type, data, true);
            Assert.Equal(encoded, yes.EncodedData);
            Assert.Equal(Encode(type, data).HumanText, yes.HumanText);
        }
    }
}
