namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class Code128
    {
        public enum CodeSet { A, B, C, Auto }
        public string encode(string data, CodeSet set)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
