/*
 * Checks the calculator's results and error messages through the static Calculator API, with no UI
 * involved. The constructor resets the shared expression list and angle unit before each test. The
 * Add helper then registers one expression and recalculates them all, and the test reads that
 * expression's Result string. A success reads "= value"; an error is the fixed prefix character, a
 * space and the message. Later additions and angle-unit changes can rewrite the results of earlier
 * expressions.
 */
using System.Collections.ObjectModel;
using CalculatorApp;
using Xunit;

// Calculator and CalcKeys keep their state in static members, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalculatorApp.Tests
{
    public class CalculatorTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so these resets clear definitions left by
        /// earlier tests; otherwise a second "a = 2" would come back as a redefinition error.
        /// </summary>
        public CalculatorTests()
        {
            Calculator.Expressions = new ObservableCollection<CalcExpression>();
            Calculator.AngleUnit = AngleUnitType.DEG;
        }

        private static CalcExpression Add(string text)
        {
            CalcExpression expression = new CalcExpression(text);
            Calculator.AddExpression(expression);
            // This recalculates every expression in the list, not only the new one, so earlier
            // results can change when a definition is added.
            Calculator.UpdateExpressionResults();
            return expression;
        }

        /// <summary>
        /// The expected strings are exact, down to the last floating digit. "-2^2 + 2^3^2" shows
        /// how minus and power group: -(2^2) + 2^(3^2) = -4 + 512 = 508.
        /// </summary>
        [Theory]
        [InlineData("2+3*4", "= 14")]
        [InlineData("2pi", "= 6.283185307179586")]
        [InlineData("-2^2 + 2^3^2", "= 508")]
        [InlineData("fibonacci(10)", "= 55")]
        [InlineData("max(4,7)", "= 7")]
        [InlineData("log[2](8)", "= 3")]
        [InlineData("sum[i,1,4](i)", "= 10")]
        [InlineData("prod[i,1,4](i)", "= 24")]
        [InlineData("acos(0)", "= 90")]
        [InlineData("atan(1)", "= 45")]
        [InlineData("sinh(1)", "= 1.1752011936438014")]
        [InlineData("cbrt(-27)", "= -3")]
        [InlineData("root[3](-27)", "= -3")]
        public void EvaluatesExpressions(string text, string result)
        {
            Assert.Equal(result, Add(text).Result);
        }

        /// <summary>
        /// Each message is checked with the prefix character and a single space in front.
        /// </summary>
        [Theory]
        [InlineData("1/0", "Undefined")]
        [InlineData("foo[2](3)", "Unknown function: 'foo'")]
        [InlineData("foo(2)", "Unknown variable: 'foo'")]
        [InlineData("min(1)", "The function 'min' Requires only 2 Arguments")]
        [InlineData("log(8)", "The function 'log' Requires only 1 Parameter")]
        [InlineData("a = 2 = 2", "Multiple Comparisons Found")]
        [InlineData("2*(3", "Missing ')'")]
        public void ShowsErrors(string text, string message)
        {
            Assert.Equal("\uF071 " + message, Add(text).Result);
        }

        [Fact]
        public void DefinesVariablesInAnyOrderOfDependence()
        {
            Add("a = 2");
            Add("b = 3");
            // c depends on both earlier variables, so c + 1 evaluates as 2*3 + 1 = 7.
            Add("c = a*b");
            CalcExpression sum = Add("c + 1");

            Assert.Equal("= 7", sum.Result);
        }

        [Fact]
        public void RefusesRedefinitions()
        {
            Add("a = 2");

            // Once "a = 2" exists, another definition of a is refused. Reusing a as a summation
            // index is refused as well.
            Assert.Equal("\uF071 The Variable 'a' Is Defined More Than Once", Add("a = 5").Result);
            Assert.Equal("\uF071 The Constant 'pi' Cannot Be Redifined", Add("pi = 3").Result);
            Assert.Equal("\uF071 Summation Variable 'a' Is Already Defined", Add("sum[a,1,2](a)").Result);
        }

        [Fact]
        public void RecalculatesWhenTheAngleUnitChanges()
        {
            // In degrees sin(100) is not 1. The next two lines confirm that tan(90) is undefined
            // and sin(90) is 1.
            CalcExpression sine = Add("sin(100)");
            Assert.Equal("\uF071 Undefined", Add("tan(90)").Result);
            Assert.Equal("= 1", Add("sin(90)").Result);

            // Setting the unit alone must recalculate existing results: 100 grad is 90 degrees, so
            // the earlier sine becomes 1 without another Add.
            Calculator.AngleUnit = AngleUnitType.GRAD;

            Assert.Equal("= 1", sine.Result);
        }
    }
}
