/*
 * Holds the sender, target frame and current name passed at construction; doExecute is empty, so
 * executing this action does nothing with them.
 */
using Microsoft.UI.Xaml;

namespace Net.PelriNex.BarcodeSoftware.Actions
{
    class NavigateAction : BaseAction
    {
        object originalsender;
        Microsoft.UI.Xaml.Controls.Frame originalframe;
        string? _currentName;

        public NavigateAction(object sender, Microsoft.UI.Xaml.Controls.Frame frame, string currentName)
        {
            this.originalsender = sender;
            this.originalframe = frame;
            this._currentName = currentName;
        }

        protected override void doExecute() {}
    }
}
