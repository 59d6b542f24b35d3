/*
 * Null-level prohibition settings: an enforcement flag, minimum and maximum bounds, and a map from
 * attribute number to level, kept in key order.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface INullLevelProhibitionInfo {
        bool Enforce { get; set; }
        int Minimum { get; set; }
        int Maximum { get; set; }
        SortedDictionary<int,int> NullLevelByAttribute { get; set; }
    }
}
