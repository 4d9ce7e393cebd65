namespace Net.PelriNex.Barcode
{
    /// <summary>
    /// The one encoder the page drives. The page sets Data, BarcodeType and the options of that
    /// symbology, calls encode(), and reads EncodedData (the text the barcode font draws),
    /// HumanText (the caption) and EANText (the ISSN or ISBN line above an EAN-13). One instance
    /// is reused across encodes and symbologies, so each encode sets all three afresh.
    /// </summary>
    public class BarcodeFonts
    {
        public enum BarcodeEnum
        {
            CodeCodabar, Code128Auto, Code128A, Code128B, Code128C, UCCEAN, EAN13, EAN8, UPCA, UPCE,
            EXT2, EXT5, Code39, Code39ASCII, Code93, I2of5, ITF14, Industrial2of5, POSTNET,
            ModifiedPlessy, GS1Databar14, GS1DatabarTruncated, GS1DatabarLimited, GS1DatabarStacked,
            GS1DatabarStackedOmni, GS1DatabarExpanded, GS1DatabarExpandedStacked
        }

        public enum YesNoEnum { Yes, No }

        public enum EANStandardsEnum { None, ISSN, ISBN, ISBN13 }

        public enum BearersEnum { TopBottom, Rectangle }

        public string Data { get; set; } = "";

        public BarcodeEnum BarcodeType { get; set; } = BarcodeEnum.Code128Auto;

        /// <summary>
        /// Adds the optional check character of the symbologies that have one. The symbologies
        /// whose check is mandatory add it whatever this says.
        /// </summary>
        public YesNoEnum CheckDigit { get; set; } = YesNoEnum.No;

        /// <summary>
        /// GS1 128 only: Yes checks every AI against its GS1 format and encodes nothing for input
        /// that fails.
        /// </summary>
        public YesNoEnum GS1Compliance { get; set; } = YesNoEnum.Yes;

        /// <summary>
        /// EAN-13 only: reads Data as an ISSN or ISBN and maps it to its EAN-13.
        /// </summary>
        public EANStandardsEnum EANStandards { get; set; } = EANStandardsEnum.None;

        /// <summary>
        /// UPC/EAN family: Yes gives the style drawn by the fonts with human-readable digits.
        /// </summary>
        public YesNoEnum Extended { get; set; } = YesNoEnum.No;

        /// <summary>
        /// ITF-14 only: which bearer glyphs frame the symbol.
        /// </summary>
        public BearersEnum BarcodeBearers { get; set; } = BearersEnum.TopBottom;

        /// <summary>
        /// GS1 DataBar Expanded Stacked only: the segments (symbol characters) in each row, an
        /// even number from 2 to 22. The page's default pick is 2.
        /// </summary>
        public int NumSegmentsPerRow { get; set; } = 2;

        /// <summary>
        /// Null until the first encode, which is how the page knows that nothing was encoded yet.
        /// </summary>
        public string EncodedData { get; private set; }

        public string HumanText { get; private set; } = "";

        public string EANText { get; private set; } = "";

        /// <summary>
        /// Hands Data to the encoder of BarcodeType and keeps its three outputs.
        /// </summary>
        public void encode()
        {
            string data = Data ?? "";
            int chk = CheckDigit == YesNoEnum.Yes ? 1 : 0;
            int extended = Extended == YesNoEnum.Yes ? 1 : 0;
            EANText = "";
            switch (BarcodeType)
            {
                case BarcodeEnum.CodeCodabar:
                    {
                        CodeCodabar enc = new CodeCodabar();
                        EncodedData = enc.encode(data);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.Code128Auto:
                case BarcodeEnum.Code128A:
                case BarcodeEnum.Code128B:
                case BarcodeEnum.Code128C:
                    {
                        Code128.CodeSet set = BarcodeType == BarcodeEnum.Code128A ? Code128.CodeSet.A
                            : BarcodeType == BarcodeEnum.Code128B ? Code128.CodeSet.B
                            : BarcodeType == BarcodeEnum.Code128C ? Code128.CodeSet.C
                            : Code128.CodeSet.Auto;
                        Code128 enc = new Code128();
                        EncodedData = enc.encode(data, set);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.UCCEAN:
                    {
                        GS1128 enc = new GS1128();
                        EncodedData = enc.encode(data, GS1Compliance == YesNoEnum.Yes ? 1 : 0);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.EAN13:
                    {
                        EAN13 enc = new EAN13();
                        EncodedData = enc.encode(data, extended, EANStandards);
                        HumanText = enc.getHumanText();
                        EANText = enc.getEANText();
                        break;
                    }
                case BarcodeEnum.EAN8:
                    {
                        EAN8 enc = new EAN8();
                        EncodedData = enc.encode(data, extended);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.UPCA:
                    {
                        UPCA enc = new UPCA();
                        EncodedData = enc.encode(data, extended);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.UPCE:
                    {
                        UPCE enc = new UPCE();
                        EncodedData = enc.encode(data, extended);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.EXT2:
                    {
                        EXT2 enc = new EXT2();
                        EncodedData = enc.encode(data, extended);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.EXT5:
                    {
                        EXT5 enc = new EXT5();
                        EncodedData = enc.encode(data, extended);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.Code39:
                    {
                        Code39 enc = new Code39();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.Code39ASCII:
                    {
                        Code39ASCII enc = new Code39ASCII();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.Code93:
                    {
                        Code93 enc = new Code93();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.I2of5:
                    {
                        I2of5 enc = new I2of5();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.ITF14:
                    {
                        ITF14 enc = new ITF14();
                        EncodedData = enc.encode(data, chk, BarcodeBearers);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.Industrial2of5:
                    {
                        Industrial2of5 enc = new Industrial2of5();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.POSTNET:
                    {
                        Postnet enc = new Postnet();
                        EncodedData = enc.encode(data);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.ModifiedPlessy:
                    {
                        CodeMSI enc = new CodeMSI();
                        EncodedData = enc.encode(data, chk);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.GS1Databar14:
                case BarcodeEnum.GS1DatabarTruncated:
                case BarcodeEnum.GS1DatabarStacked:
                case BarcodeEnum.GS1DatabarStackedOmni:
                    {
                        GS1Databar14.Variant variant = BarcodeType == BarcodeEnum.GS1DatabarTruncated ? GS1Databar14.Variant.Truncated
                            : BarcodeType == BarcodeEnum.GS1DatabarStacked ? GS1Databar14.Variant.Stacked
                            : BarcodeType == BarcodeEnum.GS1DatabarStackedOmni ? GS1Databar14.Variant.StackedOmni
                            : GS1Databar14.Variant.Omni;
                        GS1Databar14 enc = new GS1Databar14();
                        EncodedData = enc.encode(data, variant);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.GS1DatabarLimited:
                    {
                        GS1DatabarLimited enc = new GS1DatabarLimited();
                        EncodedData = enc.encode(data);
                        HumanText = enc.getHumanText();
                        break;
                    }
                case BarcodeEnum.GS1DatabarExpanded:
                case BarcodeEnum.GS1DatabarExpandedStacked:
                    {
                        // 22 segments is the most a symbol holds, so Expanded is one row.
                        int segments = BarcodeType == BarcodeEnum.GS1DatabarExpanded ? 22 : NumSegmentsPerRow;
                        GS1DatabarExpanded enc = new GS1DatabarExpanded();
                        EncodedData = enc.encode(data, segments);
                        HumanText = enc.getHumanText();
                        break;
                    }
            }
        }
    }
}
