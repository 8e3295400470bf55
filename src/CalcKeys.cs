using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls;

namespace CalculatorApp
{
    public static class CalcKeys
    {
        public static List<CalcButton> StandardButtons;
        public static int ColumnCount { get; }
            = 6;
        public static int RowCount { get; }
            = 8;
        public static double MinButtonWidth { get; }
            = 60;
        public static double MaxButtonWidth { get; }
            = CalcKeys.MinButtonWidth * 2;
        public static double MinButtonHeight { get; }
            = CalcKeys.MinButtonWidth * 0.8;
        public static double MaxButtonHeight { get; }
            = CalcKeys.MinButtonHeight * 2;
        public static bool SecondMode { get; private set; }
            = false;


        /// <summary>
        /// Inserts at the caret, then moves the caret to the end of the inserted text plus
        /// cursorOffset, clamped to the text bounds. A negative offset such as -1 after inserting
        /// "sin()" leaves the caret inside the brackets.
        /// </summary>
        private static void InputStringToTextBox(TextBox inputTextBox, string text, int cursorOffset=0)
        {
            
            if (inputTextBox != null)
            {
                // The caret is read before Text is replaced, because assigning Text resets the
                // selection.
                int selectionStart = inputTextBox.SelectionStart;
                inputTextBox.Text = inputTextBox.Text.Insert(inputTextBox.SelectionStart, text);
                selectionStart += text.Length;

                if (selectionStart + cursorOffset < 0)
                    selectionStart = 0;
                else if (selectionStart + cursorOffset > inputTextBox.Text.Length)
                    selectionStart = inputTextBox.Text.Length;
                else
                    selectionStart += cursorOffset;

                inputTextBox.SelectionStart = selectionStart;
            }
        }

        /// <summary>
        /// Deletes count characters before the caret. Does nothing when the caret is at the start,
        /// but a count larger than the caret position makes Remove throw before the clamp below is
        /// reached.
        /// </summary>
        private static void BackspaceTextInTextBox(TextBox query, int count = 1)
        {
            if (query != null && query.SelectionStart != 0)
            {
                int selectionStart = query.SelectionStart;
                query.Text = query.Text.Remove(query.SelectionStart - count, count);

                if (selectionStart - count < 0)
                    selectionStart = 0;
                else
                    selectionStart -= count;

                query.SelectionStart = selectionStart;
            }
        }

        private static void CycleAngleUnit()
        {
            // Finds the button by its current label, so this must run before the unit changes, and
            // exactly one button must show that label or Single throws.
            CalcButton b = CalcKeys.StandardButtons.Single(b => b.FunctionTextDisplay == Calculator.AngleUnit.ToString().ToLower());
            // Wraps to the first enum value after the last one, e.g. with three units, index 2 + 1
            // becomes 0. Setting AngleUnit also recalculates all expressions.
            Calculator.AngleUnit = (AngleUnitType)(((int)Calculator.AngleUnit + 1) % Enum.GetValues(typeof(AngleUnitType)).Length);
            b.FunctionTextDisplay = Calculator.AngleUnit.ToString().ToLower();
        }

        /// <summary>
        /// Only buttons with a second function change their label; all others keep their label in
        /// either mode.
        /// </summary>
        private static void Toggle2ndMode()
        {
            CalcKeys.SecondMode = !CalcKeys.SecondMode;
            foreach (var b in CalcKeys.StandardButtons.Where(b => b.HasSecondFunction))
            {
                b.FunctionTextDisplay = CalcKeys.SecondMode ? b.SecondFunctionText : b.FunctionText;
            }
        }
    }

}
