using System;
using System.ComponentModel;
using Windows.UI.Xaml.Controls;

namespace CalculatorApp
{
    /// <summary>
    /// A key of the on-screen keypad. FunctionTextDisplay is its current label, which changes with the 2nd mode
    /// and the angle unit. Pressing it runs its function on the input box, or its second function in 2nd mode.
    /// </summary>
    public class CalcButton : INotifyPropertyChanged
    {
        public enum HighlightType
        {
            PRIMARY,
            SECONDARY,
            PRIMARY_LIGHT,
            PRIMARY_DARK
        }

        private string functionTextDisplay;
        private readonly Action<TextBox> function;
        private readonly Action<TextBox> secondFunction;

        public string FunctionText { get; }
        public string SecondFunctionText { get; }
        public bool HasSecondFunction => SecondFunctionText != null;
        public HighlightType Highlight { get; }

        public string FunctionTextDisplay
        {
            get { return functionTextDisplay; }
            set
            {
                functionTextDisplay = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(FunctionTextDisplay)));
            }
        }

        public CalcButton(string functionText, HighlightType highlight, Action<TextBox> function, string secondFunctionText = null, Action<TextBox> secondFunction = null)
        {
            FunctionText = functionText;
            SecondFunctionText = secondFunctionText;
            Highlight = highlight;
            functionTextDisplay = functionText;
            this.function = function;
            this.secondFunction = secondFunction;
        }

        public void Press(TextBox inputTextBox)
        {
            (CalcKeys.SecondMode && HasSecondFunction ? secondFunction : function)(inputTextBox);
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
