namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class GS1DatabarExpanded
    {

        public string encode(string data, int segmentsPerRow)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
