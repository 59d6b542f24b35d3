/*
 * Holds per-respondent utilities with nullable fit and weight, so an unset value stays null rather
 * than taking a default, plus a segment value string.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public class UtilityRecord2
    {
        public string Id { get; set; }

        public double? Fit { get; set; }

        public double[] Utilities { get; set; }

        public string SegmentValue { get; set; }

        public double? WeightValue { get; set; }
    }
}
