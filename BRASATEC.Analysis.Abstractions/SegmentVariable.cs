namespace BRASATEC.Analysis.Abstractions
{
    /// <summary>
    /// The demographic variable whose categories split the respondents into segments.
    /// </summary>
    public class SegmentVariable
    {
        public string Label { get; set; }
    }

    /// <summary>
    /// The demographic variable that weights the respondents.
    /// </summary>
    public class WeightVariable
    {
        public string Label { get; set; }
    }
}
