using System.ComponentModel;

namespace CalculatorApp
{
    /// <summary>
    /// A key of the on-screen keypad. FunctionTextDisplay is its current label, which changes with the 2nd mode
    /// and the angle unit.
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

        public CalcButton(string functionText, HighlightType highlight, string secondFunctionText = null)
        {
            FunctionText = functionText;
            SecondFunctionText = secondFunctionText;
            Highlight = highlight;
            functionTextDisplay = functionText;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
