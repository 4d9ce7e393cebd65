namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class UPCE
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
