using System;
using System.Text.RegularExpressions;
using System.ComponentModel;
using SimpleExpressionEngine.Nodes;
using SimpleExpressionEngine;


namespace CalculatorApp
{
    /// <summary>
    /// Wraps one typed expression. Setting Expression parses and evaluates it immediately and
    /// raises change notifications, so Result always reflects the latest text.
    /// </summary>
    public class CalcExpression : INotifyPropertyChanged
    {
        private string expression;
        private static uint NextUID { get; set; } = 0;

        public uint UID { get; }

        public string Expression
        {
            get
            {
                return expression;
            }
            set
            {
                expression = value;

                // expression auto-calcs result
                try
                {
                    ParsedExpression = Parser.Parse(FormatExpression(expression)); 
                    // "y = ..." and "x = ..." are drawn on the graph instead of defining a variable.
                    if (ParsedExpression is NodeDefineVariable function && (function.GetName() == "y" || function.GetName() == "x"))
                    {
                        IsGraphableFunction = true;
                        Result = "";
                        Calculator.Context.ParentGraphCanvas.GraphFunction(function.GetName(), function.GetValueNode(), UID.ToString(), Calculator.Context);
                    }
                    else
                    {
                        IsGraphableFunction = false;
                        Result = "= " + Calculate().ToString();
                        // Division by zero evaluates to infinity or NaN rather than throwing, so it is
                        // turned into an exception here to be shown as an error.
                        if (Result == "= ∞" || Result == "= -∞" || Result == "= NaN") throw new DivideByZeroException("Undefined");
                    }
                }
                catch (Exception e)
                {
                    // If Parse throws, ParsedExpression keeps its previous value. If evaluation
                    // throws, it keeps the newly parsed tree.
                    Result = "\uF071 " + e.Message;
                }

                RaisePropertyChanged(name: nameof(Expression));
                RaisePropertyChanged(name: nameof(Result));
            }
        }

        public Node ParsedExpression { get; private set; }
        public string Result { get; set; }

        public bool IsGraphableFunction { get; private set; } = false;
        public bool HasError { get; private set; } = false;
        public string ErrorMessage { get; private set; } = "";

        public CalcExpression(string expression)
        {
            // Each instance takes the current counter and then increments it, so IDs start at 0 in
            // creation order. The ID is taken first, since a graph is drawn under it as soon as the
            // expression is set.
            UID = NextUID;
            ++NextUID;
            Expression = expression;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }


        /// <summary>
        /// Refreshes the result display.
        /// </summary>
        public void UpdateResult()
        {
            // Re-assigning runs the setter again, re-evaluating against the current
            // Calculator.Context.
            Expression = Expression;
        }


        /// <summary>
        /// Inserts implied multiplication: "2x" becomes "2*x", "x2" becomes "x*2", "3(" becomes
        /// "3*(", ")x" becomes ")*x". "sin(" stays when sin is a key of constantFunctions.
        /// </summary>
        private static string FormatExpression(string expression)
        {
            // Product rule
            expression = Regex.Replace
            (                           
                expression, 
                "(?<num>(\\d|(\\d\\.)))(?<var>[a-zA-Z])", 
                args => args.Groups["num"] + "*" + args.Groups["var"]
            );
            // This runs after the number-letter pass, so "2x3" becomes "2*x*3".
            expression = Regex.Replace
            (
                expression,
                "(?<var>[a-zA-Z])(?<num>(\\d|(\\d\\.)))",
                args => args.Groups["var"] + "*" + args.Groups["num"]
            );

            // Function-implicit call differentiation
            expression = Regex.Replace
            (
                expression,
                "(?<var>(([a-zA-Z]+))|((\\d|(\\d\\.))))\\(",
                args => (Calculator.Context.constantFunctions.ContainsKey(args.Groups["var"].Value)) ? args.Value : args.Groups["var"] + "*("
            );

            // ) Differentiation
            expression = Regex.Replace
            (
                expression,
                "\\)(?<var>(([a-zA-Z]+))|((\\d|(\\d\\.))))",
                args => ")*" + args.Groups["var"]
            );

            

            return expression;
        }

        public object Calculate() => ParsedExpression.Eval(Calculator.Context);
        /// <summary>
        /// This does not pass through FormatExpression, so implied multiplication is not inserted.
        /// </summary>
        public static object Calculate(string expression) => Parser.Parse(expression).Eval(Calculator.Context);
    }
}
