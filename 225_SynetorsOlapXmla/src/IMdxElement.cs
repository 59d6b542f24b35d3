/*
 * Extends IMdxExpression with a read-only element type property.
 */
namespace Synetors.Olap.Xmla
{
	public interface IMdxElement : IMdxExpression
	{
		MdxElementType ElementType { get; }
	}
}
