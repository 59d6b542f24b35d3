namespace Synetors
{
    /// <summary>
    /// Provides access to original source property name string used to connect an IFastItemColumn
    /// instance to its intended source object's property.
    /// </summary>
    public interface IFastItemColumnPropertyName
    {
        /// <summary>
        /// Gets the original property name.
        /// </summary>
        string PropertyName { get; }
    }
}
