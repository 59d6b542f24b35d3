namespace Synetors.Olap.Xmla
{
	/// <summary>
	/// Defines an element representing a generic source item
	/// </summary>
	public interface IMdxItemElement : IMdxElement, IMdxExpression
	{
		/// <summary>
		/// Gets the source item expression that defines the item.
		/// </summary>
		string SourceItemExpression { get; }
	}
}
