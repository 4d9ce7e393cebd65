/*
 * Keeps an observable list of help details, which callers change in place through a getter-only
 * property.
 */
using System.Collections.ObjectModel;

namespace Net.PelriNex.BarcodeSoftware.Value
{
    public class Topics : ValueObject
    {

        #region Properties
        /// <summary>
        /// Gets the HelpDetails.
        /// </summary>
        public ObservableCollection<HelpDetails> HelpItems => _HelpItems;
        /// <summary>
        /// Assigned only here, so subscribers to its change events stay attached.
        /// </summary>
        private ObservableCollection<HelpDetails> _HelpItems = new ObservableCollection<HelpDetails>();

        #endregion
    }
}
