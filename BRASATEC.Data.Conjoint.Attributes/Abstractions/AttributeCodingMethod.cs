namespace BRASATEC.Data.Conjoint.Attributes.Abstractions
{
    /// <summary>
    /// How an attribute enters the utility model, which fixes how many coded utilities it owns.
    /// The parts name the members in several schemes; a name that is only another word for a
    /// member is an alias of it. Aligning the two rescalers 010 and 229 method by method gives:
    /// 010 Categorical = 229 SUMMATIVE (one utility per level), Numerical_Part_Worth = DUMMY,
    /// Numerical_Linear = CATEGORICAL (one slope), Numerical_Piecewise_Linear = CONTINUOUS (one
    /// coefficient over a user-specified range), Numerical_Linear_ASC = QUANTITATIVE, and
    /// Numerical_Interaction = PRICE (no utility of its own). The legacy .hbu reader (046) names
    /// Effect, MonotonicLinear and Dummy (no parameters); the simulator (006) adds its own names.
    /// </summary>
    public enum AttributeCodingMethod
    {
        Categorical = 0,
        SUMMATIVE = Categorical,
        Effect = Categorical,
        Effects = Categorical,
        Standard = Categorical,

        Numerical_Part_Worth = 1,
        DUMMY = Numerical_Part_Worth,
        DummyCoded = Numerical_Part_Worth,

        Numerical_Linear = 2,
        CATEGORICAL = Numerical_Linear,
        MonotonicLinear = Numerical_Linear,
        Linear = Numerical_Linear,

        Numerical_Piecewise_Linear = 3,
        CONTINUOUS = Numerical_Piecewise_Linear,

        Numerical_Linear_ASC = 4,
        QUANTITATIVE = Numerical_Linear_ASC,
        Quantity = Numerical_Linear_ASC,

        Numerical_Interaction = 5,
        PRICE = Numerical_Interaction,
        Dummy = Numerical_Interaction,
        None = Numerical_Interaction,
        Excluded = Numerical_Interaction,

        Quadratic = 6,
        Counted = 7,
        Vector = 8,
        Quasi_Linear = 9,
        LinearSegment3 = 10,
        LinearSegment4 = 11,
        LinearSegment5 = 12,
        Price = 13,
        PriceAsPredictor = 14
    }
}
