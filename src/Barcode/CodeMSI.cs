namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class CodeMSI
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
