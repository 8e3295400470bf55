using System.Collections.Generic;
using System.Linq;
using Windows.System;
using Windows.UI;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.UI.Xaml.Shapes;

namespace CalculatorApp
{
    /// <summary>
    /// The calculator's page, built in code: the input box, the expressions with their results, the keypad, the
    /// colour scheme box and the graph. Its resources hold the brushes that CalcButtonHighlightFormatter reads.
    /// </summary>
    public class MainPage : Page
    {
        private readonly CalcButtonHighlightFormatter formatter = new CalcButtonHighlightFormatter();
        private readonly TextBox inputTextBox = new TextBox();
        private readonly StackPanel expressionList = new StackPanel();
        private readonly ComboBox colorSchemeBox = new ComboBox();
        private readonly List<(Button button, CalcButton key)> keys = new List<(Button, CalcButton)>();

        public MainPage()
        {
            StackPanel root = new StackPanel();
            root.Children.Add(inputTextBox);
            root.Children.Add(expressionList);

            for (int row = 0; row < CalcKeys.RowCount; ++row)
            {
                StackPanel keyRow = new StackPanel { Orientation = Orientation.Horizontal };
                foreach (CalcButton key in CalcKeys.StandardButtons.Skip(row * CalcKeys.ColumnCount).Take(CalcKeys.ColumnCount))
                {
                    Button button = new Button
                    {
                        Content = key.FunctionTextDisplay,
                        MinWidth = CalcKeys.MinButtonWidth,
                        MaxWidth = CalcKeys.MaxButtonWidth,
                        MinHeight = CalcKeys.MinButtonHeight,
                        MaxHeight = CalcKeys.MaxButtonHeight
                    };
                    key.PropertyChanged += (s, e) => button.Content = key.FunctionTextDisplay;
                    button.Click += (s, e) => key.Press(inputTextBox);
                    keys.Add((button, key));
                    keyRow.Children.Add(button);
                }
                root.Children.Add(keyRow);
            }

            colorSchemeBox.Items.AddRange(CalcTheme.Presets.Select(theme => theme.ColorSchemeName));
            colorSchemeBox.SelectedIndex = CalcTheme.CurrentPresetIndex;
            colorSchemeBox.SelectionChanged += (s, e) =>
            {
                CalcTheme.CurrentPresetIndex = colorSchemeBox.SelectedIndex;
                ApplyColorScheme();
            };
            root.Children.Add(colorSchemeBox);

            GraphCanvas graph = new GraphCanvas { Width = 400, Height = 400 };
            graph.Children.Add(new Canvas { Name = "GraphFunctions" });
            graph.Children.Add(new Line { X1 = 0, Y1 = graph.XAxisPos, X2 = graph.Width, Y2 = graph.XAxisPos, Stroke = new SolidColorBrush(Colors.Black), StrokeThickness = 1 });
            graph.Children.Add(new Line { X1 = graph.YAxisPos, Y1 = 0, X2 = graph.YAxisPos, Y2 = graph.Height, Stroke = new SolidColorBrush(Colors.Black), StrokeThickness = 1 });
            Calculator.Context.ParentGraphCanvas = graph;
            root.Children.Add(graph);

            Content = root;

            inputTextBox.KeyDown += InputTextBox_KeyDown;
            foreach (CalcExpression expression in Calculator.Expressions)
                AddExpressionRow(expression);
            Calculator.Expressions.CollectionChanged += (s, e) =>
            {
                foreach (CalcExpression expression in e.NewItems)
                    AddExpressionRow(expression);
            };
        }

        /// <summary>
        /// The formatter finds this page through the window's frame, so the keys are coloured once it is shown.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            ApplyColorScheme();
        }

        private void ApplyColorScheme()
        {
            CalcTheme theme = new CalcTheme(CalcTheme.CurrentPresetIndex + 1);
            Resources["CalcPrimaryColor"] = theme.PrimaryBrush;
            Resources["CalcSecondaryColor"] = theme.SecondaryBrush;
            Resources["CalcPrimaryColorLighter"] = new SolidColorBrush(CalcTheme.ChangeBrightness(theme.Primary, 0.2));
            Resources["CalcPrimaryColorDarker"] = new SolidColorBrush(CalcTheme.ChangeBrightness(theme.Primary, -0.2));
            Resources["CalcPrimaryAccentColor"] = theme.PrimaryAccentBrush;
            Resources["CalcSecondaryAccentColor"] = theme.SecondaryAccentBrush;

            foreach ((Button button, CalcButton key) in keys)
            {
                button.Background = formatter.Convert(key, typeof(Brush), "Background", null) as Brush;
                button.Foreground = formatter.Convert(key, typeof(Brush), "Foreground", null) as Brush;
            }
        }

        private void InputTextBox_KeyDown(object sender, KeyRoutedEventArgs e)
        {
            if (e.Key != VirtualKey.Enter || string.IsNullOrWhiteSpace(inputTextBox.Text))
                return;

            Calculator.AddExpression(new CalcExpression(inputTextBox.Text));
            Calculator.UpdateExpressionResults();
            inputTextBox.Text = "";
        }

        /// <summary>
        /// A row shows the expression and its result, and follows the result when it is recalculated.
        /// </summary>
        private void AddExpressionRow(CalcExpression expression)
        {
            TextBlock row = new TextBlock();
            void Show() => row.Text = $"{expression.Expression}    {expression.Result}";
            Show();
            expression.PropertyChanged += (s, e) => Show();
            expressionList.Children.Add(row);
        }
    }
}
