using Windows.UI.Xaml;

namespace CalculatorApp
{
    /// <summary>
    /// The entry point that the UWP build generates from App.xaml.
    /// </summary>
    public static class Program
    {
        static void Main(string[] args)
        {
            Application.Start(p => new App());
        }
    }
}
