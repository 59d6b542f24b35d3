namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// The a-priori order of an attribute's levels.
    /// </summary>
    public enum AttributeRankOrder
    {
        NotRanked
    }
}
