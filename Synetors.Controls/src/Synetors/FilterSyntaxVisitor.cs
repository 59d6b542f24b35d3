namespace Synetors
{
    /// <summary>
    /// A base class for tree visitors. Implement and override the virtual methods to
    /// process the different nodes.
    /// </summary>
    internal class FilterSyntaxVisitor
    {
        /// <summary>
        /// Dispatch method.
        /// </summary>
        /// <param name="node">The node to process.</param>
        public virtual void Visit(FilterSyntaxExpressionSyntax node)
        {
            // Routes to the Visit method matching the node's concrete type; a null node throws
            // here.
            node.Accept(this);
        }

        /// <summary>
        /// The default behavior when there is no override on the concrete class for a given node type.
        /// </summary>
        /// <param name="node">The node to process.</param>
        public virtual void DefaultVisit(FilterSyntaxExpressionSyntax node) { }

        /// <summary>
        /// Each Visit method falls back to DefaultVisit, so subclasses override only the node types
        /// they handle; children are not visited unless an override does so.
        /// </summary>
        public virtual void VisitUnaryOperatorExpression(FilterSyntaxUnaryOperatorExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitBinaryOperatorExpression(FilterSyntaxBinaryOperatorExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitIdentifierExpression(FilterSyntaxIdentifierExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitMemberExpression(FilterSyntaxMemberExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitMethodCallExpression(FilterSyntaxMethodCallExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitNullExpression(FilterSyntaxNullExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitParenthesisExpression(FilterSyntaxParenthesisExpressionSyntax node)
        {
            this.DefaultVisit(node);
        }

        public virtual void VisitPrimitiveValueExpression(FilterSyntaxPrimitiveValueExpressionSyntax node)
        {
            DefaultVisit(node);
        }
    }
}
