/*
 * Maps a netted share name to an int array and resolves the name for a given option index.
 */
using System.Collections.Generic;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface INettedShareInfo : IDictionary<string, int[]> {
        string GetNettedShareFromOptionIndex( int idx );
    }
}
