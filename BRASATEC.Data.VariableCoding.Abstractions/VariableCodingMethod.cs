namespace BRASATEC.Data.VariableCoding.Abstractions
{
    /// <summary>
    /// How an attribute's levels become design variables.
    /// </summary>
    public enum VariableCodingMethod
    {
        Effects,
        Dummy,
        BetweenZeroAndOne,
        Linear,
        Quadratic,
        Quasi_Linear,
        Vector
    }
}
