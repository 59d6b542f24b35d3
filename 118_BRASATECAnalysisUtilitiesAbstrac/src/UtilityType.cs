namespace BRASATEC.Analysis.Utilities.Abstractions
{
    /// <summary>
    /// The explicit numbers fix each member's value, so reordering members leaves stored or
    /// compared values unchanged.
    /// </summary>
    public enum UtilityType
    {
        Aggregate = 0,
        Segments = 1,
        Individual = 2,
        Draws = 3
    }
}
