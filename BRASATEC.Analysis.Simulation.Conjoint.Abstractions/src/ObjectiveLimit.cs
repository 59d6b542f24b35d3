
/*
 * Holds one objective's limits as minimum and maximum strings, plus a per-unit flag.
 */
namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions
{
    public class ObjectiveLimit
    {
        public ObjectiveFunction Objective { get; set; }
        public bool PerUnit { get; set; }
        public string Minimum { get; set; }
        public string Maximum { get; set; }
    }
}
