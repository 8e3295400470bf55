/*
 * Drives the whole app the way its Main does. Each input line is fed through Console.In, and the
 * host's printout of the window is captured as lines. In the input, "[key]" presses a button,
 * "{Name}" picks a colour scheme and plain text is typed. The constructor resets Calculator and
 * theme statics only once per test, so a second Run in the same test starts from the state the
 * first left behind. The tests match printed lines such as "TextBlock: text    result", button
 * labels and colours, and graph lines.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace CalculatorApp.Tests
{
    /// <summary>
    /// Runs the program as its Main does, on the stand-in host, with the given lines as the user's input, and
    /// reads what the window shows at the end.
    /// </summary>
    public class PageTests
    {
        public PageTests()
        {
            Calculator.Expressions = new ObservableCollection<CalcExpression>();
            Calculator.AngleUnit = AngleUnitType.DEG;
            CalcTheme.CurrentPresetIndex = 0;
        }

        private static string[] Run(params string[] lines)
        {
            // The real Console.Out is saved and restored in the finally block, so output from
            // later tests is not swallowed.
            TextWriter console = Console.Out;
            StringWriter screen = new StringWriter();
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            Console.SetOut(screen);
            try
            {
                Application.Start(p => new App());
            }
            finally
            {
                Console.SetOut(console);
            }
            // Splitting on Environment.NewLine makes each printed line one element, which lets
            // Assert.Contains match whole lines.
            return screen.ToString().Split(Environment.NewLine);
        }

        [Fact]
        public void KeysAndTypingAddExpressions()
        {
            // Keys and typed text join into one expression, as in "7+2". "[8]", "[9]", "[del]"
            // leave 8, so the next expression is 8+1, and the text box ends empty.
            string[] screen = Run("[7]", "[+]", "2", "[sin]", "90", "foo(2)", "[8]", "[9]", "[del]", "[+]", "1", "[del]");

            Assert.Contains("TextBlock: 7+2    = 9", screen);
            Assert.Contains("TextBlock: sin(90)    = 1", screen);
            Assert.Contains("TextBlock: foo(2)    \uF071 Unknown variable: 'foo'", screen);
            Assert.Contains("TextBlock: 8+1    = 9", screen);
            Assert.Contains("TextBox: ", screen);
        }

        [Fact]
        public void SecondKeySwitchesFunctions()
        {
            string[] secondMode = Run("[2nd]");
            Assert.Contains(secondMode, line => line.StartsWith("Button: [asin]"));
            Assert.Contains(secondMode, line => line.StartsWith("Button: [atan]"));

            // The second-function mode persists from the previous Run, so "[asin]" is already
            // available. Pressing "[2nd]" again restores sin, and sin(30) shows a rounding error
            // in the last digit.
            string[] screen = Run("[asin]", "1", "[2nd]", "[sin]", "30");
            Assert.Contains("TextBlock: asin(1)    = 90", screen);
            Assert.Contains("TextBlock: sin(30)    = 0.49999999999999994", screen);
            Assert.Contains(screen, line => line.StartsWith("Button: [sin]"));
        }

        [Fact]
        public void AngleKeyCyclesUnitsAndRecalculates()
        {
            // "[deg]" switches to radians, so sin(90) is the radian value, and the key now reads
            // "[rad]".
            string[] screen = Run("sin(90)", "[deg]");
            Assert.Contains("TextBlock: sin(90)    = 0.8939966636005579", screen);
            Assert.Contains(screen, line => line.StartsWith("Button: [rad]"));

            // This Run starts in radians with sin(90) still listed. Pressing "[rad]" then "[grad]"
            // goes on to grad and then back to degrees, so sin(90) is 1 again.
            screen = Run("[rad]", "[grad]");
            Assert.Contains("TextBlock: sin(90)    = 1", screen);
            Assert.Contains(screen, line => line.StartsWith("Button: [deg]"));
        }

        [Fact]
        public void ColorSchemeRecoloursTheKeys()
        {
            // With no input, preset index 0 gives the Light scheme.
            string[] screen = Run();
            Assert.Contains("ComboBox: Light", screen);
            Assert.Contains("Button: [7] background #FFFDFEFF foreground #FF495057", screen);
            Assert.Contains("Button: [+] background #FF4DABF7 foreground #FF495057", screen);

            // In Dark, digits and "[2nd]" are recoloured, while "[+]" keeps the Light foreground.
            screen = Run("{Dark}");
            Assert.Contains("ComboBox: Dark", screen);
            Assert.Contains("Button: [7] background #FF5D6873 foreground #FFE9ECEF", screen);
            Assert.Contains("Button: [2nd] background #FF0B0C0D foreground #FFE9ECEF", screen);
            Assert.Contains("Button: [+] background #FFFF922B foreground #FF495057", screen);
        }
    
        /// <summary>
        /// Every plotted expression gets its own child Canvas under this one, tagged with that
        /// expression's UID.
        /// </summary>
        private static Canvas GraphFunctions => Calculator.Context.ParentGraphCanvas.FindName("GraphFunctions") as Canvas;

        [Fact]
        public void DrawsGraphsUnderTheirOwnTags()
        {
            // The points fit an origin at (200, 200) with 20 pixels per unit: x = 3 lands at 200 +
            // 3*20 = 260, a vertical line drawn exactly once. For the parabola, x = -0.2 gives y =
            // 0.04, which lands at 200 - 0.8 ≈ 199.
            string[] screen = Run("y = x^2", "x = 3", "1");

            Assert.Single(screen, "Line: (260, 400) - (260, 0)");
            Assert.Contains("Line: (196, 199) - (200, 200)", screen);
            Assert.Contains("Line: (0, 200) - (400, 200)", screen);
            Assert.Contains("TextBlock: y = x^2    ", screen);
            // Only the two equations are graphed, so the child tags must match the UIDs of the
            // first two expressions, compared as sorted sets.
            Assert.Equal(Calculator.Expressions.Take(2).Select(ex => ex.UID.ToString()).OrderBy(tag => tag),
                         GraphFunctions.Children.Select(child => (child as Canvas).Tag.ToString()).OrderBy(tag => tag));
        }

        [Fact]
        public void GraphWithAnErrorShowsItAndDrawsNothing()
        {
            string[] screen = Run("x = 1 = 2");

            Assert.Contains("TextBlock: x = 1 = 2    \uF071 Multiple Comparisons Found", screen);
            // An expression with an error is not plotted at all, so no child canvas is added.
            Assert.Empty(GraphFunctions.Children);
        }
    }
}
