/*
 * Wraps a click's sender and event arguments as an async action; running it casts the sender to a
 * Button and always returns success.
 */
using Microsoft.UI.Xaml;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Controls;
using Net.PelriNex.BarcodeSoftware.Value;


namespace Net.PelriNex.BarcodeSoftware.Actions
{
	class AppBarAction : BaseActionAsync
	{
        private object originalsender;

        private RoutedEventArgs routedeventargs;

        public AppBarAction(object sender, RoutedEventArgs rea)
		{
            this.originalsender = sender;
            this.routedeventargs = rea;
        }

        protected override async Task<ValueObject> doExecute()
        {
            // A sender that is not a Button throws InvalidCastException here; a null sender
            // passes.
            Button bt = (Button)originalsender;

            return new XSuccess();
        }
    }
}
