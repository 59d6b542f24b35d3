/*
 * Holds counts of total and prohibited combinations as 64-bit integers.
 */
using System;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    class ProhibitionImpactAnalysisResultModel
    {
        public Int64 TotalCombinations { get; set; }
        public Int64 ProhibitedCombinations { get; set; }
    }
}
