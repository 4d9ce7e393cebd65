using System.ComponentModel;

namespace Net.PelriNex.BarcodeSoftware.Value
{
    /// <summary>
    /// Base of every value the actions hand back (XSuccess, XFailed) and of the bindable help
    /// entries; it raises PropertyChanged for the setters of its subclasses.
    /// </summary>
    public abstract class ValueObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells bound views that the property of this name has a new value.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
