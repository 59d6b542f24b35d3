namespace BRASATEC.Data
{
    /// <summary>
    /// The kind of values a variable holds. Numerical only respells Numeric; Str and Decimal are the
    /// Home tab's names for the demographics' Categorical and Continuous kinds.
    /// </summary>
    public enum VariableDataType
    {
        Unknown,
        Text,
        Categorical,
        Str = Categorical,
        Numeric,
        Numerical = Numeric,
        Continuous,
        Decimal = Continuous,
        Integer,
        Discrete,
        ANCHORED_NUM,
        ORDINAL_CAT
    }

    /// <summary>
    /// How attribute levels are turned into design variables (Effect only respells Effects).
    /// </summary>
    public enum VariableCodingMethod
    {
        Effects,
        Effect = Effects,
        Binary,
        Indicator,
        FullProfile,
        RespondentInterceptEffects
    }
}

namespace BRASATEC.Data.Conjoint
{
    /// <summary>
    /// The a-priori order of an attribute's levels; Unranked is another word for None.
    /// </summary>
    public enum AttributeRankOrder
    {
        None,
        Unranked = None,
        Ascending,
        Descending,
        ReverseAscending,
        Best,
        Worst,
        BestWorst,
        BestToWorst
    }

    /// <summary>
    /// How an attribute enters the estimation (ACBC, CBC) or simulation. Names that only respell
    /// another are aliases (EffectsCoding, EffectsCode; CategoricalVariable, Nominal and the
    /// build file's ExplodedDummyCoded; NumericVariable);
    /// the others stay distinct, as the parts switch on them.
    /// </summary>
    public enum AttributeCodingMethod
    {
        Categorical,
        CategoricalVariable = Categorical,
        Nominal = Categorical,
        ExplodedDummyCoded = Categorical,
        Effects,
        EffectsCoding = Effects,
        EffectsCode = Effects,
        EffectsCenter,
        EffectsEdges,
        DefaultEffects,
        Dummy,
        Numeric,
        NumericVariable = Numeric,
        Ordinal,
        Ordered,
        Continuous,
        Linear,
        LinearLln,
        LinearSlope,
        LogLinear,
        LogGeometric,
        Logarithmic,
        Exponential,
        Power,
        Polynomial,
        Quadratic,
        Piecewise,
        Summed,
        SummedPrice,
        Conditional,
        General,
        FixedCoding,
        SimpleCoded,
        SimpleRankOrder,
        DualCoded,
        DualCodedLevelCostsOnly,
        Interaction,
        Omitted,
        Unused,
        Unit,
        UserSpecified,
        ALTSpecificConstant,
        PriceFunction,
        PriceGrid,
        PriceSlope,
        PriceSpline,
        PriceInDollars,
        MinPriceConstraint,
        ExplicitCoding,
        Direct,
        NonMetric,
        BTL
    }
}
