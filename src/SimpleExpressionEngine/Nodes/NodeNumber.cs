namespace SimpleExpressionEngine.Nodes
{
    public class NodeNumber : Node
    {
        private readonly double number;

        public NodeNumber(double number)
        {
            this.number = number;
        }

        public override object Eval(IContext ctx) => number;
    }
}
