using System.Linq;

namespace SimpleExpressionEngine.Nodes
{
    /// <summary>
    /// "name(arguments)" or "name[parameters](arguments)".
    /// </summary>
    public class NodeFunctionCall : Node
    {
        private readonly string name;
        private readonly Node[] parameters;
        private readonly Node[] arguments;

        public NodeFunctionCall(string name, Node[] parameters, Node[] arguments)
        {
            this.name = name;
            this.parameters = parameters;
            this.arguments = arguments;
            variableCount = parameters.Concat(arguments).Sum(node => node.variableCount);
        }

        public override object Eval(IContext ctx) => ctx.CallFunction(name, parameters, arguments);
    }
}
