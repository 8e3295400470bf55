namespace SimpleExpressionEngine.Nodes
{
    /// <summary>
    /// "name = value" at the top of an expression.
    /// </summary>
    public class NodeDefineVariable : Node
    {
        private readonly string name;
        private readonly Node valueNode;

        public NodeDefineVariable(string name, Node valueNode)
        {
            this.name = name;
            this.valueNode = valueNode;
            variableCount = valueNode.variableCount;
        }

        public string GetName() => name;

        public Node GetValueNode() => valueNode;

        public override object Eval(IContext ctx) => ctx.DefineVariable(name, valueNode);
    }
}
