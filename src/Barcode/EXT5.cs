namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class EXT5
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
