/*
 * Defines the calculator keypad: the button list built once in the static constructor, the grid
 * size constants, and the actions that buttons run on the input TextBox. Text keys insert their
 * literal at the caret. Function keys insert a name plus brackets and place the caret inside the
 * first bracket. The "2nd" key flips SecondMode and relabels every button that has a second
 * function. The angle key advances Calculator.AngleUnit and relabels itself. The insert and delete
 * actions do nothing when the TextBox is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls;

namespace CalculatorApp
{
    public static class CalcKeys
    {
        /// <summary>
        /// The list holds 48 keys in eight groups of six, matching ColumnCount times RowCount, so
        /// adding or removing a key changes how the grid is filled.
        /// </summary>
        public static List<CalcButton> StandardButtons;
        public static int ColumnCount { get; }
            = 6;
        public static int RowCount { get; }
            = 8;
        public static double MinButtonWidth { get; }
            = 60;
        /// <summary>
        /// The derived sizes are a max width of 120, a min height of 48 and a max height of 96.
        /// Static initializers run in textual order, so MinButtonWidth must stay declared above the
        /// values that read it, or they would compute from 0.
        /// </summary>
        public static double MaxButtonWidth { get; }
            = CalcKeys.MinButtonWidth * 2;
        public static double MinButtonHeight { get; }
            = CalcKeys.MinButtonWidth * 0.8;
        public static double MaxButtonHeight { get; }
            = CalcKeys.MinButtonHeight * 2;
        /// <summary>
        /// SecondMode starts false, so buttons first show their primary labels; only Toggle2ndMode
        /// changes it.
        /// </summary>
        public static bool SecondMode { get; private set; }
            = false;

        /// <summary>
        /// ColumnCount keys a row, RowCount rows.
        /// </summary>
        static CalcKeys()
        {
            // The angle key's first label comes from Calculator.AngleUnit at construction, and
            // CycleAngleUnit finds that button by matching this label, so the label must stay
            // equal to the lowercase unit name.
            StandardButtons = new List<CalcButton>
            {
                new CalcButton("2nd", CalcButton.HighlightType.PRIMARY_DARK, box => Toggle2ndMode()),
                new CalcButton(Calculator.AngleUnit.ToString().ToLower(), CalcButton.HighlightType.PRIMARY_DARK, box => CycleAngleUnit()),
                TextKey("(", CalcButton.HighlightType.SECONDARY), TextKey(")", CalcButton.HighlightType.SECONDARY),
                TextKey(",", CalcButton.HighlightType.SECONDARY),
                new CalcButton("del", CalcButton.HighlightType.PRIMARY_DARK, box => BackspaceTextInTextBox(box)),

                FunctionKey("sin", "asin"), FunctionKey("cos", "acos"), FunctionKey("tan", "atan"),
                FunctionKey("csc", "acsc"), FunctionKey("sec", "asec"), FunctionKey("cot", "acot"),

                FunctionKey("sinh", "csch"), FunctionKey("cosh", "sech"), FunctionKey("tanh", "coth"),
                TextKey("^", CalcButton.HighlightType.SECONDARY), FunctionKey("sqrt", "cbrt"), TextKey("/", CalcButton.HighlightType.SECONDARY),

                FunctionKey("ln", "e^"), TextKey("7"), TextKey("8"), TextKey("9"), FunctionKey("abs"), TextKey("*", CalcButton.HighlightType.SECONDARY),

                FunctionKey("log", "root", "[]()"), TextKey("4"), TextKey("5"), TextKey("6"), FunctionKey("round", "trunc"), TextKey("-", CalcButton.HighlightType.SECONDARY),

                FunctionKey("sum", "prod", "[]()"), TextKey("1"), TextKey("2"), TextKey("3"), FunctionKey("floor", "ceil"), TextKey("+", CalcButton.HighlightType.SECONDARY),

                FunctionKey("comb", "perm"), TextKey("0"), TextKey("."), TextKey("pi"), FunctionKey("min", "max"), TextKey("=", CalcButton.HighlightType.SECONDARY),

                TextKey("x"), TextKey("y"), TextKey("e"), TextKey("tau"), FunctionKey("mod"), FunctionKey("fibonacci", "harmonic")
            };
        }

        private static CalcButton TextKey(string text, CalcButton.HighlightType highlight = CalcButton.HighlightType.PRIMARY_LIGHT)
        {
            // The lambda captures text, so each key inserts its own literal, such as "7" or "pi",
            // and leaves the caret just after it (offset 0).
            return new CalcButton(text, highlight, box => InputStringToTextBox(box, text));
        }

        /// <summary>
        /// Inserts the name and its brackets, with the caret inside the first bracket: "sin(|)", "log[|]()".
        /// </summary>
        private static CalcButton FunctionKey(string name, string secondName = null, string brackets = "()")
        {
            // The offset is 1 minus the bracket length. For "()" it is -1, so after "sin()" is
            // inserted the caret moves back one, between the brackets. For "[]()" it is -3, which
            // puts the caret inside "[]".
            return new CalcButton(name, CalcButton.HighlightType.PRIMARY,
                box => InputStringToTextBox(box, name + brackets, 1 - brackets.Length),
                secondName, box => InputStringToTextBox(box, secondName + brackets, 1 - brackets.Length));
        }


        private static void InputStringToTextBox(TextBox inputTextBox, string text, int cursorOffset=0)
        {
            
            if (inputTextBox != null)
            {
                // The text is inserted at SelectionStart and SelectionLength is not used, so any
                // selected text stays. The caret is read before Text is assigned and then set
                // again explicitly.
                int selectionStart = inputTextBox.SelectionStart;
                inputTextBox.Text = inputTextBox.Text.Insert(inputTextBox.SelectionStart, text);
                selectionStart += text.Length;

                // The new caret is clamped to the range 0 to Text.Length. For example, with the
                // caret at 2 in "12", inserting "sin()" gives 7, and the offset of -1 gives 6,
                // between the brackets.
                if (selectionStart + cursorOffset < 0)
                    selectionStart = 0;
                else if (selectionStart + cursorOffset > inputTextBox.Text.Length)
                    selectionStart = inputTextBox.Text.Length;
                else
                    selectionStart += cursorOffset;

                inputTextBox.SelectionStart = selectionStart;
            }
        }

        private static void BackspaceTextInTextBox(TextBox inputTextBox, int count = 1)
        {
            // With the caret at 0 nothing happens. Otherwise the count characters just before the
            // caret are removed.
            if (inputTextBox != null && inputTextBox.SelectionStart != 0)
            {
                int selectionStart = inputTextBox.SelectionStart;
                inputTextBox.Text = inputTextBox.Text.Remove(inputTextBox.SelectionStart - count, count);

                // The caret moves back by the number of characters removed, for example from 5 to
                // 4 for a single delete.
                if (selectionStart - count < 0)
                    selectionStart = 0;
                else
                    selectionStart -= count;

                inputTextBox.SelectionStart = selectionStart;
            }
        }

        private static void CycleAngleUnit()
        {
            // The button is looked up by the old unit name before the unit changes. Single throws
            // unless exactly one button shows that label.
            CalcButton b = CalcKeys.StandardButtons.Single(b => b.FunctionTextDisplay == Calculator.AngleUnit.ToString().ToLower());
            // The unit steps to the next enum value and wraps to 0 after the last, which assumes
            // the values run from 0 upward without gaps. Setting AngleUnit also re-evaluates all
            // expressions through the Calculator setter.
            Calculator.AngleUnit = (AngleUnitType)(((int)Calculator.AngleUnit + 1) % Enum.GetValues(typeof(AngleUnitType)).Length);
            b.FunctionTextDisplay = Calculator.AngleUnit.ToString().ToLower();
        }

        private static void Toggle2ndMode()
        {
            // When SecondMode becomes true, every button with a second function shows its second
            // label; when it becomes false, it shows its first label again.
            CalcKeys.SecondMode = !CalcKeys.SecondMode;
            foreach (var b in CalcKeys.StandardButtons.Where(b => b.HasSecondFunction))
            {
                b.FunctionTextDisplay = CalcKeys.SecondMode ? b.SecondFunctionText : b.FunctionText;
            }
        }
    }

}
