using System.Collections.ObjectModel;
using Microsoft.Toolkit.Uwp.Helpers;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace CalculatorApp
{
    public class App : Application
    {
        /// <summary>
        /// Fills the colour schemes, then shows the calculator page in the window's root frame.
        /// </summary>
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            CalcTheme.Presets = new ObservableCollection<CalcTheme>
            {
                new CalcTheme(ColorHelper.ToColor("#f8f9fa"), ColorHelper.ToColor("#4dabf7"), "Light"),
                new CalcTheme(ColorHelper.ToColor("#343a40"), ColorHelper.ToColor("#ff922b"), "Dark"),
                new CalcTheme(ColorHelper.ToColor("#1864ab"), ColorHelper.ToColor("#ffd43b"), "Ocean")
            };

            Frame rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            rootFrame.Navigate(typeof(MainPage));
        }
    }
}
