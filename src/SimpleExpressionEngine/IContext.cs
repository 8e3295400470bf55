namespace SimpleExpressionEngine
{
    /// <summary>
    /// What an expression tree asks of the program while it is evaluated.
    /// </summary>
    public interface IContext
    {
        double ResolveVariable(string name);
        double CallFunction(string name, Node[] parameters, Node[] arguments);
        double DefineVariable(string name, Node valueNode);
    }
}
