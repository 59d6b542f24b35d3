namespace BRASATEC.Data.Demographics.Abstractions
{
    /// <summary>
    /// The kind of a demographic variable. The segmentation and weighting parts (228, 230) name
    /// the members Categorical, Logic, NumericContinuous, NumericLogic; the segment menus (013)
    /// call the same kinds Nominal, Numeric and NominalWeightCutoff (categories that carry a
    /// weight), and add Ordinal.
    /// </summary>
    public enum VariableType
    {
        Categorical = 0,
        Nominal = Categorical,
        Ordinal = 1,
        Logic = 2,
        NumericContinuous = 3,
        Numeric = NumericContinuous,
        NumericLogic = 4,
        NominalWeightCutoff = NumericLogic
    }
}
