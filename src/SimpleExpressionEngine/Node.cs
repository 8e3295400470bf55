namespace SimpleExpressionEngine
{
    /// <summary>
    /// A node of a parsed expression. Eval gives a double, or a bool for a comparison.
    /// </summary>
    public abstract class Node
    {
        /// <summary>
        /// How many variable names this node and the nodes below it refer to.
        /// </summary>
        public int variableCount { get; protected set; } = 0;

        public abstract object Eval(IContext ctx);
    }
}
