namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Extends the capabilities of IMdxAxisProvider by providing service 
    /// to extend an existing axis with hierarchy content.
    /// </summary>
    public interface IMdxDimensionAxisProvider : IMdxAxisProvider
    {
        /// <summary>
        /// Extends an existing axis with more dimensions.
        /// </summary>
        /// <param name="axisToExtend">Existing axis to extend.</param>
        /// <param name="axisIndex">New axis index.</param>
        IMdxAxis ExtendAxis(IMdxAxis axisToExtend, int axisIndex);
    }
}
