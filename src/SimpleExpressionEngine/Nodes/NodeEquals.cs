namespace SimpleExpressionEngine.Nodes
{
    /// <summary>
    /// An "=" that is not a definition: compares both sides and gives a bool.
    /// </summary>
    public class NodeEquals : Node
    {
        private readonly Node lhs;
        private readonly Node rhs;

        public NodeEquals(Node lhs, Node rhs)
        {
            this.lhs = lhs;
            this.rhs = rhs;
            variableCount = lhs.variableCount + rhs.variableCount;
        }

        public override object Eval(IContext ctx) => lhs.Eval(ctx).Equals(rhs.Eval(ctx));
    }
}
