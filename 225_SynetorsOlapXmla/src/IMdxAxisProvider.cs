/*
 * Declares providers that create an axis by index or extend an existing axis.
 */
namespace Synetors.Olap.Xmla
{
	public interface IMdxAxisProvider
	{
		IMdxAxis CreateAxis(int axisIndex);
	}
	public interface IMdxDimensionAxisProvider : IMdxAxisProvider
	{
		IMdxAxis ExtendAxis(IMdxAxis axisToExtend, int axisIndex);
	}
}
