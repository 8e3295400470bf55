// Stand-ins for UWP namespaces that the app's files import: each holds the type that the app uses there, or one
// small type so that the namespace exists. They hold values; they do nothing of Windows' own.
namespace Windows.Foundation
{
    public struct Point
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace Windows.Foundation.Collections
{
    public interface IPropertySet : global::System.Collections.Generic.IDictionary<string, object>
    {
    }
}

namespace System.Runtime.InteropServices.WindowsRuntime
{
    public struct EventRegistrationToken
    {
    }
}

namespace Windows.System
{
    public enum VirtualKey
    {
        Enter = 13
    }
}

namespace Windows.UI.Xaml.Input
{
    public class KeyRoutedEventArgs : RoutedEventArgs
    {
        public Windows.System.VirtualKey Key { get; set; }
    }

    public delegate void KeyEventHandler(object sender, KeyRoutedEventArgs e);
}

namespace Windows.UI.Xaml.Navigation
{
    public class NavigationEventArgs : global::System.EventArgs
    {
    }
}

namespace Windows.ApplicationModel.Activation
{
    public class LaunchActivatedEventArgs
    {
    }
}
