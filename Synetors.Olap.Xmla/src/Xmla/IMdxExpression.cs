namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a MDX expressible element.
    /// </summary>
    public interface IMdxExpression
    {
        /// <summary>
        /// MDX expression to construct an element.
        /// </summary>
        string MdxExpression { get; }
        
        /// <summary>
        /// Ask an element to do reconstruct expression.
        /// </summary>
        void RebuildExpression();
    }
}
