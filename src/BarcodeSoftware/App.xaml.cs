/*
 * Starts the application: once XAML resources are initialized, the launch handler creates the main
 * window, activates it, sets its title and resizes it to 1500 by 1980.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Shapes;

using Windows.Foundation;
using Windows.Foundation.Collections;
using Net.PelriNex;

namespace BarcodeSoftware
{
    public partial class App : Application
    {
        Window? m_window;

        public App()
        {
            // Loads the resources declared in App.xaml, before any window is created.
            this.InitializeComponent();
        }

        protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
        {
            m_window = new MainWindow();
            m_window.Activate();
            m_window.Title = "Barcode Fonts Encoder";
            m_window.AppWindow.Resize(new Windows.Graphics.SizeInt32(1500, 1980));
        }
    }
}
