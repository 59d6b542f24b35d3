/*
 * Holds one respondent's ID, fit and utilities; Weight starts at 1.0 unless it is set.
 */
namespace BRASATEC.Analysis.Utilities.Abstractions
{
    public class UtilityRecord
    {
        public string ID { get; set; }

        public double Fit { get; set; }

        public double[] Utilities { get; set; }

        public double Weight { get; set; } = 1.0;
    }
}
