namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents an MDX element.
    /// </summary>
    public interface IMdxElement : IMdxExpression
    {
        /// <summary>
        /// MDX element type.
        /// </summary>
        MdxElementType ElementType { get; }
    }
}
