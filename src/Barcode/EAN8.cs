namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class EAN8
    {

        public string encode(string data, int extended)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
