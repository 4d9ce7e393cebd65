namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class EAN13
    {
        public string getEANText() { return ""; }
        public string encode(string data, int extended, BarcodeFonts.EANStandardsEnum standard)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
