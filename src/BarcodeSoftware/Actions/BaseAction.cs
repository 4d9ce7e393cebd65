using System;


namespace Net.PelriNex.BarcodeSoftware.Actions
{
    /// <summary>
    /// Base Action shared
    /// </summary>
    public abstract class BaseAction : XAction
    {
        /// <summary>
	    /// Runs the requested action
	    /// </summary>
	    protected abstract void doExecute();

        /// <summary>
        /// Run the action.
        /// </summary>
        public void Execute()
        {
            // Steps run in this order; an exception from doExecute skips doPost.
            doPre();
            doExecute();
            doPost();
        }

        private void doPre()
        {
            
        }

        private void doPost()
        {
            
        }
    }
}
