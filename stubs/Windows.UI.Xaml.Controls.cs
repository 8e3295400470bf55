// Stand-in for the UWP namespace Windows.UI.Xaml.Controls, which cannot be had off Windows: the controls the
// app builds its page from. They hold values; they render nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls
{
    public class UIElementCollection : Collection<UIElement>
    {
    }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();

        internal override IEnumerable<UIElement> LogicalChildren => Children;
    }

    public class Canvas : Panel
    {
    }

    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
        public Brush Foreground { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> LogicalChildren => Content is UIElement element ? new[] { element } : Enumerable.Empty<UIElement>();
    }

    public class Frame : ContentControl
    {
        /// <summary>
        /// Creates the page, shows it, then tells it that it was navigated to.
        /// </summary>
        public bool Navigate(global::System.Type sourcePageType)
        {
            Page page = (Page)global::System.Activator.CreateInstance(sourcePageType);
            Content = page;
            page.OnNavigatedTo(new NavigationEventArgs());
            return true;
        }
    }

    public class Page : FrameworkElement
    {
        public UIElement Content { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal override IEnumerable<UIElement> LogicalChildren => Content == null ? Enumerable.Empty<UIElement>() : new[] { Content };
    }

    public class TextBox : Control
    {
        private string text = "";

        /// <summary>
        /// Assigning the text resets the caret to the start, as on Windows.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                SelectionStart = 0;
            }
        }

        public int SelectionStart { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Button : ButtonBase
    {
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ComboBox : Control
    {
        private int selectedIndex = -1;

        public List<object> Items { get; } = new List<object>();
        public object SelectedItem => selectedIndex < 0 ? null : Items[selectedIndex];

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }

        public event SelectionChangedEventHandler SelectionChanged;
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }
}
