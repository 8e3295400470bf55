using System;

namespace SimpleExpressionEngine.Nodes
{
    public class NodeUnary : Node
    {
        private readonly Node operand;
        private readonly Func<double, double> op;

        public NodeUnary(Node operand, Func<double, double> op)
        {
            this.operand = operand;
            this.op = op;
            variableCount = operand.variableCount;
        }

        public override object Eval(IContext ctx) => op((double)operand.Eval(ctx));
    }
}
