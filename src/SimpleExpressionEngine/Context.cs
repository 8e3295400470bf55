using System;
using SimpleExpressionEngine.Nodes;

namespace SimpleExpressionEngine
{
    public static class Context
    {
        /// <summary>
        /// Evaluates each node to a number. A bare name that has no value yet gives NaN, so that an index
        /// variable, such as the i of sum[i,1,4](i), can be passed before the function defines it.
        /// </summary>
        public static double[] GetNumericArgValues(Node[] nodes, IContext ctx)
        {
            double[] values = new double[nodes.Length];
            for (int i = 0; i < nodes.Length; ++i)
            {
                try
                {
                    values[i] = (double)nodes[i].Eval(ctx);
                }
                catch (Exception) when (nodes[i] is NodeVariable)
                {
                    values[i] = double.NaN;
                }
            }
            return values;
        }
    }
}
