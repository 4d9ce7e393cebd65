using Net.PelriNex.BarcodeSoftware.Value;
using System;
using System.Threading.Tasks;


namespace Net.PelriNex.BarcodeSoftware.Actions
{
    /// <summary>
    /// Async Base Action shared
    /// </summary>
    public abstract class BaseActionAsync : XActionAsync
    {
        /// <summary>
	    /// Runs the requested asynchronous action
	    /// </summary>
	    protected abstract Task<ValueObject> doExecute();

        /// <summary>
        /// Run the action.
        /// </summary>
        public async Task<ValueObject> ExecuteAsync()
        {
            // The subclass result is handed back unchanged, and exceptions reach the awaiting
            // caller.
            return await doExecute();
        }
    }
}
