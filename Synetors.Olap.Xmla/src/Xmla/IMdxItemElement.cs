namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Represents a simple MDX element such as a reference to measure, regular member,
    /// or a non-composite calculated member.
    /// </summary>
    public interface IMdxItemElement : IMdxElement, IMdxExpression
    {
        /// <summary>
        /// Provides forward reference to the source of an item.
        /// </summary>
        string SourceItemExpression
        {
            // Only a getter is declared, so callers cannot change an item's source expression
            // through this interface.
            get;
        }
    }
}
