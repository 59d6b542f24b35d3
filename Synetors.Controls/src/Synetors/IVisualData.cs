namespace Synetors
{
    /// <summary>
    /// Interface representing visual data
    /// </summary>
    public interface IVisualData
    {
        /// <summary>
        /// Serializes the data as a string.
        /// </summary>
        string Serialize();
    }
}
