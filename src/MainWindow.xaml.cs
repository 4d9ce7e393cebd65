using Microsoft.UI.Xaml;
using Net.PelriNex.BarcodeSoftware.Util;

namespace Net.PelriNex {
    /// <summary>
    /// The app's one window: it shows BarcodePage and gives its handle to the folder picker and
    /// the message dialog through XSingleton.
    /// </summary>
    public sealed partial class MainWindow : Window {
        public MainWindow() {
            this.InitializeComponent();
            XSingleton.Instance.currentWindow = this;
        }
    }
}
