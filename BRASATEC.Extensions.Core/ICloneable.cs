namespace BRASATEC.Extensions.Core
{
    /// <summary>
    /// A typed clone.
    /// </summary>
    public interface ICloneable<out T>
    {
        T Clone();
    }
}
