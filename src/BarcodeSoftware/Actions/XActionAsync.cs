using Net.PelriNex.BarcodeSoftware.Value;
using System.Threading.Tasks;

namespace Net.PelriNex.BarcodeSoftware.Actions
{
    /// <summary>
    /// An action that is awaited and reports its outcome as a value, such as XSuccess or XFailed.
    /// </summary>
    public interface XActionAsync
    {
        Task<ValueObject> ExecuteAsync();
    }
}
