using System;

namespace SimpleExpressionEngine.Nodes
{
    public class NodeBinary : Node
    {
        private readonly Node lhs;
        private readonly Node rhs;
        private readonly Func<double, double, double> op;

        public NodeBinary(Node lhs, Node rhs, Func<double, double, double> op)
        {
            this.lhs = lhs;
            this.rhs = rhs;
            this.op = op;
            variableCount = lhs.variableCount + rhs.variableCount;
        }

        public override object Eval(IContext ctx) => op((double)lhs.Eval(ctx), (double)rhs.Eval(ctx));
    }
}
