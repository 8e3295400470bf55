using System;

namespace CalculatorApp
{
    public static class Constants
    {
        /// <summary>
        /// The n-th metallic mean, (n + sqrt(n^2 + 4)) / 2; 1 gives the golden ratio.
        /// </summary>
        public static double FibonacciRatio(double n)
        {
            return (n + Math.Sqrt(n * n + 4)) / 2;
        }
    }
}
