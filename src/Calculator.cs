/*
 * Holds the calculator's shared state: the angle unit, one CalculatorContext that stores
 * variables, and the list of expressions. Assigning AngleUnit through the property re-evaluates
 * every expression. The angle helpers convert input to radians according to the current unit and
 * test where tangent and cotangent are undefined. UpdateExpressionResults rebuilds all variables
 * from scratch before it evaluates ordinary expressions.
 */
using SimpleExpressionEngine;
using SimpleExpressionEngine.Nodes;
using System.Collections.ObjectModel;
using System.Linq;


namespace CalculatorApp
{
    public static class Calculator
    {
        /// <summary>
        /// The backing field is set directly here, so no re-evaluation runs at startup; only the
        /// property setter triggers one.
        /// </summary>
        private static AngleUnitType angleUnit = 0;

        public static CalculatorContext Context { get; } = new CalculatorContext();

        public static ObservableCollection<CalcExpression> Expressions { get; set; } = new ObservableCollection<CalcExpression>();

        public static AngleUnitType AngleUnit
        {
            get { return angleUnit; }
            set
            {
                angleUnit = value;
                UpdateExpressionResults();
            }
        }

        /// <summary>
        /// DEG multiplies by π/180, so 180 becomes π. GRAD multiplies by π/200, so 200 becomes π.
        /// Any other unit is treated as radians already.
        /// </summary>
        public static double ConvertAngleToRadians(double angle)
        {
            switch (Calculator.AngleUnit)
            {
                case AngleUnitType.DEG:
                    return angle * System.Math.PI / 180;
                case AngleUnitType.GRAD:
                    return angle * System.Math.PI / 200;
                default:
                    return angle;
            }
        }

        public static bool IsAngleTangentUndefined(double angle)
        {
            // Whatever the unit, the angle is turned into degrees through radians. For example,
            // 100 grad becomes 90 degrees.
            angle = Calculator.ConvertAngleToRadians(angle) * 180 / System.Math.PI;
            // The test is true at 90 plus any multiple of 180. Negative angles also match, because
            // C# % keeps the sign: -90 gives -180 % 180 = -0, which equals 0.
            return ((angle - 90) % 180 == 0);

        }

        public static bool IsAngleCotangentUndefined(double angle)
        {
            angle = Calculator.ConvertAngleToRadians(angle) * 180 / System.Math.PI;
            // The test is true at every multiple of 180, including 0 and negative multiples.
            return angle % 180 == 0;

        }

        /// <summary>
        /// This method only adds the expression; it does not evaluate it.
        /// </summary>
        public static void AddExpression(CalcExpression expression)
        {
            Expressions.Add(expression);
        }

        /// <summary>
        /// Variables are cleared and then defined again in rounds by variableCount, 0 first, so a
        /// definition is evaluated after the ones it depends on. The rounds go on while any
        /// definition has a higher count, so a gap in the counts skips none. Ordinary expressions
        /// are evaluated last, once every variable exists.
        /// </summary>
        public static void UpdateExpressionResults()
        {
            // Clearing first keeps a deleted or renamed definition from leaving its variable
            // behind. For example, with definitions at counts 0 and 2, rounds 0, 1 and 2 run, and
            // the loop stops at 3 because no count reaches it.
            Calculator.Context.ClearVariables();

            for (int i = 0; Expressions.Where(ex => ex.ParsedExpression is NodeDefineVariable && ex.ParsedExpression.variableCount >= i).Count() > 0; ++i)
            {
                foreach (CalcExpression ex in Expressions.Where(ex => ex.ParsedExpression is NodeDefineVariable && ex.ParsedExpression.variableCount == i))
                {
                    ex.UpdateResult();
                }
            }

            // Each ordinary expression is evaluated once, in collection order, after all
            // definition rounds.
            foreach (CalcExpression ex in Expressions.Where(ex => !(ex.ParsedExpression is NodeDefineVariable)))
            {
                ex.UpdateResult();
            }
        }

        /// <summary>
        /// The defaults clamp to the range 0 to 1, so 1.2 returns 1 and -0.1 returns 0.
        /// ChangeBrightness passes the same bounds explicitly.
        /// </summary>
        public static double Clamp(double value, double low = 0.0, double high = 1.0)
        {
            if (value < low)
                return low;
            else if (value > high)
                return high;
            else
                return value;
        }

    }
}
