namespace Net.PelriNex.Barcode
{
    // PLACEHOLDER: to be replaced by the real encoder.
    public class GS1Databar14
    {
        public enum Variant { Omni, Truncated, Stacked, StackedOmni }
        public string encode(string data, Variant variant)
        {
            return "";
        }

        public string getHumanText()
        {
            return "";
        }
    }
}
