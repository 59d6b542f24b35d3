/*
 * Defines the node types of a parsed filter-expression tree: literals, null, parentheses, unary
 * and binary operators, member access, method calls and identifiers. Every node derives from one
 * abstract base whose Accept method calls the visitor method matching the node's own type. A
 * FilterSyntaxVisitor subclass can therefore walk a tree by calling Visit on the root and
 * recursing into child properties such as Left, Right, Expression or Arguments. Nodes hold only
 * data and do no work themselves.
 */
namespace Synetors {
    /// <summary>
    /// Root of the tree. Accept is the double-dispatch hook: each subclass calls exactly the
    /// visitor method for its own type, so a visitor never has to test node types or cast.
    /// </summary>
    internal abstract class FilterSyntaxExpressionSyntax
    {
        public abstract void Accept(FilterSyntaxVisitor visitor);
    }

    /// <summary>
    /// Literal leaf. ValueType decides how Value is printed, for example a StringLiteral gets
    /// quoted while an IntegerLiteral does not; see
    /// FilterSyntaxPrintingHelper.PrimitiveValueToString.
    /// </summary>
    internal class FilterSyntaxPrimitiveValueExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxTokenType ValueType { get; set; }
        public object Value { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitPrimitiveValueExpression(this);
        }
    }

    internal class FilterSyntaxNullExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxTokenType ValueType { get; set; }
        public object Value { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitNullExpression(this);
        }
    }

    internal class FilterSyntaxParenthesisExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxExpressionSyntax Expression { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitParenthesisExpression(this);
        }
    }

    /// <summary>
    /// Operation is applied to Left and Right; the test visitor prints the operator first and then
    /// the two operands.
    /// </summary>
    internal class FilterSyntaxBinaryOperatorExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxTokenType Operation { get; set; }
        public FilterSyntaxExpressionSyntax Left { get; set; }
        public FilterSyntaxExpressionSyntax Right { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitBinaryOperatorExpression(this);
        }
    }

    /// <summary>
    /// SubMember may be null, and the test visitor then prints only Member; otherwise it prints
    /// "Member.SubMember".
    /// </summary>
    internal class FilterSyntaxMemberExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxExpressionSyntax Member { get; set; }
        public FilterSyntaxExpressionSyntax SubMember { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitMemberExpression(this);
        }
    }

    /// <summary>
    /// Arguments may be null, which the test visitor prints the same way as an empty list, "()".
    /// </summary>
    internal class FilterSyntaxMethodCallExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxExpressionSyntax Method { get; set; }
        public FilterSyntaxExpressionSyntax[] Arguments { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitMethodCallExpression(this);
        }
    }

    internal class FilterSyntaxIdentifierExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxTokenType Token { get; set; }
        public object Value { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitIdentifierExpression(this);
        }
    }

    /// <summary>
    /// Op holds the operator token, for example NotToken, applied to the single Expression.
    /// </summary>
    internal class FilterSyntaxUnaryOperatorExpressionSyntax : FilterSyntaxExpressionSyntax
    {
        public FilterSyntaxTokenType Op { get; set; }
        public FilterSyntaxExpressionSyntax Expression { get; set; }

        public override void Accept(FilterSyntaxVisitor visitor)
        {
            visitor.VisitUnaryOperatorExpression(this);
        }
    }
}
