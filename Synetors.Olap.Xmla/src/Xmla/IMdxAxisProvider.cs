namespace Synetors.Olap.Xmla
{
    /// <summary>
    /// Provides methods to create and initialize query axis.
    /// </summary>
    public interface IMdxAxisProvider
    {
        /// <summary>
        /// Create a new axis.
        /// </summary>
        /// <param name="axisIndex">Axis index.</param>
        IMdxAxis CreateAxis(int axisIndex);
    }
}
