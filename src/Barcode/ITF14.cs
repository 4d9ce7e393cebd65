namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class ITF14
    {

        public string encode(string data, int chk, BarcodeFonts.BearersEnum bearers)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
