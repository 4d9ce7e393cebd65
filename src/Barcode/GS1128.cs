namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class GS1128
    {

        public string encode(string data, int strict)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
