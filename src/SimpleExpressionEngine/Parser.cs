using System;
using System.Collections.Generic;
using System.Globalization;
using SimpleExpressionEngine.Nodes;

namespace SimpleExpressionEngine
{
    /// <summary>
    /// Recursive descent over the text, loosest binding first: a top-level "name = value" definition, then
    /// "=" comparisons, "+ -", "* /", unary minus, "^" (right to left), and numbers, names, brackets and calls
    /// such as "sin(x)" or "log[2](8)".
    /// </summary>
    public class Parser
    {
        private readonly string text;
        private int pos = 0;

        private Parser(string text)
        {
            this.text = text;
        }

        public static Node Parse(string text)
        {
            Parser parser = new Parser(text);
            Node node = parser.ParseDefinition();
            parser.SkipSpaces();
            if (parser.pos < text.Length)
                throw new SyntaxException($"Unexpected '{text[parser.pos]}'");
            return node;
        }

        private Node ParseDefinition()
        {
            int start = pos;
            string name = ReadName();
            if (name != null && Accept('='))
                return new NodeDefineVariable(name, ParseComparison());

            pos = start;
            return ParseComparison();
        }

        private Node ParseComparison()
        {
            Node node = ParseAdditive();
            while (Accept('='))
                node = new NodeEquals(node, ParseAdditive());
            return node;
        }

        private Node ParseAdditive()
        {
            Node node = ParseMultiplicative();
            while (true)
            {
                if (Accept('+'))
                    node = new NodeBinary(node, ParseMultiplicative(), (a, b) => a + b);
                else if (Accept('-'))
                    node = new NodeBinary(node, ParseMultiplicative(), (a, b) => a - b);
                else
                    return node;
            }
        }

        private Node ParseMultiplicative()
        {
            Node node = ParseUnary();
            while (true)
            {
                if (Accept('*'))
                    node = new NodeBinary(node, ParseUnary(), (a, b) => a * b);
                else if (Accept('/'))
                    node = new NodeBinary(node, ParseUnary(), (a, b) => a / b);
                else
                    return node;
            }
        }

        private Node ParseUnary()
        {
            if (Accept('-'))
                return new NodeUnary(ParseUnary(), a => -a);
            if (Accept('+'))
                return ParseUnary();

            Node node = ParseLeaf();
            if (Accept('^'))
                return new NodeBinary(node, ParseUnary(), Math.Pow);
            return node;
        }

        private Node ParseLeaf()
        {
            SkipSpaces();
            if (Accept('('))
            {
                Node node = ParseComparison();
                Expect(')');
                return node;
            }

            int start = pos;
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.'))
                ++pos;
            if (pos > start)
            {
                if (!double.TryParse(text.Substring(start, pos - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out double number))
                    throw new SyntaxException($"Invalid Number '{text.Substring(start, pos - start)}'");
                return new NodeNumber(number);
            }

            string name = ReadName();
            if (name == null)
                throw new SyntaxException(pos < text.Length ? $"Unexpected '{text[pos]}'" : "Unexpected End Of Expression");

            if (Accept('['))
            {
                Node[] parameters = ParseList(']');
                Expect('(');
                return new NodeFunctionCall(name, parameters, ParseList(')'));
            }
            if (Accept('('))
                return new NodeFunctionCall(name, new Node[0], ParseList(')'));
            return new NodeVariable(name);
        }

        /// <summary>
        /// Comma-separated expressions up to the closing bracket, which has been opened already.
        /// </summary>
        private Node[] ParseList(char close)
        {
            List<Node> nodes = new List<Node>();
            if (Accept(close))
                return nodes.ToArray();

            do
                nodes.Add(ParseComparison());
            while (Accept(','));
            Expect(close);
            return nodes.ToArray();
        }

        private string ReadName()
        {
            SkipSpaces();
            int start = pos;
            while (pos < text.Length && (char.IsLetter(text[pos]) || text[pos] == '_' || (pos > start && char.IsDigit(text[pos]))))
                ++pos;
            return pos > start ? text.Substring(start, pos - start) : null;
        }

        private bool Accept(char c)
        {
            SkipSpaces();
            if (pos < text.Length && text[pos] == c)
            {
                ++pos;
                return true;
            }
            return false;
        }

        private void Expect(char c)
        {
            if (!Accept(c))
                throw new SyntaxException($"Missing '{c}'");
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                ++pos;
        }
    }
}
