namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class Industrial2of5
    {

        public string encode(string data, int chk)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
