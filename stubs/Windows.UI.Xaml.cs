// Stand-in for the UWP namespace Windows.UI.Xaml, which cannot be had off Windows: the window and the element
// tree with names, tags, sizes and resources, and routed events. It holds values; it renders nothing.
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml
{
    public sealed class Window
    {
        public static Window Current { get; } = new Window();

        public UIElement Content { get; set; }
    }

    public class RoutedEventArgs : global::System.EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        public event KeyEventHandler KeyDown;

        internal void RaiseKeyDown(Windows.System.VirtualKey key) => KeyDown?.Invoke(this, new KeyRoutedEventArgs { Key = key });

        /// <summary>
        /// The elements directly inside this one, for FindName and for the host's printout.
        /// </summary>
        internal virtual IEnumerable<UIElement> LogicalChildren => Enumerable.Empty<UIElement>();
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double MinWidth { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public double MinHeight { get; set; }
        public double MaxHeight { get; set; } = double.PositiveInfinity;
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        /// <summary>
        /// Finds the element with this name below this one, depth first, or null.
        /// </summary>
        public object FindName(string name)
        {
            foreach (FrameworkElement child in LogicalChildren.OfType<FrameworkElement>())
            {
                object found = child.Name == name ? child : child.FindName(name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
