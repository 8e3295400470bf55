namespace SimpleExpressionEngine.Nodes
{
    public class NodeVariable : Node
    {
        private readonly string name;

        public NodeVariable(string name)
        {
            this.name = name;
            variableCount = 1;
        }

        public string GetName() => name;

        public override object Eval(IContext ctx) => ctx.ResolveVariable(name);
    }
}
