
/*
 * Plain data holder for a holdout task: an include flag, a label, concepts as string rows, shares,
 * and an optional none share.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class HoldoutTask
    {
        public bool Include { get; set; }
        public string Label { get; set; }
        public string[][] Concepts { get; set; }

        public double[] Shares { get; set; }
        public bool IncludeNone { get; set; }
        public double NoneShare { get; set; }
    }
}
