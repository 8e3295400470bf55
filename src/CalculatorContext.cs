/*
 * Supplies the names an expression can use while it is evaluated, as the IContext of the
 * expression engine: fixed constants, user variables and a table of built-in functions. A variable
 * name is looked up first among the constants and then among the user variables, and a function
 * name is lowercased and dispatched to its CalcFunction entry. The sum and prod entries work
 * through the static Calculator.Context, not through the instance that holds them. Each of them
 * binds its index name as a user variable, evaluates its body once per step, and removes the name
 * again when the loop ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SimpleExpressionEngine;
using SimpleExpressionEngine.Nodes;

using MathNet.Numerics;

namespace CalculatorApp
{
    public class CalculatorContext : IContext
    {
        public GraphCanvas ParentGraphCanvas { get; set; }

        /// <summary>
        /// ResolveVariable checks these names first and DefineVariable refuses them, so a user
        /// cannot shadow them. Keys use the default case-sensitive comparer, and variable names are
        /// never lowercased.
        /// </summary>
        public readonly Dictionary<string, double> constantVariables = new Dictionary<string, double>() 
        {
            { "pi", Math.PI },
            { "e", Math.E },
            { "tau", Math.Tau },
            { "gr", 1.61803398874989484820 },   // Golden Ratio
        };

        /// <summary>
        /// Holds user definitions and also the temporary index variables of sum and prod while they
        /// run.
        /// </summary>
        public Dictionary<string, double> customVariables = new Dictionary<string, double>();

        /// <summary>
        /// Each CalcFunction is given its name, its number of parameters, its number of arguments,
        /// and a lambda that receives the parameter nodes, the argument nodes and their evaluated
        /// values. All keys are lowercase to match CallFunction. mod uses the C# remainder, which
        /// takes the sign of the dividend, so mod(-7, 3) is -1. comb and perm are computed with
        /// Gamma, so they also accept non-integers; comb(5, 2) is Γ(6)/(Γ(4)·Γ(3)) = 120/(6·2) =
        /// 10. log uses its parameter as the base, so a base of 2 with an argument of 8 gives 3.
        /// cbrt and root negate before calling Pow, which returns NaN for a negative base with a
        /// fractional exponent: cbrt(-8) is -(8^(1/3)) = -2, and root with index 3 and radicand -27
        /// gives -3. An even index with a negative radicand still reaches Pow and gives NaN.
        /// </summary>
        public readonly Dictionary<string, CalcFunction> constantFunctions = new Dictionary<string, CalcFunction>()
        {
            // Rounding, and Integer Functions
            { "round", new CalcFunction("round", 0, 1, (_params, _args, paramVals, argVals) => Math.Round(argVals[0])) },
            { "floor", new CalcFunction("floor", 0, 1, (_params, _args, paramVals, argVals) => Math.Floor(argVals[0])) },
            { "ceil", new CalcFunction("ceil", 0, 1, (_params, _args, paramVals, argVals) => Math.Ceiling(argVals[0])) },
            { "abs", new CalcFunction("abs", 0, 1, (_params, _args, paramVals, argVals) => Math.Abs(argVals[0])) },
            { "sign", new CalcFunction("sign", 0, 1, (_params, _args, paramVals, argVals) => Math.Sign(argVals[0])) },
            { "trunc", new CalcFunction("trunc", 0, 1, (_params, _args, paramVals, argVals) => Math.Truncate(argVals[0])) },

            // Miscellaneous Functions
            { "min", new CalcFunction("min", 0, 2, (_params, _args, paramVals, argVals) => Math.Min(argVals[0], argVals[1])) },
            { "max", new CalcFunction("max", 0, 2, (_params, _args, paramVals, argVals) => Math.Max(argVals[0], argVals[1])) },
            { "mod", new CalcFunction("mod", 0, 2, (_params, _args, paramVals, argVals) => argVals[0] % argVals[1]) },

            // Combinatorics Functions
            { "comb", new CalcFunction("comb", 0, 2, (_params, _args, paramVals, argVals) => SpecialFunctions.Gamma(argVals[0] + 1) / 
                                                                                            (SpecialFunctions.Gamma(argVals[0] - argVals[1] + 1) * SpecialFunctions.Gamma(argVals[1] + 1))) },
            { "perm", new CalcFunction("perm", 0, 2, (_params, _args, paramVals, argVals) => SpecialFunctions.Gamma(argVals[0] + 1) / 
                                                                                            SpecialFunctions.Gamma(argVals[0] - argVals[1] + 1)) },

            // Trigonometric Functions
            // The inverse functions take a ratio and give an angle in the current unit, so their
            // result in radians is divided by one unit in radians. The hyperbolic ones take no angle.
            { "sin", new CalcFunction("sin", 0, 1, (_params, _args, paramVals, argVals) => Math.Sin(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "asin", new CalcFunction("asin", 0, 1, (_params, _args, paramVals, argVals) => Math.Asin(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arcsin", new CalcFunction("arcsin", 0, 1, (_params, _args, paramVals, argVals) => Math.Asin(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "sinh", new CalcFunction("sinh", 0, 1, (_params, _args, paramVals, argVals) => Math.Sinh(argVals[0])) },

            { "cos", new CalcFunction("cos", 0, 1, (_params, _args, paramVals, argVals) => Math.Cos(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "acos", new CalcFunction("acos", 0, 1, (_params, _args, paramVals, argVals) => Math.Acos(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arccos", new CalcFunction("arccos", 0, 1, (_params, _args, paramVals, argVals) => Math.Acos(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "cosh", new CalcFunction("cosh", 0, 1, (_params, _args, paramVals, argVals) => Math.Cosh(argVals[0])) },

            { "tan", new CalcFunction("tan", 0, 1, (_params, _args, paramVals, argVals) => Calculator.IsAngleTangentUndefined(argVals[0]) ? 
                                                                                            double.PositiveInfinity : 
                                                                                            Math.Tan(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "atan", new CalcFunction("atan", 0, 1, (_params, _args, paramVals, argVals) => Math.Atan(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arctan", new CalcFunction("arctan", 0, 1, (_params, _args, paramVals, argVals) => Math.Atan(argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "tanh", new CalcFunction("tanh", 0, 1, (_params, _args, paramVals, argVals) => Math.Tanh(argVals[0])) },

            { "csc", new CalcFunction("csc", 0, 1, (_params, _args, paramVals, argVals) => 1.0 / Math.Sin(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "acsc", new CalcFunction("acsc", 0, 1, (_params, _args, paramVals, argVals) => Math.Asin(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arccsc", new CalcFunction("arccsc", 0, 1, (_params, _args, paramVals, argVals) => Math.Asin(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "csch", new CalcFunction("csch", 0, 1, (_params, _args, paramVals, argVals) => 1.0 / Math.Sinh(argVals[0])) },

            { "sec", new CalcFunction("sec", 0, 1, (_params, _args, paramVals, argVals) => 1.0 / Math.Cos(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "asec", new CalcFunction("asec", 0, 1, (_params, _args, paramVals, argVals) => Math.Acos(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arcsec", new CalcFunction("arcsec", 0, 1, (_params, _args, paramVals, argVals) => Math.Acos(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "sech", new CalcFunction("sech", 0, 1, (_params, _args, paramVals, argVals) => 1.0 / Math.Cosh(argVals[0])) },

            { "cot", new CalcFunction("cot", 0, 1, (_params, _args, paramVals, argVals) => Calculator.IsAngleCotangentUndefined(argVals[0]) ? 
                                                                                            double.PositiveInfinity : 
                                                                                            1.0 / Math.Tan(Calculator.ConvertAngleToRadians(argVals[0]))) },

            { "acot", new CalcFunction("acot", 0, 1, (_params, _args, paramVals, argVals) => Math.Atan(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },
            { "arccot", new CalcFunction("arccot", 0, 1, (_params, _args, paramVals, argVals) => Math.Atan(1.0 / argVals[0]) / Calculator.ConvertAngleToRadians(1)) },

            { "coth", new CalcFunction("coth", 0, 1, (_params, _args, paramVals, argVals) => 1.0 / Math.Tanh(argVals[0])) },

            // Summation and Product Notation Functions

            { "sum", new CalcFunction("sum", 3, 1, (_params, _args, paramVals, argVals) => 
            {
                // The first parameter is taken as the node that names the index variable. Only its
                // name is used here, not its value.
                string varName = (_params[0] as NodeVariable).GetName();
            
                if (Calculator.Context.VariableIsDefined(varName))
                    throw new SyntaxException($"Summation Variable '{varName}' Is Already Defined");
                
                // Both bounds are inclusive and the step is 1: a start of 1 and an end of 3 runs i
                // = 1, 2, 3. A start of 0.5 and an end of 2 runs 0.5 and 1.5. If the end is below
                // the start, the loop does not run and the sum is 0.
                double start = paramVals[1];
                double end = paramVals[2];

                double total = 0.0;

                for (double i = start; i <= end; ++i)
                {
                    // Rebinding the index before every evaluation lets the body read the current i
                    // through ResolveVariable. For a body of i*i with bounds 1 and 4, the total is
                    // 1+4+9+16 = 30.
                    Calculator.Context.SetVariable(varName, i);  
                    // The cast fails if the body evaluates to a bool, for example a comparison.
                    total += (double)_args[0].Eval(Calculator.Context);
                }

                // Removing the index afterwards keeps it from leaking into later expressions.
                Calculator.Context.RemoveVariable(varName);                    
                return total;
            }) },

            { "prod", new CalcFunction("prod", 3, 1, (_params, _args, paramVals, argVals) => 
            {
                // Same binding scheme as sum, and it reports the same error message when the name
                // is taken.
                string varName = (_params[0] as NodeVariable).GetName();
            
                if (Calculator.Context.VariableIsDefined(varName))
                    throw new SyntaxException($"Summation Variable '{varName}' Is Already Defined");

                double start = paramVals[1];
                double end = paramVals[2];

                // The empty product is 1, so a range whose end is below its start returns 1.
                double total = 1.0;

                for (double i = start; i <= end; ++i)
                {
                    Calculator.Context.SetVariable(varName, i);
                    total *= (double)_args[0].Eval(Calculator.Context);
                }

                Calculator.Context.RemoveVariable(varName);                    
                return total;
            }) },

            // Constant Formulas
            { "fibonacci", new CalcFunction("fibonacci", 0, 1, (_params, _args, paramVals, argVals) => 
            {
                // The argument is truncated by the int cast, so 5.9 acts as 5. The ratio raised to
                // that power is divided by √(1²+4) = √5 and rounded to the nearest whole number.
                return Math.Round((Math.Pow(Constants.FibonacciRatio(1), (int)argVals[0]) / 
                                    Math.Sqrt(Math.Pow(1, 2) + 4)));
                                                        
            }) },
            { "fs", new CalcFunction("fs", 0, 1, (_params, _args, paramVals, argVals) => 
            {
                // Duplicates fibonacci under a short name, so a change to one formula has to be
                // copied to the other.
                return Math.Round((Math.Pow(Constants.FibonacciRatio(1), (int)argVals[0]) / 
                                    Math.Sqrt(Math.Pow(1, 2) + 4)));
                                                        
            }) },
            { "harmonic", new CalcFunction("harmonic", 0, 1, (_params, _args, paramVals, argVals) => 
            {
                // Returns the harmonic number of the truncated argument: 3 gives 1 + 1/2 + 1/3 ≈
                // 1.8333.
                return SpecialFunctions.Harmonic((int)argVals[0]);
            }) },
            { "hm", new CalcFunction("hm", 0, 1, (_params, _args, paramVals, argVals) => 
            {
                // Alias of harmonic with the identical body.
                return SpecialFunctions.Harmonic((int)argVals[0]);
            }) },

            // Log Functions
            { "ln", new CalcFunction("ln", 0, 1, (_params, _args, paramVals, argVals) => Math.Log(argVals[0], Math.E)) },
            { "log", new CalcFunction("log", 1, 1, (_params, _args, paramVals, argVals) => Math.Log(argVals[0], paramVals[0])) },

            // Power Functions
            { "sqrt", new CalcFunction("sqrt", 0, 1, (_params, _args, paramVals, argVals) => Math.Sqrt(argVals[0])) },
            { "cbrt", new CalcFunction("cbrt", 0, 1, (_params, _args, paramVals, argVals) => argVals[0] < 0 ?
                                                                                            -Math.Pow(-argVals[0], 1.0 / 3.0) :
                                                                                            Math.Pow(argVals[0], 1.0 / 3.0)) },
            { "root", new CalcFunction("root", 1, 1, (_params, _args, paramVals, argVals) => argVals[0] < 0 && Math.Abs(paramVals[0] % 2) == 1 ?
                                                                                            -Math.Pow(-argVals[0], 1.0 / paramVals[0]) :
                                                                                            Math.Pow(argVals[0], 1.0 / paramVals[0])) }
        };

        /// <summary>
        /// All state comes from the field initializers, so a new instance starts with no user
        /// variables.
        /// </summary>
        public CalculatorContext()
        {
        }

        /// <summary>
        /// Checks only user variables, so it returns false for constants such as pi.
        /// </summary>
        public bool VariableIsDefined(string name)
        {
            return customVariables.ContainsKey(name);
        }

        /// <summary>
        /// Overwrites an existing entry without any check, unlike DefineVariable. It returns the
        /// stored value so that callers can pass it straight on.
        /// </summary>
        public double SetVariable(string name, double value)
        {
            return customVariables[name] = value;
        }

        /// <summary>
        /// Remove returns false for a missing name, and that result is discarded, so removing an
        /// unknown name is ignored.
        /// </summary>
        public void RemoveVariable(string name)
        {
            _ = customVariables.Remove(name);
        }

        /// <summary>
        /// Clears only the user variables. The constants stay in place.
        /// </summary>
        public void ClearVariables()
        {
            customVariables.Clear();
        }

        /// <summary>
        /// Constants win over user variables: an entry named pi placed through SetVariable is never
        /// read here.
        /// </summary>
        public double ResolveVariable(string name)
        {
            if (constantVariables.ContainsKey(name))
                return constantVariables[name];
            else if (VariableIsDefined(name))
                return customVariables[name];
            else
                throw new InvalidDataException($"Unknown variable: '{name}'");
        }

        /// <summary>
        /// A second definition of the same name throws an error instead of replacing the first one.
        /// </summary>
        public double DefineVariable(string name, Node valueNode)
        {
            if (constantVariables.ContainsKey(name))
                throw new SyntaxException($"The Constant '{name}' Cannot Be Redifined");
            else if (customVariables.ContainsKey(name))
                throw new SyntaxException($"The Variable '{name}' Is Defined More Than Once");
            
            // The value is evaluated before it is stored, so a definition whose expression uses
            // its own name fails in ResolveVariable as an unknown variable.
            object result = valueNode.Eval(this);

            // A bool comes from a comparison, and a comparison cannot be stored as a number.
            if (result is bool)
                throw new SyntaxException("Multiple Comparisons Found");

            return SetVariable(name, (double)result);
        }

        public double CallFunction(string name, Node[] parameters, Node[] arguments)
        {
            // Lowercasing makes function lookup case-insensitive, so SIN and Sin both reach sin.
            // Variable lookups get no such treatment.
            name = name.ToLower();

            if (constantFunctions.ContainsKey(name))
                return constantFunctions[name].Call(parameters, arguments);
            else
                throw new InvalidDataException($"Unknown function: '{name}'");
        }
    }
}
