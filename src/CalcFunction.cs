/*
 * Wraps a named calculator function together with fixed counts of parameters and arguments and a
 * delegate that computes its value. Call checks both counts against the node arrays it receives
 * and throws SyntaxException on a mismatch. It then evaluates every node to a number in the shared
 * Calculator.Context and passes the raw nodes and the numbers to the delegate.
 */
using SimpleExpressionEngine;
using SimpleExpressionEngine.Nodes;
using System.Linq;

namespace CalculatorApp
{

    public class CalcFunction
    {
        /// <summary>
        /// The delegate gets both the nodes and their evaluated values, so an implementation can
        /// use either one.
        /// </summary>
        public delegate double CallFunction(Node[] parameters, Node[] arguments, double[] paramVals, double[] argVals);

        public string Name { get; private set; }
        private readonly CallFunction FunctionCall;
        private int expectedNumOfParams;
        private int expectedNumOfArgs;

        public CalcFunction(string name, int numOfParams, int numOfArgs, CallFunction functionCall)
        {
            this.Name = name;
            this.expectedNumOfParams = numOfParams;
            this.expectedNumOfArgs = numOfArgs;
            this.FunctionCall = functionCall;
        }

        public double Call(Node[] parameters, Node[] arguments)
        {
            // Parameters are checked before arguments, so when both counts are wrong only the
            // parameter message is raised.
            if (expectedNumOfParams != parameters.Count())
            {
                if (expectedNumOfParams == 0)
                    throw new SyntaxException($"The function '{Name}' Does Not Require Any Parameters");
                else
                    throw new SyntaxException($"The function '{Name}' Requires only {expectedNumOfParams} Parameter" + (expectedNumOfParams>1?"s":""));
            }

            if (expectedNumOfArgs != arguments.Count())
            {
                throw new SyntaxException($"The function '{Name}' Requires only {expectedNumOfArgs} Argument" + (expectedNumOfArgs > 1 ? "s" : ""));
            }

            // Evaluation starts only after both counts pass, so a count error is reported before
            // any error from evaluating a node.
            double[] paramVals = Context.GetNumericArgValues(parameters, Calculator.Context);
            double[] argVals = Context.GetNumericArgValues(arguments, Calculator.Context);

            return this.FunctionCall(parameters, arguments, paramVals, argVals);
        }
    }

}
