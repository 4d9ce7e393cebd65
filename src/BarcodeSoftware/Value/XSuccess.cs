namespace Net.PelriNex.BarcodeSoftware.Value
{
    /// <summary>
	/// Type this entity as a value object
	/// </summary>
	public class XSuccess : ValueObject
	{
        // This object has no identity, so no implementation is required.

	}
}
