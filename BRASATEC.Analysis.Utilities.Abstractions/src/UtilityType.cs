namespace BRASATEC.Analysis.Utilities.Abstractions
{
    /// <summary>
    /// The explicit numbers fix each member's value, so reordering members leaves stored or
    /// compared values unchanged.
    /// </summary>
    public enum UtilityType
    {
        Aggregate = 0,
        // The simulator (006) names aggregate utilities by level and by estimation, and
        // individual ones by level and as Xbc.
        AggregateLevel = Aggregate,
        PartWorth = Aggregate,
        ClassicLogit = Aggregate,
        Segments = 1,
        Individual = 2,
        IndividualLevel = Individual,
        Xbc = Individual,
        Draws = 3
    }
}
