namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class Postnet
    {

        public string encode(string data)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
