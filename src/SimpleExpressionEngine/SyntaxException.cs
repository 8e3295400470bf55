using System;

namespace SimpleExpressionEngine
{
    /// <summary>
    /// A mistake in what was typed; its message is shown to the user as it is.
    /// </summary>
    public class SyntaxException : Exception
    {
        public SyntaxException(string message)
            : base(message)
        {
        }
    }
}
