namespace BRASATEC.Data.Abstractions
{
    /// <summary>
    /// The kind of a study variable, for demographics and attributes alike. The segmentation and
    /// weighting parts (228, 230) name the demographic kinds Categorical, Logic,
    /// NumericContinuous and NumericLogic; the segment menus (013) call the same kinds Nominal,
    /// Numeric and NominalWeightCutoff (categories that carry a weight), and add Ordinal.
    /// Attributes are Numeric or Text (017).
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
        NominalWeightCutoff = NumericLogic,
        Text = 5
    }
}
