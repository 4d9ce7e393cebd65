namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class UPCA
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
