// Stand-in for the UWP application host, which cannot be had off Windows. Application.Start creates the app and
// launches it, as Windows does, then plays the user's keyboard, mouse and screen in plain text: each line of
// standard input is "[label]" to click the button showing that label, "{name}" to pick that item of the combo
// box, or text to type into the text box at its caret before pressing Enter. At the end of the input it prints
// what the window shows, one element a line in tree order. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Shapes;

namespace Windows.UI.Xaml
{
    public class ApplicationInitializationCallbackParams
    {
    }

    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);

    public class Application
    {
        public static Application Current { get; private set; }

        public Application()
        {
            Current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        public static void Start(ApplicationInitializationCallback callback)
        {
            callback(new ApplicationInitializationCallbackParams());
            Current.OnLaunched(new LaunchActivatedEventArgs());

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Length > 2 && line.StartsWith("[") && line.EndsWith("]"))
                {
                    string label = line.Substring(1, line.Length - 2);
                    ButtonBase button = Elements().OfType<ButtonBase>().FirstOrDefault(b => b.Content as string == label);
                    if (button == null)
                        Console.WriteLine($"No button shows '{label}'");
                    else
                        button.RaiseClick();
                }
                else if (line.Length > 2 && line.StartsWith("{") && line.EndsWith("}"))
                {
                    ComboBox box = Elements().OfType<ComboBox>().First();
                    int index = box.Items.IndexOf(line.Substring(1, line.Length - 2));
                    if (index < 0)
                        Console.WriteLine($"No item {line}");
                    else
                        box.SelectedIndex = index;
                }
                else
                {
                    TextBox box = Elements().OfType<TextBox>().First();
                    int caret = box.SelectionStart;
                    box.Text = box.Text.Insert(caret, line);
                    box.SelectionStart = caret + line.Length;
                    box.RaiseKeyDown(Windows.System.VirtualKey.Enter);
                }
            }

            foreach (UIElement element in Elements())
            {
                string shown = Show(element);
                if (shown != null)
                    Console.WriteLine(shown);
            }
        }

        private static IEnumerable<UIElement> Elements()
        {
            Stack<UIElement> stack = new Stack<UIElement>();
            stack.Push(Window.Current.Content);
            while (stack.Count > 0)
            {
                UIElement element = stack.Pop();
                yield return element;
                foreach (UIElement child in element.LogicalChildren.Reverse())
                    stack.Push(child);
            }
        }

        private static string Show(UIElement element)
        {
            switch (element)
            {
                case TextBox box:
                    return $"TextBox: {box.Text}";
                case TextBlock block:
                    return $"TextBlock: {block.Text}";
                case ButtonBase button:
                    return $"Button: [{button.Content}] background {(button.Background as SolidColorBrush)?.Color} foreground {(button.Foreground as SolidColorBrush)?.Color}";
                case ComboBox box:
                    return $"ComboBox: {box.SelectedItem}";
                case Line line:
                    return $"Line: ({Math.Round(line.X1)}, {Math.Round(line.Y1)}) - ({Math.Round(line.X2)}, {Math.Round(line.Y2)})";
                default:
                    return null;
            }
        }
    }
}
