namespace Net.PelriNex.BarcodeSoftware.Actions
{
    /// <summary>
    /// An action that runs to its end on the calling thread.
    /// </summary>
    public interface XAction
    {
        void Execute();
    }
}
