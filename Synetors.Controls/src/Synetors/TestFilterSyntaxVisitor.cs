/*
 * Renders a filter tree as compact text so a parsed tree can be compared with an expected string.
 * Each overridden visit method appends its node's text to one shared StringBuilder and calls Visit
 * on its children, which dispatches back through Accept. Operators print in bracketed prefix form,
 * while members, calls and parentheses keep their source-like shape. Leaf formatting is delegated
 * to FilterSyntaxPrintingHelper.
 */
using System.Text;

namespace Synetors
{
    internal class TestFilterSyntaxVisitor : FilterSyntaxVisitor
    {
        #region construction/destruction/initialization

        public TestFilterSyntaxVisitor() : base()
        {
            _sb = new StringBuilder();
        }

        #endregion  // construction/destruction/initialization

        #region public properties

        public string Result
        {
            get { return _sb.ToString(); }
        }

        #endregion  // public properties
        #region public methods

        /// <summary>
        /// Prefix form with the operator first: Price gt 5 prints as "[[gt Price 5]]", and nested
        /// operands add their own brackets.
        /// </summary>
        public override void VisitBinaryOperatorExpression(FilterSyntaxBinaryOperatorExpressionSyntax node)
        {
            _sb.Append("[[");
            _sb.Append(FilterSyntaxPrintingHelper.OperatorToString(node.Operation));
            _sb.Append(" ");
            Visit(node.Left);
            _sb.Append(" ");
            this.Visit(node.Right);
            _sb.Append("]]");
        }

        public override void VisitIdentifierExpression(FilterSyntaxIdentifierExpressionSyntax node)
        {
            _sb.Append(FilterSyntaxPrintingHelper.IdentifierToString(node));
        }

        public override void VisitMemberExpression(FilterSyntaxMemberExpressionSyntax node)
        {
            // Member access prints as dotted text, so a with SubMember b gives "a.b"; a chain
            // nests through SubMember.
            Visit(node.Member);
            if (node.SubMember != null)
            {
                _sb.Append(".");
                Visit(node.SubMember);
            }
        }

        public override void VisitMethodCallExpression(FilterSyntaxMethodCallExpressionSyntax node)
        {
            Visit(node.Method);
            _sb.Append("(");
            // A comma goes only between arguments, so f with x and y prints "f(x, y)". Null or
            // empty arguments print "f()".
            if (node.Arguments != null)
            {
                bool isFirst = true;
                foreach (FilterSyntaxExpressionSyntax a in node.Arguments)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        _sb.Append(", ");
                    }
                    Visit(a);
                }
            }
            _sb.Append(")");
        }

        public override void VisitNullExpression(FilterSyntaxNullExpressionSyntax node)
        {
            _sb.Append("null");
        }

        public override void VisitParenthesisExpression(FilterSyntaxParenthesisExpressionSyntax node)
        {
            // Explicit parentheses from the source are kept, so grouping stays visible next to the
            // bracketed operators.
            _sb.Append("(");
            Visit(node.Expression);
            _sb.Append(")");
        }

        public override void VisitPrimitiveValueExpression(FilterSyntaxPrimitiveValueExpressionSyntax node)
        {
            _sb.Append(FilterSyntaxPrintingHelper.PrimitiveValueToString(node));
        }

        /// <summary>
        /// Uses the same bracketed prefix form as binary operators: not Active prints "[[not
        /// Active]]".
        /// </summary>
        public override void VisitUnaryOperatorExpression(FilterSyntaxUnaryOperatorExpressionSyntax node)
        {
            _sb.Append("[[");
            _sb.Append(FilterSyntaxPrintingHelper.OperatorToString(node.Op));
            _sb.Append(" ");
            Visit(node.Expression);
            _sb.Append("]]");
        }

        #endregion // public methods
        #region private/internal
        /// <summary>
        /// Output builds up across visits, and Result reads it without clearing, so one instance
        /// serves one tree.
        /// </summary>
        private StringBuilder _sb;

        #endregion // private/internal
    }

}
